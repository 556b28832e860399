/*
 * Spawns the sparkle prefab, unrotated, at the first contact point whenever an object named Ball
 * collides.
 */
using UnityEngine;

public class ParticleEffects : MonoBehaviour 
{
	public GameObject _oSparcleEffect;

	void OnCollisionEnter2D(Collision2D pObj)
	{
		
		if(pObj.transform.name=="Ball")
		{
			Instantiate(_oSparcleEffect,pObj.contacts[0].point,Quaternion.identity);
		}
	}
}
