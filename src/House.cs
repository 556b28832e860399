/*
 * Makes a placeable piece that bounces the ball away and switches between edit and play physics.
 * Start records the body's authored material, drag, angular drag and kinematic flag.
 * SwitchToEditMode overrides them, and SwitchToPlayMode writes the recorded values back.
 */
using UnityEngine;

public class House : MonoBehaviour , IObject
{
	#region Declaring Variables
	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public GameObject _oSmokeParticle;
	public float _fBallForce;
	#endregion
	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	private GameObject moSmoke;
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
		// Start has to run before the first SwitchToEditMode. Otherwise it would record the edit
		// overrides, drag 10 and kinematic true, as the authored values.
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
	void OnCollisionEnter2D(Collision2D pObj)
	{
		// The name match is exact and case-sensitive, so only an object named exactly Ball gets
		// pushed.
		if(pObj.transform.name=="Ball"){
			// Points from the ball to this house, and is negated below so the force pushes the
			// ball outward. Example: with the house at (0,0) and the ball at (3,4) this gives
			// (-0.6,-0.8), and the ball receives (0.6,0.8) times _fBallForce.
			Vector2 v2Direction=(transform.position-pObj.gameObject.transform.position).normalized;
			pObj.gameObject.rigidbody2D.AddForce(-v2Direction*_fBallForce);
		}
	}
	#endregion
	#region UserDefinedMethods
	void NormalBehaviour()
	{
		
	}
	void OnDestroy()
	{
		Destroy(moSmoke);
	}
	//--------------------------INTERFACE-METHOD(S)-----------
	public void SwitchToEditMode()
	{
		mbIsEditMode=true;
		collider2D.sharedMaterial=null;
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
