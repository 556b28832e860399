/*
 * Applies the same edit and play physics switching as the other placeable pieces, and adds an
 * outward kick when the ball hits the gate. Start takes a snapshot of the collider material and of
 * the body's drag, angular drag and kinematic flag. SwitchToPlayMode restores that snapshot after
 * SwitchToEditMode has replaced it with a kinematic, high-drag setup that has no material.
 */
using UnityEngine;
public class IronGate : MonoBehaviour , IObject {

	#region Declaring Variables
	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public float _fBallForce;
	#endregion
	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	//-------------PUBLIC-PROPERTY-METHOD(S)----------------
	public PhysicsMaterial2D PhysicsMaterial {
		get {return mpMaterial;}
		set {mpMaterial=value;}
	}
	public float Drag{
		get {return mfDrag;}
		set {mfDrag=value;}
	}
	public float AngularDrag{
		get {return mfAngularDrag;}
		set {mfAngularDrag=value;}
	}
	public bool IsEditMode{
		get {return mbIsEditMode;}
		set {mbIsEditMode=value;}
	}
	public bool IsKinematic{
		get {return mbIsKinematic;}
		set {mbIsKinematic=value;}
	}
	#endregion
	#region Unity Methods
	// Use this for initialization
	void Start () {
		IsKinematic=rigidbody2D.isKinematic;
		mpMaterial=collider2D.sharedMaterial;
		mfDrag=rigidbody2D.drag;
		mfAngularDrag=rigidbody2D.angularDrag;
	}//Start ()
	// Update is called once per frame
	void Update () {
		if(!IsEditMode)
		{
			NormalBehaviour();
		}
	}//Update ()
	#endregion

	#region UserDefinedMethods
	void NormalBehaviour()
	{
		
	}

	void OnCollisionEnter2D(Collision2D pObj)
	{
		// Any collider whose object has another name is ignored, including a clone with a
		// different name.
		if(pObj.transform.name=="Ball"){
			Vector2 v2Direction=(transform.position-pObj.gameObject.transform.position).normalized;
			// The force has exactly _fBallForce as its magnitude and points along the unit vector
			// from the gate's center to the ball. AddForce's default mode is Force, so its effect
			// scales with the physics step instead of acting as one instant kick.
			pObj.gameObject.rigidbody2D.AddForce(-v2Direction*_fBallForce);
		}
	}
	//--------------------------INTERFACE-METHOD(S)-----------
	public void SwitchToEditMode()
	{
		mbIsEditMode=true;
		collider2D.sharedMaterial=null;
		// Together with the kinematic flag below, drag 10 keeps the body still while in edit mode.
		rigidbody2D.drag=10;
		rigidbody2D.angularDrag=10;
		rigidbody2D.isKinematic=true;
	}
	
	public void SwitchToPlayMode()
	{
		mbIsEditMode=false;
		collider2D.sharedMaterial=mpMaterial;
		rigidbody2D.drag=mfDrag;
		rigidbody2D.angularDrag=mfAngularDrag;
		rigidbody2D.isKinematic=IsKinematic;
	}
	
	public void FlipObject()
	{
		Vector3 v3Scale=transform.localScale;
		if(v3Scale.x>=0){
			transform.localScale=new Vector3(-v3Scale.x,v3Scale.y,v3Scale.z);
		}
		else{
			transform.localScale=new Vector3(v3Scale.x*-1,v3Scale.y,v3Scale.z);
		}
	}
	public void OnSelect()
	{
	}
	public void OnUnSelect()
	{

	}
	public void OnPause()
	{
		
	}
	public void OnResume()
	{
		
	}
	#endregion
}
