using UnityEngine;

//this class handle scene overlay on level failed
public class LevelFailedSceneHandler : GUIItemsManager {
	private GameManager mGameManager;
	//game objects
	private GameObject moFailedTextImage;
	private GUIText mgtLevelNumber, mgtTargetScore, mgtScore, mgtBestScore;
	private bool mbTextAnimation;
	public float _fTextDScale, _fTextSmooth, _fTextDumping;
	private float mfScale, mfX;
	private Vector2 v2TextScale;
	
	//animation scripts
	private MenuItemEntryAnim mscrEntryLevelImage, mscrEntryFailedImage, mscrEntryTargetImage, mscrEntryYourImage, mscrEntryMenuBtn;
	private MenuItemExitAnim mscrExitLevelImage, mscrExitFailedImage, mscrExitTargetImage, mscrExitYourImage, mscrExitMenuBtn;
	
	
	#region SETUP SCREEN DATA
	/// <summary>
	/// setup the data in this screen (called on load screen)
	/// </summary>
	private void Start(){
		
		mGameManager = GameObject.Find("GameManager").GetComponent <GameManager>();
		
		Init();
	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
		
		//find gameobjects on scene
		mgtLevelNumber 		= transform.Find("LevelText").gameObject.GetComponent<GUIText>();
		mgtTargetScore 		= transform.Find("TargetText").gameObject.GetComponent<GUIText>();
		mgtScore 			= transform.Find("YourText").gameObject.GetComponent<GUIText>();
		mgtBestScore 		= transform.Find("BestText").gameObject.GetComponent<GUIText>();
		moFailedTextImage 	= transform.Find("FailedTextImage").gameObject;
		// The rest scale is saved before the wobble changes it.
		v2TextScale 		= moFailedTextImage.transform.localScale;
		
		
		//----------------------
		//get animation scripts
		
		//get entry scripts
		GameObject oTemp 	= transform.Find("LevelTextImage").gameObject;
		mscrEntryLevelImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitLevelImage	= oTemp.GetComponent<MenuItemExitAnim>();
		
		//get exit scripts
		oTemp 				= transform.Find("FailedTextImage").gameObject;
		mscrEntryFailedImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitFailedImage  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get entry scripts
		oTemp 		 = transform.Find("TargetTextImage").gameObject;
		mscrEntryTargetImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitTargetImage  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get exit scripts
		oTemp 	 = transform.Find("YourTextImage").gameObject;
		mscrEntryYourImage = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitYourImage  = oTemp.GetComponent<MenuItemExitAnim>();
		
		//get entry scripts
		oTemp 			 = transform.Find("MenuButton").gameObject;
		mscrEntryMenuBtn = oTemp.GetComponent<MenuItemEntryAnim>();
		mscrExitMenuBtn  = oTemp.GetComponent<MenuItemExitAnim>();
		//-------------------------
				
		//update all text data
		UpdateText();
		// The failed text wobble starts one second after load, behind the entry animations.
		Invoke("PlayTextAnimation",1.0f);
		
		//play sound
		Invoke ("PlayPopUpSound",mscrEntryLevelImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryFailedImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryTargetImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryYourImage	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrEntryMenuBtn	._InitialStartDelay);
	}
	#endregion
	#region UPDATE
	/// <summary>
	/// handle update
	/// </summary>
	private void Update () {
		//play failed text animation
		if (mbTextAnimation){
			// Damped wobble: the amplitude eases toward zero by Lerp each frame while the phase
			// advances by a fixed step per frame. The step is per frame, so the speed depends on
			// frame rate, and _fTextSmooth must not be zero.
			mfScale = Mathf.Lerp(mfScale, 0, Time.deltaTime * _fTextDumping);
			mfX 	+= 1.0f / _fTextSmooth;
			moFailedTextImage.transform.localScale = new Vector3(v2TextScale.x + mfScale * Mathf.Sin (mfX), v2TextScale.y + mfScale * Mathf.Sin (mfX), 1.0f);
				
			// Lerp never reaches zero exactly, so a small cutoff ends the wobble and restores the
			// saved rest scale.
			if (mfScale <= 0.00005f){
				moFailedTextImage.transform.localScale = new Vector3(v2TextScale.x, v2TextScale.y, 1.0f);
				mbTextAnimation = false;
			}
		}
		
	}
	/// <summary>
	/// play text animation
	/// </summary>
	private void PlayTextAnimation(){
		mfX 	 = 0.0f;
		mfScale  = _fTextDScale;
		mbTextAnimation = true;
	}
	#endregion
	#region ON SELECTED EVENT
	/// <summary>
	/// called when a GUI is selected (ON UP)
	/// </summary>
	/// <param name="item"></param>
	public override void OnSelectedEvent(GUIItem item){
	
		// Clicks are ignored until the manager has settled.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled){
			//switch gui name
			if (item.name == "MenuButton"){
				// The menu path sets the ad flag after the transition starts, while retry sets it
				// first; both end with the same flag value.
				OnMenuButtonClicked();
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
			}else if (item.name == "RetryButton"){	
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Deactivate;
				OnRetryButtonClicked();
			}
		}
	}
	/// <summary>
	/// called when button menu is clicked
	/// </summary>
	private void OnMenuButtonClicked(){
		mGameManager.PlayClickSound();
		// The gameplay screen is destroyed only when going to the main menu; retry reloads the
		// same level.
		mGameManager.DestroyGamePlayScreen();
		_screenManager.LoadScreen ("MainMenuScreen");
		PlaySoundOnExit();
	}
	
	/// <summary>
	/// called when retry button is clidk
	/// </summary>
	private void OnRetryButtonClicked(){
		mGameManager.PlayClickSound();
		_screenManager.closeScreenManager ();
		mGameManager.LoadLevel (mGameManager.LevelNumber);
		PlaySoundOnExit();
	}
	#endregion	
	#region UPDATE TEXT
	/// <summary>
	/// update text
	/// </summary>
	private void UpdateText(){
		mgtLevelNumber.text 	= string.Empty + mGameManager.LevelNumber;
		// The failed screen shows the target score so it can be compared with the score reached.
		mgtTargetScore.text 	= string.Empty + mGameManager.ScoreNeededToCompleteTheLevel;
		mgtScore.text 			= string.Empty + mGameManager.Score;
		mgtBestScore.text 		= string.Empty + DataHandler.GetLevelBestScore(mGameManager.LevelNumber);
	}
	#endregion
	#region PLAY POP SOUND
	/// <summary>
	/// play pop sound after animation is exited
	/// </summary>
	private void PlaySoundOnExit(){
		// Each exit pop is timed to its element's exit start delay.
		Invoke ("PlayPopUpSound",mscrExitLevelImage	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitFailedImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitTargetImage._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitYourImage	._InitialStartDelay);
		Invoke ("PlayPopUpSound",mscrExitMenuBtn	._InitialStartDelay);
	}
	/// <summary>
	/// play pop sound
	/// </summary>
	private void PlayPopUpSound(){
		mGameManager.PlayPopupSound();
	}
	#endregion
}
