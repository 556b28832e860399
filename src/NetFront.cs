/*
 * Sits on child colliders of a PostStand and forwards hits to it. A ball hitting the edges starts
 * the net animation, a ball hitting the back and front colliders starts a slight vibration, and
 * any trigger entry starts the net animation.
 */
using UnityEngine;

public class NetFront : MonoBehaviour {

	#region Declaring Variables
	private PostStand msPostStand;
	#endregion

	#region Unity Methods
	// Use this for initialization
	void Start () {
		msPostStand=transform.parent.gameObject.GetComponent<PostStand>();
	}//Start ()
	#endregion

	#region OtherMethods
	void OnTriggerEnter2D(Collider2D pObj)//CalledUponCollision
	{
		msPostStand.PlayNetAnimation();
	}
	void OnCollisionEnter2D(Collision2D pObj)
	{
		if(pObj.transform.name=="Ball")
		{
			if(name=="LeftEdge" || name=="RightEdge")
			{
				msPostStand.PlayNetAnimation();
			}
			else if(name=="BackCollider" || name=="FrontCollider")
			{
				msPostStand.VibrateSlightly();
			}
		}
	}
	#endregion
}
