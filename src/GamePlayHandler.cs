/*
 * Drives the in-game HUD: it shows level, score and target score, swaps three ball icons between
 * enabled and disabled textures, and routes the pause and retry buttons and the Escape key to the
 * GameManager found in Start. It also plays two one-shot overlays, set up by PlayHelpAnimation and
 * PlayFailedText and stepped each frame in Update: an arrow and text that bob and fade in then
 * out, and a failed text that slides and fades. Start must run before any public method, since
 * they use the references it fills. Both overlays freeze while the game is paused.
 */
using UnityEngine;

public class GamePlayHandler : GUIItemsManager 
{
	private GameManager mGameManager;
	
	private GameObject moPauseButton;
	private GameObject moRetryButton;
	private GameObject moText;
	private GameObject moArrow;
	private GameObject moFailedText;
	
	private GUIText mgtLevelText;
	private GUIText mgtScoreText;
	private GUIText mgtTargetScoreText;
	
	private GUITexture mgtBall1;
	private GUITexture mgtBall2;
	private GUITexture mgtBall3;
	
	private GUITexture mgtText;
	private GUITexture mgtArrow;	
	private GUITexture mgtFailedText;
	
	private MenuItemEntryAnim scrPauseEntry;
	private MenuItemEntryAnim scrRetryEntry;
	private MenuItemExitAnim scrPauseExit;
	private MenuItemExitAnim scrRetryExit;
	
	private GUIItemButton mGUIItemBtnPause;
	private GUIItemButton mGUIItemBtnRetry;
	
	public Texture2D _tBallDisable;
	public Texture2D _tBallEnabled;
	
	public Texture2D _tPauseBtnNormal;
	public Texture2D _tPauseBtnTap;
	public Texture2D _tRetryBtnNormal;
	public Texture2D _tRetryBtnTap;
	
	/// <summary>
	/// Help overlay state: mbHelpAnimation runs it, mbFadeIn picks the fade direction, and mbUp
	/// picks the bob direction.
	/// </summary>
	bool mbHelpAnimation = false;
	bool mbFadeIn;
	bool mbUp;
	
	/// <summary>
	/// Failed-text state mirrors the help flags, but needs no direction flag because its shift only
	/// rises.
	/// </summary>
	bool mbFailedText = false;
	bool mbFailedFadeIn;
	
	/// <summary>
	/// Help tunables: alpha change per second in and out, the height added to the arrow's y at the
	/// top of a bob, and bob speed per second.
	/// </summary>
	public float _fFadeInSpeed;
	public float _fFadeOutSpeed;
	public float _fShift;
	public float _fSpeed;
	
	public float _fFailedFadeInSpeed;
	public float _fFailedFadeOutSpeed;
	public float _fFailedShift;
	public float _fFailedSpeed;
	
	/// <summary>
	/// Added to x and y of every start and end scale of both buttons' entry and exit animations
	/// when the aspect test in Start passes.
	/// </summary>
	public float _fButtonDSize;
	
	/// <summary>
	/// Offsets are added to positions saved in Start rather than to the current position, so
	/// repeated frames never accumulate drift.
	/// </summary>
	float mfShift = 0;
	float mfFailedShift = 0;
	
	/// <summary>
	/// Working colours whose alpha Update steps; their RGB is read from the textures in Start.
	/// </summary>
	Color mcColor;
	Color mcFailedColor;
	
	Vector3 mv3PosArrow;
	Vector3 mv3FailedTextPos;
	
	void Start () 
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
		
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		Init();
		
		// Children are found by name, so renaming LevelText, Ball1, PauseButton or the other
		// children breaks these lookups.
		mgtLevelText = transform.Find("LevelText").gameObject.GetComponent<GUIText>();
		mgtScoreText = transform.Find("ScoreText").gameObject.GetComponent<GUIText>();
		mgtTargetScoreText = transform.Find("TargetScoreText").gameObject.GetComponent<GUIText>();
		
		mgtBall1 = transform.Find("Ball1").gameObject.GetComponent<GUITexture>();
		mgtBall2 = transform.Find("Ball2").gameObject.GetComponent<GUITexture>();
		mgtBall3 = transform.Find("Ball3").gameObject.GetComponent<GUITexture>();		
		
		mGUIItemBtnPause = transform.Find("PauseButton").gameObject.GetComponent<GUIItemButton>();
		mGUIItemBtnRetry = transform.Find("RetryButton").gameObject.GetComponent<GUIItemButton>();
		
		moPauseButton = transform.Find("PauseButton").gameObject;
		moRetryButton = transform.Find("RetryButton").gameObject;
		
		scrPauseEntry = moPauseButton.GetComponent<MenuItemEntryAnim>();
		
		scrRetryEntry = moRetryButton.GetComponent<MenuItemEntryAnim>();
		scrPauseExit = moPauseButton.GetComponent<MenuItemExitAnim>();
		scrRetryExit = moRetryButton.GetComponent<MenuItemExitAnim>();
		
