/*
 * xUnit tests that bring a game up with Play.Start or Play.StartLevel, move its clock with
 * Host.Wait, feed hits and taps through Host, and then check the scene, the GameManager, the data
 * kept by DataHandler and the lines gathered in Play.Lines. Every test opens with one of those two
 * start calls before anything else. Placed is the editor path: it creates an object by its index
 * and moves it straight to play mode, so the motion test can watch editor pieces move during a
 * throw.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 25 to 32: what runs all the time, and the public calls for a level editor.
/// </summary>
public class AllTheTimeTests
{
	/// <summary>
	/// Places object piIndex as the editor does and lets it play.
	/// </summary>
	private static GameObject Placed(int piIndex, string pName)
	{
		// GetComponent(Type) matches with IsInstanceOfType, so asking for the IObject interface
		// returns whichever component of the placed object implements it.
		Play.Game.InstantiateObject(piIndex);
		GameObject lObject = Host.Find(pName);
		((IObject)lObject.GetComponent(typeof(IObject))).SwitchToPlayMode();
		return lObject;
	}

	[Fact]
	public void Job25_Motion()
	{
		Play.Start();
		Host.Wait(0.5f);
		// Half a second after start the beam has turned away from zero.
		Assert.NotEqual(0f, Host.Find("Beam(Clone)").transform.localEulerAngles.z);

		Play.StartLevel(1);
		Transform lCloud = Host.Find("Cloud1(Clone)").transform;
		Sprite lPlayerFrame = Host.Find("Player").GetComponent<SpriteRenderer>().sprite;
		Transform lBird = Placed(14, "Bird").transform;
		Transform lBalloon = Placed(7, "Balloon1").transform;
		Transform lGoldenBall = Placed(22, "GoldenBall").transform;
		// The start values are taken before the throw, so each assertion below compares against
		// where the piece was when play began.
		Vector3 lv3Cloud = lCloud.position, lv3Bird = lBird.position, lv3Balloon = lBalloon.position, lv3Golden = lGoldenBall.localScale;
		Play.Throw();
		Host.Hit("Tree1");
		Transform lScoreText = GameObject.FindGameObjectsWithTag("ScoreText")[0].transform;
		// The score text's height is sampled 0.05 s after the hit and again 0.3 s later, and it
		// must have risen in between.
		Host.Wait(0.05f);
		float lfScoreY = lScoreText.position.y;
		Host.Wait(0.3f);
		Assert.True(lCloud.position.x < lv3Cloud.x);
		Assert.NotEqual(lPlayerFrame, Host.Find("Player").GetComponent<SpriteRenderer>().sprite);
		Assert.True(lBird.position.x > lv3Bird.x);
		Assert.NotEqual(lv3Balloon.y, lBalloon.position.y);
		Assert.NotEqual(lv3Golden.x, lGoldenBall.localScale.x);
		Assert.True(lScoreText.position.y > lfScoreY);

		// A ball set at (10, 31) must put the indicator at the same x with y 28.5.
		Host.Ball().transform.position = new Vector3(10f, 31f, 0f);
		Host.Wait(0.05f);
		Assert.Equal(new Vector3(10f, 28.5f, 0f), Host.Find("Indicator(Clone)").transform.position);
		Host.Wait(1.5f);
		// This uses the implicit bool of Object, which is false once the object is destroyed. The
		// floating score text must therefore be gone by about 1.85 s after the hit.
		Assert.False(lScoreText);
	}

	[Fact]
	public void Job26_Sounds()
	{
		Play.Start();
		// Reflection picks every public GameManager method named Play...Sound. Each one is called
		// with no arguments, or with 1f when it takes parameters.
		List<MethodInfo> lSounds = typeof(GameManager).GetMethods().Where(m => m.Name.StartsWith("Play") && m.Name.EndsWith("Sound")).ToList();
		Play.Lines.Clear();
		foreach (MethodInfo lSound in lSounds)
		{
			lSound.Invoke(Play.Game, lSound.GetParameters().Length == 0 ? null : new object[] { 1f });
		}
		// Each call must log one "sound" line and add one AudioSource to AudioManager, and all of
		// those sources are gone after 0.6 s.
		Assert.Equal(lSounds.Count, Play.Lines.Count(l => l.StartsWith("sound")));
		Assert.Equal(lSounds.Count, Host.Find("AudioManager").GetComponents<AudioSource>().Length);
		Host.Wait(0.6f);
		Assert.Empty(Host.Find("AudioManager").GetComponents<AudioSource>());

		// With sound turned off, a sound call must log nothing at all.
		DataHandler.SetSoundStatus(false);
		Play.Lines.Clear();
		Play.Game.PlayTreeHitSound(1f);
		Assert.Empty(Play.Lines);
	}

	[Fact]
	public void Job27_AdsCalls()
	{
		Play.Start();
		Play.Platform.Requests.Clear();
		// With ads removed, none of the five ad calls may add a platform request. Once ads are
		// allowed again, show and hide requests both go through.
		DataHandler.SetAdsRemoved(true);
		Play.Game.ShowBottomBannerAds();
		Play.Game.ShowTopBannerAds();
		Play.Game.ShowFullScreenAds();
		Play.Game.HideBannerAds();
		Play.Game.HideFullScreenAds();
		Assert.Empty(Play.Platform.Requests);

		DataHandler.SetAdsRemoved(false);
		Play.Game.ShowTopBannerAds();
		Play.Game.HideFullScreenAds();
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads) && Play.Requested(eEXTERNAL_REQ_TYPE.Hide_FullScreen_Ads));
	}

	[Fact]
	public void Job28_FPS()
	{
		Play.Start();
		Host.Wait(1f);
		// The stub's deltaTime is fixed at 1/60, so the label must read 60. Precision 0 compares
		// the two values rounded to whole numbers.
		Assert.Equal(60f, float.Parse(GUI.label, System.Globalization.CultureInfo.InvariantCulture), 0);
	}

	[Fact]
	public void Job29_Camera()
	{
		Play.Start();
		// Start camera: centred at (20, 18), looking from z -10, with half-height 18.
		Assert.Equal(new Vector3(20f, 18f, -10f), Camera.main.transform.position);
		Assert.Equal(18f, Camera.main.orthographicSize);

		Camera.main.orthographicSize = 10f;
		// Capturing from a smaller 10-unit view must widen it, and the camera's y must then equal
		// its half-height.
		Camera.main.GetComponent<Zoom_And_Pan>().CaptureProjectile(Vector3.zero, 40f, 0f, 0f, 0f);
		Assert.True(Camera.main.orthographicSize > 10f);
		Assert.Equal(Camera.main.orthographicSize, Camera.main.transform.position.y);
	}

	[Fact]
	public void Job30_EditorObjects()
	{
		Play.StartLevel(1);
		Play.Game.InstantiateObject(19);
		Host.Wait(0.05f);
		// More than one object can carry these names, so the test takes the last match among those
		// tagged Object.
		Ball lBall = GameObject.FindGameObjectsWithTag("Object").Last(o => o.name == "Ball").GetComponent<Ball>();
		Player lPlayer = GameObject.FindGameObjectsWithTag("Object").Last(o => o.name == "Player").GetComponent<Player>();
		Assert.Equal(new Vector3(20f, 34f, 0f), lBall.transform.position);
		Assert.True(lBall.IsEditMode && lPlayer.IsEditMode);

		IObject lTree = Host.Find("Tree1").GetComponent<Tree1>();
		Rigidbody2D lBody = Host.Find("Tree1").rigidbody2D;
		lTree.SwitchToEditMode();
		// Edit mode gives the tree a drag of 10, and play mode sets it back to 0.
		Assert.Equal(10f, lBody.drag);
		lTree.SwitchToPlayMode();
		Assert.Equal(0f, lBody.drag);
		lTree.FlipObject();
		Assert.Equal(-1f, Host.Find("Tree1").transform.localScale.x);
		// A paused tree must not tilt when hit; after OnResume the same hit tilts it within 0.1 s.
		lTree.OnPause();
		Host.Hit("Tree1");
		Host.Wait(0.1f);
		Assert.Equal(0f, Host.Find("Tree1").transform.localEulerAngles.z);
		lTree.OnResume();
		Host.Wait(0.1f);
		Assert.NotEqual(0f, Host.Find("Tree1").transform.localEulerAngles.z);

		// A piece moved in edit mode shakes about its new place once it plays.
		Play.Game.InstantiateObject(16);
		Host.Wait(0.05f);
		GameObject lMoon = Host.Find("Moon");
		lMoon.transform.position = new Vector3(10f, 20f, 0f);
		lMoon.GetComponent<Moon>().SwitchToPlayMode();
		Host.Hit("Moon");
		Host.Wait(3f);
		Assert.Equal(10f, lMoon.transform.position.x, 1);
	}

	[Fact]
	public void Job31_LevelFiles()
	{
		Play.Start();
		// A fresh temp root per run: with dataPath at root/Game/Assets, the file is expected at
		// root/Game/Documents/GameXmlDocuments/MyGame/Level3Data.xml, one level up from Assets.
		string lRoot = Path.Combine(Path.GetTempPath(), "leveltest" + System.Guid.NewGuid().ToString("N"));
		Application.dataPath = lRoot + "/Game/Assets";
		LevelManager lLevels = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		// The list starts empty and holds 3 once Level3Data.xml is written.
		Assert.Empty(lLevels.GetLevelList());
		lLevels.WriteXMLData("<Level number=\"3\" balls=\"3\" target=\"110\" />", "Level3Data.xml", "MyGame");
		string lPath = lLevels.GetFilePath("Level3Data.xml", "MyGame");
		Assert.Equal(lRoot + "/Game/Documents/GameXmlDocuments/MyGame/Level3Data.xml", lPath);
		Assert.True(File.Exists(lPath));
		Assert.Equal(new List<int> { 3 }, lLevels.GetLevelList());
		Directory.Delete(lRoot, true);
	}

	[Fact]
	public void Job32_CharacterScreen()
	{
		Play.Start();
		// Instantiate of a GameObject returns the cloned GameObject, hence the cast.
		GameObject lManager = (GameObject)Object.Instantiate(Play.Game._oScreenManager, Vector3.zero, Quaternion.identity);
		lManager.GetComponent<ScreenManager>().LoadScreen("CharacterScreen");
		Host.Wait(0.1f);
		// A tap 0.1 s after loading must log nothing; after a further second, every tap logs its
		// own line in order.
		Host.Tap("Char1Button");
		Assert.DoesNotContain("log Char 1 clicked...", Play.Lines);
		Host.Wait(1f);
		Host.Tap("Char1Button");
		Host.Tap("Char2Button");
		Host.Tap("Char3Button");
		Host.Tap("BackButton");
		// Only lines starting "log C" or "log B" are kept, which drops any other log output.
		Assert.Equal(new[] { "log Char 1 clicked...", "log Char 2 clicked...", "log Char 3 clicked...", "log Back clicked..." }, Play.Lines.Where(l => l.StartsWith("log C") || l.StartsWith("log B")));
	}
}
