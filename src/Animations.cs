using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Eased fades and rotations run on the frame loop; the callback runs once at the end.
/// </summary>
public static class Animations
{
	#region Variable_Declarations
	/// <summary>
	/// Runs the animations' coroutines.
	/// </summary>
	private class AnimationRunner : MonoBehaviour
	{
	}

	private static AnimationRunner msRunner;
	#endregion

	#region Animations
	/// <summary>
	/// Eases the alpha of the object's renderer material colour from pfFrom to pfTo.
	/// </summary>
	public static void Fade(GameObject pObject, float pfFrom, float pfTo, float pfTime, float pfDelay, _EaseType pEaseType, int piLoopCount, bool pbPingPong, bool pbIgnorePause, Action<object> pCallback)
	{
		Run(pObject, pfTime, pfDelay, pEaseType, pCallback, delegate(float pfValue)
		{
			Color lColor = pObject.renderer.material.color;
			lColor.a = pfFrom + (pfTo - pfFrom) * pfValue;
			pObject.renderer.material.color = lColor;
		});
	}

	/// <summary>
	/// Eases the object's localEulerAngles from pv3From to pv3To.
	/// </summary>
	public static void Rotate(GameObject pObject, Vector3 pv3From, Vector3 pv3To, float pfTime, float pfDelay, _EaseType pEaseType, int piLoopCount, bool pbPingPong, bool pbIgnorePause, Action<object> pCallback)
	{
		Run(pObject, pfTime, pfDelay, pEaseType, pCallback, delegate(float pfValue)
		{
			pObject.transform.localEulerAngles = pv3From + (pv3To - pv3From) * pfValue;
		});
	}

	private static void Run(GameObject pObject, float pfTime, float pfDelay, _EaseType pEaseType, Action<object> pCallback, Action<float> pApply)
	{
		if (!msRunner)
		{
			msRunner = new GameObject("Animations").AddComponent<AnimationRunner>();
		}
		msRunner.StartCoroutine(Animate(pObject, pfTime, pfDelay, pEaseType, pCallback, pApply));
	}

	private static IEnumerator Animate(GameObject pObject, float pfTime, float pfDelay, _EaseType pEaseType, Action<object> pCallback, Action<float> pApply)
	{
		yield return new WaitForSeconds(pfDelay);

		for (float lfTime = 0f; lfTime < pfTime && pObject; lfTime += Time.deltaTime)
		{
			pApply(Ease(pEaseType, lfTime / pfTime));
			yield return null;
		}
		if (pObject)
		{
			pApply(1f);
		}
		pCallback(pObject);
	}

	private static float Ease(_EaseType pEaseType, float pfT)
	{
		float lfPower = pEaseType == _EaseType.easeInOutQuad ? 2f : 4f;
		if (pfT < 0.5f)
		{
			return (float)Math.Pow(2f * pfT, lfPower) / 2f;
		}
		return 1f - (float)Math.Pow(2f - 2f * pfT, lfPower) / 2f;
	}
	#endregion
}
