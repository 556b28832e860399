/*
 * Plays the level wheel as a player would and checks its page count, lock and star states, swipe
 * snapping, the back key, the unlock purchase and level start. Progress is written through
 * DataHandler after Play.Start and before the wheel opens, so the buttons are built from it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 11 to 15: the level wheel.
/// </summary>
public class LevelSelectionTests
{
	/// <summary>
	/// Reads the child's own activeSelf flag, which ignores whether the button itself is hidden.
	/// </summary>
	private static bool Shown(string pButton, string pChild)
	{
		return Host.Find(pButton).transform.Find(pChild).gameObject.activeSelf;
	}

	[Fact]
	public void Job11_Wheel()
	{
		Play.Start();
		DataHandler.SetLevelCompleted(1);
		DataHandler.SetLevelStar(1, 2);
		Play.OpenLevelSelection();
		Assert.Equal(4, GameObject.Find("LevelPageHolder").transform.childCount);
		Assert.NotNull(Host.Find("Button40"));
		Assert.True(Shown("Button2", "Text") && !Shown("Button2", "Lock"));
		Assert.True(Shown("Button3", "Lock") && !Shown("Button3", "Text"));
		Assert.True(Shown("Button1", "StartGlow2") && !Shown("Button1", "StartGlow3"));
		Assert.NotNull(Host.Find("UnlockLevels"));
	}

	[Fact]
	public void Job12_Swipe()
	{
		Play.Start();
		Play.OpenLevelSelection();
		Transform lWheel = GameObject.Find("LevelPageHolder").transform;
		// A 150-pixel drag snaps back to 0, while the 707-pixel drag below turns one page to 90
		// degrees.
		Host.Drag(500f, 318f, 350f, 318f);
		Host.Wait(1f);
		Assert.Equal(0f, lWheel.localEulerAngles.z, 2);
		Host.Drag(777f, 318f, 70f, 318f);
		Host.Wait(1f);
		Assert.Equal(90f, lWheel.localEulerAngles.z, 2);
		Assert.Equal(19f, GameObject.Find("Dot(Clone)").transform.position.x, 2);

		// A tap with no move frame compares its own angle, not the last swipe's.
		Play.Frame(TouchPhase.Began, 777f, 318f);
		Play.Frame(TouchPhase.Ended, 777f, 318f);
		Host.Wait(1f);
		Assert.Equal(90f, lWheel.localEulerAngles.z, 2);

		// A tween's end read back just under the whole angle still picks the page's dot.
		lWheel.localEulerAngles = new Vector3(0f, 0f, 89.9999f);
		// From 89.9999 the next turn moves the dot to x 21, two units past the first page's 19.
		Host.Drag(777f, 318f, 70f, 318f);
		Host.Wait(1f);
		Assert.Equal(21f, GameObject.Find("Dot(Clone)").transform.position.x, 2);
	}

	[Fact]
	public void Job13_Back()
	{
		Play.Start();
		Host.Tap("PlayButton");
		Host.Wait(1.2f);
		// Escape before the wheel is built has nothing to close yet.
		Host.Key(KeyCode.Escape);
		Host.Wait(1.8f);
		Assert.True(Play.Open("LevelSelectionManager"));
		// Once the wheel is open, Escape destroys the manager and its page holder.
		Host.Key(KeyCode.Escape);
		Host.Wait(2.5f);
		Assert.Null(Host.Find("LevelSelectionManager(Clone)"));
		Assert.Null(Host.Find("LevelPageHolder"));
		Assert.True(Play.Open("MainMenuScreen"));
	}

	[Fact]
	public void Job14_UnlockAllLevels()
	{
		Play.Start();
		Play.OpenLevelSelection();
		Host.Tap("UnlockLevels");
		// Unpaid, the tap only sends request "2", and every level stays locked.
		Assert.True(Play.Requested(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2"));
		Assert.True(DataHandler.GetLevelLocked());
		Assert.True(Shown("Button40", "Lock"));

		Play.Platform.PurchasesPaid = true;
		Host.Wait(0.6f);
		// Paid, the same tap unlocks all 40 levels and removes its own button.
		Host.Tap("UnlockLevels");
		Assert.False(DataHandler.GetLevelLocked());
		Assert.Equal(40, DataHandler.GetLevelCompleted());
		Assert.False(Shown("Button40", "Lock"));
		Assert.Null(Host.Find("UnlockLevels"));
	}

	[Fact]
	public void Job15_PickLevel()
	{
		Play.Start();
		Play.OpenLevelSelection();
		// Level 2 is locked without progress, so the tap opens nothing.
		Host.Tap("Button2");
		Host.Wait(0.5f);
		Assert.False(Play.Open("GamePlayScreen"));

		Host.Tap("Button1");
		Host.Wait(0.5f);
		Assert.True(Play.Open("GamePlayScreen"));
		Assert.Equal(1, Play.Game.LevelNumber);
		Assert.NotNull(Host.Ball());
		// The arrow shows by 1.1 seconds after the tap, but the hand pointer only later, by 4.1.
		Host.Wait(0.6f);
		Assert.NotNull(Host.Find("Arrow"));
		Assert.Null(Host.Find("HandPointer(Clone)"));
		Host.Wait(3f);
		Assert.NotNull(Host.Find("HandPointer(Clone)"));
	}
}
