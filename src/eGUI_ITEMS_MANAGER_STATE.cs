/// <summary>
/// The states a screen passes through; its handler acts on taps only while Settled.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	EntryAnimation,
	Settled,
	ExitAnimation
}
