/*
 * Drives a sprite-animated character. Each public Play* call picks one animation by setting its
 * flag, clearing the other flags and resetting the shared frame index, and Update then steps that
 * animation on its own timer. A throw plays forward while lifting the character, then plays
 * backward and hands over to the idle loop. Happy and sad also fall back to idle when they finish.
 * In edit mode the character is kept beside the object named "Ball" every frame, with stiff
 * kinematic physics until SwitchToPlayMode restores the values cached in Start.
 */
using UnityEngine;

public class Player : MonoBehaviour , IObject
{
	#region public_variables
	public Sprite[] _sarrThrow;
	public Sprite[] _sarrIdle;
	public Sprite[] _sarrHoldIdle;
	public Sprite[] _sarrHappy;
	public Sprite[] _sarrSad;
	public float    _fInterval;
	public float    _fIdleInterval;
	public float    _fHoldIdleSpeed;
	public float    _fHappyInterval;
	public float    _fSadInterval;
	public float    _fHeight;
	#endregion

	#region private_variables
	/// <summary>
	/// mfTime is when the sprite last changed and miIndex is the next sprite to show; every
	/// animation shares both, so each Play* call resets the index before a new array is read.
	/// </summary>
	float			mfTime = 0.0f;
	/// <summary>
	/// mfPosY is the resting height and mfBase the current, possibly lifted, height during a throw.
	/// </summary>
	float			mfPosY = 0.0f;
	float			mfBase = 0.0f;
	bool			mbThrow = false;
	bool			mbGoback = false;
	bool            mbIdle = false;
	bool            mbHoldIdle = false;
	bool			mbHappy;
	bool			mbSad;
	int 			miIndex = 0;
	bool			mbPause = false;

	PhysicsMaterial2D  mpMaterial;
	float              mfDrag;
	float              mfAngularDrag;
	bool			   mbIsEditMode;
	bool			   mbIsKinematic;
	SpriteRenderer     mSpriteRenderer;
	GameManager mGameManager;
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
	void Start ()
	{
		// Needs an object named "GameManager" with that component; GameObject.Find returns null
		// when none exists and the GetComponent call then throws.
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// Cached once so SwitchToPlayMode can restore these after SwitchToEditMode has overwritten
		// them.
		mbIsKinematic    = rigidbody2D.isKinematic;
		mpMaterial       = collider2D.sharedMaterial;
		mfDrag           = rigidbody2D.drag;
		mfAngularDrag    = rigidbody2D.angularDrag;
		miIndex  		 = 0;
		mfPosY   		 = transform.position.y;
		mbThrow  		 = false;
		mbGoback 		 = false;
		mSpriteRenderer  = gameObject.GetComponent<SpriteRenderer>();
		PlayHoldIdleAnimation();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pause only stops animation outside edit mode; while editing, both steps run even when
		// paused.
		if(!IsEditMode && !mbPause)
		{
			NormalBehaviour();
		}
		else if(IsEditMode)
		{
			EditUpdate();
			NormalBehaviour();
		}
	
	}

	void NormalBehaviour()
	{
		#region Idle
		// Idle and hold-idle loop forever, wrapping the index to 0 after the last sprite.
		if(mbIdle && Time.time - mfTime >= _fIdleInterval)
		{
			mSpriteRenderer.sprite = _sarrIdle[miIndex];
			miIndex++;
			mfTime = Time.time ;
			if(miIndex == _sarrIdle.Length)
			{
				miIndex = 0;
			}
		}
		
		if(mbHoldIdle && Time.time - mfTime >= _fHoldIdleSpeed)
		{
			mSpriteRenderer.sprite = _sarrHoldIdle[miIndex];
			miIndex++;
			mfTime = Time.time;
			if(miIndex == _sarrHoldIdle.Length)
			{
				miIndex = 0;
			}
		}
		#endregion
		// Each _fInterval seconds a new throw sprite shows; when the index reaches the array
		// length the forward pass ends and the return pass takes over without resetting miIndex.
		if(mbThrow)
		{
			if(Time.time - mfTime >= _fInterval)
			{
				mSpriteRenderer.sprite = _sarrThrow[miIndex];
				miIndex++;
				mfTime = Time.time ;
				if(miIndex == _sarrThrow.Length)
				{
					mbThrow  = false;
					mbGoback = true;
				}
			}

			// Up to index 4 the height eases toward mfPosY + _fHeight, then back down; Mathf.Lerp
			// clamps its factor, so at deltaTime 0.025 or more (40 fps or slower) it snaps
			// straight to the target.
			if(miIndex <= 4)
			{
				mfBase = Mathf.Lerp(mfBase, mfPosY + _fHeight , Time.deltaTime * 40.0f);
			}
			else
			{
				mfBase = Mathf.Lerp(mfBase, mfPosY , Time.deltaTime * 40.0f);
			}
			transform.position = new Vector3(transform.position.x, mfBase , 0);
		}

		// Plays the throw backward at 0.08 s per sprite: with 6 sprites, index 6 shows sprite 5,
		// then 4 down to 0, after which idle starts and the height snaps to mfPosY.
		if(mbGoback && Time.time - mfTime >= 0.08f)
		{
			mSpriteRenderer.sprite = _sarrThrow[miIndex - 1];
			miIndex--;
			mfTime   = Time.time ;
			if(miIndex == 0)
			{
				mbGoback = false;
				PlayIdleAnimation();
				transform.position = new Vector3(transform.position.x, mfPosY , 0);
			}
		}

		// Happy and sad play once; PlayIdleAnimation resets the index before it can run past the
		// array.
		if(mbHappy && Time.time - mfTime >= _fHappyInterval)
		{
			mSpriteRenderer.sprite = _sarrHappy[miIndex];
			miIndex++;
			mfTime = Time.time ;
			if(miIndex == _sarrHappy.Length)
			{
				PlayIdleAnimation();  
			}			
		}

		if(mbSad && Time.time - mfTime >= _fSadInterval)
		{
			mSpriteRenderer.sprite = _sarrSad[miIndex];
			miIndex++;
			mfTime = Time.time ;
			if(miIndex == _sarrSad.Length)
			{
				PlayIdleAnimation();    
			}
		}
	}

