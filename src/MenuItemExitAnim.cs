using UnityEngine;

/// <summary>
/// The exit animation of a screen item: after _InitialStartDelay the item moves to _EndPos and
/// scales from _StartScale to _EndScale. The values are read when the animation is played.
/// </summary>
public class MenuItemExitAnim : MonoBehaviour
{
	#region Variable_Declarations
	public Vector3 _StartScale;
	public Vector3 _EndScale;
	public Vector3 _EndPos;
	public float _InitialStartDelay;
	#endregion

	#region Animation
	/// <summary>
	/// Starts the animation and returns the time it takes, delay included.
	/// </summary>
	public float Play()
	{
		StartCoroutine(MenuItemEntryAnim.Animate(transform, _StartScale, _EndScale, _EndPos, _InitialStartDelay));
		return _InitialStartDelay + MenuItemEntryAnim.ANIMATION_TIME;
	}
	#endregion
}