		// Exact float comparison: only an aspect equal to this value keeps the authored scales.
		// Otherwise, with _fButtonDSize 0.2, a scale of (1, 1, 1) becomes (1.2, 1.2, 1).
		if (Camera.main.aspect != 1.3333334F)
		{
			Vector3 v3Scale = scrPauseEntry._StartScale;
			scrPauseEntry._StartScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrPauseEntry._EndScale;
			scrPauseEntry._EndScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrRetryEntry._StartScale;
			scrRetryEntry._StartScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrRetryEntry._EndScale;
			scrRetryEntry._EndScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrPauseExit._StartScale;
			scrPauseExit._StartScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrPauseExit._EndScale;
			scrPauseExit._EndScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrRetryExit._StartScale;
			scrRetryExit._StartScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
			
			v3Scale = scrRetryExit._EndScale;
			scrRetryExit._EndScale = new Vector3(v3Scale.x + _fButtonDSize, v3Scale.y + _fButtonDSize, v3Scale.z);
		}
		
		moText = transform.Find("ArrowText").gameObject;
		moArrow = transform.Find("Arrow").gameObject;
		moFailedText = transform.Find("FailedText").gameObject;
		
		mgtText = moText.GetComponent<GUITexture>();
		mgtArrow = moArrow.GetComponent<GUITexture>();
		mgtFailedText = moFailedText.GetComponent<GUITexture>();
		
		// The arrow takes the text's colour here, and the saved positions are the bases the
		// overlays return to.
		mcColor = mgtText.color;
		mv3PosArrow = moArrow.transform.position;
		