	void EditUpdate()
	{
		GameObject oBall = GameObject.Find("Ball");
		Vector2 vBallPosition = oBall.transform.position;
		// Only the scale's x sign is changed.
		Vector2 vPlayerScale = transform.localScale;
		
		// Example: HorizontalSize 20 and ball x 4 gives 4 <= 10, so the player stands at x 5.3,
		// 0.5 below the ball, with positive x scale.
		if(vBallPosition.x <= mGameManager.HorizontalSize/2)
		{
			transform.position = new Vector2(vBallPosition.x + 1.3f , vBallPosition.y - 0.5f);
			transform.localScale = new Vector3(Mathf.Abs(vPlayerScale.x),vPlayerScale.y,1);
		}
		else
		{
			transform.position = new Vector2(vBallPosition.x - 1.3f , vBallPosition.y - 0.5f);
			transform.localScale = new Vector3(Mathf.Abs(vPlayerScale.x) * -1, vPlayerScale.y,1);
		}
	}
	#endregion

	#region PublicFunctions
	/// <summary>
	/// Same placement as EditUpdate, but the side comes from pRight instead of which half the ball
	/// is in.
	/// </summary>
	public void ChangePositionAndOrientation(bool pRight)
	{
		GameObject oBall = GameObject.Find("Ball");
		Vector2 vBallPosition = oBall.transform.position;
		Vector2 vPlayerScale = transform.localScale;
		
		if(pRight)
		{
			transform.position = new Vector2(vBallPosition.x + 1.3f , vBallPosition.y - 0.5f);
			transform.localScale = new Vector3(Mathf.Abs(vPlayerScale.x),vPlayerScale.y,1);
		}
		else
		{
			transform.position = new Vector2(vBallPosition.x - 1.3f , vBallPosition.y - 0.5f);
			transform.localScale = new Vector3(Mathf.Abs(vPlayerScale.x) * -1, vPlayerScale.y,1);
		}
	}

	public void PlayThrowAnimation(float pfSpeed)
	{
		// Starts at index 1, so the first throw sprite is only shown again on the way back. The
		// resting height is taken where the player now stands, beside the ball.
		mfPosY   = transform.position.y;
		mfBase   = mfPosY;
		// pfSpeed becomes the seconds between forward throw frames and replaces the inspector
		// value for later throws too.
		_fInterval = pfSpeed;
		mbThrow    = true;
		mbIdle     = false;
		miIndex    = 1 ;
		mfTime     = Time.time ;
		mbSad      = false;
		mbHoldIdle = false;
		mbGoback   = false;
		mbHappy    = false;
	}

	public void PlayIdleAnimation()
	{
		miIndex = 0;
		mbIdle  = true;
		mbThrow = false;
		mbHoldIdle = false;
		mbHappy = false;
		mbGoback = false;
		mbSad    = false;
	}

	public void PlayHoldIdleAnimation()
	{
		miIndex = 0;
		mbHoldIdle  = true;
		mbThrow = false;
		mbIdle = false;
		mbGoback = false;
		mbSad    = false;
		mbHappy  = false;
	}

	public void PlayHappyAnimation()
	{
		miIndex = 0;
		mbHappy = true;
		mbIdle  = false;
		mbThrow = false;
		mbHoldIdle = false;
		mbSad = false;
		mbGoback = false;
	}

	public void PlaySadAnimation()
	{
		miIndex = 0;
		mbSad = true;
		mbIdle  = false;
		mbThrow = false;
		mbHoldIdle = false;
		mbHappy = false;
		mbGoback = false;
	}

	/// <summary>
	/// The cached play values are left untouched, so SwitchToPlayMode can put them back.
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
	
	/// <summary>
	/// Both branches negate the x scale, so each call mirrors the character.
	/// </summary>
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

	/// <summary>
	/// Outside edit mode this freezes the current animation frame; see Update.
	/// </summary>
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
