/*
 * Destroys its own GameObject _fDelay seconds after DestroySelf is called.
 */
using UnityEngine;
public class StarEffectCamera : MonoBehaviour
{
	public float _fDelay;
	public void DestroySelf()
	{
		Destroy(this.gameObject, _fDelay);
	}

}
