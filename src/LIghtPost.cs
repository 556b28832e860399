/*
 * Swings a placeable post about its pivot when the ball hits it, and pushes the ball back out.
 * OnCollisionEnter2D records how far from the pivot the hit landed and starts the swing. Update
 * advances the swing each frame through NormalBehaviour unless edit mode or pause is on, and the
 * swing stops once its amplitude has decayed.
 */
using UnityEngine;

public class LIghtPost : MonoBehaviour , IObject  {

	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public float _fAngle;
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
	private bool mbHitAnimation;
	private bool mbPause;
	//non editable
	private float mfShift;
	private float mfX;
	private float mfHitDistanceFromPivot;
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

	// Use this for initialization
	void Start () {
		IsKinematic=rigidbody2D.isKinematic;
		mpMaterial=collider2D.sharedMaterial;
		mfDrag=rigidbody2D.drag;
		mfAngularDrag=rigidbody2D.angularDrag;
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
		if(pObj.transform.name=="Ball")
		{
			// This is larger when the hit lands farther from the pivot. It is overwritten on every
			// ball hit, even in the middle of a swing.
			mfHitDistanceFromPivot=Vector2.Distance(pObj.contacts[0].point,transform.position);
			PlayHitAnimation();

			Vector2 v2Direction=(transform.position-pObj.gameObject.transform.position).normalized;
			pObj.gameObject.rigidbody2D.AddForce(-v2Direction*_fBallForce);
		}
	}

	#region OtherMethods
	void NormalBehaviour()
	{
		if(mbHitAnimation)
		{
			// The amplitude decays exponentially each frame: with _fDamping 2 and a 0.02 s frame
			// it loses 4%. Mathf.Lerp clamps its factor at 1, so a product of 1 or more sets the
			// amplitude to zero at once.
			mfShift=Mathf.Lerp(mfShift, 0f, Time.deltaTime * _fDamping);
			mfX+=0.2f/_fSmoothNess;
			transform.localEulerAngles=new Vector3(0, 0, Mathf.Sin(mfX)* mfShift);

			if(mfShift<=0.2F)
			{
				mfX=0.0F;
				mfShift=0;
				mbHitAnimation=false;
			}
		}
	}
	void PlayHitAnimation(){
		
		if(!mbHitAnimation){
			mfX=0;
			// The amplitude in degrees grows with the hit distance: _fAngle 10 and a hit 4.5 units
			// out give 5. A result of 0.2 or less ends the swing on its first frame.
			mfShift=_fAngle*(mfHitDistanceFromPivot/9f);
			mbHitAnimation=true;
		}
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
