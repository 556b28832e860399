/*
 * Runs the pause screen. Start shows the level's score target, finds the toggle buttons and the
 * entry and exit animation components of five items, sets the toggles from stored sound and music
 * settings, and plays a pop-up sound at each item's entry delay. A damped wobble of the
 * paused-text image starts 0.7 s later and Update steps it each frame. OnSelectedEvent acts on
 * clicks by GameObject name only while the state is Settled: it can return to the main menu, retry
 * the level, resume play or change the toggles. Each exit path plays pop-up sounds at the exit
 * animations' delays.
 */
using UnityEngine;

public class PausedSceneHandler : GUIItemsManager
{
	private GameManager mGameManager;
	private GameObject moSoundButton;
	private GameObject moMusicButton;
	private GameObject moPausedTextImage;
	private GUIToggleButton mscrMusicToggleButton;
	private GUIToggleButton mscrSoundToggleButton;
	private GUIText mgtTargetText;
	private bool mbTextAnimation;
	private bool mbResumeButtonCliked;
	public float _fTextDScale;
	public float _fTextSmooth;
	public float _fTextDumping;
	private float mfScale;
	private float mfX;
	private Vector2 v2TextScale;
	private MenuItemEntryAnim mscrEntryTextImage;
	private MenuItemEntryAnim mscrEntrySoundImage;
	private MenuItemEntryAnim mscrEntryMusicImage;
	private MenuItemEntryAnim mscrEntryTargetImage;
	private MenuItemEntryAnim mscrEntryMenuBtn;
	private MenuItemExitAnim mscrExitTextImage;
	private MenuItemExitAnim mscrExitSoundImage;
	private MenuItemExitAnim mscrExitMusicImage;
	private MenuItemExitAnim mscrExitTargetImage;
	private MenuItemExitAnim mscrExitMenuBtn;

	
	void Start ()
	{
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		mgtTargetText = transform.Find("TargetText").GetComponent<GUIText>();
		// Joining with an empty string turns the numeric target into the displayed text.
		mgtTargetText.text = string.Empty+ mGameManager.ScoreNeededToCompleteTheLevel;
		Init();

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		
		moSoundButton = transform.Find("SoundButton").gameObject;
		moMusicButton = transform.Find("MusicButton").gameObject;
		moPausedTextImage = transform.Find("PausedTextImage").gameObject;

		mscrMusicToggleButton = moMusicButton.GetComponent<GUIToggleButton>();
		mscrSoundToggleButton = moSoundButton.GetComponent<GUIToggleButton>();

		GameObject go = transform.Find("PausedTextImage").gameObject;
		mscrEntryTextImage = go.GetComponent<MenuItemEntryAnim>();
		mscrExitTextImage = go.GetComponent<MenuItemExitAnim>();

		go = transform.Find("SoundTextImage").gameObject;
		mscrEntrySoundImage = go.GetComponent<MenuItemEntryAnim>();
		mscrExitSoundImage = go.GetComponent<MenuItemExitAnim>();

		go = transform.Find("MusicTextImage").gameObject;
		mscrEntryMusicImage = go.GetComponent<MenuItemEntryAnim>();
		mscrExitMusicImage = go.GetComponent<MenuItemExitAnim>();

		go = transform.Find("TargetTextImage").gameObject;
		mscrEntryTargetImage = go.GetComponent<MenuItemEntryAnim>();
		mscrExitTargetImage = go.GetComponent<MenuItemExitAnim>();

		go = transform.Find("MenuButton").gameObject;
		mscrEntryMenuBtn = go.GetComponent<MenuItemEntryAnim>();
		mscrExitMenuBtn = go.GetComponent<MenuItemExitAnim>();

		// The base scale is saved before the wobble so the image can be restored to it exactly.
		v2TextScale = moPausedTextImage.transform.localScale;
		SetMusicButtonState();
		SetSoundButtonState();

		Invoke("PlayTextAnimation", 0.7f);

		Invoke("PlayPopUpSound", mscrEntryTextImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrEntrySoundImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrEntryMusicImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrEntryTargetImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrEntryMenuBtn._InitialStartDelay);
	}
	void Update ()
	{
		// Escape resumes only until resume has been chosen once, so holding or repeating Escape
		// does not resume twice.
		if(Input.GetKeyDown(KeyCode.Escape)&&!mbResumeButtonCliked)
		{
			OnPlayButtonClicked();
		}	
		if(mbTextAnimation)
		{
			// The amplitude mfScale decays toward 0 by Lerp with factor deltaTime*_fTextDumping.
			// The phase mfX advances 1/_fTextSmooth per frame, not per second, and both axes get
			// base plus amplitude times sin(phase).
			mfScale = Mathf.Lerp(mfScale, 0, Time.deltaTime * _fTextDumping);
			mfX += 1 / _fTextSmooth;
			moPausedTextImage.transform.localScale = new Vector3(v2TextScale.x +mfScale*Mathf.Sin(mfX), v2TextScale.y +mfScale*Mathf.Sin(mfX), 1);
			// Lerp toward 0 only gets close to zero while its factor stays below 1, so a small
			// threshold ends the wobble and restores the base scale.
			if(mfScale<=0.00005f)
			{

				moPausedTextImage.transform.localScale = new Vector3(v2TextScale.x, v2TextScale.y, 1);
				mbTextAnimation = false;
			}
		}
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "MenuButton")
			{
				OnMenuButtonClicked();
			}
			else if(item.name == "RetryButton")
			{
				OnRetryButtonClicked();
			}
			else if(item.name == "PlayButton")
			{
				OnPlayButtonClicked();
			}
			else if(item.name == "SoundOn")
			{
				OnSoundButtonClicked(item.name);
			}
			else if(item.name == "SoundOff")
			{
				OnSoundButtonClicked(item.name);
			}
			else if(item.name == "MusicOn")
			{
				OnMusicButtonClicked(item.name);
			}
			else if(item.name == "MusicOff")
			{
				OnMusicButtonClicked(item.name);
			}
		}
	}

	void PlayTextAnimation()
	{
		// Resets phase and amplitude so the wobble starts from the full _fTextDScale.
		mfX = 0;
		mfScale = _fTextDScale;
		mbTextAnimation = true;
	}

	void OnMenuButtonClicked()
	{
		// The gameplay screen is torn down before the main menu screen is loaded.
		mGameManager.DestroyGamePlayScreen();
		_screenManager.LoadScreen("MainMenuScreen");
		PlaySoundOnExit();
	
	}
	void OnRetryButtonClicked()
	{
		mGameManager.LoadLevel(mGameManager.LevelNumber);
		PlaySoundOnExit();
		_screenManager.closeScreenManager();
	}
	void OnPlayButtonClicked()
	{
		// Sets the flag that stops Escape from triggering a second resume.
		mbResumeButtonCliked = true;
		mGameManager.ShowBottomBannerAds();
		_screenManager.closeScreenManager();
		mGameManager.Play();
		
		PlaySoundOnExit();
	}

	void OnSoundButtonClicked(string pStrName)
	{
		// Any name other than SoundOn is stored as sound off.
		bool bIsSoundOn = pStrName == "SoundOn";
		DataHandler.SetSoundStatus(bIsSoundOn);
		mGameManager.PlayClickSound();
	}
	void OnMusicButtonClicked(string pStrName)
	{
		mGameManager.PlayClickSound();
		if(pStrName=="MusicOn")
		{
			DataHandler.SetMusicStatus(true);
			// Turning music on here resumes the scene's music through PlaySceneMusic, not the menu
			// music.
			mGameManager.PlaySceneMusic();
		}
		else
		{
			mGameManager.PauseMusic();
			DataHandler.SetMusicStatus(false);
		}
		
	}

	void SetSoundButtonState()
	{
		if(DataHandler.GetSoundStatus())
		{
			moSoundButton.GetComponent<GUITexture>().texture = mscrSoundToggleButton._TextureForState[0];
			moSoundButton.name = "SoundOn";
		}
		else
		{
			moSoundButton.GetComponent<GUITexture>().texture = mscrSoundToggleButton._TextureForState[1];
			moSoundButton.name = "SoundOff";
		}
	}

	void SetMusicButtonState()
	{
		if(DataHandler.GetMusicStatus())
		{
			moMusicButton.GetComponent<GUITexture>().texture = mscrMusicToggleButton._TextureForState[0];
			moMusicButton.name = "MusicOn";
		}
		else
		{
			moMusicButton.GetComponent<GUITexture>().texture = mscrMusicToggleButton._TextureForState[1];
			moMusicButton.name = "MusicOff";
		}
	}

	void PlaySoundOnExit()
	{
		// Schedules one pop-up sound per item, each at that item's exit animation delay.
		Invoke("PlayPopUpSound", mscrExitTextImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrExitSoundImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrExitMusicImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrExitTargetImage._InitialStartDelay);
		Invoke("PlayPopUpSound", mscrExitMenuBtn._InitialStartDelay);
	}
	void PlayPopUpSound()
	{
		mGameManager.PlayPopupSound();
	}
}
