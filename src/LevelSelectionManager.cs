/*
 * Builds and runs a level-selection screen: a wheel of four level-button sets that turns around a
 * point below the camera, with a background, a back button, an unlock button, a marker dot and
 * four page dots. Start schedules InstantiateLevelSet one second later, which spawns the objects
 * and starts fade-in and spin-in tweens. Those tweens call back to set flags that Update checks
 * before it accepts touches. Update turns finger drags into wheel rotation and snaps the wheel by
 * quarter turns through RotateClockWise. A release on the same collider that was pressed triggers
 * back, unlock or level start, each of which runs the exit tweens; their callbacks tear everything
 * down once.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelSelectionManager : MonoBehaviour
{
	/// <summary>
	/// Found by object name in Start; it supplies the level count, the click sound and scene or
	/// level loading.
	/// </summary>
	GameManager mGameManager = null;

	public Action _eBGInAction, _eBGOutAction;
	public Action _eBtnInAction, _eBtnOutAction;
	public Action _eLvlSheetInAction, _eLvlSheetOutAction;
	
	/// <summary>
	/// Ease curves passed to Animations.Fade and Animations.Rotate for the background, the buttons
	/// and the wheel, in and out.
	/// </summary>
	public _EaseType _eBGInActionType, _eBGOutActionType;
	public _EaseType _eBtnInActionType, _eBtnOutActionType;
	public _EaseType _eLvlSheetInActionType , _eLvlSheetOutActionType;
	/// <summary>
	/// The in time and delay drive all intro tweens; the out time and delay drive the exit fades,
	/// while the exit spin reuses the in time and delay.
	/// </summary>
	public float _fInActionTime, _fInDelay, _fOutActionTime,  _fOutDelay;

	/// <summary>
	/// Root of the wheel, whose children are the four sets; turning its z angle turns the wheel. It
	/// stays null until InstantiateLevelSet runs.
	/// </summary>
	GameObject moParent;

	public GameObject _oBackGround, _oBackbutton, _oUnlockLevels, _oDots;
	/// <summary>
	/// Prefabs for the four sets; InstantiateLevelSet reads indexes 0 to 3.
	/// </summary>
	public GameObject[]  moLvlSelectionBtnHolder;
	/// <summary>
	/// Index 0 of moArrDots is the moving marker, and indexes 1 to 4 are the fixed page dots, left
	/// to right.
	/// </summary>
	GameObject[] sets,moArrDots;
	GameObject moBackGround,moBackbutton,moUnlockLevelsButton;

	/// <summary>
	/// World-space pivot of the wheel, twice the orthographic size below the camera; touch angles
	/// are measured around it.
	/// </summary>
	Vector2 centre;
	/// <summary>
	/// miLevelUnlocked is one past the number of completed levels; buttons numbered up to it are
	/// playable.
	/// </summary>
	int miLevel, miLevelUnlocked;
	/// <summary>
	/// The down and current angles are Atan2 results in radians around the centre; mfHorizontalMove
	/// holds the last "Mouse X" axis reading taken during a drag.
	/// </summary>
	float mfRadius,mfHorizontalMove,mfDownAngle,mfCurrentAngle;

	/// <summary>
	/// The rotation and start flags gate touch input, the fade flags drive the alpha loops in
	/// Update, and the escape flag blocks a second exit.
	/// </summary>
	bool mbStartAnimationCompleted, mbEndAnimationComplted, mbRotationCompleted, mbFadin, mbFadOut, mbMoveDot, mbEscapePressed;
	public float  _fSpeed,_fDotHieght;
	/// <summary>
	/// Name of the collider hit when the touch began; a release acts only on a collider of the same
	/// name, and EndAnimationCallBack reads it to choose the back path.
	/// </summary>
	string strDownBtnName;
	
	/// <summary>
	/// v3Rotation is the wheel rotation at touch start and is the base for both dragging and
	/// snapping.
	/// </summary>
	Vector3 v3Rotation, v3TempRotation, posDown, posCurrent, v3DotPos;

	public Texture _tBackButtonNormal,_tBackButtonTap;
	public Texture _tUnlockButtonNormal,_tUnlockButtonTap;
	public Sprite _sDotActive;
	public Material _mButtonNormal,_mButtonTap;		
	Color col;

	bool mbLevelSetInstance;

	void Start()
	{
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		moArrDots = new GameObject[5];
		moParent = null;
		sets = new GameObject[4];
		mbRotationCompleted = true;
		mbEndAnimationComplted = false;
		mbStartAnimationCompleted = false;
		mfHorizontalMove = 0.0f;
		// For example, three completed levels make levels 1 to 4 playable.
		miLevelUnlocked = DataHandler.GetLevelCompleted() + 1;
		v3DotPos = Vector3.zero;
        col = new Color(255f,255f,255f,255f);
        // Until this runs, moParent is null and touch handling stays closed because
        // mbStartAnimationCompleted is still false.
        Invoke("InstantiateLevelSet",1f);
	}

	void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// mbEscapePressed is set by OnBackButtonClicked, so further Escape presses cannot
			// start the exit animation again. Before the wheel is built there is nothing to close.
			if(!mbEscapePressed && moParent != null)
			{
				strDownBtnName = "BackButton";
            	OnBackButtonClicked();
			}
        }
		// Touches are ignored while a snap tween or the intro is running.
		if(mbRotationCompleted && mbStartAnimationCompleted)
		{
			if(Input.touchCount >= 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					mfHorizontalMove = 0.0f;
					posDown = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					// Shifts the world point so it is relative to the wheel centre, which lets
					// Atan2 give the finger's angle around the pivot.
					posDown = new Vector3((posDown.x - centre.x),(posDown.y - centre.y),posDown.z);
					mfDownAngle = Mathf.Atan2(posDown.y,posDown.x);
					mfCurrentAngle = mfDownAngle;
					// The starting rotation is kept so that the drag adds the angle change to it
					// instead of adding it up frame by frame.
					v3Rotation = moParent.transform.localEulerAngles;
					v3TempRotation = v3Rotation;
					Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit;
		    	    if (Physics.Raycast (ray, out hit,20f))
			        {
						GameObject go = hit.collider.gameObject;
						if(go.name == "BackButton")
						{
							go.renderer.material.mainTexture = _tBackButtonTap;
						}
						else if(go.name == "UnlockLevels")
						{
							go.renderer.material.mainTexture = _tUnlockButtonTap;
						}
						else
						{
							// Level buttons are named "Button" plus a number, so Substring(6)
							// yields the number; "Button12" gives 12. Locked buttons get no
							// pressed material.
							int lvl = Convert.ToInt32(go.name.Substring(6));
							if(lvl <= miLevelUnlocked)
							{
								go.renderer.material = _mButtonTap;
							}
						}
						strDownBtnName = go.name;
					}	
				}
				if((Input.GetTouch(0).phase == TouchPhase.Moved) || (Input.GetTouch(0).phase == TouchPhase.Stationary))
				{
					posCurrent = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					posCurrent = new Vector3((posCurrent.x - centre.x),(posCurrent.y - centre.y),posCurrent.z);
					mfCurrentAngle = Mathf.Atan2(posCurrent.y,posCurrent.x);
					// The wheel follows the finger. If the touch began at 0 rad and is now at 0.5
					// rad, z grows by about 28.6 degrees.
					moParent.transform.localEulerAngles= new Vector3(v3Rotation.x,v3Rotation.y,v3Rotation.z + ((mfCurrentAngle - mfDownAngle)*Mathf.Rad2Deg));
					mfHorizontalMove = Input.GetAxis("Mouse X");
					 Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			        RaycastHit hit;
		    	    if (Physics.Raycast (ray, out hit,20f))
			        {
			        }
					else
					{
						// When the finger is off every collider, all buttons return to their
						// normal look, so the pressed state is dropped.
						SetDefaultTexture();
					}
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Vector3 currentPos = moParent.transform.localEulerAngles;
					// A turn of at least 50 degrees, or a fast leftward swipe, snaps a quarter
					// turn one way. The mirror case snaps the other way, and anything else springs
					// back to v3Rotation.
					if((((mfCurrentAngle - mfDownAngle)*Mathf.Rad2Deg >= 50f) || (mfHorizontalMove < -1.0f)))
					{
						RotateClockWise(false, currentPos);
					}
					else if((((mfCurrentAngle - mfDownAngle)*Mathf.Rad2Deg <= - 50f) || (mfHorizontalMove > 1.0f)))
					{
						if((((mfCurrentAngle - mfDownAngle)*Mathf.Rad2Deg < 0f)))
						{
							// Euler z reads back in 0 to 360, so a backward drag from below 90
							// wraps high. For example, starting at 0 and dragged to -30 reads as
							// 330, which is turned back into -30 so the tween takes the short way.
							if(v3TempRotation.z < 90f)
						{
								currentPos = new Vector3(0f,0f,-(360-(currentPos.z)));
						}
						}
						RotateClockWise(true, currentPos);
					}
					else
					{
						if((((mfCurrentAngle - mfDownAngle)*Mathf.Rad2Deg < 0f)))
						{
							if(v3TempRotation.z < 90f)
							{
								currentPos = new Vector3(0f,0f,-(360-(currentPos.z)));
							}
						}
						mbRotationCompleted = false;
						// The spring-back lasts 0.5 s, and its callback reopens input.
						Animations.Rotate(moParent, currentPos,v3Rotation, 0.5f,0.0f,_EaseType.easeInOutQuad,0,false,false, delegate(object obj1) 
                        {
                            RotationAnimationCallback(); 
                        });
					}
					Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit,20f))
                    {
						// Pressing and releasing on the same named collider acts as one click.
						if(hit.collider.name == strDownBtnName)
						{
							if(strDownBtnName == "BackButton")
							{
								hit.collider.gameObject.renderer.material.mainTexture = _tBackButtonNormal;
								OnBackButtonClicked();
							}
							else if(strDownBtnName == "UnlockLevels")
							{
								hit.collider.gameObject.renderer.material.mainTexture = _tUnlockButtonNormal;
								OnUnlockButtonClicked();
							}
							else
							{
								string levelButtonName = null;
								// Searches levels 1 to NumberOfLevels for the button name that was
								// pressed and records its number for OnLevelButtonClicked.
								for(int i = 1;i <= mGameManager.NumberOfLevels;i ++)
								{
									levelButtonName = "Button" + i ;
									if(strDownBtnName == levelButtonName)
									{
										hit.collider.gameObject.renderer.material = _mButtonNormal;
										miLevel = i;
										int idx = Convert.ToInt32(hit.collider.gameObject.name.Substring(6));
										if(idx <= miLevelUnlocked)
										{
											// Only unlocked levels start; a locked one just
											// returns to its normal material.
											StartCoroutine(OnLevelButtonClicked());
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Each non-"Holder" child of each set has a "Text" mesh whose alpha moves toward 1 at one
		// unit per second, and its other children's sprites get the same alpha. The flag clears
		// once any text reaches 1, and the dots take the last alpha computed.
		if(mbFadin)
		{
			foreach(Transform child in moParent.transform)
			{
				foreach(Transform childofchild in child)
				{
					if(childofchild.name == "Holder")
					{
					}
					else
					{
						col = childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color;
						col.a = Mathf.MoveTowards(col.a, 1f, Time.deltaTime);
						childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color = new Color(col.r,col.g,col.b,col.a);
						foreach(Transform child1 in childofchild)
						{
							if(child1.name != "Text")
							{
								child1.GetComponent<SpriteRenderer>().material.color = new Color(255, 255, 255, col.a);
							}
						}
						if(col.a == 1)
						{
							mbFadin = false;
						}
					}
				}
			}
			foreach(GameObject dotCount in moArrDots)
			{
				dotCount.GetComponent<SpriteRenderer>().material.color = new Color(255, 255, 255, col.a);
			}
		}
		// Mirrors the fade-in at 1.9 units per second, so full alpha reaches zero in about 0.53 s.
		if(mbFadOut)
		{
			foreach(Transform child in moParent.transform)
			{
				foreach(Transform childofchild in child)
				{
					if(childofchild.name == "Holder")
					{
					}
					else
					{
						col = childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color;
						col.a = Mathf.MoveTowards(col.a, 0f, Time.deltaTime * 1.9f);
						childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color = new Color(col.r,col.g,col.b,col.a);
						foreach(Transform child1 in childofchild)
						{
							if(child1.name != "Text")
							{
								child1.GetComponent<SpriteRenderer>().material.color = new Color(255, 255, 255, col.a);
							}
						}
						if(col.a == 0)
						{
							mbFadOut = false;
						}
					}
				}
			}
			foreach(GameObject dotCount in moArrDots)
			{
				dotCount.GetComponent<SpriteRenderer>().material.color = new Color(255, 255, 255, col.a);
			}
		}
		// The marker glides toward v3DotPos at 10 units per second and stops once it gets there.
		if(mbMoveDot)
		{
			moArrDots[0].transform.position = Vector3.MoveTowards(moArrDots[0].transform.position,v3DotPos,Time.deltaTime*10.0f);
			if(moArrDots[0].transform.position == v3DotPos)
			{
				mbMoveDot = false;
			}
		}
	}

	//Callback from the external interface when IAP is used. 
	private void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		if(receivedStatus == "false")
		{
		}
		else if(receivedStatus == "true")
		{
			switch(reqType)
			{
				case eEXTERNAL_REQ_TYPE.InAppConsumable:    //Consumable In-App
				{
                    switch (requestedId)
                    {
                        default:
                            break;
                    }
					break;
				}

				case eEXTERNAL_REQ_TYPE.InAppNonConsumable: //Non-Consumable In-App
				{
					switch(requestedId)
					{
						case "2": // Non-Consumable A
						{
							DataHandler.SetLevelLocked(false);
							DataHandler.SetLevelCompleted(mGameManager.NumberOfLevels); //Unlock all the levels after buy
							DisableUnlockLevelsButton();
							// Recomputed from storage after SetLevelCompleted; with N levels it
							// becomes N+1, so SetStar then removes every lock.
							miLevelUnlocked = DataHandler.GetLevelCompleted() + 1;	
							SetStar();
							break;
						}
					}
					break;
				}
			}
		}
	}
	
	private void OnBackButtonClicked()
	{
		// The flag is set before the exit starts so that Escape in Update cannot start it a second
		// time.
		mbEscapePressed = true;
		mGameManager.PlayClickSound();
		OutAnimationAction();
	}

	private void OnUnlockButtonClicked()
	{
		mGameManager.PlayClickSound();
		//For unlocking the levels
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", Receiver);

	}

	/// <summary>
	/// Starts the exit tweens, prepares gameplay, then yields so the level loads in a later frame;
	/// level 1 also shows the hand pointer.
	/// </summary>
	IEnumerator OnLevelButtonClicked()
	{
		mGameManager.PlayClickSound();
		OutAnimationAction();
		mGameManager.InitializeGamePlaySceneManagerMethod();
		yield return new WaitForSeconds(0.00002f);
		mGameManager.LoadLevel(miLevel);
		if(miLevel == 1)
		{
			mGameManager.CallShowHandPointer();
		}
	}
	/// <summary>
	/// Restores the normal look of the back button, the unlock button and every level button,
	/// leaving the "Holder" children as they are.
	/// </summary>
	void SetDefaultTexture()
	{
		moBackbutton.renderer.material.mainTexture = _tBackButtonNormal;
		moUnlockLevelsButton.renderer.material.mainTexture = _tUnlockButtonNormal;
		foreach(Transform child in moParent.transform)
		{
			foreach(Transform childofchild in child)
			{
				if(childofchild.name != "Holder")
				{
					childofchild.renderer.material = _mButtonNormal;
				}
			}
		}
	}

	void InstantiateLevelSet()
	{
		moParent = new GameObject();
		moParent.name = "LevelPageHolder";
		Vector3 pos = Camera.main.transform.position ;
		float levelSelectionBGSize = Camera.main.orthographicSize;
		// Equal to the centre computed below; it is used to place the sets and the dots.
		Vector2 relativePos = new Vector2(pos.x,pos.y - (levelSelectionBGSize * 2));
		moBackGround = (GameObject)Instantiate(_oBackGround,new Vector3(pos.x, pos.y, -2f), Quaternion.AngleAxis(180, Vector3.forward));
		// Fills the view: with size 5 and aspect 1.5, the background is 15 wide and 10 high.
		moBackGround.transform.localScale = new Vector3(levelSelectionBGSize * Camera.main.aspect * 2, levelSelectionBGSize * 2, 0.001f);
		moBackGround.name = _oBackGround.name;
		// Near the bottom left: with size 5 and aspect 1.5, the offsets are about -6.67 in x and
		// -3.33 in y from the camera.
		moBackbutton = (GameObject)Instantiate(_oBackbutton,new Vector3((pos.x - ((levelSelectionBGSize * Camera.main.aspect) - levelSelectionBGSize/6)), (pos.y - (levelSelectionBGSize - levelSelectionBGSize/3)), -4f), Quaternion.AngleAxis(180, Vector3.forward));
		moBackbutton.transform.localScale = new Vector3(levelSelectionBGSize/4, levelSelectionBGSize/4, 0.001f);
		moBackbutton.name = _oBackbutton.name;

		// Dividing by 0.55 puts the button above the camera: with size 5 and aspect 1.5, the
		// offsets are about +5.83 in x and +4.09 in y.
		moUnlockLevelsButton = (GameObject)Instantiate(_oUnlockLevels,new Vector3((pos.x + ((levelSelectionBGSize * Camera.main.aspect) - levelSelectionBGSize/3)), (pos.y - (levelSelectionBGSize - levelSelectionBGSize/(0.55f))), -4f), Quaternion.AngleAxis(180, Vector3.forward));
		moUnlockLevelsButton.transform.localScale = new Vector3(levelSelectionBGSize/2, levelSelectionBGSize/4, 0.001f);
		moUnlockLevelsButton.name = _oUnlockLevels.name;

		centre = new Vector2(pos.x,pos.y - (levelSelectionBGSize * 2));
		moParent.transform.position = new Vector3(centre.x,centre.y, -3f);
		v3Rotation = moParent.transform.localEulerAngles;
		// The radius equals the distance from the centre to the camera, so set 0, placed at the
		// camera position, sits at the top of the circle.
		mfRadius = levelSelectionBGSize * 2;

		Vector3 scale = moLvlSelectionBtnHolder[0].transform.localScale;
		GameObject go = (GameObject)(Instantiate(moLvlSelectionBtnHolder[0],new Vector3((pos.x), (pos.y), -3),Quaternion.identity));
		// Every set is scaled by its prefab scale times size/7. Sets 1, 2 and 3 sit on the circle
		// at angles pi, 2pi and 3pi/2, each with its own z turn.
		go.transform.localScale = new Vector3((scale.x * levelSelectionBGSize)/7, (scale.y * levelSelectionBGSize)/7, scale.z);
		go.transform.parent = moParent.transform;
		sets[0] = go;

		scale = moLvlSelectionBtnHolder[1].transform.localScale;
		go = (GameObject)(Instantiate(moLvlSelectionBtnHolder[1],new Vector3((relativePos.x + mfRadius * Mathf.Cos(Mathf.PI * (1))), (relativePos.y  + mfRadius * Mathf.Sin(Mathf.PI * (1))), -3),Quaternion.identity));
		go.transform.localScale = new Vector3((scale.x * levelSelectionBGSize)/7,(scale.y * levelSelectionBGSize)/7, scale.z);
		go.transform.localEulerAngles = new Vector3(0, 0, 90);
		go.transform.parent = moParent.transform;
		sets[1] = go;

		scale = moLvlSelectionBtnHolder[2].transform.localScale;
		go = (GameObject)(Instantiate(moLvlSelectionBtnHolder[2],new Vector3((relativePos.x + mfRadius * Mathf.Cos(Mathf.PI * (2))), (relativePos.y  + mfRadius * Mathf.Sin(Mathf.PI * (2))), -3),Quaternion.identity));
		go.transform.localScale = new Vector3((scale.x * levelSelectionBGSize)/7,(scale.y * levelSelectionBGSize)/7, scale.z);
		go.transform.localEulerAngles = new Vector3(0, 0, 270);
		go.transform.parent = moParent.transform;
		sets[2] = go;

		scale = moLvlSelectionBtnHolder[3].transform.localScale;
		go = (GameObject)(Instantiate(moLvlSelectionBtnHolder[3],new Vector3((relativePos.x + mfRadius * Mathf.Cos(3*Mathf.PI/2)), (relativePos.y  + mfRadius * Mathf.Sin(3*Mathf.PI/2)), -3),Quaternion.identity));
		go.transform.localScale = new Vector3((scale.x * levelSelectionBGSize)/7,(scale.y * levelSelectionBGSize)/7, scale.z);
		go.transform.localEulerAngles = new Vector3(0, 0, 180);
		go.transform.parent = moParent.transform;
		sets[3] = go;

		// The marker starts on the first page dot, slightly in front of it at z -3.1; the page
		// dots sit at x offsets of -3, -1, +1 and +3.
		moArrDots[0] = (GameObject)(Instantiate(_oDots,new Vector3((relativePos.x - 3), _fDotHieght, -3.1f),Quaternion.identity));
		moArrDots[0].GetComponent<SpriteRenderer>().sprite = _sDotActive;
		v3DotPos = moArrDots[0].transform.position;
		moArrDots[1] =(GameObject)(Instantiate(_oDots,new Vector3((relativePos.x - 3), _fDotHieght, -3),Quaternion.identity));
		moArrDots[2] =(GameObject)(Instantiate(_oDots,new Vector3((relativePos.x - 1), _fDotHieght, -3),Quaternion.identity));
		moArrDots[3] =(GameObject)(Instantiate(_oDots,new Vector3((relativePos.x + 1), _fDotHieght, -3),Quaternion.identity));
		moArrDots[4] =(GameObject)(Instantiate(_oDots,new Vector3((relativePos.x + 3), _fDotHieght, -3),Quaternion.identity));


		// InAnimationAction zeroes the text alpha first; SetStar then chooses between showing the
		// lock or the number and the stars.
		InAnimationAction();
		SetStar();


		// The unlock button exists only from here on, so the Custom build hides it here too.
		if(!DataHandler.GetLevelLocked() || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			DisableUnlockLevelsButton();
		}
	}

	/// <summary>
	/// The target is v3Rotation plus or minus 90, taken from the touch start rather than from the
	/// dragged angle, while the tween begins from currentPos.
	/// </summary>
	void RotateClockWise(bool bClockWise, Vector3 currentPos)
	{
		int nDegrees = 0;
		if(bClockWise)
		{
			nDegrees = -90;
		}
		else
		{
			nDegrees = 90;
		}
		Vector3 vel = new Vector3(v3Rotation.x,v3Rotation.y,v3Rotation.z + nDegrees);
		// The target z angle, rounded to whole degrees and taken below 360, picks which page dot
		// the marker moves to. The marker is then set there at once, so the dot glide in Update
		// has nothing left to do.
		switch(Mathf.RoundToInt(vel.z) % 360)
        {
            // For example, a start at 270 turned +90 gives 360, which becomes 0 and selects dot 1;
            // a start at 0 turned -90 gives -90, which selects dot 4.
            case 0:
			case 360:
				v3DotPos = new Vector3(moArrDots[1].transform.position.x,v3DotPos.y,v3DotPos.z);
                break;

            case 90:
				v3DotPos = new Vector3(moArrDots[2].transform.position.x,v3DotPos.y,v3DotPos.z);
                break;

            case -90:
			case 270:
				v3DotPos = new Vector3(moArrDots[4].transform.position.x,v3DotPos.y,v3DotPos.z);
                break;
			
			case 180:
				v3DotPos = new Vector3(moArrDots[3].transform.position.x,v3DotPos.y,v3DotPos.z);
				break;

            default:
				v3DotPos = new Vector3(moArrDots[4].transform.position.x,v3DotPos.y,v3DotPos.z);
                break;
        }
		moArrDots[0].transform.position = v3DotPos;
		mbRotationCompleted = false;
		Animations.Rotate(moParent, currentPos,vel, 0.5f,0.0f,_EaseType.easeInOutQuart,0,false,false, delegate(object obj1) 
        {
            RotationAnimationCallback(); 
        });
	}

	/// <summary>
	/// Reopens touch input once a snap or spring-back ends.
	/// </summary>
	private void RotationAnimationCallback()
	{
		mbRotationCompleted = true;
	}

	/// <summary>
	/// Every intro tween calls this, so the first tween to finish opens input.
	/// </summary>
	private void StartUpAnimationCallBack()
	{
		mbStartAnimationCompleted = true;
		mbRotationCompleted = true;
	}

	/// <summary>
	/// Every exit tween calls this; the guard makes teardown run once, and the back path
	/// initialises the scene manager first.
	/// </summary>
	private void EndAnimationCallBack()
	{
		if(!mbEndAnimationComplted)
		{
			if(strDownBtnName == "BackButton")
			{
					mGameManager.InitializeSceneManager();
					DestroyLevelSelectionSceneObjects();
			}
			else
			{
				DestroyLevelSelectionSceneObjects();
			}
			mbEndAnimationComplted = true;
		}
	}
	/// <summary>
	/// Destroys every object the screen created, then this component's own object.
	/// </summary>
	private void DestroyLevelSelectionSceneObjects()
	{
		Destroy(moBackbutton);
		Destroy(moUnlockLevelsButton);
		Destroy(moBackGround);
		foreach(GameObject child in sets)
		{
			Destroy(child);
		}
		foreach(GameObject child in moArrDots)
		{
			Destroy(child);
		}
		Destroy(moParent);
		Destroy(gameObject);
	}

	/// <summary>
	/// Zeroes the text alpha and raises mbFadin for the Update loop, then fades in the background
	/// and buttons, spins the wheel a full turn and fades in every set child.
	/// </summary>
	private void InAnimationAction()
	{
		foreach(Transform child in moParent.transform)
		{
			foreach(Transform childofchild in child)
			{
				if(childofchild.name == "Holder")
				{
				}
				else
				{
					Color c = childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color;
					childofchild.Find("Text").gameObject.GetComponent<TextMesh>().color = new Color(c.r,c.g,c.b,0);
				}
			}
		}
		mbFadin = true;

		Animations.Fade(moBackGround, 0f, 1f, _fInActionTime,_fInDelay,_eBGInActionType,0, false, false, delegate(object obj1)
        {
            StartUpAnimationCallBack();     
        });

		Animations.Fade(moBackbutton, 0f, 1f, _fInActionTime,_fInDelay,_eBtnInActionType,0, false, false, delegate(object obj1)
        {
            StartUpAnimationCallBack();     
        });

		Animations.Fade(moUnlockLevelsButton, 0f, 1f, _fInActionTime,_fInDelay,_eBtnInActionType,0, false, false, delegate(object obj1)
        {
            StartUpAnimationCallBack();     
        });

        mbRotationCompleted = false;
		Animations.Rotate(moParent, v3Rotation,new Vector3(v3Rotation.x,v3Rotation.y,v3Rotation.z + 360), _fInActionTime,_fInDelay,_eLvlSheetInActionType,0, false, false, delegate(object obj1)
        {
            StartUpAnimationCallBack();     
        });
        foreach(Transform child in moParent.transform)
		{
			foreach(Transform childofchild in child)
			{
				if(childofchild.name == "Holder")
				{
					Animations.Fade(childofchild.gameObject, 0f, 1f, _fInActionTime,_fInDelay,_eBGInActionType,0, false, false, delegate(object obj1)
			        {
			            StartUpAnimationCallBack();     
			        });
				}
				else
				{
					Animations.Fade(childofchild.gameObject, 0f, 1f, _fInActionTime,_fInDelay,_eBtnInActionType,0, false, false, delegate(object obj1)
			        {
			            StartUpAnimationCallBack();     
			        });
				}
			}
		}
	}

	/// <summary>
	/// Reverses the intro: it raises mbFadOut, fades everything out and spins the wheel a full turn
	/// the other way.
	/// </summary>
	private void OutAnimationAction()
	{
		mbFadOut = true;

		Animations.Fade(moBackGround, 1f, 0f, _fOutActionTime,_fOutDelay,_eBGOutActionType,0, false, false, delegate(object obj1)
        {
            EndAnimationCallBack();     
        });
		Animations.Fade(moBackbutton, 1f, 0f, _fOutActionTime,_fOutDelay,_eBtnOutActionType,0, false, false, delegate(object obj1)
        {
            EndAnimationCallBack();     
        });
		Animations.Fade(moUnlockLevelsButton, 1f, 0f, _fOutActionTime,_fOutDelay,_eBtnOutActionType,0, false, false, delegate(object obj1)
        {
            EndAnimationCallBack();     
        });

		Animations.Rotate(moParent, v3Rotation,new Vector3(v3Rotation.x,v3Rotation.y,v3Rotation.z - 360), _fInActionTime,_fInDelay,_eLvlSheetOutActionType,0, false, false, delegate(object obj1)
        {
            EndAnimationCallBack();     
        });
		
        foreach(Transform child in moParent.transform)
		{
			foreach(Transform childofchild in child)
			{
				if(childofchild.name == "Holder")
				{
					Animations.Fade(childofchild.gameObject, 1f, 0f, _fOutActionTime,_fOutDelay,_eBGOutActionType,0, false, false, delegate(object obj1)
			        {
			            EndAnimationCallBack();     
			        });
				}
				else
				{
					Animations.Fade(childofchild.gameObject, 1f, 0f, _fOutActionTime,_fOutDelay,_eBtnOutActionType,0, false, false, delegate(object obj1)
			        {
			            EndAnimationCallBack();     
			        });
				}
			}
		}
	}
	/// <summary>
	/// For each level button, shows the lock or the number based on miLevelUnlocked, and hides the
	/// star glows above the stored count. Two stars hide the third glow, and zero or any other
	/// count hides all three. It only hides glows and never shows them again.
	/// </summary>
	void SetStar()
	{
		foreach(Transform child in moParent.transform)
		{
			foreach(Transform childofchild in child)
			{
				if(childofchild.name != "Holder")
				{
					int levelIdx = Convert.ToInt32(childofchild.name.Substring(6));
					if(levelIdx <= miLevelUnlocked)
					{
					childofchild.Find("Lock").gameObject.SetActive(false);
					childofchild.Find("Text").gameObject.SetActive(true);
					}
					else
					{
						childofchild.Find("Lock").gameObject.SetActive(true);
						childofchild.Find("Text").gameObject.SetActive(false);
					}
					int star = DataHandler.GetLevelStar(levelIdx);
					Transform one = childofchild.Find("StartGlow1");
					Transform two = childofchild.Find("StartGlow2");
					Transform three = childofchild.Find("StartGlow3");

					if(star == 3)
					{
					}
					else if(star == 2)
					{
						three.gameObject.SetActive(false);
					}
					else if(star == 1)
					{
						two.gameObject.SetActive(false);
						three.gameObject.SetActive(false);
					}
					else
					{
						one.gameObject.SetActive(false);
						two.gameObject.SetActive(false);
						three.gameObject.SetActive(false);
					}
				}
			}
		}    
	}

	/// <summary>
	/// Called at build time when levels are already unlocked or the build is Custom, and after a
	/// purchase.
	/// </summary>
	void DisableUnlockLevelsButton()
	{
		moUnlockLevelsButton.SetActive(false);
	}
}
