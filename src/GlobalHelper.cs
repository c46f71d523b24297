using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Services;
using XXHash.Managed;

/// <summary>
/// Persistent script of IntroScene and the shared helpers: coins, play counts, level data, random
/// helpers, ads, message box and the screenshot share.
/// </summary>
public class GlobalHelper : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; later copies destroy themselves.
	/// </summary>
	static GlobalHelper instance;

	/// <summary>
	/// Objects kept across scenes by BgStarManager.
	/// </summary>
	public static List<GameObject> keepObjectList = new List<GameObject>();

	/// <summary>
	/// Saved count of rounds played, read at start-up and raised by AddPlayTimes.
	/// </summary>
	public static int playTimes = 0;
	/// <summary>
	/// Rounds played in this run.
	/// </summary>
	public static int playTimesNow = 0;

	/// <summary>
	/// Set to 1 by the screenshot button; Update takes the picture, shares it and clears it.
	/// </summary>
	public static int screenShotNeeded = 0;

	/// <summary>
	/// Coins given by one completed video in LevelScene and StickScene.
	/// </summary>
	const int adVideoCoins = 20;
	static bool adBannerShown = false;

	void Awake()
	{
		if( instance ){
			DestroyImmediate( this.gameObject );
			return;
		}else{
			instance = this;
			DontDestroyOnLoad( this.gameObject );
		};
		playTimes = GetPlayTimes();
		playTimesNow = 0;
		screenShotNeeded = 0;
		AdService.Start(GlobalGameHelper.marketHeyzapId);
	}

	void Update()
	{
		if(screenShotNeeded == 1)
		{
			string tmpFileName = "ScreenShot.png";
			ScreenCapture.CaptureScreenshot(tmpFileName);
			ShareService.Share(Application.persistentDataPath + "/" + tmpFileName, GlobalGameHelper.MarketName(), GlobalGameHelper.MarketUrl(1));
			screenShotNeeded = 0;
		}
	}

	public static bool PlatformIsApple()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
	}

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}

	public static void AddCoins(int mTotal)
	{
		PlayerPrefs.SetInt("Coins", GetCoins() + mTotal);
		PlayerPrefs.Save();
	}

	public static int GetPlayTimes()
	{
		return PlayerPrefs.GetInt("PlayTimes");
	}

	public static void AddPlayTimes()
	{
		playTimes = GetPlayTimes() + 1;
		playTimesNow++;
		PlayerPrefs.SetInt("PlayTimes", playTimes);
	}

	/// <summary>
	/// {current level, highest level reached, plays of the highest level}, zeros for a new world.
	/// </summary>
	public static int[] LevelDataRead(int mWorld)
	{
		int[] tmpData = new int[3];
		string[] tmpArray = PlayerPrefs.GetString("LevelData" + mWorld, "0,0,0").Split(',');
		for(int i = 0; i < 3; i++)
		{
			tmpData[i] = int.Parse(tmpArray[i]);
		}
		return tmpData;
	}

	public static void LevelDataSet(int mWorld, int mLevel, int mLevelMax, int mPlayTimes, bool mSaveHash = true)
	{
		PlayerPrefs.SetString("LevelData" + mWorld, mLevel + "," + mLevelMax + "," + mPlayTimes);
		if(mSaveHash)
		{
			LevelDataSaveHash();
		}
	}

	/// <summary>
	/// Saves a hash of every unlocked world's level data with luckyHash.
	/// </summary>
	public static void LevelDataSaveHash()
	{
		string tmpData = GlobalGameHelper.luckyHash;
		int tmpWorldMax = PlayerPrefs.GetInt("WorldMax");
		for(int world = 0; world <= tmpWorldMax; world++)
		{
			tmpData += ";" + PlayerPrefs.GetString("LevelData" + world, "0,0,0");
		}
		PlayerPrefs.SetString("LevelHash", RandomXXHashGetCode(tmpData).ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The same string gives the same value on every run.
	/// </summary>
	public static uint RandomXXHashGetCode(string mString)
	{
		return (uint)XXHash3.XXH3_64(Encoding.UTF8.GetBytes(mString), 0);
	}

	/// <summary>
	/// A random int from mMin to mMax - 1 other than mNow.
	/// </summary>
	public static int RandomGetDifferentInt(int mNow, int mMax, int mMin)
	{
		int tmpInt = UnityEngine.Random.Range(mMin, mMax);
		while(tmpInt == mNow && mMax - mMin > 1)
		{
			tmpInt = UnityEngine.Random.Range(mMin, mMax);
		}
		return tmpInt;
	}

	/// <summary>
	/// mTotal different ints from mMin to mMax, both in, in random order.
	/// </summary>
	public static int[] RandomGetArray(int mMin, int mMax, int mTotal)
	{
		int[] tmpArray = new int[mMax - mMin + 1];
		for(int i = 0; i < tmpArray.Length; i++)
		{
			tmpArray[i] = mMin + i;
		}
		for(int i = tmpArray.Length - 1; i > 0; i--)
		{
			int tmpJ = UnityEngine.Random.Range(0, i + 1);
			int tmpSwap = tmpArray[i];
			tmpArray[i] = tmpArray[tmpJ];
			tmpArray[tmpJ] = tmpSwap;
		}
		Array.Resize(ref tmpArray, mTotal);
		return tmpArray;
	}

	/// <summary>
	/// Above 0 once the remove-ads product "0" is bought; callers then ask for no banner or page ad.
	/// </summary>
	public static int AdIsDisable()
	{
		return PlayerPrefs.GetInt("AdDisable");
	}

	public static void AdShowBanner()
	{
		AdService.ShowBanner();
		adBannerShown = true;
	}

	public static void AdHideBanner()
	{
		AdService.HideBanner();
		adBannerShown = false;
	}

	/// <summary>
	/// Hides the banner only when one is up.
	/// </summary>
	public static void AdHideBannerTry()
	{
		if(adBannerShown)
		{
			AdHideBanner();
		}
	}

	public static void AdShowPage()
	{
		AdService.ShowInterstitial();
	}

	public static bool AdVideoReady()
	{
		return AdService.videoReady;
	}

	/// <summary>
	/// Type 0: a continue in MainScene, else coins; type 2: one hint.
	/// </summary>
	public static void AdShowVideo(int mType)
	{
		if(!AdVideoReady())
		{
			return;
		}
		AdService.ShowVideo(delegate()
		{
			string tmpScene = SceneManager.GetActiveScene().name;
			if(mType == 0)
			{
				if(tmpScene == "MainScene")
				{
					PlayerController.instance.GameRestart();
				}
				else if(tmpScene == "LevelScene")
				{
					LevelSceneController.instance.AddCoin(adVideoCoins);
				}
				else if(tmpScene == "StickScene")
				{
					StickSceneController.instance.AddCoin(adVideoCoins);
				}
			}
			else if(mType == 2)
			{
				PlayerController.instance.AddHint(1);
			}
		});
	}

	/// <summary>
	/// The platform's message box; mCallback is called as if OK was pressed.
	/// </summary>
	public static void PopMsgWithTitle(string mMessage, string mTitle, Action mCallback, int mType)
	{
		DialogService.Show(mTitle, mMessage, mCallback);
	}
}
