using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh game for each test and plays it through the example's host, as a player would.
/// </summary>
public static class Play
{
	public static List<string> Lines = new List<string>();

	public static ExternalInterfaceHandler Platform { get { return ExternalInterfaceHandler.Instance; } }
	public static GameManager Game { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }

	/// <summary>
	/// A new game on empty prefs (or pPrefsFile), waited until the main menu has settled.
	/// </summary>
	public static void Start(string pPrefsFile = null)
	{
		Lines = new List<string>();
		Engine.Report = delegate(string pLine) { Lines.Add(pLine); };
		Platform.Requests.Clear();
		Platform.PurchasesPaid = false;
		Platform.BuildType = eEXTERNAL_Build_Type.Standard;
		Host.Start(pPrefsFile);
		Host.Wait(4f);
	}

	public static void OpenLevelSelection()
	{
		Host.Tap("PlayButton");
		Host.Wait(3f);
	}

	/// <summary>
	/// A new game whose progress opens piLevel, played from the level wheel.
	/// </summary>
	public static void StartLevel(int piLevel)
	{
		Start();
		DataHandler.SetLevelCompleted(piLevel - 1);
		OpenLevelSelection();
		Host.Tap("Button" + piLevel);
		Host.Wait(1f);
	}

	/// <summary>
	/// Pulls back from the ball (at screen 176.7, 106) down and left: a throw up and right.
	/// </summary>
	public static void Throw()
	{
		Host.Drag(176.7f, 106f, 141.7f, 79.5f);
	}

	/// <summary>
	/// One frame with the touch in the given phase at a screen pixel.
	/// </summary>
	public static void Frame(TouchPhase pePhase, float pfX, float pfY)
	{
		Input.FeedTouch(pePhase, new Vector2(pfX, pfY));
		Host.Wait(1f / 60f);
	}

	public static void Goal()
	{
		Host.Pass("EdgeCollider1");
		Host.Pass("EdgeCollider2");
		Host.Pass("EdgeCollider3");
	}

	public static bool Requested(eEXTERNAL_REQ_TYPE peType, string pId = "")
	{
		return Platform.Requests.Any(r => r.Key == peType && r.Value == pId);
	}

	public static bool Open(string pScreen)
	{
		return Host.OpenScreens().Contains(pScreen);
	}

	public static T Field<T>(object pObject, string pName)
	{
		for (System.Type lType = pObject.GetType(); lType != null; lType = lType.BaseType)
		{
			FieldInfo lField = lType.GetField(pName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (lField != null)
			{
				return (T)lField.GetValue(pObject);
			}
		}
		return default(T);
	}
}