		mcFailedColor = mgtFailedText.color;
		mv3FailedTextPos = moFailedText.transform.position;
	}
	
	void Update () 
	{
		// Escape pauses only from live play, the same checks as the pause button except that the
		// manager state is not tested.
		if (Input.GetKeyDown(KeyCode.Escape) &&
			mGameManager.IsPaused == false && 
			mGameManager.IsLevelFailed == false && 
			mGameManager.IsLevelCompleted == false)
		{
			OnPauseButtonClicked();	
		}
		
		// Nothing below runs while paused, so both overlays hold their current alpha and position
		// until play resumes.
		if (mGameManager.IsPaused == false)
		{
			if (mbHelpAnimation == true)
			{				
				if (mbUp == true)
				{
					// MoveTowards stops exactly on its target, so the equality tests are reliable.
					// With _fShift 0.05 and _fSpeed 0.1 the arrow reaches the top in 0.5 seconds.
					mfShift = Mathf.MoveTowards(mfShift, _fShift, Time.deltaTime * _fSpeed);
					
					if (mfShift == _fShift)
						mbUp = false;
				}
				else
				{
					mfShift = Mathf.MoveTowards(mfShift, 0, Time.deltaTime * _fSpeed);
					
					if (mfShift == 0)
						mbUp = true;
				}
				
				moArrow.transform.position = new Vector3(mv3PosArrow.x, mv3PosArrow.y + mfShift, mv3PosArrow.z);
				
				// The fade rises to alpha 1 once, then falls; reaching 0 ends the whole overlay
				// while the bob keeps running until then.
				if (mbFadeIn == true)
				{			
					mcColor.a = Mathf.MoveTowards(mcColor.a, 1, Time.deltaTime * _fFadeInSpeed);
					mgtArrow.color = new Color(mcColor.r, mcColor.g, mcColor.b, mcColor.a);
					mgtText.color = new Color(mcColor.r, mcColor.g, mcColor.b, mcColor.a);	
									
					if (mcColor.a == 1)
						mbFadeIn = false;
				}
				else
				{
					mcColor.a = Mathf.MoveTowards(mcColor.a, 0, Time.deltaTime * _fFadeOutSpeed);
					mgtArrow.color = new Color(mcColor.r, mcColor.g, mcColor.b, mcColor.a);
					mgtText.color = new Color(mcColor.r, mcColor.g, mcColor.b, mcColor.a);	
					
					if (mcColor.a == 0)
					{
						// mbFadeIn is reset here so that the next play starts with a fade in.
						mbFadeIn = true;
						mbHelpAnimation = false;
						
						moText.SetActive(false);
						moArrow.SetActive(false);
					}
				}
			}
			
			if (mbFailedText == true)
			{				
				// Unlike the help arrow, this shift rises once to _fFailedShift and then stays
				// there.
				mfFailedShift = Mathf.MoveTowards(mfFailedShift, _fFailedShift, Time.deltaTime * _fFailedSpeed);
				
				
				if (mbFailedFadeIn == true)
				{			
					mcFailedColor.a = Mathf.MoveTowards(mcFailedColor.a, 1, Time.deltaTime * _fFailedFadeInSpeed);
					mgtFailedText.color = new Color(mcFailedColor.r, mcFailedColor.g, mcFailedColor.b, mcFailedColor.a);
						
					if (mcFailedColor.a == 1)
						mbFailedFadeIn = false;
				}
				else
				{
					mcFailedColor.a = Mathf.MoveTowards(mcFailedColor.a, 0, Time.deltaTime * _fFailedFadeOutSpeed);
					mgtFailedText.color = new Color(mcFailedColor.r, mcFailedColor.g, mcFailedColor.b, mcFailedColor.a);
					
					if (mcFailedColor.a == 0)
					{
						mbFailedFadeIn = true;
						mbFailedText = false;
						
						moFailedText.SetActive(false);
					}
				}
				
				// The position is still written in the frame the text is hidden.
				moFailedText.transform.position = new Vector3(mv3FailedTextPos.x, mv3FailedTextPos.y + mfFailedShift, mv3FailedTextPos.z);
			}
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Buttons act only during live play with the manager Settled; any other item name falls
		// through and does nothing.
		if (mGameManager.IsPaused == false && 
			mGameManager.IsLevelFailed == false && 
			mGameManager.IsLevelCompleted == false &&
			meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{	
			if (item.name == "PauseButton")
			{
				OnPauseButtonClicked();
				return;
			}
			else if (item.name == "RetryButton")
			{
				OnRetryButtonClicked();
				return;
			}
		}
	}
	
	void OnPauseButtonClicked()
	{
		// The selected-state textures are switched to the normal images before the pause popup
		// opens.
		SetSameImage();
		
		mGameManager.PlayClickSound();
		
		mGameManager.InitializePausedPopUp();
		mGameManager.PauseObjects();
	}
	
	void OnRetryButtonClicked()
	{
		mGameManager.PlayClickSound();
		
		// Retry reloads the level whose number GameManager currently holds.
		mGameManager.LoadLevel(mGameManager.LevelNumber);
	}
	
	public void UpdateLevelText(int piLevel)
	{
		// Concatenating with an empty string yields the integer's decimal text.
		mgtLevelText.text = "" + piLevel;
	}
	
	public void UpdateTargetScoreText(int piScore)
	{
		mgtTargetScoreText.text = "" + piScore;
	}
	
	public void UpdateScoreText(int piScore)
	{
		mgtScoreText.text = "" + piScore;
	}
	
	public void DisableBall(int piBallNumber)
	{	
		// Ball numbers outside 1 to 3 are ignored.
		switch(piBallNumber)
		{
			case 1:
				mgtBall1.texture = _tBallDisable;
				break;
			case 2:
				mgtBall2.texture = _tBallDisable;
				break;
			case 3:
				mgtBall3.texture = _tBallDisable;
				break;
			default:
				break;
		}
	}
	
	public void EnableBalls()
	{
		mgtBall1.texture = _tBallEnabled;
		mgtBall2.texture = _tBallEnabled;
		mgtBall3.texture = _tBallEnabled;
	}
	
	/// <summary>
	/// With the normal image as the selected state, a tapped button looks unpressed;
	/// SetOriginalImage restores the tap images.
	/// </summary>
	public void SetSameImage()
	{
		mGUIItemBtnPause._texSelectedState = _tPauseBtnNormal;
		mGUIItemBtnRetry._texSelectedState = _tRetryBtnNormal;
	}
	
	public void SetOriginalImage()
	{
		mGUIItemBtnPause._texSelectedState = _tPauseBtnTap;
		mGUIItemBtnRetry._texSelectedState = _tRetryBtnTap;
	}
	
	public void DisablePauseRetryButton()
	{
		moPauseButton.SetActive(false);
		moRetryButton.SetActive(false);
	}
	
	public void EnablePauseRetryButton()
	{
		moPauseButton.SetActive(true);
		moRetryButton.SetActive(true);
	}	
	
	/// <summary>
	/// Calling this while the overlay is already playing restarts it from the bottom and fully
	/// transparent.
	/// </summary>
	public void PlayHelpAnimation()
	{
		mbUp = true;
		mbFadeIn = true;
				
		mbHelpAnimation = true;
		
		moText.SetActive(true);
		moArrow.SetActive(true);
		
		mfShift = 0;
		// From the next unpaused frame, Update writes mcColor's RGB, taken from the text in Start,
		// so the white set below lasts only until then.
		mcColor.a = 0;
		
		// Colour is forced to white with zero alpha, and the fade starts from there.
		mgtText.color = new Color(1, 1, 1, 0);
		mgtArrow.color = new Color(1, 1, 1, 0);
	}
	
	/// <summary>
	/// Calling this while the text is showing restarts the slide from zero and the fade from
	/// transparent.
	/// </summary>
	public void PlayFailedText()
	{				
		mfFailedShift = 0;
		mcFailedColor.a = 0;
		
		moFailedText.SetActive(true);		
		mgtFailedText.color = new Color(1, 1, 1, 0);
		
		mbFailedText = true;
		mbFailedFadeIn = true;
	}
	
	/// <summary>
	/// The overlay flags are left set, so Update keeps stepping the hidden overlays until their
	/// alpha reaches 0.
	/// </summary>
	public void DisableTextAndHelp()
	{
		moFailedText.SetActive(false);
		moText.SetActive(false);
		moArrow.SetActive(false);
	}
}
