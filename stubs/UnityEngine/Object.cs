// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's null rule for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized]
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Unity's rule: a destroyed object equals null and is false in a condition.
		/// </summary>
		public static implicit operator bool(Object mObject)
		{
			return !ReferenceEquals(mObject, null) && !mObject.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool tmpANull = !a;
			bool tmpBNull = !b;
			if (tmpANull || tmpBNull)
			{
				return tmpANull && tmpBNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object mOther) { return mOther is Object ? this == (Object)mOther : mOther == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static T Instantiate<T>(T mOriginal) where T : Object { return (T)Engine.Clone(mOriginal); }

		public static T Instantiate<T>(T mOriginal, Vector3 mPosition, Quaternion mRotation) where T : Object
		{
			// Awake has already run inside Clone before the position and rotation are set, whereas
			// Unity places the copy before Awake runs.
			T tmpCopy = (T)Engine.Clone(mOriginal);
			Transform tmpTransform = tmpCopy is GameObject ? ((GameObject)(Object)tmpCopy).transform : ((Component)(Object)tmpCopy).transform;
			tmpTransform.position = mPosition;
			tmpTransform.rotation = mRotation;
			return tmpCopy;
		}

		public static void Destroy(Object mObject, float mDelay = 0f) { Engine.DestroyLater(mObject, mDelay); }
		public static void DestroyObject(Object mObject, float mDelay = 0f) { Engine.DestroyLater(mObject, mDelay); }
		public static void DestroyImmediate(Object mObject) { Engine.DestroyNow(mObject); }

		public static void DontDestroyOnLoad(Object mObject)
		{
			// DontDestroyOnLoad marks the root of the object's hierarchy, so passing a child keeps
			// its whole tree; Unity applies it only to root objects.
			GameObject tmpObject = mObject is Component ? ((Component)mObject).gameObject : (GameObject)mObject;
			tmpObject.transform.root.gameObject.sceneName = "DontDestroyOnLoad";
		}
	}

	public class GameObject : Object
	{
		[NonSerialized]
		internal List<Component> components = new List<Component>();
		[NonSerialized]
		internal string sceneName;
		[NonSerialized]
		internal bool isPrefab;
		bool active = true;

		public GameObject(string mName = "New Game Object", params Type[] mComponents)
		{
			name = mName;
			bool tmpIsUI = Array.IndexOf(mComponents, typeof(RectTransform)) >= 0;
			Transform tmpTransform = tmpIsUI ? new RectTransform() : new Transform();
			tmpTransform.owner = this;
			components.Add(tmpTransform);
			sceneName = SceneManager.activeName;
			Engine.roots.Add(this);
			foreach (Type tmpType in mComponents)
			{
				if (tmpType != typeof(RectTransform) && tmpType != typeof(Transform))
				{
					AddComponent(tmpType);
				}
			}
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Scene scene { get { return new Scene(transform.root.gameObject.sceneName); } }

		public void SetActive(bool mValue)
		{
			active = mValue;
			if (mValue)
			{
				Engine.AwakeTree(this);
			}
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component tmpComponent in components)
			{
				if (tmpComponent is T && !tmpComponent.destroyed)
				{
					return tmpComponent as T;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			T tmpFound = GetComponent<T>();
			for (int i = 0; tmpFound == null && i < transform.childCount; i++)
			{
				tmpFound = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return tmpFound;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type mType)
		{
			Component tmpComponent = (Component)Activator.CreateInstance(mType);
			tmpComponent.owner = this;
			components.Add(tmpComponent);
			Engine.AwakeTree(this);
			return tmpComponent;
		}
	}

	public class Component : Object
	{
		[NonSerialized]
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float mSeconds)
		{
			seconds = mSeconds;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float waitUntil;
		internal int waitFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken;
		[NonSerialized]
		internal bool started;
		[NonSerialized]
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator mRoutine)
		{
			Coroutine tmpCoroutine = new Coroutine();
			tmpCoroutine.routine = mRoutine;
			coroutines.Add(tmpCoroutine);
			Engine.Step(this, tmpCoroutine);
			return tmpCoroutine;
		}

		public void StopAllCoroutines() { coroutines.Clear(); }

		public void Invoke(string mMethodName, float mDelay) { Engine.AddInvoke(this, mMethodName, mDelay); }

		/// <summary>
		/// Calls a lifecycle method (Awake, Start, Update, OnCollisionEnter) when the script has one.
		/// </summary>
		internal void Call(string mMethodName, params object[] mArgs)
		{
			MethodInfo tmpMethod = GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A method whose parameter count differs from the arguments is skipped, so an
			// OnCollisionEnter with no parameter never runs here, though Unity calls it.
			if (tmpMethod != null && tmpMethod.GetParameters().Length == mArgs.Length)
			{
				try
				{
					tmpMethod.Invoke(this, mArgs);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized]
		internal Transform parentTransform;
		[NonSerialized]
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int mIndex) { return children[mIndex]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>
		/// World position: follows the parents' position, rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 tmpLocal = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 tmpScale = parentTransform.lossyScale;
				localPosition = new Vector3(tmpLocal.x / tmpScale.x, tmpLocal.y / tmpScale.y, tmpLocal.z / tmpScale.z);
			}
		}

		public void Rotate(Vector3 mEulers) { localRotation = localRotation * Quaternion.Euler(mEulers); }

		public void SetParent(Transform mParent, bool mWorldPositionStays)
		{
			Vector3 tmpPosition = position;
			Quaternion tmpRotation = rotation;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else
			{
				Engine.roots.Remove(gameObject);
			}
			parentTransform = mParent;
			if (mParent != null)
			{
				mParent.children.Add(this);
			}
			else if (!gameObject.isPrefab)
			{
				Engine.roots.Add(gameObject);
			}
			if (mWorldPositionStays)
			{
				rotation = tmpRotation;
				position = tmpPosition;
			}
			if (mParent != null && mParent.gameObject.activeInHierarchy)
			{
				Engine.AwakeTree(gameObject);
			}
		}

		/// <summary>
		/// Finds a child by name, inactive ones too; "a/b" walks down.
		/// </summary>
		public Transform Find(string mName)
		{
			Transform tmpFound = this;
			foreach (string tmpPart in mName.Split('/'))
			{
				tmpFound = tmpFound.children.Find(mChild => mChild.name == tmpPart);
				if (tmpFound == null)
				{
					return null;
				}
			}
			return tmpFound;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			// anchoredPosition equals localPosition here and ignores anchors; in Unity the
			// anchored position is measured from the anchors.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;

		public Scene(string mName)
		{
			name = mName;
		}
	}

	public static class SceneManager
	{
		internal static string activeName = string.Empty;
		internal static string pendingName;

		public static void LoadScene(string mSceneName) { pendingName = mSceneName; }
		public static Scene GetActiveScene() { return new Scene(activeName); }
	}
}
