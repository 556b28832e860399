/*
 * xUnit tests that play a level from start to end. Each begins with Play.StartLevel, then drives
 * touches, throws, hits, goals and button taps, advances the clock with Host.Wait or Host.Rest,
 * and checks positions, texts, score, stored progress and Play.Lines. Text reads the GUIText of a
 * named object, which is how the level's labels and result screens are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 16 to 24: playing a level.
/// </summary>
public class LevelPlayTests
{
	private static string Text(string pName)
	{
		return Host.Find(pName).GetComponent<GUIText>().text;
	}

	[Fact]
	public void Job16_LoadLevel()
	{
		Play.StartLevel(1);
		// Level 1 layout: post, tree and player at fixed spots, the base tagged Platform, and City
		// as the scene music.
		Assert.Equal(new Vector3(32f, 9f, 0f), Host.Find("PostStand").transform.position);
		Assert.Equal(new Vector3(13f, 6f, 0f), Host.Find("Tree1").transform.position);
		Assert.Equal(new Vector3(7.3f, 5.5f, 0f), Host.Find("Player").transform.position);
		Assert.Equal("Platform", Host.Find("Base1").tag);
		Assert.NotNull(Host.Find("BackGround1"));
		Assert.NotNull(Host.Find("BGEffect1"));
		Assert.Equal("City", Host.Find("SceneMusic").GetComponent<AudioSource>().clip.name);
		Assert.Equal("1", Text("LevelText"));
		Assert.Equal("0", Text("ScoreText"));
		Assert.Equal("110", Text("TargetScoreText"));
		// The third ball icon still shows enabled before any throw.
		Assert.Equal("BallEnabled", Host.Find("Ball3").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void Job17_AimAndThrow()
	{
		Play.StartLevel(1);
		// The drag goes from (176.7, 106) to (141.7, 79.5), which is 35 by 26.5 pixels. At 636
		// pixels over the camera's 36-unit height (half-height 18), that is about 1.981 by 1.5
		// units.
		Play.Frame(TouchPhase.Began, 176.7f, 106f);
		Play.Frame(TouchPhase.Moved, 141.7f, 79.5f);
		GameObject[] lDots = GameObject.FindGameObjectsWithTag("PathMaker");
		Assert.Equal(10, lDots.Length);
		// Ten aim dots, with the last one smaller than the first.
		Assert.True(lDots[9].transform.localScale.x < lDots[0].transform.localScale.x);
		Assert.True(Host.Find("Player").transform.localScale.x > 0f);

		// On release the ten dots remain as PathMakerStay and no PathMaker dots are left. The ball
		// leaves up and right, away from the down-left drag.
		Play.Frame(TouchPhase.Ended, 141.7f, 79.5f);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("PathMakerStay").Length);
		Assert.Empty(GameObject.FindGameObjectsWithTag("PathMaker"));
		Rigidbody2D lBody = Host.Ball().rigidbody2D;
		Assert.False(lBody.isKinematic);
		// Expected speed is 9 times the drag length: 9 × 2.485 ≈ 22.4, checked to one decimal.
		Assert.Equal(9f * Vector2.Distance(new Vector2(1.981f, 1.5f), Vector2.zero), lBody.velocity.magnitude, 1);
		Assert.True(lBody.velocity.x > 0f && lBody.velocity.y > 0f);
		Assert.Equal("BallDisable", Host.Find("Ball1").GetComponent<GUITexture>().texture.name);
		// The first ball icon switches to disabled and one throw is counted.
		Assert.Equal(1, Play.Game.BallThrown);

		// A touch lifted without moving carries no force over from the last throw; the next
		// throw eases the player from where it stands beside the ball.
		Host.Rest();
		Play.Frame(TouchPhase.Began, 176.7f, 106f);
		Play.Frame(TouchPhase.Ended, 176.7f, 106f);
		Assert.Equal(0f, Host.Ball().rigidbody2D.velocity.magnitude);
		Host.Rest();
		// With the ball at (6, 8), the player must settle half a unit below it, at y 7.5.
		Host.Ball().transform.position = new Vector3(6f, 8f, 0f);
		Play.Throw();
		Host.Wait(1f);
		Assert.Equal(7.5f, Host.Find("Player").transform.position.y, 2);
	}

	[Fact]
	public void Job18_Hits()
	{
		Play.StartLevel(1);
		Play.Throw();
		// A tree hit scores 10, and a base hit then adds 5 for 15.
		Host.Hit("Tree1");
		Assert.Equal(10, Play.Game.Score);
		Assert.Equal("10", Text("ScoreText"));
		Assert.Equal("10", GameObject.FindGameObjectsWithTag("ScoreText")[0].GetComponent<TextMesh>().text);
		Assert.Contains("sound TreeHit", Play.Lines);
		Assert.NotNull(Host.Find("HitEffect(Clone)"));
		Assert.NotNull(Host.Find("LeafEffect(Clone)"));
		Host.Wait(0.1f);
		Assert.NotEqual(0f, Host.Find("Tree1").transform.localEulerAngles.z);

		Host.Hit("Base1");
		Assert.Equal(15, Play.Game.Score);
		Assert.Contains("sound GroundHit", Play.Lines);
	}

	[Fact]
	public void Job19_GoalAndGoldenBall()
	{
		Play.StartLevel(4);
		Play.Throw();
		// A second goal on the same throw adds nothing: one goal done and a score of 100.
		Play.Goal();
		Play.Goal();
		Assert.Equal(1, Play.Game.GoalDone);
		Assert.Equal(100, Play.Game.Score);
		Assert.Contains("sound BallThroughPostStand", Play.Lines);

		// Collecting the golden ball is stored both overall and for level 4, and the ball is
		// removed.
		Host.Pass("GoldenBall");
		Assert.Equal(1, Play.Game.GoldenBall);
		Assert.Equal(1, DataHandler.GetGoldenBallCollected());
		Assert.True(DataHandler.GetLevelGoldenBallCollected(4));
		Assert.Null(Host.Find("GoldenBall"));
	}

	[Fact]
	public void Job20_Decision()
	{
		Play.StartLevel(1);
		Play.Throw();
		// Back-collider hit plus goal, then rest: the level completes with 210, and its stars,
		// completed count and best score are stored.
		Host.Hit("BackCollider");
		Play.Goal();
		Host.Rest();
		Assert.True(Play.Game.IsLevelCompleted);
		Assert.Equal(210, Play.Game.Score);
		Assert.Equal(3, DataHandler.GetLevelStar(1));
		Assert.Equal(1, DataHandler.GetLevelCompleted());
		Assert.Equal(210, DataHandler.GetLevelBestScore(1));
	}

	[Fact]
	public void Job21_LevelComplete()
	{
		Play.StartLevel(1);
		Play.Throw();
		Host.Hit("BackCollider");
		Play.Goal();
		Host.Rest();
		// About 2 s after completion the happy sound plays and the camera has zoomed in. 4 s later
		// the complete screen is open and the zoom is back at 18.
		Host.Wait(2f);
		Assert.Contains("sound HappyNew", Play.Lines);
		Assert.True(Camera.main.orthographicSize < 18f);
		Host.Wait(4f);
		Assert.True(Play.Open("LevelCompleteScreen"));
		Assert.Equal(18f, Camera.main.orthographicSize);
		Assert.Equal("1", Text("LevelNumberText"));
		Assert.Equal("210", Text("BestText"));
		Host.Wait(2f);
		Assert.NotNull(Host.Find("Star3"));
		Assert.Contains("sound Star3", Play.Lines);

		// Hold-idle asked for while a quicker happy animation runs replaces it.
		Player lPlayer = Host.Find("Player").GetComponent<Player>();
		// The happy interval is cut to 0.05 s, so the hold-idle request comes while that faster
		// animation is running.
		lPlayer._fHappyInterval = 0.05f;
		lPlayer.PlayHappyAnimation();
		lPlayer.PlayHoldIdleAnimation();
		Host.Wait(0.3f);
		Assert.StartsWith("HoldIdle", lPlayer.GetComponent<SpriteRenderer>().sprite.name);

		Host.Tap("NextButton");
		// Next moves on to level 2 and closes the screen.
		Host.Wait(1.5f);
		Assert.Equal(2, Play.Game.LevelNumber);
		Assert.False(Play.Open("LevelCompleteScreen"));
	}

	[Fact]
	public void Job22_LevelFailed()
	{
		Play.StartLevel(1);
		// Three throws with no hit use up the level's three balls and fail it.
		for (int li = 0; li < 3; li++)
		{
			Play.Throw();
			Host.Rest();
		}
		Assert.True(Play.Game.IsLevelFailed);
		Host.Wait(6f);
		Assert.Contains("sound SadNew", Play.Lines);
		Assert.True(Play.Open("LevelFailedScreen"));
		Assert.Equal("110", Text("TargetText"));
		Assert.Equal("0", Text("YourText"));

		Host.Wait(1f);
		Host.Tap("RetryButton");
		Host.Wait(1.5f);
		Assert.False(Play.Open("LevelFailedScreen"));
		Assert.Equal(0, Play.Game.BallThrown);
		Assert.False(Play.Game.IsLevelFailed);
	}

	[Fact]
	public void Job23_Pause()
	{
		Play.StartLevel(1);
		Play.Throw();
		// The velocity is saved before pausing, and the pause freezes the ball as kinematic.
		Vector2 lv2Velocity = Host.Ball().rigidbody2D.velocity;
		Host.Tap("PauseButton");
		Assert.True(Host.Ball().rigidbody2D.isKinematic);
		// Play.Field reads the tree's mbPause field by name.
		Assert.True(Play.Field<bool>(Host.Find("Tree1").GetComponent<Tree1>(), "mbPause"));
		Assert.True(Play.Open("PausedScreen"));
		Host.Wait(1.1f);
		Assert.Equal("110", Text("TargetText"));
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));

		// 0.9 s after Play the ball is still frozen; by 1.1 s it moves again with exactly the
		// saved velocity.
		Host.Tap("PlayButton");
		Host.Wait(0.9f);
		Assert.True(Host.Ball().rigidbody2D.isKinematic);
		Host.Wait(0.2f);
		Assert.False(Host.Ball().rigidbody2D.isKinematic);
		Assert.Equal(lv2Velocity, (Vector2)Host.Ball().rigidbody2D.velocity);
		Assert.False(Play.Field<bool>(Host.Find("Tree1").GetComponent<Tree1>(), "mbPause"));
	}

	[Fact]
	public void Job24_Retry()
	{
		Play.StartLevel(1);
		Play.Throw();
		Host.Hit("Tree1");
		// Retry clears throws, score and kept dots, and puts the ball back to kinematic.
		Host.Tap("RetryButton");
		Host.Wait(0.1f);
		Assert.Equal(0, Play.Game.BallThrown);
		Assert.Equal(0, Play.Game.Score);
		Assert.True(Host.Ball().rigidbody2D.isKinematic);
		Assert.Empty(GameObject.FindGameObjectsWithTag("PathMakerStay"));
	}
}
