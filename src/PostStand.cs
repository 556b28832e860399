/*
 * Animates a placeable net post in three ways: a sprite-frame net animation on the NetFront child,
 * a swing when the ball strikes the post, and a smaller vibration. The child NetFront scripts call
 * PlayNetAnimation and VibrateSlightly, and the post's own collisions call PlayHitAnimation.
 * Update advances all three through NormalBehaviour except in edit mode or pause.
 */
using UnityEngine;
public class PostStand : MonoBehaviour , IObject
{
	#region Declaring Variables
	//--------------VARIABLES-------------------------------
	#region EDITABLE
	public Sprite[] _sArrFrames;
	/// <summary>
	/// Seconds between frames, measured with Time.time. At most one frame advances per Update.
	/// </summary>
	public float _fAnimationInterval;
	public float _fAngle;
	public float _fDamping;
	[Range(0.1f,10f)]
	public float _fSmoothNess=1f;//The compensation factor of damping
	#endregion
	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	private GameObject moNetFront;
	private GameObject moLeftEdge;
	private GameObject moRightEdge;
	private bool mbHitAnimation;
	private bool mbNetAnimation;//True when net movement starts
	private bool mbVibrate;
	private bool mbPause;
	//non editable
	private int miIndex;
	/// <summary>
	/// The swing and the vibration share this field and mfX. For that reason PlayHitAnimation
	/// cancels a vibration, and VibrateSlightly refuses to start during a swing; running both would
	/// step these values twice per frame.
	/// </summary>
	private float mfShift;
	private float mfX;
	private float mfPosX;
	private float mfTime;
	private float mfHitDistanceFromPivot;
	private float mfLeftRot;
	private float mfRightRot;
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
		// All three children must exist under these exact names, or Find returns null and this
		// line throws.
		moNetFront=transform.Find("NetFront").gameObject;
		moLeftEdge=transform.Find("LeftEdge").gameObject;
		moRightEdge=transform.Find("RightEdge").gameObject;
		mfLeftRot=moLeftEdge.transform.localEulerAngles.z;
		mfRightRot=moRightEdge.transform.localEulerAngles.z;
		IsKinematic=rigidbody2D.isKinematic;
		mpMaterial=collider2D.sharedMaterial;
		mfDrag=rigidbody2D.drag;
		mfAngularDrag=rigidbody2D.angularDrag;
		mbNetAnimation=false;
	}//Start ()
	// Update is called once per frame
	void Update () {

		if(!IsEditMode && !mbPause)
		{
			NormalBehaviour();
		}
	}//Update ()

	void OnTriggerEnter2D(Collider2D pObj)
	{
	}
	void OnCollisionEnter2D(Collision2D pObj)
	{
		if(pObj.transform.name=="Ball")
		{
			mfHitDistanceFromPivot=Vector2.Distance(pObj.contacts[0].point,transform.position);
			PlayHitAnimation();
		}
	}
	#endregion
	#region OtherMethods
	void NormalBehaviour()
	{
		// The first frame appears one interval after PlayNetAnimation. Example: four frames at 0.1
		// s show at about 0.1, 0.2, 0.3 and 0.4 s, and the last one stays on screen.
		if(mbNetAnimation && Time.time-mfTime>=_fAnimationInterval)
		{
			moNetFront.GetComponent<SpriteRenderer>().sprite=_sArrFrames[miIndex];
			miIndex++;
			mfTime=Time.time;
			if(miIndex==_sArrFrames.Length)
			{
				mbNetAnimation=false;
			}
		}
		if(mbHitAnimation)
		{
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
		if(mbVibrate)
		{
			mfShift=Mathf.Lerp(mfShift, 0f, Time.deltaTime * _fDamping);
			// This phase step is smaller than the swing's, so the vibration oscillates more
			// slowly. With _fSmoothNess 1 a full cycle takes about 42 frames instead of 31.
			mfX+=0.15f/_fSmoothNess;
			transform.localEulerAngles=new Vector3(0, 0, Mathf.Sin(mfX)* mfShift);
			
			if(mfShift<=0.2F)
			{
				mfX=0.0F;
				mfShift=0;
				mbVibrate=false;
			}
		}
	}
	public void PlayNetAnimation(){
		// Calls made while frames are still playing are ignored; they do not restart the animation
		// at frame 0.
		if(!mbNetAnimation){
			miIndex=0;
			mfTime=Time.time;
			mbNetAnimation=true;
		}
	}
	void PlayHitAnimation(){

		if(!mbHitAnimation){
			mfX=0;
			// Example: _fAngle 9 and a hit 3 units from the pivot give an amplitude of 3 degrees.
			mfShift=_fAngle*(mfHitDistanceFromPivot/9f);
			mbHitAnimation=true;
			mbVibrate=false;
		}
	}

	public void VibrateSlightly()
	{
		if(!mbVibrate && !mbHitAnimation){
			mfX=0;
			// A third of _fAngle, wherever the net was hit; _fAngle 9 gives 3 degrees.
			mfShift=_fAngle/3;
			mbVibrate=true;
		}
	}
	#endregion

	#region INTERFACE METHODS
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
	#endregion
}
