using UnityEngine;
using System.Collections;

/// <summary>
/// The entry animation of a screen item: after _InitialStartDelay the item moves to _EndPos and
/// scales from _StartScale to _EndScale. The values are read when the animation is played.
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
	#region Variable_Declarations
	public Vector3 _StartScale;
	public Vector3 _EndScale;
	public Vector3 _EndPos;
	public float _InitialStartDelay;

	internal const float ANIMATION_TIME = 0.5f;
	#endregion

	#region Animation
	/// <summary>
	/// Starts the animation and returns the time it takes, delay included.
	/// </summary>
	public float Play()
	{
		StartCoroutine(Animate(transform, _StartScale, _EndScale, _EndPos, _InitialStartDelay));
		return _InitialStartDelay + ANIMATION_TIME;
	}

	/// <summary>
	/// After pfDelay, moves pTransform to pv3EndPos and scales it from pv3StartScale to
	/// pv3EndScale; the exit animation plays through it too.
	/// </summary>
	internal static IEnumerator Animate(Transform pTransform, Vector3 pv3StartScale, Vector3 pv3EndScale, Vector3 pv3EndPos, float pfDelay)
	{
		yield return new WaitForSeconds(pfDelay);

		Vector3 lv3StartPos = pTransform.position;
		for (float lfTime = 0f; lfTime < 1f; lfTime += Time.deltaTime / ANIMATION_TIME)
		{
			pTransform.position = Vector3.Lerp(lv3StartPos, pv3EndPos, lfTime);
			pTransform.localScale = Vector3.Lerp(pv3StartScale, pv3EndScale, lfTime);
			yield return null;
		}
		pTransform.position = pv3EndPos;
		pTransform.localScale = pv3EndScale;
	}
	#endregion
}
