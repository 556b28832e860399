/*
 * Gives a placeable shed post the shared edit and play physics switching, and pauses its top part.
 * Start records the post body's material, drag, angular drag and kinematic flag for
 * SwitchToPlayMode to restore, and finds the ShedPostTop child. OnPause saves the top's velocity
 * and makes it kinematic. OnResume makes it dynamic again and puts that velocity back.
 */
using UnityEngine;

public class ShedPost : MonoBehaviour , IObject
{
	#region Declaring Variables
	//--------------VARIABLES-------------------------------

	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	private GameObject moShedPostTop;
	private Vector2 mv2VelocityShedPost;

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
		mv2VelocityShedPost=Vector2.zero;
		IsKinematic=rigidbody2D.isKinematic;
		mpMaterial=collider2D.sharedMaterial;
		mfDrag=rigidbody2D.drag;
		mfAngularDrag=rigidbody2D.angularDrag;
		// This must be found before OnPause or OnResume is called. If no child is named
		// ShedPostTop, this line throws.
		moShedPostTop=transform.Find("ShedPostTop").gameObject;
	}//Start ()
	// Update is called once per frame
	void Update () {
		if(!IsEditMode)
		{
			NormalBehaviour();
		}
	}//Update ()
	#endregion
	
	#region OtherMethods
	void NormalBehaviour()
	{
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
		// Only the top is frozen; the post's own body keeps its settings.
		mv2VelocityShedPost=moShedPostTop.rigidbody2D.velocity;
		moShedPostTop.rigidbody2D.isKinematic=true;
	}
	public void OnResume()
	{
		// Sets the top to non-kinematic whatever it was before the pause, then restores the saved
		// velocity. Without a prior OnPause, that velocity is the zero set in Start.
		moShedPostTop.rigidbody2D.isKinematic=false;
		moShedPostTop.rigidbody2D.velocity=mv2VelocityShedPost;
	}
}
