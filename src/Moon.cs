/*
 * Makes a placeable piece jolt back and forth along the line of each impact, and pushes the
 * colliding body away. A collision stores the impact direction and restarts the shake. Update then
 * runs NormalBehaviour each frame, outside edit mode and pause, which offsets the position from a
 * stored rest point along that direction with a decaying sine.
 */
using UnityEngine;

public class Moon : MonoBehaviour , IObject{

	#region Declaring Variables
	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public float _fShift;//The distance to move
	/// <summary>
	/// Multiplied by Time.deltaTime to form the Lerp factor, so higher values shrink the shake
	/// faster.
	/// </summary>
	public float _fDamping;
	[Range(0.1f,10f)]
	public float _fSmoothNess=1f;//The compensation factor of damping
	public float _fBallForce;
	#endregion
	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	private bool mbShake;
	private bool mbPause;
	//non editable
	private float mfShift;
	private float mfX;
	private float mfPosX;
	private float mfPosY;
	private Vector2 v2Dir;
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
		// The shake offsets from this rest position; SwitchToPlayMode takes it again after the
		// piece was moved in edit mode.
		mfPosX=transform.position.x;
		mfPosY=transform.position.y;
	}//Start ()
	// Update is called once per frame
	void Update () {
		if(!IsEditMode && !mbPause)
		{
			NormalBehaviour();
		}
	}//Update ()
	void OnCollisionEnter2D(Collision2D pObj)
	{
		// Unit vector from the contact point to this piece's center, so the first movement goes
		// away from the impact. Example: a hit on the left side gives about (1,0), and the piece
		// moves right first.
		v2Dir=(new Vector2(transform.position.x, transform.position.y)-new Vector2(pObj.contacts[0].point.x, pObj.contacts[0].point.y)).normalized;
		// Unlike the other pieces, there is no name check and no guard for a running shake: any
		// collision restarts the shake at full distance.
		ShakeObject();

		Vector2 v2Direction=(transform.position-pObj.gameObject.transform.position).normalized;
		pObj.gameObject.rigidbody2D.AddForce(-v2Direction*_fBallForce);
	}	
#endregion
	#region OtherMethods
	void NormalBehaviour()
	{
		if(mbShake)
		{
			mfShift=Mathf.Lerp(mfShift, 0f, Time.deltaTime * _fDamping);
			mfX+=0.2f/_fSmoothNess;
			// The offset from the rest point is sin(mfX) times the decaying distance, along v2Dir,
			// with z unchanged. With _fShift 0.5 and mfX 0.2 the piece sits about 0.1 units from
			// rest.
			transform.position=new Vector3(mfPosX+ Mathf.Sin(mfX)* mfShift*v2Dir.x, mfPosY+ Mathf.Sin(mfX)* mfShift*v2Dir.y, transform.position.z);
			
			// Lerp toward 0 never reaches exactly 0, so the shake ends once the distance is at or
			// below 0.01.
			if(mfShift<=0.01F)
			{
				// The position is left at its last offset, at most 0.01 from rest, and is not
				// snapped back.
				mbShake=false;
			}
		}
	}
	void ShakeObject(){
		mfX=0;
		mfShift=_fShift;
		mbShake=true;
	}
	#endregion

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
		mfPosX=transform.position.x;
		mfPosY=transform.position.y;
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
		mbPause=true;
	}
	public void OnResume()
	{
		mbPause=false;
	}
}
