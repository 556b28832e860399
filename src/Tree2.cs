/*
 * Makes a tree respond to collisions with the object named "Ball": the ball gets pushed away from
 * the tree's origin, leaves spawn at the child nearest the contact point, and the tree rocks on
 * its z axis in a sine wave whose amplitude decays over time. A contact farther from the origin
 * gives a bigger swing. Start caches the physics settings; edit mode replaces them with stiff
 * kinematic ones and play mode puts them back. The swing steps only while not editing and not
 * paused.
 */
using UnityEngine;

public class Tree2 : MonoBehaviour , IObject
{

	#region Public Variables
	public GameObject _oLeafEffect;
	public float       _fAngle;
	public float       _fDamping;
	/// <summary>
	/// The phase step per frame is 0.2 divided by this, so higher values make a slower swing; the
	/// range stops it reaching 0.
	/// </summary>
	[Range(0.1f, 10)]
	public float	   _fSmoothNess = 1f;
	public float       _fBallForce;
	#endregion
	
	#region Private Variables
	Transform          moPivot;
	PhysicsMaterial2D  mpMaterial;
	float              mfDrag;
	float              mfAngularDrag;
	bool			   mbIsEditMode;
	bool			   mbIsKinematic;
	bool               mbHitAnimation;
	bool			   mbPause;
	float			   mfShift; 
	float			   mfX;
	float              mfHitDistanceFromPivot;
	float              mfDistance;
	#endregion

	#region PublicVariables

	public PhysicsMaterial2D PhysicsMaterial 
	{
		get{ return mpMaterial; }
		set{ mpMaterial = value; }
	}

	public float Drag
	{
		get { return mfDrag; }
		set { mfDrag = value; }
	}

	public float AngularDrag
	{
		get{ return mfAngularDrag; }
		set{ mfAngularDrag = value; }
	}

	public bool IsEditMode
	{
		get{ return mbIsEditMode; }
		set{ mbIsEditMode = value; }
	}

	public bool IsKinematic
	{
		get{ return mbIsKinematic; }
		set{ mbIsKinematic = value; }
	}
	#endregion
	
	#region PrivateFuntions
	// Use this for initialization
	void Start()
	{
		// Kept for SwitchToPlayMode, which writes them back after edit mode has replaced them.
		IsKinematic      = rigidbody2D.isKinematic;
		mpMaterial       = collider2D.sharedMaterial;
		mfDrag           = rigidbody2D.drag;
		mfAngularDrag    = rigidbody2D.angularDrag;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Editing or pausing freezes the swing at whatever angle it last reached.
		if(!IsEditMode && !mbPause)
			NormalBehaviour();
	}

	void OnCollisionEnter2D(Collision2D pObj)
	{
		if (pObj.transform.name == "Ball") 
		{
			// Measured from the first contact point to the tree's origin and used to scale the
			// swing.
			mfHitDistanceFromPivot = Vector2.Distance(pObj.contacts[0].point , transform.position);
			// Ignored while a swing is running, so repeated hits do not restart it, though the
			// push and leaves still happen.
			PlayHitAnimation();
			{
				// Negating the tree-to-ball direction makes the force push the ball away from the
				// tree, with size _fBallForce.
				Vector2 v2Direction = (transform.position - pObj.gameObject.transform.position).normalized;
				pObj.gameObject.rigidbody2D.AddForce(-v2Direction * _fBallForce);		
			}
			#region Pivot
			// Finds the child closest to the contact point, keeping the earlier child on a tie;
			// without children, moPivot stays as it was, null before any child is found.
			int counter = 0;
			foreach (Transform child in transform) 
			{
				if(counter == 0)
				{
					mfDistance = Vector2.Distance(pObj.contacts[0].point , child.position);
					moPivot = child;
					counter++;
				}
				else
				{
					float fDistance = Vector2.Distance(pObj.contacts[0].point , child.position);
					if(fDistance < mfDistance)
					{
						mfDistance = fDistance;
						moPivot    = child;
					}
				}
			}

			if(moPivot != null)
			{
				Instantiate(_oLeafEffect,moPivot.position,Quaternion.identity);
			}
			#endregion
		}
	}
	#endregion

	#region PrivateFuntions
	void NormalBehaviour()
	{
		if(mbHitAnimation)
		{
			// The amplitude shrinks by the fraction deltaTime * _fDamping each frame, and never
			// shrinks when _fDamping is 0.
			mfShift = Mathf.Lerp(mfShift , 0.0f , Time.deltaTime * _fDamping);
			// Phase step per frame; with _fSmoothNess 2 each frame adds 0.1 radians.
			mfX    += (0.2f)/_fSmoothNess;
			transform.localEulerAngles =  new Vector3(0,0,Mathf.Sin(mfX) * mfShift);
			// At 0.2 degrees or less the swing stops and the last written angle remains on the
			// transform.
			if(mfShift <= 0.2f)
			{
				mfX    = 0.0f;
				mfShift = 0.0f;
				mbHitAnimation = false;
			}
		}
	}
	
	void PlayHitAnimation()
	{
		if(!mbHitAnimation)
		{
			mfX    = 0;
			// Example: _fAngle 12 and a contact 1.5 units from the origin give 12 * 1.5 / 6 = 3
			// degrees; anything at or below 0.2 stops after one frame.
			mfShift = _fAngle * (mfHitDistanceFromPivot/6.0f);
			mbHitAnimation = true;
		}
	}
	#endregion
	
	#region PublicFunctions
	/// <summary>
	/// Leaves the cached play values untouched so SwitchToPlayMode can restore them.
	/// </summary>
	public void SwitchToEditMode()
	{		
		mbIsEditMode = true;
		collider2D.sharedMaterial = null;
		rigidbody2D.drag         = 10.0f;
		rigidbody2D.angularDrag  = 10.0f;
		rigidbody2D.isKinematic  = true;
	}
	
	public void SwitchToPlayMode()
	{
		mbIsEditMode = false;
		collider2D.sharedMaterial = mpMaterial;
		rigidbody2D.drag          = mfDrag;
		rigidbody2D.angularDrag   = mfAngularDrag;
		rigidbody2D.isKinematic   = IsKinematic;
	}
	
	public void FlipObject ()
	{
		Vector3 v3Scale = transform.localScale;
		if (v3Scale.x >= 0) 
		{
			transform.localScale = new Vector3 (-v3Scale.x,v3Scale.y,v3Scale.z);
		} 
		else 
		{
			transform.localScale = new Vector3 (v3Scale.x * -1,v3Scale.y,v3Scale.z);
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
		mbPause = true;
	}

	public void OnResume()
	{
		mbPause = false;
	}
	#endregion
}
