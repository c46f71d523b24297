// Stand-in for Unity's built-in components and services (UnityEngine): camera, assets, audio
// state, plain sphere physics, PlayerPrefs kept in a file, Resources, Application, leaderboards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Camera.main returns the first enabled camera here, with no check of the MainCamera tag that
	/// Unity's Camera.main requires.
	/// </summary>
	public class Camera : Behaviour
	{
		public static int screenWidth = 1080;
		public static int screenHeight = 1920;

		public Color backgroundColor = Color.black;

		public int pixelWidth { get { return screenWidth; } }
		public int pixelHeight { get { return screenHeight; } }

		/// <summary>
		/// The first active camera of the loaded scenes.
		/// </summary>
		public static Camera main
		{
			get
			{
				return Engine.Objects<Camera>().Find(c => c.enabled);
			}
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class LineRenderer : Component
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// No sound device: a source only keeps its state.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;
		public bool isPaused;

		public void Play()
		{
			isPlaying = true;
			isPaused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
		}

		public void Pause()
		{
			isPaused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = isPlaying || isPaused;
			isPaused = false;
		}

		/// <summary>
		/// This stub's PlayOneShot has an empty body: no clip is played or tracked, unlike Unity's
		/// one-shot playback.
		/// </summary>
		public void PlayOneShot(AudioClip mClip, float mVolume = 1f)
		{
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored in this stub, and the physics here never moves a body by it,
		/// whereas Unity applies velocity at each physics step.
		/// </summary>
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// Plain physics: active sphere colliders of which one object has a Rigidbody get
	/// OnCollisionEnter on both sides in the frame their spheres start to overlap.
	/// </summary>
	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider c1, Collider c2)
		{
			ignored.Add(Tuple.Create(c1, c2));
			ignored.Add(Tuple.Create(c2, c1));
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		internal static void Simulate()
		{
			List<SphereCollider> tmpColliders = Engine.Objects<SphereCollider>();
			HashSet<Tuple<Collider, Collider>> tmpTouching = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> tmpEnter = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < tmpColliders.Count; i++)
			{
				for (int j = i + 1; j < tmpColliders.Count; j++)
				{
					SphereCollider a = tmpColliders[i];
					SphereCollider b = tmpColliders[j];
					Tuple<Collider, Collider> tmpPair = Tuple.Create((Collider)a, (Collider)b);
					if (ignored.Contains(tmpPair) || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()))
					{
						continue;
					}
					if ((a.transform.position - b.transform.position).magnitude < WorldRadius(a) + WorldRadius(b))
					{
						tmpTouching.Add(tmpPair);
						if (!touching.Contains(tmpPair))
						{
							tmpEnter.Add(tmpPair);
						}
					}
				}
			}
			touching = tmpTouching;
			foreach (Tuple<Collider, Collider> tmpPair in tmpEnter)
			{
				Send(tmpPair.Item1, tmpPair.Item2);
				Send(tmpPair.Item2, tmpPair.Item1);
			}
		}

		static float WorldRadius(SphereCollider mCollider)
		{
			Vector3 tmpScale = mCollider.transform.lossyScale;
			return mCollider.radius * Math.Max(Math.Abs(tmpScale.x), Math.Max(Math.Abs(tmpScale.y), Math.Abs(tmpScale.z)));
		}

		static void Send(Collider mSelf, Collider mOther)
		{
			if (!mSelf || !mOther || ignored.Contains(Tuple.Create(mSelf, mOther)))
			{
				return;
			}
			Collision tmpHit = new Collision();
			tmpHit.gameObject = mOther.gameObject;
			foreach (MonoBehaviour tmpScript in mSelf.gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				tmpScript.Call("OnCollisionEnter", tmpHit);
			}
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer, IPhonePlayer, Android, LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// Both values are fixed in this stub, whatever machine runs it; persistentDataPath is a
		/// data folder under the current directory.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");

		public static void OpenURL(string mUrl) { Engine.Print("[url] " + mUrl); }
	}

	/// <summary>
	/// Saved values, in memory, written to a file in Application.persistentDataPath on Save; read
	/// again whenever that folder changes.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (loadedFrom != Application.persistentDataPath)
				{
					loadedFrom = Application.persistentDataPath;
					values = new Dictionary<string, string>();
					string tmpFile = FilePath();
					if (File.Exists(tmpFile))
					{
						foreach (string tmpLine in File.ReadAllLines(tmpFile))
						{
							int tmpTab = tmpLine.IndexOf('\t');
							if (tmpTab > 0)
							{
								values[Unescape(tmpLine.Substring(0, tmpTab))] = Unescape(tmpLine.Substring(tmpTab + 1));
							}
						}
					}
				}
				return values;
			}
		}

		static string FilePath() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		internal static void Clear()
		{
			loadedFrom = null;
		}

		public static Dictionary<string, string> All() { return new Dictionary<string, string>(Values); }

		public static int GetInt(string mKey, int mDefault = 0)
		{
			string tmpValue;
			return Values.TryGetValue(mKey, out tmpValue) ? int.Parse(tmpValue) : mDefault;
		}

		public static string GetString(string mKey, string mDefault = "")
		{
			string tmpValue;
			return Values.TryGetValue(mKey, out tmpValue) ? tmpValue : mDefault;
		}

		public static void SetInt(string mKey, int mValue) { Values[mKey] = mValue.ToString(); }
		public static void SetString(string mKey, string mValue) { Values[mKey] = mValue; }
		public static bool HasKey(string mKey) { return Values.ContainsKey(mKey); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath(), Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}

	/// <summary>
	/// Assets the host registered; a TextAsset from a file in the Resources folder beside the program.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string mPath) where T : Object
		{
			Object tmpAsset;
			if (Engine.assets.TryGetValue(mPath, out tmpAsset))
			{
				return tmpAsset as T;
			}
			// An unregistered path gives null unless T is TextAsset, which is read from the first
			// file with that name and any extension; Unity loads any asset type from Resources.
			string tmpFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(mPath));
			if (typeof(T) == typeof(TextAsset) && Directory.Exists(tmpFolder))
			{
				foreach (string tmpFile in Directory.GetFiles(tmpFolder, Path.GetFileName(mPath) + ".*"))
				{
					TextAsset tmpText = new TextAsset();
					tmpText.name = Path.GetFileName(mPath);
					tmpText.text = File.ReadAllText(tmpFile);
					return tmpText as T;
				}
			}
			return null;
		}

		/// <summary>
		/// This stub's UnloadAsset has an empty body, unlike Unity, which frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object mAsset)
		{
		}
	}

	/// <summary>
	/// No renderer: a screenshot is a blank one-pixel PNG.
	/// </summary>
	public static class ScreenCapture
	{
		/// <summary>
		/// The file is written at once here, whereas Unity captures the screen after the frame has
		/// rendered.
		/// </summary>
		public static void CaptureScreenshot(string mFileName)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, mFileName), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	public class LocalUser
	{
		public bool authenticated;

		/// <summary>
		/// Authenticate always succeeds and calls back at once in this stub; in Unity the result
		/// depends on the platform's sign-in.
		/// </summary>
		public void Authenticate(Action<bool> mCallback)
		{
			authenticated = true;
			mCallback(true);
		}
	}

	/// <summary>
	/// Leaderboards, plain: the local player signs in, scores are kept per board, showing prints them.
	/// </summary>
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		public static Dictionary<string, long> scores = new Dictionary<string, long>();

		static Social()
		{
			Engine.OnReset += () =>
			{
				localUser = new LocalUser();
				scores.Clear();
			};
		}

		public static void ReportScore(long mScore, string mBoard, Action<bool> mCallback)
		{
			long tmpOld;
			if (!scores.TryGetValue(mBoard, out tmpOld) || mScore > tmpOld)
			{
				scores[mBoard] = mScore;
			}
			Engine.Print("[leaderboard] report " + mBoard + " " + mScore);
			if (mCallback != null)
			{
				mCallback(localUser.authenticated);
			}
		}

		public static void ShowLeaderboardUI()
		{
			Engine.Print("[leaderboard] " + string.Join(", ", scores.Select(p => p.Key + ": " + p.Value)));
		}
	}
}
