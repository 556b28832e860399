using UnityEngine;

/// <summary>
/// Base of every screen handler: gathers the screen's GUI items, plays their entry animations and
/// settles, hears their taps, and plays the exit animations when its ScreenManager leaves it.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	#region Variable_Declarations
	protected eGUI_ITEMS_MANAGER_STATE meState;

	/// <summary>
	/// The ScreenManager that loaded this screen.
	/// </summary>
	public ScreenManager _screenManager;
	#endregion

	#region Screen_Flow
	/// <summary>
	/// Starts the entry animations; once the longest is done the screen is Settled.
	/// </summary>
	protected void Init()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.EntryAnimation;

		foreach (GUIItem lItem in gameObject.GetComponentsInChildren<GUIItem>(true))
		{
			lItem.mItemsManager = this;
		}

		float lfLongest = 0f;
		foreach (MenuItemEntryAnim lAnim in gameObject.GetComponentsInChildren<MenuItemEntryAnim>(true))
		{
			lfLongest = System.Math.Max(lfLongest, lAnim.Play());
		}
		Invoke("Settle", lfLongest);
	}

	private void Settle()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	/// <summary>
	/// Plays the exit animations and returns the time they take.
	/// </summary>
	public float PlayExitAnimations()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.ExitAnimation;

		float lfLongest = 0f;
		foreach (MenuItemExitAnim lAnim in gameObject.GetComponentsInChildren<MenuItemExitAnim>(true))
		{
			lfLongest = System.Math.Max(lfLongest, lAnim.Play());
		}
		return lfLongest;
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}
	#endregion
}
