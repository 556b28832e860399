/*
 * Runs the level-complete overlay. Start finds child objects by name, fills the texts from
 * GameManager and DataHandler, and schedules everything with Invoke: the text pulse, one to three
 * star reveals, the golden ball reveal and the pop sounds. Each Play method sets an amplitude, a
 * phase and a flag, and Update then wobbles that element's scale until the amplitude fades. Star
 * reveals also spawn falling-star effects and a star camera. A button press, accepted only once
 * the manager is Settled, leaves the screen, schedules exit pops and later has Update drop the
 * effects and destroy them with the camera.
 */
using UnityEngine;

//this class handle scene overlay on level complete
public class LevelCompleteSceneHandler : GUIItemsManager {
	/// <summary>
	/// Found in Start by the scene object name "GameManager", so the overlay needs that object
	/// present when it loads.
	/// </summary>
	private GameManager mGameManager;
	/// <summary>
	/// Prefab cloned once per revealed star; the clones are kept in moArrStar.
	/// </summary>
	public GameObject _oStarEffect;
	/// <summary>
	/// Prefab camera cloned by InstantiateStar1 only; the clone is kept in moStarCamera and removed
	/// together with the star effects.
	/// </summary>
	public Camera _cStarCamera;
	private Camera moStarCamera;
	private GameObject moStar1, moStar2, moStar3, moBall, moMenuButton, moRetryButton, moNextButton, moCompleteTextImage;
	private GUIText mgtLevelNumber, mgtScore, mgtBestScore, mgtGoldenBall, mgtGoldenBallTotal;
	/// <summary>
	/// Each flag keeps one wobble or the falling-star movement running in Update; it is set by the
	/// matching Play or MoveStarsDown method and cleared when that motion ends.
	/// </summary>
	private bool mbTextAnimation, mbStar1Animation, mbStar2Animation, mbStar3Animation, mbGoldenBallAnimation,mbMoveStar;
	/// <summary>
	/// Tuning values: DScale is the starting wobble amplitude, Smooth divides the phase step added
	/// each frame, Dumping sets how fast the amplitude decays, the Delay values are seconds after
	/// Start, and _fStarEffectSpeed is world units per second for the falling effects.
	/// </summary>
	public float _fTextDScale, _fTextSmooth, _fTextDumping, _fStarDScale, _fStarSmooth, _fStarDumping, _fStar1Delay, _fStar2Delay, _fStar3Delay, _fGoldenBallDelay, _fStarEffectSpeed;
	/// <summary>
	/// Current amplitude (mfScale...) and sine phase (mfX...) of each wobble; each Play method
	/// resets its pair.
	/// </summary>
	private float mfScale, mfX, mfScaleStar1, mfXStar1, mfScaleStar2, mfXStar2, mfScaleStar3, mfXStar3, mfScaleGoldenBall, mfXGoldenball;
	/// <summary>
	/// Resting scales captured in Start; each wobble adds its offset to these and snaps back to
	/// them at the end.
	/// </summary>
	private Vector2 v2TextScale, v2Star1Scale, v2Star2Scale, v2Star3Scale, v2GoldenBallScale;
	/// <summary>
	/// World positions of the three star images, indexed 0 to 2 for Star1 to Star3.
	/// </summary>
	private Vector2[] v2ArrStarPos;
	/// <summary>
	/// Only the x and z of these entries are read later, to give each effect its drop target at y
	/// -1.
	/// </summary>
	private Vector3[] mv3ArrPosStar;
	private GameObject[] moArrStar;
	
	//animation scripts
	private MenuItemEntryAnim mscrEntryLevelImage, mscrEntryCompleteImage, mscrEntryStarImage, mscrEntryBallImage, mscrEntryScore, mscrEntryGoldenBall, mscrEntryMenuBtn;
	/// <summary>
	/// Only the _InitialStartDelay of these entry and exit scripts is read here, to time one pop
	/// sound to each item's animation.
	/// </summary>
	private MenuItemExitAnim mscrExitLevelImage, mscrExitCompleteImage, mscrExitStarImage, mscrExitBallImage, mscrExitScore, mscrExitGoldenBall, mscrExitMenuBtn;
	
