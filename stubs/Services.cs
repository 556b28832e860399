// Stand-in for the game engine (UnityEngine): time, input fed by the host, screen, application,
// saved prefs, resources, log, raycasts and the immediate GUI, with only what src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double mdTime;

		/// <summary>
		/// A fixed 1/60 s every frame, with smoothDeltaTime the same; Unity measures the real frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return (float)mdTime; } }
		public static float realtimeSinceStartup { get { return (float)mdTime; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>What the host feeds for the current frame; the mouse follows the touch.</summary>
	public static class Input
	{
		private static List<Touch> mTouches = new List<Touch>();
		private static KeyCode meKey;
		private static Vector3 mv3Mouse;
		private static Vector3 mv3PreviousMouse;

		public static bool multiTouchEnabled;

		public static int touchCount { get { return mTouches.Count; } }
		public static Touch[] touches { get { return mTouches.ToArray(); } }
		public static Vector3 mousePosition { get { return mv3Mouse; } }

		public static Touch GetTouch(int piIndex) { return mTouches[piIndex]; }
		public static bool GetKeyDown(KeyCode peKey) { return meKey == peKey; }
		/// <summary>
		/// The button number is ignored and the fed touch stands in for the mouse; Unity tracks
		/// each mouse button on its own.
		/// </summary>
		public static bool GetMouseButtonDown(int piButton) { return mTouches.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButton(int piButton) { return mTouches.Any(t => t.phase != TouchPhase.Ended); }

		/// <summary>"Mouse X": the mouse's move this frame, a tenth of a pixel a unit.</summary>
		public static float GetAxis(string pAxis)
		{
			return pAxis == "Mouse X" ? (mv3Mouse.x - mv3PreviousMouse.x) * 0.1f : 0f;
		}

		public static void FeedTouch(TouchPhase pePhase, Vector2 pv2Position)
		{
			mTouches.Clear();
			mTouches.Add(new Touch { phase = pePhase, position = pv2Position });
			mv3Mouse = pv2Position;
		}

		public static void FeedKey(KeyCode peKey)
		{
			meKey = peKey;
		}

		internal static void EndFrame()
		{
			mTouches.Clear();
			meKey = KeyCode.None;
			mv3PreviousMouse = mv3Mouse;
		}
	}

	public static class Screen
	{
		public static int width = 848;
		public static int height = 636;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string dataPath = "Assets";

		public static void LoadLevel(string pName)
		{
			Engine.LoadScene(pName);
		}
	}

	/// <summary>Strings and ints, kept in the file the host names (in memory when none).</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> mValues = new Dictionary<string, string>();
		private static string mstrFile;

		public static void UseFile(string pPath)
		{
			mstrFile = pPath;
			mValues = new Dictionary<string, string>();
			if (pPath != null && File.Exists(pPath))
			{
				foreach (string lLine in File.ReadAllLines(pPath))
				{
					int liTab = lLine.IndexOf('\t');
					mValues[lLine.Substring(0, liTab)] = lLine.Substring(liTab + 1);
				}
			}
		}

		public static string GetString(string pKey)
		{
			string lValue;
			return mValues.TryGetValue(pKey, out lValue) ? lValue : "";
		}

		public static int GetInt(string pKey)
		{
			int liValue;
			return int.TryParse(GetString(pKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out liValue) ? liValue : 0;
		}

		public static void SetString(string pKey, string pValue)
		{
			mValues[pKey] = pValue;
			if (mstrFile != null)
			{
				File.WriteAllLines(mstrFile, mValues.Select(p => p.Key + "\t" + p.Value));
			}
		}

		public static void SetInt(string pKey, int piValue)
		{
			SetString(pKey, piValue.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Reads dataPath/Resources/path.xml as a TextAsset; null when it is missing.</summary>
	public static class Resources
	{
		public static Object Load(string pPath)
		{
			string lFile = Path.Combine(Application.dataPath, "Resources", pPath + ".xml");
			return File.Exists(lFile) ? new TextAsset { name = pPath, text = File.ReadAllText(lFile) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object pMessage)
		{
			Engine.Report("log " + pMessage);
		}
	}

	/// <summary>Raycasts find the nearest active collider whose world box holds the ray's x and y.</summary>
	public static class Physics
	{
		/// <summary>
		/// The ray's direction is ignored. A hit needs the origin's x and y inside the object's
		/// scaled box and the object at most pfDistance ahead in z, whereas Unity tests the
		/// collider's real shape along the ray.
		/// </summary>
		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pfDistance)
		{
			pHit = new RaycastHit { collider = Nearest<Collider>(pRay, pfDistance) };
			return pHit.collider != null;
		}

		internal static T Nearest<T>(Ray pRay, float pfDistance) where T : Behaviour
		{
			return Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null && c.enabled && Holds(c.transform, pRay, pfDistance)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		private static bool Holds(Transform pTransform, Ray pRay, float pfDistance)
		{
			Vector3 lv3Position = pTransform.position;
			Vector3 lv3Half = pTransform.lossyScale / 2f;
			float lfDepth = lv3Position.z - pRay.origin.z;
			return Math.Abs(pRay.origin.x - lv3Position.x) <= Math.Abs(lv3Half.x) && Math.Abs(pRay.origin.y - lv3Position.y) <= Math.Abs(lv3Half.y) && lfDepth >= 0f && lfDepth <= pfDistance;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		/// <summary>
		/// Empty body, so layer collisions stay on; Unity stops collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int piLayer1, int piLayer2)
		{
		}

		public static RaycastHit2D GetRayIntersection(Ray pRay, float pfDistance)
		{
			return new RaycastHit2D { collider = Physics.Nearest<Collider2D>(pRay, pfDistance) };
		}
	}

	/// <summary>The immediate GUI keeps what it is given; nothing is drawn.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static Texture drawnTexture;
		public static string label;

		public static void DrawTexture(Rect pRect, Texture pTexture)
		{
			drawnTexture = pTexture;
		}

		public static void Label(Rect pRect, string pText)
		{
			label = pText;
		}
	}

	public static class GUIUtility
	{
		public static int hotControl;
	}
}
