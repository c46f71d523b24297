// Stand-in for the Unity player loop (UnityEngine): the host drives frames, scene loads, assets and
// input through Engine; Unity's lifecycle (Awake, Start, Update, coroutines, Invoke, physics,
// end-of-frame destroys) runs from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static bool building;
		static int frameCount;
		public static int sceneLoads;

		/// <summary>
		/// Where stand-ins print what they were asked; the host points it at the console.
		/// </summary>
		public static Action<string> Output = Console.WriteLine;
		public static event Action OnFrame;
		public static event Action OnReset;

		public static void Print(string mLine) { Output(mLine); }

		public static void RegisterScene(string mName, Action mBuilder) { sceneBuilders[mName] = mBuilder; }
		public static void RegisterAsset(string mPath, Object mAsset) { assets[mPath] = mAsset; }

		/// <summary>
		/// Keeps an object outside every scene: no Awake, Start or Update, never found by the host.
		/// </summary>
		public static T MakePrefab<T>(T mObject) where T : Object
		{
			GameObject tmpObject = mObject is Component ? ((Component)(Object)mObject).gameObject : (GameObject)(Object)mObject;
			tmpObject.isPrefab = true;
			roots.Remove(tmpObject);
			return mObject;
		}

		public static List<GameObject> Roots() { return new List<GameObject>(roots); }

		/// <summary>
		/// Clears every object, asset, setting and timer between tests.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject tmpObject in Roots())
			{
				DestroyNow(tmpObject);
			}
			roots.Clear();
			assets.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			SceneManager.pendingName = null;
			SceneManager.activeName = string.Empty;
			Time.time = 0;
			Time.deltaTime = 0;
			frameCount = 0;
			Input.Reset();
			Physics.Reset();
			PlayerPrefs.Clear();
			if (OnReset != null)
			{
				OnReset();
			}
		}

		/// <summary>
		/// Builds a scene as the player loads it: objects kept by DontDestroyOnLoad stay, the rest go.
		/// </summary>
		public static void LoadSceneNow(string mName)
		{
			SceneManager.pendingName = null;
			if (!sceneBuilders.ContainsKey(mName))
			{
				Print("[scene] no scene " + mName);
				return;
			}
			foreach (GameObject tmpObject in Roots())
			{
				if (tmpObject.sceneName != "DontDestroyOnLoad")
				{
					DestroyNow(tmpObject);
				}
			}
			SceneManager.activeName = mName;
			sceneLoads++;
			Print("[scene] " + mName);
			building = true;
			try
			{
				sceneBuilders[mName]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject tmpObject in Roots())
			{
				if (tmpObject.sceneName == mName)
				{
					AwakeTree(tmpObject);
				}
			}
		}

		/// <summary>
		/// One frame: Start, Update, coroutines and Invoke, tweens, physics, then destroys and a scene load.
		/// </summary>
		public static void Frame(float mDeltaTime)
		{
			frameCount++;
			Time.deltaTime = mDeltaTime;
			Time.time += mDeltaTime;
			Input.NextFrame();
			// Scripts made by another's Start start in the same frame.
			bool tmpStarting = true;
			while (tmpStarting)
			{
				tmpStarting = false;
				foreach (MonoBehaviour tmpScript in Scripts())
				{
					if (!tmpScript.started && Runs(tmpScript))
					{
						tmpScript.started = true;
						tmpScript.Call("Start");
						tmpStarting = true;
					}
				}
			}
			foreach (MonoBehaviour tmpScript in Scripts())
			{
				if (tmpScript.started && Runs(tmpScript))
				{
					tmpScript.Call("Update");
				}
			}
			foreach (MonoBehaviour tmpScript in Scripts())
			{
				foreach (Coroutine tmpCoroutine in tmpScript.coroutines.ToArray())
				{
					if (tmpScript && tmpScript.gameObject.activeInHierarchy && tmpScript.coroutines.Contains(tmpCoroutine)
						&& tmpCoroutine.waitFrame < frameCount && tmpCoroutine.waitUntil <= Time.time)
					{
						Step(tmpScript, tmpCoroutine);
					}
				}
			}
			foreach (Tuple<MonoBehaviour, string, float> tmpInvoke in invokes.ToArray())
			{
				if (tmpInvoke.Item3 <= Time.time)
				{
					invokes.Remove(tmpInvoke);
					if (tmpInvoke.Item1)
					{
						tmpInvoke.Item1.Call(tmpInvoke.Item2);
					}
				}
			}
			if (OnFrame != null)
			{
				OnFrame();
			}
			Physics.Simulate();
			foreach (KeyValuePair<Object, float> tmpItem in destroyQueue.ToArray())
			{
				if (tmpItem.Value <= Time.time)
				{
					destroyQueue.Remove(tmpItem);
					DestroyNow(tmpItem.Key);
				}
			}
			if (SceneManager.pendingName != null)
			{
				LoadSceneNow(SceneManager.pendingName);
			}
		}

		static bool Runs(MonoBehaviour mScript)
		{
			return mScript && mScript.enabled && mScript.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts() { return Objects<MonoBehaviour>(); }

		/// <summary>
		/// Every component of type T on the active objects of the loaded scenes, parents first.
		/// </summary>
		public static List<T> Objects<T>() where T : Component
		{
			List<T> tmpList = new List<T>();
			foreach (GameObject tmpObject in Roots())
			{
				Collect(tmpObject, tmpList);
			}
			return tmpList;
		}

		static void Collect<T>(GameObject mObject, List<T> mList) where T : Component
		{
			if (!mObject.activeSelf)
			{
				return;
			}
			foreach (Component tmpComponent in mObject.components)
			{
				if (tmpComponent is T)
				{
					mList.Add((T)tmpComponent);
				}
			}
			foreach (Transform tmpChild in mObject.transform.children.ToArray())
			{
				Collect(tmpChild.gameObject, mList);
			}
		}

		/// <summary>
		/// Awake for every script of an active object that has not had it; a script destroyed in
		/// Awake (the singletons' duplicate rule) ends its object there.
		/// </summary>
		internal static void AwakeTree(GameObject mObject)
		{
			if (building || mObject.destroyed || mObject.transform.root.gameObject.isPrefab || !mObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component tmpComponent in mObject.components.ToArray())
			{
				MonoBehaviour tmpScript = tmpComponent as MonoBehaviour;
				if (tmpScript && !tmpScript.awoken && !mObject.destroyed)
				{
					tmpScript.awoken = true;
					tmpScript.Call("Awake");
				}
			}
			foreach (Transform tmpChild in mObject.transform.children.ToArray())
			{
				if (!mObject.destroyed)
				{
					AwakeTree(tmpChild.gameObject);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled time.
		/// </summary>
		internal static void Step(MonoBehaviour mScript, Coroutine mCoroutine)
		{
			if (!mCoroutine.routine.MoveNext())
			{
				mScript.coroutines.Remove(mCoroutine);
				return;
			}
			mCoroutine.waitFrame = frameCount;
			WaitForSeconds tmpWait = mCoroutine.routine.Current as WaitForSeconds;
			mCoroutine.waitUntil = tmpWait != null ? Time.time + tmpWait.seconds - 0.0001f : 0;
		}

		internal static void AddInvoke(MonoBehaviour mScript, string mMethodName, float mDelay)
		{
			invokes.Add(Tuple.Create(mScript, mMethodName, Time.time + mDelay - 0.0001f));
		}

		internal static void DestroyLater(Object mObject, float mDelay)
		{
			if (mObject)
			{
				destroyQueue.Add(new KeyValuePair<Object, float>(mObject, Time.time + mDelay - 0.0001f));
			}
		}

		internal static void DestroyNow(Object mObject)
		{
			if (!mObject)
			{
				return;
			}
			Component tmpComponent = mObject as Component;
			if (tmpComponent != null)
			{
				tmpComponent.destroyed = true;
				tmpComponent.gameObject.components.Remove(tmpComponent);
				return;
			}
			GameObject tmpObject = (GameObject)mObject;
			Transform tmpTransform = tmpObject.transform;
			if (tmpTransform.parentTransform != null)
			{
				tmpTransform.parentTransform.children.Remove(tmpTransform);
			}
			roots.Remove(tmpObject);
			MarkDestroyed(tmpObject);
		}

		static void MarkDestroyed(GameObject mObject)
		{
			mObject.destroyed = true;
			foreach (Component tmpComponent in mObject.components)
			{
				tmpComponent.destroyed = true;
				if (tmpComponent is MonoBehaviour)
				{
					((MonoBehaviour)tmpComponent).coroutines.Clear();
				}
			}
			foreach (Transform tmpChild in mObject.transform.children)
			{
				MarkDestroyed(tmpChild.gameObject);
			}
		}

		public static GameObject Find(string mName)
		{
			foreach (GameObject tmpObject in Roots())
			{
				GameObject tmpFound = FindIn(tmpObject, mName);
				if (tmpFound)
				{
					return tmpFound;
				}
			}
			return null;
		}

		static GameObject FindIn(GameObject mObject, string mName)
		{
			if (!mObject.activeSelf)
			{
				return null;
			}
			if (mObject.name == mName)
			{
				return mObject;
			}
			foreach (Transform tmpChild in mObject.transform.children)
			{
				GameObject tmpFound = FindIn(tmpChild.gameObject, mName);
				if (tmpFound)
				{
					return tmpFound;
				}
			}
			return null;
		}

		/// <summary>
		/// Deep copy of an object tree: fields that point inside the tree point at the copy; the
		/// copy lands in the active scene and gets Awake at once.
		/// </summary>
		internal static Object Clone(Object mOriginal)
		{
			GameObject tmpSource = mOriginal is Component ? ((Component)mOriginal).gameObject : (GameObject)mOriginal;
			Dictionary<Object, Object> tmpMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject tmpCopy = CopyTree(tmpSource, null, tmpMap);
			tmpCopy.name = tmpSource.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> tmpPair in tmpMap)
			{
				if (tmpPair.Key is Component)
				{
					CopyFields(tmpPair.Key, tmpPair.Value, tmpMap);
				}
			}
			AwakeTree(tmpCopy);
			return tmpMap[mOriginal];
		}

		static GameObject CopyTree(GameObject mSource, Transform mParent, Dictionary<Object, Object> mMap)
		{
			GameObject tmpCopy = new GameObject(mSource.name, mSource.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			tmpCopy.SetActive(mSource.activeSelf);
			mMap[mSource] = tmpCopy;
			mMap[mSource.transform] = tmpCopy.transform;
			foreach (Component tmpComponent in mSource.components)
			{
				if (!(tmpComponent is Transform))
				{
					Component tmpNew = (Component)Activator.CreateInstance(tmpComponent.GetType());
					tmpNew.owner = tmpCopy;
					tmpCopy.components.Add(tmpNew);
					mMap[tmpComponent] = tmpNew;
				}
			}
			if (mParent != null)
			{
				roots.Remove(tmpCopy);
				tmpCopy.transform.parentTransform = mParent;
				mParent.children.Add(tmpCopy.transform);
			}
			foreach (Transform tmpChild in mSource.transform.children)
			{
				CopyTree(tmpChild.gameObject, tmpCopy.transform, mMap);
			}
			return tmpCopy;
		}

		/// <summary>
		/// Scripts copy their public fields, as Unity serialises them; the
		/// engine's own components copy all their state.
		/// </summary>
		static void CopyFields(Object mFrom, Object mTo, Dictionary<Object, Object> mMap)
		{
			bool tmpEngineType = mFrom.GetType().Assembly == typeof(Engine).Assembly;
			for (Type tmpType = mFrom.GetType(); tmpType != typeof(Object); tmpType = tmpType.BaseType)
			{
				foreach (FieldInfo tmpField in tmpType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((tmpField.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(tmpField.FieldType)
						|| (!tmpEngineType && !tmpField.IsPublic))
					{
						continue;
					}
					tmpField.SetValue(mTo, Remap(tmpField.GetValue(mFrom), mMap));
				}
			}
		}

		static object Remap(object mValue, Dictionary<Object, Object> mMap)
		{
			Object tmpObject = mValue as Object;
			if (!ReferenceEquals(tmpObject, null))
			{
				Object tmpMapped;
				return mMap.TryGetValue(tmpObject, out tmpMapped) ? tmpMapped : mValue;
			}
			if (mValue is Array)
			{
				Array tmpArray = (Array)((Array)mValue).Clone();
				for (int i = 0; i < tmpArray.Length; i++)
				{
					tmpArray.SetValue(Remap(tmpArray.GetValue(i), mMap), i);
				}
				return tmpArray;
			}
			if (mValue is IList && mValue.GetType().IsGenericType)
			{
				IList tmpList = (IList)Activator.CreateInstance(mValue.GetType());
				foreach (object tmpItem in (IList)mValue)
				{
					tmpList.Add(Remap(tmpItem, mMap));
				}
				return tmpList;
			}
			if (mValue is Events.UnityEvent)
			{
				return new Events.UnityEvent();
			}
			return mValue;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>
	/// Mouse state fed by the host; a press is "down" in the first frame it is held.
	/// </summary>
	public static class Input
	{
		static bool held;
		static bool heldLastFrame;
		static bool heldNow;
		public static Vector3 mousePosition;

		public static void SetMouse(bool mHeld, Vector3 mPosition)
		{
			held = mHeld;
			mousePosition = mPosition;
		}

		internal static void NextFrame()
		{
			heldLastFrame = heldNow;
			heldNow = held;
		}

		internal static void Reset()
		{
			held = heldLastFrame = heldNow = false;
			mousePosition = Vector3.zero;
		}

		public static bool GetMouseButton(int mButton) { return mButton == 0 && heldNow; }
		public static bool GetMouseButtonDown(int mButton) { return mButton == 0 && heldNow && !heldLastFrame; }
	}

	public static class Debug
	{
		public static void Log(object mMessage) { Engine.Print("[log] " + mMessage); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
