// Stand-in for the game engine (UnityEngine): the engine's components and assets. They keep the
// values the scripts give them; nothing is drawn or simulated, and audio only records its clip.
using System.Linq;

namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
	}

	/// <summary>Keeps velocity and its settings; AddForce changes the velocity.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float drag;
		public float angularDrag;
		public float mass = 1f;

		/// <summary>
		/// Velocity changes at once, by force / mass × deltaTime, and drag and angularDrag never
		/// act here. In Unity the force is applied at the next physics step, and drag slows the
		/// body.
		/// </summary>
		public void AddForce(Vector2 pv2Force)
		{
			if (!isKinematic)
			{
				velocity = velocity + pv2Force / mass * Time.deltaTime;
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
	}

	/// <summary>A 3D collider, for the level buttons' raycast.</summary>
	public class Collider : Behaviour
	{
	}

	public class HingeJoint2D : Behaviour
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;

		public Collision2D(GameObject pOther, Vector2 pv2Point)
		{
			gameObject = pOther;
			contacts = new ContactPoint2D[] { new ContactPoint2D { point = pv2Point } };
		}

		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.collider2D; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material()
		{
		}

		public Material(Material pSource)
		{
			name = pSource.name;
			color = pSource.color;
			mainTexture = pSource.mainTexture;
		}
	}

	public class Renderer : Component
	{
		private Material mMaterial;

		public Material material
		{
			// Every read gives back the same object, or a new white one if none was set. In Unity,
			// the first read of material makes this renderer its own copy of the shared material.
			get { return mMaterial ?? (mMaterial = new Material()); }
			set { mMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	/// <summary>
	/// Its screen rect is centred on its position (viewport units) and as large as its scale.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;

		public Rect GetScreenRect()
		{
			Vector3 lv3Position = transform.position;
			Vector3 lv3Scale = transform.lossyScale;
			return new Rect((lv3Position.x - lv3Scale.x / 2f) * Screen.width, (lv3Position.y - lv3Scale.y / 2f) * Screen.height, lv3Scale.x * Screen.width, lv3Scale.y * Screen.height);
		}

		public bool HitTest(Vector3 pv3ScreenPoint)
		{
			return GetScreenRect().Contains(pv3ScreenPoint);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Play and PlayOneShot set playing and record the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			// isPlaying stays true from here on, unlike Unity, where it turns false when the clip
			// ends.
			isPlaying = true;
			Engine.Report("music " + (clip ? clip.name : "none") + (mute ? " (muted)" : ""));
		}

		public void PlayOneShot(AudioClip pClip)
		{
			isPlaying = true;
			clip = pClip;
			Engine.Report("sound " + pClip.name);
		}
	}

	/// <summary>Orthographic; converts between screen, viewport and world.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Engine.SceneObjects().Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.camera).FirstOrDefault(c => c); }
		}

		public Vector3 ViewportToWorldPoint(Vector3 pv3Viewport)
		{
			Vector3 lv3 = transform.position;
			return new Vector3(lv3.x + (pv3Viewport.x - 0.5f) * 2f * orthographicSize * aspect, lv3.y + (pv3Viewport.y - 0.5f) * 2f * orthographicSize, lv3.z + pv3Viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 pv3Screen)
		{
			return ViewportToWorldPoint(new Vector3(pv3Screen.x / Screen.width, pv3Screen.y / Screen.height, pv3Screen.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 pv3World)
		{
			Vector3 lv3 = pv3World - transform.position;
			return new Vector3((lv3.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (lv3.y / (2f * orthographicSize) + 0.5f) * Screen.height, lv3.z);
		}

		public Ray ScreenPointToRay(Vector3 pv3Screen)
		{
			return new Ray(ScreenToWorldPoint(pv3Screen), Vector3.forward);
		}
	}
}
