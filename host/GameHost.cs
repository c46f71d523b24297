// The start: does what the Unity player does here (builds the scenes, runs the frames, feeds the
// mouse) and reads the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
	public const float frameTime = 1f / 60f;

	/// <summary>
	/// Clears the engine, registers the scenes and art, and opens IntroScene as the player does.
	/// </summary>
	public static void Start(string mDataPath, int mSeed, int mWidth, int mHeight)
	{
		Engine.Reset();
		Application.persistentDataPath = mDataPath;
		UnityEngine.Random.InitState(mSeed);
		Camera.screenWidth = mWidth;
		Camera.screenHeight = mHeight;
		Scenes.Register();
		Engine.LoadSceneNow("IntroScene");
		Frame();
	}

	/// <summary>
	/// One frame, and one more when it loaded a scene, so that the new scene has started.
	/// </summary>
	public static void Frame()
	{
		int tmpLoads = Engine.sceneLoads;
		Engine.Frame(frameTime);
		if (Engine.sceneLoads != tmpLoads)
		{
			Engine.Frame(frameTime);
		}
	}

	public static void Frames(int mTotal)
	{
		for (int i = 0; i < mTotal; i++)
		{
			Frame();
		}
	}

	public static void Wait(float mSeconds)
	{
		Frames(Mathf.CeilToInt(mSeconds / frameTime - 0.001f));
	}

	/// <summary>
	/// Presses for one frame and releases, away from every button.
	/// </summary>
	public static void Tap()
	{
		Vector3 tmpCentre = new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2);
		Input.SetMouse(true, tmpCentre);
		Frame();
		Input.SetMouse(false, tmpCentre);
		Frame();
	}

	public static void Drag(float mDx, float mDy)
	{
		Vector3 tmpPos = new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2);
		Input.SetMouse(true, tmpPos);
		Frame();
		for (int i = 0; i < 10; i++)
		{
			tmpPos = tmpPos + new Vector3(mDx / 10, mDy / 10);
			Input.SetMouse(true, tmpPos);
			Frame();
		}
		Input.SetMouse(false, tmpPos);
		Frame();
	}

	/// <summary>
	/// The active buttons of the loaded scenes whose object name, or own or child Text, is mName.
	/// </summary>
	public static List<Button> FindButtons(string mName)
	{
		return Engine.Objects<Button>().Where(b => b.gameObject.activeInHierarchy
			&& (b.name == mName || b.GetComponentsInTree<Text>().Any(t => t.text == mName))).ToList();
	}

	/// <summary>
	/// Clicks the mIndex-th active, enabled button named mName; false when there is none.
	/// </summary>
	public static bool Click(string mName, int mIndex = 0)
	{
		List<Button> tmpButtons = FindButtons(mName).Where(b => b.enabled).ToList();
		if (mIndex >= tmpButtons.Count)
		{
			Engine.Print(FindButtons(mName).Count > 0 ? "[host] button " + mName + " is disabled" : "[host] no button " + mName);
			Frame();
			return false;
		}
		tmpButtons[mIndex].onClick.Invoke();
		Frame();
		return true;
	}

	public static string Tree()
	{
		StringBuilder tmpText = new StringBuilder();
		foreach (GameObject tmpObject in Engine.Roots())
		{
			TreeLine(tmpObject, 0, tmpText);
		}
		return tmpText.ToString();
	}

	static void TreeLine(GameObject mObject, int mDepth, StringBuilder mText)
	{
		if (!mObject.activeSelf || mObject.transform.localScale == Vector3.zero)
		{
			return;
		}
		mText.Append(new string(' ', mDepth * 2)).Append(mObject.name);
		Text tmpText = mObject.GetComponent<Text>();
		Image tmpImage = mObject.GetComponent<Image>();
		Button tmpButton = mObject.GetComponent<Button>();
		if (tmpText != null)
		{
			mText.Append(" \"" + tmpText.text + "\"");
		}
		if (tmpButton != null)
		{
			mText.Append(tmpButton.enabled ? " [button]" : " [button, disabled]");
		}
		if (tmpImage != null)
		{
			mText.Append(" image " + (tmpImage.sprite ? tmpImage.sprite.name : "none") + " " + tmpImage.color);
		}
		if (!(mObject.transform is RectTransform))
		{
			mText.Append(" at " + mObject.transform.position);
		}
		mText.AppendLine();
		for (int i = 0; i < mObject.transform.childCount; i++)
		{
			TreeLine(mObject.transform.GetChild(i).gameObject, mDepth + 1, mText);
		}
	}

	static IEnumerable<T> GetComponentsInTree<T>(this Component mComponent) where T : Component
	{
		T tmpOwn = mComponent.GetComponent<T>();
		if (tmpOwn != null)
		{
			yield return tmpOwn;
		}
		foreach (Transform tmpChild in mComponent.transform)
		{
			foreach (T tmpFound in tmpChild.GetComponentsInTree<T>())
			{
				yield return tmpFound;
			}
		}
	}

	/// <summary>
	/// Runs one command line; false once the player quits.
	/// </summary>
	public static bool Command(string mLine)
	{
		string[] tmpWords = mLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (tmpWords.Length == 0)
		{
			return true;
		}
		try
		{
			switch (tmpWords[0])
			{
				case "click":
					int tmpIndex = 0;
					bool tmpHasIndex = tmpWords.Length > 2 && int.TryParse(tmpWords[tmpWords.Length - 1], out tmpIndex);
					Click(string.Join(" ", tmpWords.Skip(1).Take(tmpWords.Length - (tmpHasIndex ? 2 : 1))), tmpIndex);
					break;
				case "tap":
					Tap();
					break;
				case "drag":
					Drag(Number(tmpWords[1]), Number(tmpWords[2]));
					break;
				case "wait":
					Wait(Number(tmpWords[1]));
					break;
				case "tree":
					Console.Write(Tree());
					Frame();
					break;
				case "prefs":
					foreach (KeyValuePair<string, string> tmpPair in PlayerPrefs.All().OrderBy(p => p.Key))
					{
						Console.WriteLine(tmpPair.Key + " = " + tmpPair.Value);
					}
					Frame();
					break;
				case "scene":
					SceneManager.LoadScene(tmpWords[1]);
					Frame();
					break;
				case "quit":
					PlayerPrefs.Save();
					return false;
				default:
					Console.WriteLine("[host] unknown command: " + tmpWords[0]);
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("[host] cannot run: " + mLine);
		}
		return true;
	}

	static float Number(string mWord) { return float.Parse(mWord, CultureInfo.InvariantCulture); }
}
