// Stand-in for the game engine (UnityEngine): objects, game objects, components and the scene's
// hierarchy, with only the members that src/ calls. Not the engine: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here, while Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float pfMin, float pfMax)
		{
		}
	}

	public enum Space
	{
		World,
		Self
	}

	/// <summary>
	/// Base of everything in a scene. A destroyed object compares equal to null and tests false.
	/// </summary>
	public class Object
	{
		internal bool mbDestroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object pObject)
		{
			return !ReferenceEquals(pObject, null) && !pObject.mbDestroyed;
		}

		public static bool operator ==(Object pA, Object pB)
		{
			bool lbANull = !pA;
			bool lbBNull = !pB;
			if (lbANull || lbBNull)
			{
				return lbANull && lbBNull;
			}
			return ReferenceEquals(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Object ? this == (Object)pOther : (pOther == null && !this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object pObject)
		{
			Destroy(pObject, 0f);
		}

		public static void Destroy(Object pObject, float pfDelay)
		{
			if (pObject)
			{
				Engine.ScheduleDestroy(pObject, Time.mdTime + pfDelay);
			}
		}

		public static Object Instantiate(Object pOriginal)
		{
			GameObject lGo = pOriginal is Component ? ((Component)pOriginal).gameObject : (GameObject)pOriginal;
			return Instantiate(pOriginal, lGo.transform.position, lGo.transform.rotation);
		}

		/// <summary>
		/// Clones the whole hierarchy with its components and their field values; references
		/// inside the hierarchy point at the clones. A component's clone returns the clone's
		/// component.
		/// </summary>
		public static Object Instantiate(Object pOriginal, Vector3 pv3Position, Quaternion pRotation)
		{
			GameObject lSource = pOriginal is Component ? ((Component)pOriginal).gameObject : (GameObject)pOriginal;
			Dictionary<Object, Object> lMap = new Dictionary<Object, Object>();
			GameObject lClone = CloneHierarchy(lSource, null, lMap);
			foreach (KeyValuePair<Object, Object> lPair in lMap.ToList())
			{
				if (lPair.Key is Component && !(lPair.Key is Transform))
				{
					CopyFields((Component)lPair.Key, (Component)lPair.Value, lMap);
				}
			}
			lClone.name = lSource.name + "(Clone)";
			lClone.transform.position = pv3Position;
			lClone.transform.rotation = pRotation;
			Engine.Awaken(lClone);
			return pOriginal is Component ? lMap[pOriginal] : lClone;
		}

		private static GameObject CloneHierarchy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
		{
			GameObject lClone = new GameObject(pSource.name, pParent == null);
			pMap[pSource] = lClone;
			lClone.tag = pSource.tag;
			lClone.layer = pSource.layer;
			lClone.mbActive = pSource.mbActive;
			Transform lT = lClone.transform;
			lT.mv3LocalPosition = pSource.transform.mv3LocalPosition;
			lT.mv3LocalEuler = pSource.transform.mv3LocalEuler;
			lT.mv3LocalScale = pSource.transform.mv3LocalScale;
			pMap[pSource.transform] = lT;
			foreach (Component lComponent in pSource.mComponents)
			{
				if (lComponent is Transform)
				{
					continue;
				}
				Component lNew = (Component)Activator.CreateInstance(lComponent.GetType(), true);
				lNew.gameObject = lClone;
				lClone.mComponents.Add(lNew);
				pMap[lComponent] = lNew;
			}
			if (pParent != null)
			{
				lT.mParent = pParent;
				pParent.mChildren.Add(lT);
			}
			foreach (Transform lChild in pSource.transform.mChildren)
			{
				CloneHierarchy(lChild.gameObject, lT, pMap);
			}
			return lClone;
		}

		/// <summary>
		/// Engine components copy every field; game scripts copy their public and
		/// [SerializeField] fields, as the engine serializes them.
		/// </summary>
		private static void CopyFields(Component pSource, Component pTarget, Dictionary<Object, Object> pMap)
		{
			bool lbEngine = pSource.GetType().Namespace == "UnityEngine";
			for (Type lType = pSource.GetType(); lType != typeof(Component) && lType != null; lType = lType.BaseType)
			{
				foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!lbEngine && !lField.IsPublic && lField.GetCustomAttribute<SerializeField>() == null)
					{
						continue;
					}
					if (typeof(Delegate).IsAssignableFrom(lField.FieldType))
					{
						continue;
					}
					lField.SetValue(pTarget, CopyValue(lField.GetValue(pSource), pMap));
				}
			}
		}

		private static object CopyValue(object pValue, Dictionary<Object, Object> pMap)
		{
			// A Material in a field becomes a new Material here, whereas Unity's Instantiate keeps
			// references to objects outside the hierarchy, so the clone would share the original
			// material.
			if (pValue is Material)
			{
				return new Material((Material)pValue);
			}
			if (pValue is Object && pMap.ContainsKey((Object)pValue))
			{
				return pMap[(Object)pValue];
			}
			// Only arrays get a fresh copy with remapped entries. A List field keeps the source's
			// list object, whereas Unity's serialization builds a new list for the clone.
			if (pValue is Array)
			{
				Array lArray = (Array)((Array)pValue).Clone();
				for (int li = 0; li < lArray.Length; li++)
				{
					object lItem = lArray.GetValue(li);
					if (lItem is Object && pMap.ContainsKey((Object)lItem))
					{
						lArray.SetValue(pMap[(Object)lItem], li);
					}
				}
				return lArray;
			}
			return pValue;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mbActive = true;
		internal bool mbPrefab;
		private Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string pName) : this(pName, true)
		{
		}

		internal GameObject(string pName, bool pbRoot)
		{
			name = pName;
			mTransform = new Transform();
			mTransform.gameObject = this;
			mComponents.Add(mTransform);
			if (pbRoot)
			{
				Engine.mRoots.Add(this);
			}
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mbActive; } }

		public bool activeInHierarchy
		{
			get { return mbActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool pbActive)
		{
			// Only the flag changes: unlike Unity, no OnEnable or OnDisable runs on the object's
			// scripts.
			mbActive = pbActive;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type pType)
		{
			Component lComponent = (Component)Activator.CreateInstance(pType, true);
			lComponent.gameObject = this;
			mComponents.Add(lComponent);
			Engine.Awaken(lComponent);
			return lComponent;
		}

		public Component GetComponent(Type pType)
		{
			return mComponents.FirstOrDefault(c => pType.IsInstanceOfType(c) && c);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return mComponents.Where(c => c is T && c).Cast<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool pbIncludeInactive)
		{
			List<T> lList = new List<T>(GetComponents<T>());
			foreach (Transform lChild in mTransform.mChildren)
			{
				if (pbIncludeInactive || lChild.gameObject.mbActive)
				{
					lList.AddRange(lChild.gameObject.GetComponentsInChildren<T>(pbIncludeInactive));
				}
			}
			return lList.ToArray();
		}

		/// <summary>
		/// Finds an active object of the scene by name.
		/// </summary>
		public static GameObject Find(string pName)
		{
			return Engine.SceneObjects().FirstOrDefault(o => o.name == pName && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string pTag)
		{
			return Engine.SceneObjects().Where(o => o.tag == pTag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type pType)
		{
			return gameObject.GetComponent(pType);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	/// <summary>
	/// Base of the game's scripts: Invoke by name and coroutines run on the frame loop.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mbAwoken;
		internal bool mbStarted;

		public static void print(object pMessage)
		{
			Debug.Log(pMessage);
		}

		public void Invoke(string pMethod, float pfDelay)
		{
			Engine.mInvokes.Add(new Engine.Pending(this, pMethod, Time.mdTime + pfDelay, null));
		}

		public void CancelInvoke(string pMethod)
		{
			Engine.mInvokes.RemoveAll(p => p.mOwner == this && p.mMethod == pMethod);
		}

		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			Engine.Pending lPending = new Engine.Pending(this, null, 0.0, pRoutine);
			Engine.Resume(lPending);
			// Always gives null, where Unity returns a Coroutine object that StopCoroutine can
			// take.
			return null;
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float mfSeconds;

		public WaitForSeconds(float pfSeconds)
		{
			mfSeconds = pfSeconds;
		}
	}

	/// <summary>
	/// Position, rotation about z and scale, local to the parent; world values go through the
	/// parents.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 mv3LocalPosition;
		internal Vector3 mv3LocalEuler;
		internal Vector3 mv3LocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { return mv3LocalPosition; } set { mv3LocalPosition = value; } }
		public Vector3 localScale { get { return mv3LocalScale; } set { mv3LocalScale = value; } }
		public int childCount { get { return mChildren.Count; } }

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Wrap(mv3LocalEuler.x), Wrap(mv3LocalEuler.y), Wrap(mv3LocalEuler.z)); }
			set { mv3LocalEuler = value; }
		}

		private static float Wrap(float pfAngle)
		{
			float lf = pfAngle % 360f;
			return lf < 0f ? lf + 360f : lf;
		}

		private float WorldAngle
		{
			get { return mv3LocalEuler.z + (mParent == null ? 0f : mParent.WorldAngle); }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? mv3LocalScale : Vector3.Scale(mv3LocalScale, mParent.lossyScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mv3LocalPosition : mParent.TransformPoint(mv3LocalPosition); }
			set { mv3LocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			// Only the z angles of the parent chain make up the world rotation. Local x and y
			// angles are ignored here, unlike Unity's full 3D rotation.
			get { return Quaternion.Euler(0f, 0f, WorldAngle); }
			set { mv3LocalEuler = value.eulerAngles - new Vector3(0f, 0f, mParent == null ? 0f : mParent.WorldAngle); }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 lv3Position = position;
				float lfAngle = WorldAngle;
				Vector3 lv3Scale = lossyScale;
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				else
				{
					Engine.mRoots.Remove(gameObject);
				}
				mParent = value;
				if (mParent != null)
				{
					mParent.mChildren.Add(this);
					Vector3 lv3Parent = mParent.lossyScale;
					mv3LocalScale = new Vector3(lv3Scale.x / lv3Parent.x, lv3Scale.y / lv3Parent.y, lv3Scale.z / lv3Parent.z);
					mv3LocalEuler.z = lfAngle - mParent.WorldAngle;
				}
				else
				{
					Engine.mRoots.Add(gameObject);
					mv3LocalScale = lv3Scale;
					mv3LocalEuler.z = lfAngle;
				}
				position = lv3Position;
			}
		}

		public Vector3 TransformPoint(Vector3 pv3Local)
		{
			Vector3 lv3 = RotateBy(Vector3.Scale(pv3Local, lossyScale), WorldAngle);
			return position + lv3;
		}

		public Vector3 InverseTransformPoint(Vector3 pv3World)
		{
			Vector3 lv3 = RotateBy(pv3World - position, -WorldAngle);
			Vector3 lv3Scale = lossyScale;
			return new Vector3(lv3.x / lv3Scale.x, lv3.y / lv3Scale.y, lv3.z / lv3Scale.z);
		}

		private static Vector3 RotateBy(Vector3 pv3, float pfDegrees)
		{
			float lfRad = pfDegrees * Mathf.Deg2Rad;
			float lfCos = (float)Math.Cos(lfRad);
			float lfSin = (float)Math.Sin(lfRad);
			return new Vector3(pv3.x * lfCos - pv3.y * lfSin, pv3.x * lfSin + pv3.y * lfCos, pv3.z);
		}

		public Transform Find(string pName)
		{
			// Matches a direct child's name only; Unity also accepts a slash-separated path down
			// the hierarchy.
			return mChildren.FirstOrDefault(c => c.name == pName);
		}

		public IEnumerator GetEnumerator()
		{
			return mChildren.ToList().GetEnumerator();
		}

		public void Rotate(Vector3 pv3Axis, float pfAngle)
		{
			mv3LocalEuler += pv3Axis * pfAngle;
		}

		public void Translate(Vector3 pv3Translation, Space pSpace)
		{
			position += pSpace == Space.World ? pv3Translation : RotateBy(pv3Translation, WorldAngle);
		}

		public void Translate(float pfX, float pfY, float pfZ)
		{
			Translate(new Vector3(pfX, pfY, pfZ), Space.Self);
		}
	}
}