	#region SETUP SCREEN DATA
	/// <summary>
	/// setup the data in this screen (called on load screen)
	/// </summary>
	private void Start(){
		mGameManager = GameObject.Find("GameManager").GetComponent <GameManager>();
		
		// Init comes from the GUIItemsManager base and runs before any child lookup.
		Init ();
	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
		
		//find gameobjects on scene
		mgtLevelNumber 		= transform.Find("LevelNumberText").gameObject.GetComponent<GUIText>();
		mgtScore 			= transform.Find("ScoreText").gameObject.GetComponent<GUIText>();
		mgtBestScore 		= transform.Find("BestText").gameObject.GetComponent<GUIText>();
		mgtGoldenBall 		= transform.Find("GoldenBallText").gameObject.GetComponent<GUIText>();
		mgtGoldenBallTotal 	= transform.Find("GoldenBallTextTotal").gameObject.GetComponent<GUIText>();
		moStar1 			= transform.Find("Star1").gameObject;
		moStar2 			= transform.Find("Star2").gameObject;
		moStar3 			= transform.Find("Star3").gameObject;
		moCompleteTextImage = transform.Find("CompleteTextImage").gameObject;
		moBall 				= transform.Find("Ball").gameObject;
		
		//----------------------
		//get animation scripts
		
		//get entry scripts
		GameObject oTemp 	= transform.Find("LevelTextImage").gameObject;
		// Each item carries both an entry and an exit animation script, read from the same object.
		mscrEntryLevelImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitLevelImage	= oTemp.GetComponent<MenuItemExitAnim>();
		
		//get exit scripts
		oTemp 				= transform.Find("CompleteTextImage").gameObject;
		mscrEntryCompleteImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitCompleteImage  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get entry scripts
		oTemp 		 = transform.Find("Star1BG").gameObject;
		mscrEntryStarImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitStarImage  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get exit scripts
		oTemp 	 			= transform.Find("BallBG").gameObject;
		mscrEntryBallImage 	= oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitBallImage 	= oTemp.GetComponent<MenuItemExitAnim>();
		
		//get entry scripts
		oTemp 		 = transform.Find("ScoreText").gameObject;
		mscrEntryScore = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitScore  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get exit scripts
		oTemp 	 = transform.Find("BallGained").gameObject;
		mscrEntryGoldenBall = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitGoldenBall  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get entry scripts
		oTemp 			 = transform.Find("MenuButton").gameObject;
		mscrEntryMenuBtn = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitMenuBtn  = oTemp.GetComponent<MenuItemExitAnim>();
		
		// The MenuButton object is kept as well, because DisableNextLevelButton moves it and edits
		// its animation end positions.
		moMenuButton = oTemp;
		//-------------------------
		
		moNextButton  = transform.Find("NextButton").gameObject;
		moRetryButton = transform.Find("RetryButton").gameObject;
		
		//-------------------
		//setup fireworks
		v2ArrStarPos = new Vector2[3];
		// Slot i of all three arrays belongs to star i+1.
		moArrStar = new GameObject[3];
		mv3ArrPosStar = new Vector3[3];
		
		//get world position
		v2ArrStarPos[0] = Camera.main.ViewportToWorldPoint(moStar1.transform.position);
		// The star objects' transform positions are fed to ViewportToWorldPoint as viewport
		// coordinates, giving the world x used for each effect.
		v2ArrStarPos[1] = Camera.main.ViewportToWorldPoint(moStar2.transform.position);
		v2ArrStarPos[2] = Camera.main.ViewportToWorldPoint(moStar3.transform.position);
		//--------------------
		
		//instance data
		v2TextScale 	= moCompleteTextImage.transform.localScale; 
		v2Star1Scale 	= moStar1.transform.localScale;
		v2Star2Scale 	= moStar2.transform.localScale;
		v2Star3Scale 	= moStar3.transform.localScale;
		v2GoldenBallScale = moBall.transform.localScale;
		
		//setup default state
		DisableGoldenBall();
		if (DataHandler.GetLevelGoldenBallCollected(mGameManager.LevelNumber)){
			Invoke("PlayGoldenBallAnimation",_fGoldenBallDelay);
		}
		DisableStars();
		if (mGameManager.LevelNumber == mGameManager.NumberOfLevels){
			DisableNextLevelButton();
		} 
		// Stars are revealed only after DisableStars, so StarAchieved alone decides which stars
		// appear.
		EnableStars(mGameManager.StarAchieved);
		UpdateText();
		// The level text pulse starts one second after load, whatever the star count.
		Invoke ("PlayTextAnimation",1.0f);

		//play sound
		Invoke ("PlayPopUpSound",mscrEntryLevelImage._InitialStartDelay);
		// Seven pops are scheduled, one at each entry animation's start delay, so every item pops
		// as it appears.
		Invoke ("PlayPopUpSound",mscrEntryCompleteImage	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryStarImage		._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryBallImage		._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryScore			._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryGoldenBall	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryMenuBtn		._InitialStartDelay);
	}
	#endregion
	#region ON SELECTED EVENT
	/// <summary>
	/// called when a GUI is selected (ON UP)
	/// </summary>
	/// <param name="item"></param>
	public override void OnSelectedEvent(GUIItem item){
	
		// Clicks are ignored unless the base manager state is Settled; items are told apart by
		// their GameObject names. Menu turns background full ads on; Retry and Next turn them off
		// before leaving.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled){
			
			//switch gui name
			if (item.name == "MenuButton"){
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
				OnMenuButtonClicked();
			}else if (item.name == "RetryButton"){	
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Deactivate;
				OnRetryButtonClicked();
			}else if (item.name == "NextButton"){
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Deactivate;
				OnNextButtonClicked();
			}	
		}
	}
	#endregion
	#region UPDATE
	/// <summary>
	/// handle update
	/// </summary>
	private void Update () {
		//play complete text animation
		if (mbTextAnimation){
			// Damped oscillation: Lerp keeps 1 - deltaTime*damping of the amplitude each frame,
			// and the phase grows 1/smooth per frame. With an amplitude of 0.5, damping 2 and
			// deltaTime 0.02, about 0.96 is kept per frame, so it falls below 0.00005 after about
			// 226 frames. Lerp clamps t, so deltaTime*damping of 1 or more zeroes it at once.
			mfScale = Mathf.Lerp(mfScale, 0, Time.deltaTime * _fTextDumping);
			mfX 	+= 1.0f / _fTextSmooth;
			moCompleteTextImage.transform.localScale = new Vector3(v2TextScale.x + mfScale * Mathf.Sin (mfX), v2TextScale.y + mfScale * Mathf.Sin (mfX), 1.0f);
				
			// Once the amplitude is tiny, the exact resting scale is restored so no small offset
			// stays.
			if (mfScale <= 0.00005f){
				moCompleteTextImage.transform.localScale = new Vector3(v2TextScale.x, v2TextScale.y, 1.0f);
				mbTextAnimation = false;
			}
		}

		//play star 1 animation
		if (mbStar1Animation){
			// The stars share the star tuning values but keep their own amplitude and phase, so
			// overlapping reveals wobble on their own.
			mfScaleStar1 = Mathf.Lerp(mfScaleStar1, 0, Time.deltaTime * _fStarDumping);
			mfXStar1 	+= 1.0f / _fStarSmooth;
			moStar1.transform.localScale = new Vector3(v2Star1Scale.x + mfScaleStar1 * Mathf.Sin (mfXStar1), v2Star1Scale.y + mfScaleStar1 * Mathf.Sin (mfXStar1), 1.0f);
				
			if (mfScaleStar1 <= 0.00005f){
				moStar1.transform.localScale = new Vector3(v2Star1Scale.x, v2Star1Scale.y, 1.0f);
				mbStar1Animation = false;
			}
		}
		
		//play star 2 animation
		if (mbStar2Animation){
			mfScaleStar2 = Mathf.Lerp(mfScaleStar2, 0, Time.deltaTime * _fStarDumping);
			mfXStar2 	+= 1.0f / _fStarSmooth;
			moStar2.transform.localScale = new Vector3(v2Star2Scale.x + mfScaleStar2 * Mathf.Sin (mfXStar2), v2Star2Scale.y + mfScaleStar2 * Mathf.Sin (mfXStar2), 1.0f);
				
			if (mfScaleStar2 <= 0.00005f){
				moStar2.transform.localScale = new Vector3(v2Star2Scale.x, v2Star2Scale.y, 1.0f);
				mbStar2Animation = false;
			}
		}
		
		//play star 3 animation
		if (mbStar3Animation){
			mfScaleStar3 = Mathf.Lerp(mfScaleStar3, 0, Time.deltaTime * _fStarDumping);
			mfXStar3 	+= 1.0f / _fStarSmooth;
			moStar3.transform.localScale = new Vector3(v2Star3Scale.x + mfScaleStar3 * Mathf.Sin (mfXStar3), v2Star3Scale.y + mfScaleStar3 * Mathf.Sin (mfXStar3), 1.0f);
				
			if (mfScaleStar3 <= 0.00005f){
				moStar3.transform.localScale = new Vector3(v2Star3Scale.x, v2Star3Scale.y, 1.0f);
				mbStar3Animation = false;
			}
		}
		
		//play golden ball animation
		if (mbGoldenBallAnimation){
			// The golden ball reuses the star damping and smoothing.
			mfScaleGoldenBall =  Mathf.Lerp(mfScaleGoldenBall, 0.0f, Time.deltaTime * _fStarDumping);
			mfXGoldenball 	 +=  1.0f / _fStarSmooth;
			moBall.transform.localScale = new Vector3(v2GoldenBallScale.x + mfScaleGoldenBall * Mathf.Sin (mfXGoldenball), v2GoldenBallScale.y + mfScaleGoldenBall * Mathf.Sin (mfXGoldenball), 1.0f);
				
			if (mfScaleGoldenBall <= 0.00005f){
				moBall.transform.localScale = new Vector3(v2GoldenBallScale.x, v2GoldenBallScale.y, 1.0f);
				mbGoldenBallAnimation = false;
			}
		}
		
		//move star effect down on click
		if (mbMoveStar){
			// The effects slide straight down to y -1, keeping their x and z. A slot stays null if
			// that star was not earned, and the null checks skip it.
			if (moArrStar[2]) moArrStar[2].transform.position = Vector3.MoveTowards(moArrStar[2].transform.position, new Vector3(mv3ArrPosStar[2].x, -1.0f, mv3ArrPosStar[2].z), Time.deltaTime * _fStarEffectSpeed);
			if (moArrStar[1]) moArrStar[1].transform.position = Vector3.MoveTowards(moArrStar[1].transform.position, new Vector3(mv3ArrPosStar[1].x, -1.0f, mv3ArrPosStar[1].z), Time.deltaTime * _fStarEffectSpeed);
			// Only effect 0 decides when the drop ends. Exact equality is reached because
			// MoveTowards returns the target once it is within the step. With no star earned, slot
			// 0 is null and the flag stays set.
			if (moArrStar[0]){
				moArrStar[0].transform.position = Vector3.MoveTowards(moArrStar[0].transform.position, new Vector3(mv3ArrPosStar[0].x, -1.0f, mv3ArrPosStar[0].z), Time.deltaTime * _fStarEffectSpeed);
				//stop everything
				if (Vector3.Distance(moArrStar[0].transform.position,new Vector3(mv3ArrPosStar[0].x, -1.0f, mv3ArrPosStar[0].z)) == 0.0f){ 
					DestroyStarEffectWithCamera();
					mbMoveStar = false;
				}
			}
		}
	}
	#endregion
	#region PLAY ANIMATION 
	/// <summary>
	/// play text animation
	/// </summary>
	private void PlayTextAnimation(){
		// The phase restarts at 0, so sin starts at 0 and the first frame begins from the resting
		// scale.
		mfX 	 = 0.0f;
		mfScale  = _fTextDScale;
		mbTextAnimation = true;
	}
	/// <summary>
	/// play star 1 animation
	/// </summary>
	private void PlayStar1Animation(){
		
		mGameManager.PlayStar1Sound();
		moStar1.SetActive(true);
		mfXStar1 	 = 0.0f;
		mfScaleStar1  = _fStarDScale;
		mbStar1Animation = true;
		// Star 1 also creates the star camera. Every non-zero star count schedules star 1, so the
		// camera exists whenever any effect does.
		InstantiateStar1();
	}
	/// <summary>
	/// play star 2 animation
	/// </summary>
	private void PlayStar2Animation(){
		
		mGameManager.PlayStar2Sound();
		moStar2.SetActive(true);
		mfXStar2 	 = 0.0f;
		mfScaleStar2  = _fStarDScale;
		mbStar2Animation = true;
		InstantiateStar2();
	}
	/// <summary>
	/// play star 3 animation
	/// </summary>
	private void PlayStar3Animation(){
		
		mGameManager.PlayStar3Sound();
		moStar3.SetActive(true);
		mfXStar3 	 = 0.0f;
		mfScaleStar3  = _fStarDScale;
		mbStar3Animation = true;
		InstantiateStar3();
	}
	/// <summary>
	/// play golden ball animation
	/// </summary>
	private void PlayGoldenBallAnimation(){
		
		// The golden ball reuses the third star's sound and the star amplitude.
		mGameManager.PlayStar3Sound();
		moBall.SetActive(true);
		mfXGoldenball 		= 0.0f;
		mfScaleGoldenBall 	= _fStarDScale;
		mbGoldenBallAnimation = true;
	}
	#endregion
	#region ON SELECTED GUI
	/// <summary>
	/// called when button menu is clicked
	/// </summary>
	private void OnMenuButtonClicked(){
		// The effects start falling at the star background's exit delay, in step with its exit
		// animation.
		Invoke("MoveStarsDown",mscrExitStarImage._InitialStartDelay);
		mGameManager.PlayClickSound();
		mGameManager.DestroyGamePlayScreen();
		_screenManager.LoadScreen ("MainMenuScreen");
		PlaySoundOnExit();
	}
	
	/// <summary>
	/// called when retry button is clidk
	/// </summary>
	private void OnRetryButtonClicked(){
		Invoke("MoveStarsDown",mscrExitStarImage._InitialStartDelay);
		mGameManager.PlayClickSound();
		_screenManager.closeScreenManager ();
		mGameManager.LoadLevel (mGameManager.LevelNumber);
		PlaySoundOnExit();
	}
	
	/// <summary>
	/// called when next button is clicked
	/// </summary>
	private void OnNextButtonClicked(){
		Invoke("MoveStarsDown",mscrExitStarImage._InitialStartDelay);
		mGameManager.PlayClickSound();
		_screenManager.closeScreenManager ();
		// The Next button is disabled when LevelNumber equals NumberOfLevels, so this only runs
		// below the last level.
		mGameManager.LoadLevel (mGameManager.LevelNumber +1);
		PlaySoundOnExit();
	}
	#endregion
	#region UPDATE TEXT
	/// <summary>
	/// update text
	/// </summary>
	private void UpdateText(){
		// Concatenating with string.Empty turns each number into its text form.
		mgtLevelNumber.text 	= string.Empty + mGameManager.LevelNumber;
		mgtScore.text 			= string.Empty + mGameManager.Score;
		mgtBestScore.text 		= string.Empty + DataHandler.GetLevelBestScore(mGameManager.LevelNumber);
		mgtGoldenBall.text 		= string.Empty + DataHandler.GetGoldenBallCollected();
		mgtGoldenBallTotal.text = string.Empty + mGameManager.TotalGoldenBall;
	}
	#endregion
	#region PLAY CHEERING EFFECT
	/// <summary>
	/// golden ball 
	/// </summary>
	private void DisableGoldenBall(){
		moBall.SetActive(false);
	}
	/// <summary>
	/// default state
	/// </summary>
	private void DisableStars(){
		moStar1.SetActive(false);
		moStar2.SetActive(false);
		moStar3.SetActive(false);
	}
	/// <summary>
	/// enable stars in this sceme based on stars gained
	/// </summary>
	/// <param name="piStar"></param>
	private void EnableStars(int piStar){
		// Star reveals add up: 2 stars schedules stars 1 and 2, each at its own delay from Start.
		// Any value other than 1, 2 or 3 schedules nothing and leaves all stars hidden.
		switch (piStar){
			
		case 1:	
			Invoke("PlayStar1Animation",_fStar1Delay);
			break;
		case 2:
			Invoke("PlayStar1Animation",_fStar1Delay);
			Invoke("PlayStar2Animation",_fStar2Delay);
			break;
		case 3:
			Invoke("PlayStar1Animation",_fStar1Delay);
			Invoke("PlayStar2Animation",_fStar2Delay);	
			Invoke("PlayStar3Animation",_fStar3Delay);	
		break;
		}
		
	}
	#endregion
	#region PLAY STAR EFFECTS 
	/// <summary>
	/// => instance star (effect on win game)
	/// </summary>
	private void InstantiateStar1(){
		// The star camera is cloned at the main camera's position with no rotation.
		Vector3 v3CameraPos = Camera.main.transform.position;
		moStarCamera = (Camera) Instantiate(_cStarCamera,new Vector3(v3CameraPos.x, v3CameraPos.y, v3CameraPos.z), Quaternion.identity);
		
		//instance star effect
		Vector3 v3StarPos = v2ArrStarPos[0];	
		// The effect starts at the star's world x, at y 20.8 and z -1, and is kept in slot 0 for
		// the drop in Update.
		moArrStar[0] = (GameObject) Instantiate(_oStarEffect,new Vector3(v3StarPos.x, 20.8f, -1.0f),Quaternion.identity);
		mv3ArrPosStar[0] = new Vector3(v3StarPos.x, 23.0f, -1.0f);
	}
	/// <summary>
	/// Star 2's effect starts one unit higher, at y 21.8.
	/// </summary>
	private void InstantiateStar2(){
		Vector3 v3StarPos = v2ArrStarPos[1];
		moArrStar[1] = (GameObject) Instantiate(_oStarEffect,new Vector3(v3StarPos.x, 21.8f, -1.0f),Quaternion.identity);
		mv3ArrPosStar[1] = new Vector3(v3StarPos.x, 23.0f, -1.0f);
	}
	/// <summary>
	/// Star 3's effect uses the same start height as star 1.
	/// </summary>
	private void InstantiateStar3(){
		Vector3 v3StarPos = v2ArrStarPos[2];
		moArrStar[2] = (GameObject) Instantiate(_oStarEffect,new Vector3(v3StarPos.x, 20.8f, -1.0f),Quaternion.identity);
		mv3ArrPosStar[2] = new Vector3(v3StarPos.x, 23.0f, -1.0f);
	}
	
	/// <summary>
	/// Unity's object-to-bool check skips slots that are null or already destroyed. The camera
	/// clone is removed through its StarEffectCamera component.
	/// </summary>
	private void DestroyStarEffectWithCamera(){
		//destroy effect
		foreach (GameObject oCurStar in moArrStar){
			if (oCurStar) Destroy(oCurStar);
		} 
		//destroy camera image
		if (moStarCamera) moStarCamera.GetComponent<StarEffectCamera>().DestroySelf();
	}
	#endregion
	#region MOVE STAR DOWN
	/// <summary>
	/// move star down
	/// </summary>
	private void MoveStarsDown(){
		// Update watches this flag from now on, until effect 0 reaches y -1.
		mbMoveStar = true;
	}
	#endregion
	#region PLAY POP SOUND
	/// <summary>
	/// play pop sound after animation is exited
	/// </summary>
	private void PlaySoundOnExit(){
		// Pops are scheduled at each exit animation's delay, matching the pops on entry.
		Invoke ("PlayPopUpSound",mscrExitLevelImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitCompleteImage	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitStarImage		._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitBallImage		._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitScore			._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitGoldenBall		._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitMenuBtn		._InitialStartDelay);
		
	}
	/// <summary>
	/// play pop sound
	/// </summary>
	private void PlayPopUpSound(){
		mGameManager.PlayPopupSound();
	}
	#endregion
	#region DISABLE NEXT LEVEL BUTTON
	/// <summary>
	/// disable next level button
	/// </summary>
	private void DisableNextLevelButton(){
		// On the last level the Next button is hidden, and Menu and Retry move to x 0.4 and 0.6.
		// Their entry and exit end positions get the same x, so their animations keep them there.
		Vector3 v3Temp = moMenuButton.transform.position;
		moMenuButton.transform.position = new Vector3(0.4f, v3Temp.y, v3Temp.z);
		
		v3Temp = moMenuButton.GetComponent<MenuItemEntryAnim>()._EndPos;
		moMenuButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3(0.4f, v3Temp.y, v3Temp.z);
		
		v3Temp = moMenuButton.GetComponent<MenuItemExitAnim>()._EndPos;
		moMenuButton.GetComponent<MenuItemExitAnim>()._EndPos  = new Vector3(0.4f, v3Temp.y, v3Temp.z);
		
		v3Temp = moRetryButton.transform.position;
		moRetryButton.transform.position = new Vector3(0.6f, v3Temp.y, v3Temp.z);
		
		v3Temp = moRetryButton.GetComponent<MenuItemEntryAnim>()._EndPos;
		moRetryButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3(0.6f, v3Temp.y, v3Temp.z);
		
		v3Temp = moRetryButton.GetComponent<MenuItemExitAnim>()._EndPos;
		moRetryButton.GetComponent<MenuItemExitAnim>()._EndPos  = new Vector3(0.6f, v3Temp.y, v3Temp.z);
		
		// Hiding Next also means OnSelectedEvent can no longer be reached with LevelNumber+1
		// beyond NumberOfLevels.
		moNextButton.SetActive (false);
	}
	#endregion
	
}
