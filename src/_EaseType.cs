/// <summary>
/// The easing curves of Animations.
/// </summary>
public enum _EaseType
{
	easeInOutQuad,
	easeInOutQuart
}
