/*
 * Runs the main menu screen. Start finds the child buttons and their entry and exit animation
 * components, saves the buttons' closed positions, fades in a beam sprite it creates, and sets the
 * sound and music toggles from stored settings. Update checks for Escape, steps the beam's alpha
 * fade in or out, and slides the settings pop-up open or closed using three values it shares with
 * OpenSoundPopUp and CloseSoundPopUp. OnSelectedEvent acts on clicks by the selected item's
 * GameObject name, but only while the inherited state is Settled. The toggle handlers depend on
 * SetSoundButtonState and SetMusicButtonState having renamed those buttons to show their state.
 */
using UnityEngine;

public class MainMenuHandler : GUIItemsManager 
{
	private GameManager mGameManager;
	public GameObject _oLevelSelectionmanager;
	private GameObject moSettingButton;
	private GameObject moButtonHolder;
	private GameObject moMusicButton;
	private GameObject moSoundButton;
	private GameObject moRemoveAdsButton;
	public GameObject _oBeam;
	private MenuItemEntryAnim mscrEntrySettingBtn;
	private MenuItemEntryAnim mscrPlayImage;
	private MenuItemEntryAnim mscrPlayerImage;
	private GUIToggleButton mscrMusicToggleButton;
	private GUIToggleButton mscrSoundToggleButton;
	private MenuItemExitAnim mscrExitMusicBtn;
	private MenuItemExitAnim mscrExitSoundBtn;
	private MenuItemExitAnim mscrExitBtnHolder;
	public Camera _cBeamCamera;
	public float _fFadeInTime;
	public float _fFadeOutTime;
	private GameObject moBeam;
	private Camera moBeamCamera;
	private SpriteRenderer msBeam;
	private bool mbFadeIn;
	private bool mbFadeOut;
	private bool mbIsOpen;
	private bool mbOpenSetting;
	private bool mbCloseSetting;
	private float mfBtnHolder;
	private float mfMusicBtn;
	private float mfSoundBtn;
	private Vector3 mv3PosBtnHolderOpen;
	private Vector3 mv3ScaleBtnHolderOpen;
	private Vector3 mv3PosMusicBtnOpen;
	private Vector3 mv3PosSoundBtnOpen;
	private Vector3 mv3PosBtnHolderClose;
	private Vector3 mv3ScaleBtnHolderClose;
	private Vector3 mv3PosMusicBtnClose;
	private Vector3 mv3PosSoundBtnClose;

