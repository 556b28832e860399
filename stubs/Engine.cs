// Stand-in for the game engine (UnityEngine): the host-side calls in one place. The host program
// registers scene builders, steps frames, feeds input and delivers collisions and triggers; the
// engine's messages reach the scripts by reflection in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			internal MonoBehaviour mOwner;
			internal string mMethod;
			internal double mdDue;
			internal IEnumerator mRoutine;

			internal Pending(MonoBehaviour pOwner, string pMethod, double pdDue, IEnumerator pRoutine)
			{
				mOwner = pOwner;
				mMethod = pMethod;
				mdDue = pdDue;
				mRoutine = pRoutine;
			}
		}

		internal static List<GameObject> mRoots = new List<GameObject>();
		internal static List<Pending> mInvokes = new List<Pending>();
		internal static List<Pending> mRoutines = new List<Pending>();
		private static List<KeyValuePair<Object, double>> mDestroys = new List<KeyValuePair<Object, double>>();
		private static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		private static bool mbBuilding;

		/// <summary>Everything the game reports as it happens: sounds, requests, log lines.</summary>
		public static Action<string> Report = delegate(string pLine) { };

		public static void RegisterScene(string pName, Action pBuilder)
		{
			mScenes[pName] = pBuilder;
		}

		/// <summary>
		/// Ends the scene's objects and builds the named one; its scripts wake once it is built.
		/// </summary>
		public static void LoadScene(string pName)
		{
			foreach (GameObject lRoot in mRoots.ToList())
			{
				Kill(lRoot);
			}
			mRoots.Clear();
			mInvokes.Clear();
			mRoutines.Clear();
			mDestroys.Clear();
			mbBuilding = true;
			mScenes[pName]();
			mbBuilding = false;
			foreach (GameObject lRoot in mRoots.ToList())
			{
				Awaken(lRoot);
			}
		}

		/// <summary>
		/// Takes an object out of the scene: it is kept as a prefab and gets no messages.
		/// </summary>
		public static GameObject MakePrefab(GameObject pObject)
		{
			mRoots.Remove(pObject);
			pObject.mbPrefab = true;
			return pObject;
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> lList = new List<GameObject>();
			foreach (GameObject lRoot in mRoots.ToList())
			{
				Collect(lRoot.transform, lList);
			}
			return lList;
		}

		private static void Collect(Transform pTransform, List<GameObject> pList)
		{
			if (!pTransform.gameObject)
			{
				return;
			}
			pList.Add(pTransform.gameObject);
			foreach (Transform lChild in pTransform.mChildren)
			{
				Collect(lChild, pList);
			}
		}

		internal static void Awaken(GameObject pObject)
		{
			if (mbBuilding || pObject.mbPrefab)
			{
				return;
			}
			// Because of the true argument, Awake reaches components of inactive objects too.
			// Unity calls Awake only once an object is active.
			foreach (Component lComponent in pObject.GetComponentsInChildren<Component>(true))
			{
				Awaken(lComponent);
			}
		}

		internal static void Awaken(Component pComponent)
		{
			MonoBehaviour lBehaviour = pComponent as MonoBehaviour;
			if (lBehaviour != null && !lBehaviour.mbAwoken && !mbBuilding && !IsPrefab(pComponent.transform))
			{
				lBehaviour.mbAwoken = true;
				Send(lBehaviour, "Awake", null);
			}
		}

		private static bool IsPrefab(Transform pTransform)
		{
			return pTransform.mParent == null ? pTransform.gameObject.mbPrefab : IsPrefab(pTransform.mParent);
		}

		private static IEnumerable<MonoBehaviour> Live()
		{
			return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled);
		}

		/// <summary>
		/// One frame of 1/60 s: Start, Update, due Invokes and coroutines, due destroys, OnGUI.
		/// </summary>
		public static void Step()
		{
			Time.mdTime += 1.0 / 60.0;
			List<MonoBehaviour> lToStart;
			while ((lToStart = Live().Where(b => !b.mbStarted).ToList()).Count > 0)
			{
				foreach (MonoBehaviour lBehaviour in lToStart)
				{
					lBehaviour.mbStarted = true;
					Send(lBehaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour lBehaviour in Live().ToList())
			{
				if (lBehaviour && lBehaviour.mbStarted)
				{
					Send(lBehaviour, "Update", null);
				}
			}
			foreach (Pending lInvoke in mInvokes.Where(p => p.mdDue <= Time.mdTime).ToList())
			{
				mInvokes.Remove(lInvoke);
				if (lInvoke.mOwner)
				{
					Send(lInvoke.mOwner, lInvoke.mMethod, null);
				}
			}
			foreach (Pending lRoutine in mRoutines.Where(p => p.mdDue <= Time.mdTime).ToList())
			{
				mRoutines.Remove(lRoutine);
				if (lRoutine.mOwner)
				{
					Resume(lRoutine);
				}
			}
			foreach (KeyValuePair<Object, double> lDestroy in mDestroys.Where(d => d.Value <= Time.mdTime).ToList())
			{
				mDestroys.Remove(lDestroy);
				if (lDestroy.Key is GameObject)
				{
					Kill((GameObject)lDestroy.Key);
				}
				else if (lDestroy.Key)
				{
					Component lComponent = (Component)lDestroy.Key;
					lComponent.gameObject.mComponents.Remove(lComponent);
					lComponent.mbDestroyed = true;
				}
			}
			foreach (MonoBehaviour lBehaviour in Live().ToList())
			{
				// OnGUI gets one call per frame here, while Unity calls it at least twice a frame,
				// once for each GUI event.
				Send(lBehaviour, "OnGUI", null);
			}
			Input.EndFrame();
		}

		public static void Run(float pfSeconds)
		{
			for (int li = 0; li < Math.Round(pfSeconds / Time.deltaTime); li++)
			{
				Step();
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour lBehaviour in Live().ToList())
			{
				Send(lBehaviour, "OnApplicationQuit", null);
			}
		}

		internal static void ScheduleDestroy(Object pObject, double pdDue)
		{
			mDestroys.Add(new KeyValuePair<Object, double>(pObject, pdDue));
		}

		private static void Kill(GameObject pObject)
		{
			if (!pObject)
			{
				return;
			}
			// Unlike Unity, no OnDisable is sent before OnDestroy.
			if (pObject.activeInHierarchy)
			{
				foreach (MonoBehaviour lBehaviour in pObject.GetComponentsInChildren<MonoBehaviour>(true))
				{
					Send(lBehaviour, "OnDestroy", null);
				}
			}
			foreach (Component lComponent in pObject.GetComponentsInChildren<Component>(true))
			{
				lComponent.mbDestroyed = true;
				lComponent.gameObject.mbDestroyed = true;
			}
			if (pObject.transform.mParent != null)
			{
				pObject.transform.mParent.mChildren.Remove(pObject.transform);
			}
			mRoots.Remove(pObject);
		}

		internal static void Resume(Pending pPending)
		{
			if (!pPending.mRoutine.MoveNext())
			{
				return;
			}
			// Any yield value other than WaitForSeconds, including a nested IEnumerator, resumes
			// on the next frame. Unity would wait for a nested routine to finish.
			WaitForSeconds lWait = pPending.mRoutine.Current as WaitForSeconds;
			pPending.mdDue = Time.mdTime + (lWait == null ? 0.5 / 60.0 : lWait.mfSeconds);
			mRoutines.Add(pPending);
		}

		/// <summary>
		/// Calls a message by reflection, private or public, with or without its parameter.
		/// </summary>
		internal static void Send(MonoBehaviour pTarget, string pMessage, object pArgument)
		{
			for (Type lType = pTarget.GetType(); lType != typeof(MonoBehaviour); lType = lType.BaseType)
			{
				MethodInfo lMethod = lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == pMessage);
				if (lMethod != null)
				{
					object lResult = lMethod.Invoke(pTarget, lMethod.GetParameters().Length == 0 ? null : new object[] { pArgument });
					if (lResult is IEnumerator)
					{
						pTarget.StartCoroutine((IEnumerator)lResult);
					}
					return;
				}
			}
		}

		private static void SendAll(GameObject pObject, string pMessage, object pArgument)
		{
			if (pObject.activeInHierarchy)
			{
				foreach (MonoBehaviour lBehaviour in pObject.GetComponents<MonoBehaviour>())
				{
					Send(lBehaviour, pMessage, pArgument);
				}
			}
		}

		/// <summary>
		/// Both objects get OnCollisionEnter2D (or Stay) with the other one, touching at pv2Point.
		/// </summary>
		public static void Collide(GameObject pA, GameObject pB, Vector2 pv2Point, bool pbStay)
		{
			string lMessage = pbStay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
			SendAll(pA, lMessage, new Collision2D(pB, pv2Point));
			SendAll(pB, lMessage, new Collision2D(pA, pv2Point));
		}

		/// <summary>
		/// Both objects get OnTriggerEnter2D with the other one's collider.
		/// </summary>
		public static void Trigger(GameObject pA, GameObject pB)
		{
			// isTrigger is not checked on either collider. Unity sends OnTriggerEnter2D only when
			// at least one of the two colliders is a trigger.
			SendAll(pA, "OnTriggerEnter2D", pB.collider2D);
			SendAll(pB, "OnTriggerEnter2D", pA.collider2D);
		}
	}
}
