using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's side of the game: starts it, runs frames and turns a player's commands into input,
/// collisions and triggers. The example and the tests both play through it.
/// </summary>
public static class Host
{
	#region Variable_Declarations
	private static HashSet<string> msOpenScreens = new HashSet<string>();
	#endregion

	#region Start
	/// <summary>
	/// The repository's root: the folder that holds Assets/Resources/XML.
	/// </summary>
	public static string Root()
	{
		string lDirectory = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(lDirectory, "Assets", "Resources", "XML")))
		{
			lDirectory = Path.GetDirectoryName(lDirectory);
		}
		return lDirectory;
	}

	/// <summary>
	/// Saves into pPrefsFile (in memory when null) and loads the first scene, the splash.
	/// </summary>
	public static void Start(string pPrefsFile)
	{
		PlayerPrefs.UseFile(pPrefsFile);
		Application.dataPath = Path.Combine(Root(), "Assets");
		msOpenScreens.Clear();
		SceneBuilder.Register();
		Engine.LoadScene("SplashScene");
	}
	#endregion

	#region Commands
	public static void Wait(float pfSeconds)
	{
		for (int li = 0; li < Math.Round(pfSeconds * 60f); li++)
		{
			Step();
		}
	}

	private static void Step()
	{
		Engine.Step();
		HashSet<string> lScreens = new HashSet<string>(OpenScreens());
		foreach (string lScreen in lScreens.Except(msOpenScreens))
		{
			Engine.Report("screen " + lScreen + " opens");
		}
		foreach (string lScreen in msOpenScreens.Except(lScreens))
		{
			Engine.Report("screen " + lScreen + " closes");
		}
		msOpenScreens = lScreens;
	}

	public static IEnumerable<string> OpenScreens()
	{
		return Engine.SceneObjects().Where(o => o.activeInHierarchy && (o.name.EndsWith("Screen(Clone)") || o.name == "LevelSelectionManager(Clone)")).Select(o => o.name.Replace("(Clone)", ""));
	}

	/// <summary>
	/// The last active object of that name: the one on the screen opened last.
	/// </summary>
	public static GameObject Find(string pName)
	{
		return Engine.SceneObjects().LastOrDefault(o => o.name == pName && o.activeInHierarchy);
	}

	/// <summary>
	/// Where an object is on screen: a GUI item's rect centre, else its position.
	/// </summary>
	public static Vector2 ScreenPoint(GameObject pObject)
	{
		GUITexture lGUITexture = pObject.GetComponent<GUITexture>();
		if (lGUITexture != null)
		{
			Rect lRect = lGUITexture.GetScreenRect();
			return new Vector2(lRect.x + lRect.width / 2f, lRect.y + lRect.height / 2f);
		}
		return Camera.main.WorldToScreenPoint(pObject.transform.position);
	}

	/// <summary>
	/// Touch down, hold a frame, lift, on the named object.
	/// </summary>
	public static bool Tap(string pName)
	{
		GameObject lObject = Find(pName);
		if (lObject == null)
		{
			return false;
		}
		Vector2 lv2Point = ScreenPoint(lObject);
		Touch(TouchPhase.Began, lv2Point);
		Touch(TouchPhase.Stationary, lv2Point);
		Touch(TouchPhase.Ended, lv2Point);
		return true;
	}

	/// <summary>
	/// Touch down at one screen pixel, move to the other over a few frames, hold, lift.
	/// </summary>
	public static void Drag(float pfX0, float pfY0, float pfX1, float pfY1)
	{
		Touch(TouchPhase.Began, new Vector2(pfX0, pfY0));
		for (int li = 1; li <= 5; li++)
		{
			Touch(TouchPhase.Moved, new Vector2(pfX0 + (pfX1 - pfX0) * li / 5f, pfY0 + (pfY1 - pfY0) * li / 5f));
		}
		Touch(TouchPhase.Stationary, new Vector2(pfX1, pfY1));
		Touch(TouchPhase.Ended, new Vector2(pfX1, pfY1));
	}

	private static void Touch(TouchPhase pePhase, Vector2 pv2Point)
	{
		Input.FeedTouch(pePhase, pv2Point);
		Step();
	}

	public static void Key(KeyCode peKey)
	{
		Input.FeedKey(peKey);
		Step();
	}

	/// <summary>
	/// The ball in play.
	/// </summary>
	public static GameObject Ball()
	{
		return GameObject.FindGameObjectsWithTag("Object").LastOrDefault(o => o.name == "Ball");
	}

	/// <summary>
	/// The ball collides with the named object.
	/// </summary>
	public static bool Hit(string pName)
	{
		GameObject lTarget = Find(pName);
		if (lTarget == null || Ball() == null)
		{
			return false;
		}
		Engine.Collide(Ball(), lTarget, (Ball().transform.position + lTarget.transform.position) / 2f, false);
		Step();
		return true;
	}

	/// <summary>
	/// The ball enters the named trigger.
	/// </summary>
	public static bool Pass(string pName)
	{
		GameObject lTarget = Find(pName);
		if (lTarget == null || Ball() == null)
		{
			return false;
		}
		Engine.Trigger(Ball(), lTarget);
		Step();
		return true;
	}

	/// <summary>
	/// The ball comes to rest on the ground.
	/// </summary>
	public static bool Rest()
	{
		GameObject lBall = Ball();
		GameObject lGround = GameObject.FindGameObjectsWithTag("Platform").FirstOrDefault(o => o.name.StartsWith("Base"));
		if (lBall == null || lGround == null)
		{
			return false;
		}
		lBall.rigidbody2D.velocity = Vector2.zero;
		Engine.Collide(lBall, lGround, lBall.transform.position, true);
		Step();
		return true;
	}

	/// <summary>
	/// The open screens and their texts, the level's state, the ball and the saved progress.
	/// </summary>
	public static string Show()
	{
		StringBuilder lText = new StringBuilder();
		foreach (GameObject lScreen in Engine.SceneObjects().Where(o => o.activeInHierarchy && o.name.EndsWith("Screen(Clone)")))
		{
			lText.Append("screen " + lScreen.name.Replace("(Clone)", "") + ":");
			foreach (GUIText lLabel in lScreen.GetComponentsInChildren<GUIText>(false))
			{
				lText.Append(" " + lLabel.name + "=" + lLabel.text);
			}
			lText.AppendLine();
		}
		GameObject lManager = GameObject.Find("GameManager");
		if (lManager != null)
		{
			GameManager lGame = lManager.GetComponent<GameManager>();
			lText.AppendLine("level " + lGame.LevelNumber + ", score " + lGame.Score + ", target " + lGame.ScoreNeededToCompleteTheLevel + ", balls left " + (lGame.NumberOfBalls - lGame.BallThrown));
			foreach (AudioSource lMusic in new[] { lGame._asMusic, lGame._asSceneMusic })
			{
				lText.AppendLine("music " + lMusic.name + ": " + (lMusic.clip ? lMusic.clip.name : "none") + (lMusic.isPlaying && !lMusic.mute ? " playing" : " silent"));
			}
			if (Ball() != null)
			{
				lText.AppendLine("ball on screen at " + (Vector2)Camera.main.WorldToScreenPoint(Ball().transform.position));
			}
			lText.AppendLine("saved: levels completed " + DataHandler.GetLevelCompleted() + ", level " + lGame.LevelNumber + " best " + DataHandler.GetLevelBestScore(lGame.LevelNumber) + " stars " + DataHandler.GetLevelStar(lGame.LevelNumber) + ", golden balls " + DataHandler.GetGoldenBallCollected());
		}
		return lText.ToString();
	}
	#endregion
}
