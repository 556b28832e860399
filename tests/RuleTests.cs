/*
 * Checks the rules under the jobs: when a throw scores and how stars and saved progress update,
 * the goal trigger order, level themes and missing level files, the last level's end screen, star
 * glows and the custom build, pause toggles, first-launch defaults and the aim line. Most tests
 * start a level through Play.StartLevel, then throw, pass triggers and wait for rest through Host.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: decisions, saved progress, themes, level files, locks, toggles,
/// the first launch and the aim.
/// </summary>
public class RuleTests
{
	[Fact]
	public void Decision_GoalBelowTargetShowsFailedTextAndBringsTheNextBall()
	{
		Play.StartLevel(1);
		GameObject lFirstBall = Host.Ball();
		Play.Throw();
		Play.Goal();
		// A goal below the target scores nothing and ends nothing. The thrown ball is destroyed,
		// and the next one waits kinematic.
		Host.Rest();
		Assert.False(Play.Game.IsLevelCompleted || Play.Game.IsLevelFailed);
		Assert.NotNull(Host.Find("FailedText"));
		Assert.Equal(0, Play.Game.Score);
		Assert.Equal(0, Play.Game.GoalDone);
		Assert.False(lFirstBall);
		Assert.True(Host.Ball().rigidbody2D.isKinematic);
	}

	[Fact]
	public void Decision_SecondThrowEarnsOneBonusAndTwoStars_SavedValuesOnlyRise()
	{
		Play.StartLevel(1);
		// Saved progress is raised above this run's result so the finish can only keep it.
		// Completed 5, best 500 and three stars survive a 160-point, two-star finish.
		DataHandler.SetLevelCompleted(5);
		DataHandler.SetLevelBestScore(1, 500);
		DataHandler.SetLevelStar(1, 3);
		Play.Throw();
		Host.Rest();
		Play.Throw();
		Host.Hit("FrontCollider");
		Play.Goal();
		Host.Rest();
		Assert.True(Play.Game.IsLevelCompleted);
		Assert.Equal(160, Play.Game.Score);
		Assert.Equal(2, Play.Game.StarAchieved);
		Assert.Equal(5, DataHandler.GetLevelCompleted());
		Assert.Equal(500, DataHandler.GetLevelBestScore(1));
		Assert.Equal(3, DataHandler.GetLevelStar(1));
	}

	[Fact]
	public void Goal_NeedsTheTriggersInOrder()
	{
		Play.StartLevel(1);
		Play.Throw();
		// Passing 2 and 3 before 1 scores nothing. Once 1 has been passed, passing 2 and 3
		// completes the goal.
		Host.Pass("EdgeCollider2");
		Host.Pass("EdgeCollider3");
		Host.Pass("EdgeCollider1");
		Assert.Equal(0, Play.Game.GoalDone);
		Host.Pass("EdgeCollider2");
		Host.Pass("EdgeCollider3");
		Assert.Equal(1, Play.Game.GoalDone);
	}

	[Fact]
	public void LoadLevel_ThemesFollowTheLevelRanges()
	{
		Play.StartLevel(1);
		// Levels 11, 21 and 31 each start a new theme with its own scene objects and music, and
		// loading 41 fails.
		Assert.True(Play.Game.LoadLevel(11));
		Host.Wait(0.05f);
		Assert.Null(Host.Find("Base1"));
		Assert.NotNull(Host.Find("Base2"));
		Assert.NotNull(Host.Find("Cloud1(Clone)"));
		Assert.Equal("Forest", Host.Find("SceneMusic").GetComponent<AudioSource>().clip.name);
		Assert.True(Play.Game.LoadLevel(21));
		Host.Wait(0.05f);
		Assert.NotNull(Host.Find("BackGround3"));
		Assert.Null(Host.Find("Cloud1(Clone)"));
		Assert.Equal("Night", Host.Find("SceneMusic").GetComponent<AudioSource>().clip.name);
		Assert.True(Play.Game.LoadLevel(31));
		Host.Wait(0.05f);
		Assert.NotNull(Host.Find("BGEffect4"));
		Assert.Equal("City", Host.Find("SceneMusic").GetComponent<AudioSource>().clip.name);
		Assert.False(Play.Game.LoadLevel(41));
	}

	[Fact]
	public void LoadLevel_MissingFileReturnsFalseWithValuesReset()
	{
		Play.StartLevel(1);
		Application.dataPath = Path.Combine(Path.GetTempPath(), "nolevels");
		// With no level folder the load fails, yet the level number is kept and the ball count and
		// target fall to 0.
		Assert.False(Play.Game.LoadLevel(5));
		Assert.Equal(5, Play.Game.LevelNumber);
		Assert.Equal(0, Play.Game.NumberOfBalls);
		Assert.Equal(0, Play.Game.ScoreNeededToCompleteTheLevel);
	}

	[Fact]
	public void LevelComplete_NoNextButtonOnTheLastLevel()
	{
		Play.StartLevel(1);
		Play.Game.LoadLevel(40);
		Host.Wait(0.1f);
		Play.Throw();
		Host.Hit("BackCollider");
		Play.Goal();
		Host.Rest();
		Host.Wait(8f);
		Assert.True(Play.Open("LevelCompleteScreen"));
		// Level 40 is the last, so its complete screen offers no NextButton.
		Assert.Null(Host.Find("NextButton"));
		Host.Tap("MenuButton");
		Host.Wait(2f);
		Assert.True(Play.Open("MainMenuScreen"));
		Assert.False(Play.Open("GamePlayScreen"));
	}

	[Fact]
	public void LevelWheel_StarGlowsAndTheCustomBuild()
	{
		Play.Start();
		Play.Platform.BuildType = eEXTERNAL_Build_Type.Custom;
		DataHandler.SetLevelCompleted(3);
		DataHandler.SetLevelStar(1, 3);
		DataHandler.SetLevelStar(2, 1);
		Play.OpenLevelSelection();
		Transform lLevel1 = Host.Find("Button1").transform, lLevel2 = Host.Find("Button2").transform, lLevel3 = Host.Find("Button3").transform;
		Assert.True(lLevel1.Find("StartGlow3").gameObject.activeSelf);
		Assert.True(lLevel2.Find("StartGlow1").gameObject.activeSelf && !lLevel2.Find("StartGlow2").gameObject.activeSelf);
		// Level 3 is open but unplayed, so no star glows, and the custom build hides the unlock
		// button.
		Assert.False(lLevel3.Find("StartGlow1").gameObject.activeSelf);
		Assert.Null(Host.Find("UnlockLevels"));
	}

	[Fact]
	public void PauseToggles_NamedFromTheSavedSetting()
	{
		Play.StartLevel(1);
		DataHandler.SetSoundStatus(false);
		Host.Tap("PauseButton");
		Host.Wait(1.1f);
		// With sound saved off, the pause menu builds only the SoundOff toggle.
		Assert.Null(Host.Find("SoundOn"));
		Host.Tap("SoundOff");
		Assert.True(DataHandler.GetSoundStatus());
		Assert.NotNull(Host.Find("SoundOn"));
	}

	[Fact]
	public void FirstLaunch_DefaultsAreSavedOnlyOnce()
	{
		string lPrefs = Path.GetTempFileName();
		Play.Start(lPrefs);
		DataHandler.SetLevelCompleted(3);
		DataHandler.SetSoundStatus(false);
		// The second start reuses the prefs file, so defaults are not written again over the saved
		// values.
		Play.Start(lPrefs);
		Assert.Equal(3, DataHandler.GetLevelCompleted());
		Assert.False(DataHandler.GetSoundStatus());
		File.Delete(lPrefs);
	}

	[Fact]
	public void Aim_FirstDotAndTheStrengthCap()
	{
		Play.StartLevel(1);
		Play.Frame(TouchPhase.Began, 176.7f, 106f);
		Play.Frame(TouchPhase.Moved, 141.7f, 79.5f);
		Vector2 lv2Velocity = new Vector2(1.981f, 1.5f) * 9f;
		Vector3 lv3First = GameObject.FindGameObjectsWithTag("PathMaker").OrderBy(d => d.transform.position.x).First().transform.position;
		// The first dot follows p = 6 + v t - g t²/2 at t = 0.08: v = (17.83, 13.5) gives about
		// (7.43, 7.05).
		Assert.Equal(6f + lv2Velocity.x * 0.08f, lv3First.x, 1);
		Assert.Equal(6f + lv2Velocity.y * 0.08f - 9.81f * 0.08f * 0.08f / 2f, lv3First.y, 1);

		// A drag to the screen corner pulls much farther, yet the ball leaves at about 22.36, the
		// same speed as the first pull.
		Play.Frame(TouchPhase.Moved, 0f, 0f);
		Play.Frame(TouchPhase.Ended, 0f, 0f);
		Assert.Equal(lv2Velocity.magnitude, Host.Ball().rigidbody2D.velocity.magnitude, 1);
	}
}