	void Start () 
	{
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		mGameManager.PlayMusic();
		// Goes up on each menu entry; the check at the end of Start sends a rate request on the
		// fifth visit and resets the count to zero.
		mGameManager.MainMenuCounter++;

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		
		moButtonHolder = transform.Find("ButtonHolderBG").gameObject;
		moMusicButton = transform.Find("MusicButton").gameObject;
		moSoundButton = transform.Find("SoundButton").gameObject;
		moSettingButton = transform.Find("SettingButton").gameObject;
		moRemoveAdsButton = transform.Find("ShopButton").gameObject;

		mscrEntrySettingBtn = moSettingButton.GetComponent<MenuItemEntryAnim>();
		mscrMusicToggleButton = moMusicButton.GetComponent<GUIToggleButton>();
		mscrSoundToggleButton = moSoundButton.GetComponent<GUIToggleButton>();
		mscrExitMusicBtn = moMusicButton.GetComponent<MenuItemExitAnim>();
		mscrExitSoundBtn = moSoundButton.GetComponent<MenuItemExitAnim>();
		mscrExitBtnHolder = moButtonHolder.GetComponent<MenuItemExitAnim>();
		mscrPlayImage = transform.Find("PlayImage").gameObject.GetComponent<MenuItemEntryAnim>();
		mscrPlayerImage = transform.Find("PlayerImage").gameObject.GetComponent<MenuItemEntryAnim>();

		// The closed targets are read from the exit animation components before
		// SetOpenPositionScale overwrites them, so SetClosePositionScale can put them back later.
		mv3PosBtnHolderClose = mscrExitBtnHolder._EndPos;
		mv3ScaleBtnHolderClose = mscrExitBtnHolder._EndScale;
		mv3PosMusicBtnClose = mscrExitMusicBtn._EndPos;
		mv3PosSoundBtnClose = mscrExitSoundBtn._EndPos;
		
		mv3PosBtnHolderOpen = new Vector3(-0.07f,0.25f,0.5f);
		mv3ScaleBtnHolderOpen = new Vector3(0.1f,0.34f,1);
		mv3PosMusicBtnOpen = new Vector3(-0.07f,0.34f,0.9f);
		mv3PosSoundBtnOpen = new Vector3(-0.07f,0.22f,0.9f);

		Vector3 vCamera = Camera.main.transform.position;

		Init();
		// The beam camera is placed at the main camera's position, and the beam sprite at the same
		// x and y but at z 10.
		moBeamCamera = (Camera)Instantiate(_cBeamCamera, new Vector3(vCamera.x,vCamera.y,vCamera.z), Quaternion.identity);
		moBeam = (GameObject)Instantiate(_oBeam, new Vector3(vCamera.x,vCamera.y,10), Quaternion.identity);	
		msBeam = moBeam.GetComponent<SpriteRenderer>();
		// Alpha is set to zero on the material colour, which is the colour Update fades, so the
		// beam starts invisible.
		Color c = msBeam.color;
		c.a = 0;
		msBeam.material.color = c;
		StartFadeIn();

		// Toggle clicks stay off while the pop-up is closed; OpenSoundPopUp turns them back on.
		DisableToggleButtonClick();
		SetSoundButtonState();
		SetMusicButtonState();

		// The remove-ads button is hidden when the purchase is already stored, or for Premium and
		// Custom builds.
		if(DataHandler.GetAdsRemoved() || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Premium
		   ||ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			DisableRemoveAdsButton();
		}
		// Each sound is timed to play when its image's entry animation starts.
		Invoke("PlayPlayImageSound",mscrPlayImage._InitialStartDelay);
		Invoke("PlayPlayerSound",mscrPlayerImage._InitialStartDelay);

		if(mGameManager.MainMenuCounter==5)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty,null);
			mGameManager.MainMenuCounter=0;
		}
		
	}
	
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, string.Empty,null);
		}
		if(mbFadeIn)
		{
			Color c = msBeam.material.color;
			// The alpha rises by deltaTime/_fFadeInTime each frame, so with a fade time of 2 s it
			// climbs 0.5 per second and reaches 1 after 2 s. MoveTowards lands exactly on its
			// target, so the equality check does end the fade.
			c.a = Mathf.MoveTowards(c.a,1,Time.deltaTime/_fFadeInTime);
			msBeam.material.color = new Color(c.r,c.g,c.b,c.a);
			if(msBeam.material.color.a == 1)
			{
				mbFadeIn = false;
			}
		}
		if(mbFadeOut)
		{
			Color c = msBeam.material.color;
			c.a = Mathf.MoveTowards(c.a,0,Time.deltaTime/_fFadeOutTime);
			msBeam.material.color = new Color(c.r,c.g,c.b,c.a);
			if(msBeam.material.color.a == 0)
			{
				mbFadeOut = false;
				// Once the beam is fully transparent, Beam removes itself together with its
				// camera.
				moBeam.GetComponent<Beam>().DestroySelfWithCamera();
			}
		}

		if(mbOpenSetting)
		{
			// Opening grows the holder's y scale from 0 to 0.4 at 1.5 per second. Its y position
			// is 0.1 plus half the scale, which keeps its bottom edge at 0.1: at a scale of 0.4, y
			// is 0.3.
			mfBtnHolder = Mathf.MoveTowards(mfBtnHolder,0.4f,Time.deltaTime*1.5f);
			moButtonHolder.transform.localScale = new Vector3(0.1f, mfBtnHolder,1);
			moButtonHolder.transform.position = new Vector3(0.07f,0.1f + moButtonHolder.transform.localScale.y/2,0);

			// Both buttons move at 1 unit per second from the setting button's y to 0.44 (music)
			// and 0.325 (sound).
			mfMusicBtn = Mathf.MoveTowards(mfMusicBtn,0.44f,Time.deltaTime);
			moMusicButton.transform.position = new Vector3(mscrEntrySettingBtn._EndPos.x,mfMusicBtn,0.9f);

			mfSoundBtn = Mathf.MoveTowards(mfSoundBtn,0.325f,Time.deltaTime);
			moSoundButton.transform.position = new Vector3(mscrEntrySettingBtn._EndPos.x,mfSoundBtn,0.9f);
			// Opening ends only when the music button arrives. The holder and the sound button
			// simply stop at their own targets, because MoveTowards does not overshoot.
			if(mfMusicBtn ==0.44f)
			{
				mbOpenSetting = false;
			}
		}
		if(mbCloseSetting)
		{
			// Closing shrinks the holder from 0.4 to 0 at 1 per second and sends both buttons back
			// to the setting button's y.
			mfBtnHolder = Mathf.MoveTowards(mfBtnHolder,0,Time.deltaTime);
			moButtonHolder.transform.localScale = new Vector3(0.1f, mfBtnHolder,1);
			moButtonHolder.transform.position = new Vector3(0.07f,0.1f + moButtonHolder.transform.localScale.y/2,0);
			
			mfMusicBtn = Mathf.MoveTowards(mfMusicBtn,mscrEntrySettingBtn._EndPos.y,Time.deltaTime);
			moMusicButton.transform.position = new Vector3(mscrEntrySettingBtn._EndPos.x,mfMusicBtn,0.9f);

			mfSoundBtn = Mathf.MoveTowards(mfSoundBtn,mscrEntrySettingBtn._EndPos.y,Time.deltaTime);
			moSoundButton.transform.position = new Vector3(mscrEntrySettingBtn._EndPos.x,mfSoundBtn,0.9f);
			// Closing ends only when the holder's scale reaches zero.
			if(mfBtnHolder ==0f)
			{
				mbCloseSetting = false;
			}
		}
	}
	
	void StartFadeIn()
	{
		mbFadeIn = true;
	}
	void StartFadeOut ()
	{
		mbFadeOut = true;
	}
	public override void OnEntryAnimationCompleted ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, and FirstTimeAd is only set after this
		// check, so the first call ever shows no ad. OnLaunch is cleared, so no further ad is
		// shown until something sets it back to 1.
		if(PlayerPrefs.GetInt("FirstTimeAd")==1 && PlayerPrefs.GetInt("OnLaunch")==1)
		{
			PlayerPrefs.SetInt("OnLaunch",0);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
		}
		PlayerPrefs.SetInt("FirstTimeAd",1);

	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		// Clicks are ignored unless the inherited state is Settled.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "PlayButton")
			{
				OnPlayButtonClicked();
			}
			else if(item.name == "SettingButton")
			{
				OnSettingButtonClicked();
			}
			else if(item.name == "ShopButton")
			{
				OnShopButtonClicked();
			}
			else if(item.name == "HelpButton")
			{
				OnHelpButtonClicked();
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
	
	/// <summary>
	/// Acts only on a "true" status. For a non-consumable purchase with id "1", the id
	/// OnShopButtonClicked requests, it stores the ads-removed flag and hides the shop button.
	/// </summary>
	void Receiver (eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		if(receivedStatus == "false")
		{
		}
		else if(receivedStatus == "true")
		{
			switch(reqType)
			{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				switch(requestedId)
				{
				}
				break;
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				switch(requestedId)
				{
				case "1":
					DataHandler.SetAdsRemoved(true);
					DisableRemoveAdsButton();
					break;
				}
				break;
				
			}
		}
		
	}
	
	void OnPlayButtonClicked()
	{
		mGameManager.PlayClickSound();
		// Level selection appears 0.8 s later, while the beam fades out and the screen manager
		// closes.
		Invoke("InstantiateLevelManager",0.8f);
		StartFadeOut();
		_screenManager.closeScreenManager();
	}
	void InstantiateLevelManager()
	{
		Instantiate(_oLevelSelectionmanager);
	}
	void OnSettingButtonClicked()
	{
		mGameManager.PlayClickSound();
		// mbIsOpen chooses between opening and closing, so repeated clicks alternate.
		if(!mbIsOpen)
		{
			OpenSoundPopUp();
		}
		else
		{
			CloseSoundPopUp();
		}
	}
	void OnShopButtonClicked()
	{
		mGameManager.PlayClickSound();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", Receiver);
		
	}
	void OnHelpButtonClicked()
	{
		mGameManager.PlayClickSound();
		StartFadeOut();
		_screenManager.LoadScreen("TutorialScreen");
	}
	void OnSoundButtonClicked(string pStrName)
	{
		// Any name other than SoundOn is stored as sound off.
		bool bIsSoundOn = pStrName == "SoundOn";
		DataHandler.SetSoundStatus(bIsSoundOn);
		mGameManager.PlayClickSound();
		Debug.Log(pStrName);
	}
	void OnMusicButtonClicked(string pStrName)
	{
		if(pStrName=="MusicOn")
		{
			DataHandler.SetMusicStatus(true);
			mGameManager.PlayMusic();
		}
		else
		{
			mGameManager.PauseMusic();
			DataHandler.SetMusicStatus(false);
		}
		mGameManager.PlayClickSound();
	}

	void OpenSoundPopUp()
	{
		// Opening is ignored while a close is still animating, and closing is ignored while an
		// open is animating, so the two slides never run at once.
		if(!mbCloseSetting)
		{
			// Points the exit animation components at the open-layout positions and scale; the
			// start values below match where the close slide ends.
			SetOpenPositionScale();
			mbIsOpen = true;
			mfBtnHolder = 0f;
			mfMusicBtn = mscrEntrySettingBtn._EndPos.y;
			mfSoundBtn = mscrEntrySettingBtn._EndPos.y;
			mbOpenSetting = true;
			EnableToggleButtonClick();
		}
	}
	void CloseSoundPopUp()
	{
		if(!mbOpenSetting)
		{
			SetClosePositionScale();
			// These start values are the same as the open slide's targets, so the close begins
			// from the fully open layout.
			mfBtnHolder = 0.4f;
			mfMusicBtn = 0.44f;
			mfSoundBtn = 0.325f;
			mbIsOpen = false;
			mbCloseSetting = true;

			DisableToggleButtonClick();
		}
	}
	
	void DisableToggleButtonClick()
	{
		mscrMusicToggleButton.TouchDisabled = true;
		mscrSoundToggleButton.TouchDisabled = true;
	}
	
	void EnableToggleButtonClick()
	{
		mscrMusicToggleButton.TouchDisabled = false;
		mscrSoundToggleButton.TouchDisabled = false;
	}
	void SetOpenPositionScale()
	{
		mscrExitMusicBtn._EndPos = mv3PosMusicBtnOpen;
		mscrExitSoundBtn._EndPos = mv3PosSoundBtnOpen;
		mscrExitBtnHolder._EndPos = mv3PosBtnHolderOpen;
		mscrExitBtnHolder._StartScale = mv3ScaleBtnHolderOpen;
		mscrExitBtnHolder._EndScale = mv3ScaleBtnHolderOpen;
	}
	
	void SetClosePositionScale()
	{
		mscrExitMusicBtn._EndPos = mv3PosMusicBtnClose;
		mscrExitSoundBtn._EndPos = mv3PosSoundBtnClose;
		mscrExitBtnHolder._EndPos = mv3PosBtnHolderClose;
		mscrExitBtnHolder._StartScale = mv3ScaleBtnHolderClose;
		mscrExitBtnHolder._EndScale = mv3ScaleBtnHolderClose;
	}
	
	void SetSoundButtonState()
	{
		if(DataHandler.GetSoundStatus())
		{
			// Texture index 0 is the "on" look and index 1 the "off" look. The renaming is what
			// OnSelectedEvent matches against.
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
	
	void DisableRemoveAdsButton()
	{
		moRemoveAdsButton.SetActive(false);
	}
	
	/// <summary>
	/// Called by name through Invoke in Start.
	/// </summary>
	void PlayPlayImageSound()
	{
		mGameManager.PlayPlayTextSound();
	}
	void PlayPlayerSound()
	{
		mGameManager.PlayCharacterSound();
	}
	void PlayTitleSound()
	{
		mGameManager.PlayTitleSound();
	}
}
