using UnityEngine;
using System.Collections;

/// <summary>
/// The exit animation of a screen item: after _InitialStartDelay the item moves to _EndPos and
/// scales from _StartScale to _EndScale. The values are read when the animation starts.
/// </summary>
public class MenuItemExitAnim : MonoBehaviour
{
	#region Variable_Declarations
	public Vector3 _StartScale;
	public Vector3 _EndScale;
	public Vector3 _EndPos;
	public float _InitialStartDelay;

	private const float ANIMATION_TIME = 0.5f;
	#endregion

	#region Animation
	/// <summary>
	/// Starts the animation and returns the time it takes, delay included.
	/// </summary>
	public float Play()
	{
		StartCoroutine(Animate());
		return _InitialStartDelay + ANIMATION_TIME;
	}

	private IEnumerator Animate()
	{
		yield return new WaitForSeconds(_InitialStartDelay);

		Vector3 lv3StartPos = transform.position;
		for (float lfTime = 0f; lfTime < 1f; lfTime += Time.deltaTime / ANIMATION_TIME)
		{
			transform.position = Vector3.Lerp(lv3StartPos, _EndPos, lfTime);
			transform.localScale = Vector3.Lerp(_StartScale, _EndScale, lfTime);
			yield return null;
		}
		transform.position = _EndPos;
		transform.localScale = _EndScale;
	}
	#endregion
}
