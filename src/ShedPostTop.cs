/*
 * Pushes an object named Ball away from this top, along the line from its center to the ball, with
 * force _fBallForce.
 */
using UnityEngine;

public class ShedPostTop : MonoBehaviour {

	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public float _fBallForce;
	#endregion

	#region UserDefinedMethods
	void OnCollisionEnter2D(Collision2D pObj)
	{
		if(pObj.transform.name=="Ball"){
			Vector2 v2Direction=(transform.position-pObj.gameObject.transform.position).normalized;
			pObj.gameObject.rigidbody2D.AddForce(-v2Direction*_fBallForce);
		}
	}
	#endregion
}
