/*
 * Drives a placeable piece through the shared edit, play, pause and flip calls. Edit mode strips
 * the collider material and holds the body still with heavy drag and a kinematic flag, and play
 * mode writes stored settings back. Pausing touches only a child body found in Start: it saves
 * that body's velocity so that resuming can restore it.
 */
using UnityEngine;
public class HangingWire : MonoBehaviour , IObject
{
	#region DECLARE VARIABLES
	//--------------VARIABLES-------------------------------
	#region EDITABLE

	#endregion
	//-------------MEMBER-VARIBLE(S)------------------------
	private PhysicsMaterial2D mpMaterial;
	/// <summary>
	/// SwitchToPlayMode writes these values back to the body. Start here does not read them from
	/// it, so they hold only what callers assign through the properties, or else the defaults null,
	/// 0 and false.
	/// </summary>
	private float mfDrag;
	private float mfAngularDrag;
	private bool mbIsEditMode;
	private bool mbIsKinematic;
	private GameObject moBase;
	private Vector2 mv2Velocity;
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
	#region UNITY DEFAULT METHODS
	//---------------UNITY-DEFAULT-METHOD(S)-------------
	// Use this for initialization
	void Start () {
		// Looks two levels down, first for a child named HangingWire and then for its child
		// HangingBase. Find returns null for a missing name, so a renamed child makes this line
		// throw.
		moBase=transform.Find("HangingWire").Find("HangingBase").gameObject;
	}//Start ()
	// Update is called once per frame
	void Update () {
		if(!IsEditMode)
		{
			NormalBehaviour();
		}
	}//Update ()
	#endregion

	//--------------------------NORMAL-METHOD(S)--------------
	//------------------NORMAL-METHOD(S)------------------
	void NormalBehaviour()
	{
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
		mv2Velocity=moBase.rigidbody2D.velocity;
		moBase.rigidbody2D.isKinematic=true;
	}
	public void OnResume()
	{
		moBase.rigidbody2D.isKinematic=false;
		moBase.rigidbody2D.velocity=mv2Velocity;
	}
}
