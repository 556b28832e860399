/*
 * Starts fresh games through Play and Host and checks the splash, startup requests and default
 * settings, the main menu's buttons and their timing, the sound and music toggles, both purchase
 * flows and the platform requests the menu sends. Platform.Requests and Play.Lines are the tests'
 * view of outside effects, and each is cleared where only later entries should count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 10: the start and the main menu.
/// </summary>
public class MenuTests
{
	[Fact]
	public void Job01_Splash()
	{
		// Cleared first so the assertion below reads a texture drawn by this launch.
		GUI.drawnTexture = null;
		Host.Start(null);
		Host.Wait(0.5f);
		Assert.Equal("Splash", GUI.drawnTexture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("OnLaunch"));
		Assert.Null(GameObject.Find("GameManager"));
		// The GameManager is absent at 0.5 seconds and present by 2.1.
		Host.Wait(1.6f);
		Assert.NotNull(GameObject.Find("GameManager"));
	}

	[Fact]
	public void Job02_PlatformStart()
	{
		Play.Start();
		Assert.Equal(eEXTERNAL_REQ_TYPE.Initialize, Play.Platform.Requests[0].Key);
		// Initialize is the first request and is sent exactly once.
		Assert.Equal(1, Play.Platform.Requests.Count(r => r.Key == eEXTERNAL_REQ_TYPE.Initialize));
	}

	[Fact]
	public void Job03_GameStart()
	{
		Play.Start();
		Assert.True(DataHandler.GetSoundStatus() && DataHandler.GetMusicStatus() && DataHandler.GetLevelLocked());
		Assert.False(DataHandler.GetAdsRemoved());
		Assert.Equal(0, DataHandler.GetLevelCompleted());
		Assert.False(DataHandler.GetLevelGoldenBallCollected(40));
		// An unplayed level's stars are stored as the string "0".
		Assert.Equal("0", PlayerPrefs.GetString("Level40Star"));
		Assert.True(Play.Open("MainMenuScreen"));
		AudioSource lMusic = Host.Find("Music").GetComponent<AudioSource>();
		Assert.True(lMusic.isPlaying && !lMusic.mute);
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads));
	}

	[Fact]
	public void Job04_Play()
	{
		Play.Start();
		Host.Tap("PlayButton");
		Host.Wait(0.6f);
		// At 0.6 seconds the beam is fully transparent and the wheel manager is not yet built. It
		// appears by 0.9, and the menu closes by 1.4.
		Assert.Equal(0f, Host.Find("Beam(Clone)").renderer.material.color.a);
		Assert.Null(Host.Find("LevelSelectionManager(Clone)"));
		Host.Wait(0.3f);
		Assert.NotNull(Host.Find("LevelSelectionManager(Clone)"));
		Host.Wait(0.5f);
		Assert.False(Play.Open("MainMenuScreen"));
	}

	[Fact]
	public void Job05_Settings()
	{
		Play.Start();
		GUIToggleButton lMusic = Host.Find("MusicOn").GetComponent<GUIToggleButton>();
		Assert.True(lMusic.TouchDisabled);
		Host.Tap("SettingButton");
		Host.Wait(1f);
		Assert.False(lMusic.TouchDisabled);
		// Opening settings enables the music toggle and moves it from y 0.1 to 0.44, and closing
		// settings reverses both.
		Assert.Equal(0.44f, lMusic.transform.position.y, 3);
		Host.Tap("SettingButton");
		Host.Wait(1f);
		Assert.True(lMusic.TouchDisabled);
		Assert.Equal(0.1f, lMusic.transform.position.y, 3);
	}

	[Fact]
	public void Job06_SoundToggle()
	{
		Play.Start();
		Host.Tap("SettingButton");
		Host.Wait(1f);
		Host.Tap("SoundOn");
		Assert.False(DataHandler.GetSoundStatus());
		Assert.NotNull(Host.Find("SoundOff"));
		// Cleared so that only lines from the click below are checked.
		Play.Lines.Clear();
		Play.Game.PlayClickSound();
		Assert.DoesNotContain(Play.Lines, l => l.StartsWith("sound"));
		Host.Tap("SoundOff");
		Assert.True(DataHandler.GetSoundStatus());
		Assert.Contains("sound Click", Play.Lines);
	}

	[Fact]
	public void Job07_MusicToggle()
	{
		Play.StartLevel(1);
		Host.Tap("PauseButton");
		Host.Wait(1.5f);
		Host.Tap("MusicOn");
		Assert.False(DataHandler.GetMusicStatus());
		Assert.True(Host.Find("SceneMusic").GetComponent<AudioSource>().mute);
		Host.Tap("MusicOff");
		Assert.True(DataHandler.GetMusicStatus());
		Assert.False(Host.Find("SceneMusic").GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void Job08_Shop()
	{
		Play.Start();
		Host.Tap("ShopButton");
		// Unpaid, the shop tap sends request "1" and changes nothing.
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1"));
		Assert.False(DataHandler.GetAdsRemoved());
		Assert.NotNull(Host.Find("ShopButton"));

		Play.Platform.PurchasesPaid = true;
		Host.Tap("ShopButton");
		Assert.True(DataHandler.GetAdsRemoved());
		Assert.Null(Host.Find("ShopButton"));
		Play.Platform.Requests.Clear();
		// With ads removed, asking for a bottom banner sends no request.
		Play.Game.ShowBottomBannerAds();
		Assert.Empty(Play.Platform.Requests);
	}

	[Fact]
	public void Job09_Help()
	{
		Play.Start();
		Host.Tap("HelpButton");
		Host.Wait(1.5f);
		Assert.True(Play.Open("TutorialScreen"));
		Assert.False(Play.Open("MainMenuScreen"));
	}

	[Fact]
	public void Job10_MenuPlatformRequests()
	{
		Play.Start();
		Assert.False(Play.Requested(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		// Escape on the main menu asks the platform for a popup.
		Host.Key(KeyCode.Escape);
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.ShowPopup));

		// With the counter at 4, returning from the wheel requests a rating and a full-screen ad,
		// and the counter resets to 0.
		Play.Game.MainMenuCounter = 4;
		Play.OpenLevelSelection();
		Host.Tap("BackButton");
		Host.Wait(3f);
		Assert.True(Play.Open("MainMenuScreen"));
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.RateApplication));
		Assert.Equal(0, Play.Game.MainMenuCounter);
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
	}
}
