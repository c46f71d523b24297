// Shared fixture: starts the game in a fresh data folder and plays it as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected List<string> output = new List<string>();
	protected string data;

	/// <summary>
	/// Saves mPrefs (key, value pairs) in a new data folder, clears the game's statics and opens
	/// IntroScene.
	/// </summary>
	protected void Start(params object[] mPrefs)
	{
		Engine.Output = output.Add;
		data = Path.Combine(Path.GetTempPath(), "stick-tests", Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = data;
		for (int i = 0; i < mPrefs.Length; i += 2)
		{
			if (mPrefs[i + 1] is int)
			{
				PlayerPrefs.SetInt((string)mPrefs[i], (int)mPrefs[i + 1]);
			}
			else
			{
				PlayerPrefs.SetString((string)mPrefs[i], (string)mPrefs[i + 1]);
			}
		}
		PlayerPrefs.Save();
		PlayerController.hintIsUsed = 0;
		PlayerController.world = PlayerController.level = PlayerController.levelMax = 0;
		MainController.coinTimer = 0;
		GlobalHelper.keepObjectList.Clear();
		GlobalGameHelper.colorId = GlobalGameHelper.submitLevel = GlobalGameHelper.btnClicked = 0;
		GlobalStoreHelper.buyBtns.Clear();
		GameHost.Start(data, 1, 1080, 1920);
	}

	/// <summary>
	/// Starts and goes on to MainScene's home page.
	/// </summary>
	protected void Main(params object[] mPrefs)
	{
		Start(mPrefs);
		Assert.True(GameHost.Click("PlayBtn"));
	}

	protected static void Scene(string mName)
	{
		SceneManager.LoadScene(mName);
		GameHost.Frame();
	}

	/// <summary>
	/// Starts a round with mButton and moves the stones off the platform, out of the sticks' way.
	/// </summary>
	protected static void Round(string mButton = "PlayBtn")
	{
		Assert.True(GameHost.Click(mButton));
		foreach (BlockManager tmpStone in Blocks(1))
		{
			tmpStone.transform.localPosition = new Vector3(0, 0, 9);
		}
	}

	protected static List<BlockManager> Blocks(int mType)
	{
		return Engine.Objects<BlockManager>().Where(b => b.itemType == mType).ToList();
	}

	/// <summary>
	/// Waits for the stick to slide, puts it at mX, mZ above the platform, taps and holds the
	/// platform still under it while it falls.
	/// </summary>
	protected static BlockManager Drop(float mX, float mZ = 0)
	{
		for (int i = 0; i < 300 && Blocks(3).Count == 0; i++)
		{
			GameHost.Frame();
		}
		BlockManager tmpStick = Blocks(3).Single();
		tmpStick.transform.localPosition = new Vector3(mX, 0, mZ);
		Transform tmpGround = PlayerController.instance.groundParent.transform;
		tmpGround.localPosition = Vector3.zero;
		GameHost.Tap();
		for (int i = 0; i < 40; i++)
		{
			tmpGround.localPosition = Vector3.zero;
			GameHost.Frame();
		}
		return tmpStick;
	}

	/// <summary>
	/// Lands five sticks side by side.
	/// </summary>
	protected static void Land()
	{
		for (int i = 0; i < 5; i++)
		{
			Drop(-1.2f + 0.6f * i);
		}
	}

	protected static GameObject Page(int mId)
	{
		return MainController.instance.gamePages[mId];
	}

	protected static string Text(string mName)
	{
		return Engine.Objects<Text>().First(t => t.name == mName).text;
	}

	protected static string Sprite(string mButton)
	{
		return GameHost.FindButtons(mButton)[0].transform.Find("Image").GetComponent<Image>().sprite.name;
	}

	protected static int Prefs(string mKey)
	{
		return PlayerPrefs.GetInt(mKey);
	}
}
