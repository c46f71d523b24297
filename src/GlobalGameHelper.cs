/*
 * Holds game-wide static settings and screen metrics, and syncs saved progress between
 * `PlayerPrefs` and the cloud store behind `GlobalMarketHelper`. `SetCamera` fixes the main camera
 * and derives the world, pixel and 1024-wide UI sizes that other scenes read.
 * `GameDataBackUpRestore` merges cloud values into local prefs, and `GameDataBackUp` uploads local
 * values, calling the restore first for level data. The component itself is a persistent singleton
 * that also counts down the `btnClicked` counter.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using XXHash;

public class GlobalGameHelper : MonoBehaviour
{
    /// <summary>
    /// Appended to the hash names in `LevelSceneController.LevelDrawPanelAt`, so changing it
    /// changes every seeded level path.
    /// </summary>
    public static string luckyHash = "ogbnbHqY9DSCJ5H0";

    public static string storeGoogleKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    public static int storeProductTotal = 3;

    public static string marketAppleLeaderBoardPrefix = "f3.";

    /// <summary>
    /// Static initializers run in declaration order, so both product prefixes are built from
    /// `marketAppleLeaderBoardPrefix` and follow any change to it.
    /// </summary>
    public static string storeProductApplePrefix = marketAppleLeaderBoardPrefix + "p.";

    public static string storeProductGoolePrefix = "com.selrelia." + storeProductApplePrefix;

    public static int[] storeCoinsBuyedTotal = new int[] { 100, 1000 };

    public static string marketHeyzapId = "YOUR_HEYZAP_PUBLISHER_ID";

	public static GlobalGameHelper instance;

	public Color[] colors;
    public Color bgColor;
	public static int colorId = 0;

	/// <summary>
	/// Filled by `SetCamera`; each name ending in 2 holds half of its partner.
	/// </summary>
	public static float _height = 0;
    public static float _height2 = 0;
    public static float _width = 0;
    public static float _width2 = 0;
    public static float _pixelHeight = 0;
    public static float _pixelHeight2 = 0;
    public static float _pixelWidth = 0;
    public static float _pixelWidth2 = 0;
    public static float _uiHeight = 0;
    public static float _uiHeight2 = 0;
    public static float _uiWidth = 1024;
    /// <summary>
    /// Computed once from the initial 1024, giving 512; it does not follow later changes to
    /// `_uiWidth`.
    /// </summary>
    public static float _uiWidth2 = _uiWidth / 2;
    public static float _uiScale = 1;

    /// <summary>
    /// Decremented by one per frame in `Update` while the primary button is up, stopping at zero.
    /// </summary>
    public static int btnClicked = 0;

    /// <summary>
    /// Upper bound applied to level counts and level ids in `LevelSceneController`.
    /// </summary>
    public static int maxLevel = 987654321;
    public static int maxWorld = 5;

    public static int submitLevel = 0;

    public static int coinUnit()
    {
        return 15;
    }

    public static string MarketName()
    {
        return "Too Crowded";
    }
    public static string MarketUrl(int mType)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "https://play.google.com/store/apps/details?id=com.selrelia.f3";
        }
        else if (GlobalHelper.PlatformIsApple())
        {
            return "https://itunes.apple.com/app/apple-store/id1291390407?pt=118326071&ct=app&mt=8";
        }
        else
        {
            return "https://itunes.apple.com/app/apple-store/id1291390407?pt=118326071&ct=app&mt=8";
        }
    }

	void Awake()
	{
		// A second copy is destroyed before it can replace `instance`, so only the first survives
		// scene loads.
		if( instance ){
			DestroyImmediate( this.gameObject );
			return;
		}else{
			instance = this;
            DontDestroyOnLoad( this.gameObject );
        };
	}

	// Use this for initialization
	void Start()
	{
    }

	// Update is called once per frame
	void Update()
	{
        if( !instance ){
            instance = this;
        };

        // The count falls only on frames where the mouse button is released, so holding the button
        // freezes it.
        if(btnClicked > 0 && !Input.GetMouseButton(0))
        {
            btnClicked--;
        }
	}

	/// <summary>
	/// The camera goes to the fixed point (0, 12, 12) with rotation (30, 180, 0). With
	/// `mMoveCamera` false, the metrics are still computed from those fixed numbers, not the
	/// camera's real position. So `_height` is always 24 and `_width` 0. For a 1080×1920 screen,
	/// `_uiHeight` = 1920 / 1080 × 1024 ≈ 1820.4 and `_uiScale` = 1024 / 1080 ≈ 0.948.
	/// </summary>
	public static void SetCamera(bool mMoveCamera = true){
		Vector3 mCameraPos = Camera.main.transform.position;
		mCameraPos.x = 0;
		mCameraPos.y = 12;
		mCameraPos.z = 12;
		if(mMoveCamera){
			Camera.main.transform.position = mCameraPos;
			Camera.main.transform.localEulerAngles = new Vector3(30, 180, 0);
		};
		_height = mCameraPos.y * 2;
		_height2 = mCameraPos.y;
		_width = mCameraPos.x * 2;
		_width2 = mCameraPos.x;
		_pixelHeight = Camera.main.pixelHeight;
		_pixelHeight2 = _pixelHeight / 2;
		_pixelWidth = Camera.main.pixelWidth;
		_pixelWidth2 = _pixelWidth / 2;
		_uiHeight = _pixelHeight / _pixelWidth * _uiWidth;
        _uiHeight2 = _uiHeight / 2;
        _uiScale = _uiWidth / _pixelWidth;
	}
    /// <summary>
    /// Returns the index of the first comma-delimited list that contains the id. Wrapping the id in
    /// commas stops 1 from matching inside ",10,". So 7 gives 1, 11 gives 3 and -1 gives 2, while
    /// an id in no list, such as 13, falls through to 0 like id 0.
    /// </summary>
    public static int blockTextureType(int mId){
        string[] mTypeArray = new string[] { ",0,", ",5,6,7,8,9,10,12,",  ",-1,", ",1,2,3,4,11," };
        string mIdSubString = "," + mId.ToString() + ",";
        for(int i = 0; i < 4; i++){
            if(mTypeArray[i].IndexOf(mIdSubString) > -1){
                return i;
            };
        };
        return 0;
    }
	/// <summary>
	/// Type 0 merges and uploads the unlocked stick list, type 1 uploads `WorldMax`, and type 2
	/// restores first, then uploads the per-world level values. Any other type does nothing.
	/// </summary>
	public static void GameDataBackUp(int mType)
	{
		if(mType == 0)
		{	string mStickUnlocked = PlayerPrefs.GetString( "StickUnlocked", ",0," );
			string mStickUnlockedCloud = GlobalMarketHelper.CloudGetString( "StickUnlocked" );
			if(mStickUnlockedCloud != string.Empty && mStickUnlockedCloud != null)
			{
				string[] mArray = mStickUnlockedCloud.Split( ',' );
				for(int i = 0; i < mArray.Length; i++){
					// Local ",0,3," merged with cloud ",2,3," splits into "", "2", "3", "". Only
					// "2" is new, giving ",0,3,2,".
					if(mArray[i] != string.Empty && mStickUnlocked.IndexOf("," + mArray[i] + ",") == -1)
					{
						mStickUnlocked += mArray[i] + ",";
					}
				}
			};
			GlobalMarketHelper.CloudSaveString( "StickUnlocked", mStickUnlocked);
		}
		else if(mType == 1)
		{
			int mWorldMax = PlayerPrefs.GetInt( "WorldMax" );
			int mWorldMaxCloud = 0;
			string mWorldMaxCloudString = GlobalMarketHelper.CloudGetString( "WorldMax" );
			if(mWorldMaxCloudString != string.Empty && mWorldMaxCloudString != null)
			{
				// `int.Parse` throws if the cloud text is not a whole number.
				mWorldMaxCloud = int.Parse( mWorldMaxCloudString );
			}
			// Uploads only a higher local value, so this branch never lowers the cloud value.
			if(mWorldMaxCloud < mWorldMax)
			{
                GlobalMarketHelper.CloudSaveString( "WorldMax", mWorldMax.ToString() );
            };
		}
        else if (mType == 2)
        {
            // Restoring first raises local level values to any higher cloud values, so the upload
            // below cannot replace cloud progress with lower local numbers.
            GameDataBackUpRestore();
            string mWorldDataString = string.Empty;
            int mWorldMax = PlayerPrefs.GetInt("WorldMax");
            for (int world = 0; world <= mWorldMax; world++)
            {
                int[] mData = GlobalHelper.LevelDataRead(world);
                // Builds one entry per world from 0 to `WorldMax`, each followed by a comma. With
                // `WorldMax` 2 this gives "a,b,c,".
                mWorldDataString += mData[1].ToString() + ",";
            }
            GlobalMarketHelper.CloudSaveString("WorldLevelData", mWorldDataString);
        }
	}

    /// <summary>
    /// Merges cloud data into local prefs in three steps: the stick list is unioned, `WorldMax`
    /// takes the larger value, and each world's level value takes the larger value. It then
    /// recomputes `TotalLevel` from the merged data and flushes prefs.
    /// </summary>
    public static void GameDataBackUpRestore()
    {
        string mStickUnlocked = PlayerPrefs.GetString("StickUnlocked", ",0,");
        string mStickUnlockedCloud = GlobalMarketHelper.CloudGetString("StickUnlocked");
        if (mStickUnlockedCloud != string.Empty && mStickUnlockedCloud != null)
        {
            string[] mArray = mStickUnlockedCloud.Split(',');
            for (int i = 0; i < mArray.Length; i++)
            {
                if (mArray[i] != string.Empty && mStickUnlocked.IndexOf("," + mArray[i] + ",") == -1)
                {
                    mStickUnlocked += mArray[i] + ",";
                }
            }
            // Written only when the cloud returned a list; otherwise the local list is left
            // untouched.
            PlayerPrefs.SetString("StickUnlocked", mStickUnlocked);
        };
        int mWorldMax = PlayerPrefs.GetInt("WorldMax");
        int mWorldMaxCloud = 0;
        string mWorldMaxCloudString = GlobalMarketHelper.CloudGetString("WorldMax");
        if (mWorldMaxCloudString != string.Empty && mWorldMaxCloudString != null)
        {
            mWorldMaxCloud = int.Parse(mWorldMaxCloudString);
        }
        // Local `WorldMax` is only ever raised here, never lowered.
        if (mWorldMaxCloud > mWorldMax)
        {
            PlayerPrefs.SetInt("WorldMax", mWorldMaxCloud);
        };

        // Re-read so the level loop below uses the merged `WorldMax`.
        int mRealWorldMax = PlayerPrefs.GetInt("WorldMax");
        bool mIsSave = false;
        int mLevelTotal = 0;
        // Stays -1 when no cloud entry is used, so the final loop then counts every world from 0.
        int mWorldCloudMax = -1;
        string mWorldDataString = GlobalMarketHelper.CloudGetString("WorldLevelData");
        if (mWorldDataString != string.Empty && mWorldDataString != null)
        {
            string[] mWorldCloudPassed = mWorldDataString.Split(',');
            // The trailing comma leaves a last empty entry, which the empty check skips.
            for (int world = 0; world < mWorldCloudPassed.Length; world++)
            {
                // Cloud entries for worlds above the merged `WorldMax` are ignored.
                if (world > mRealWorldMax)
                {
                    break;
                };
                if (mWorldCloudPassed[world] != string.Empty)
                {
                    mWorldCloudMax = world;
                    int mPassedCloud = int.Parse(mWorldCloudPassed[world]);
                    int[] mData = GlobalHelper.LevelDataRead(world);
                    // The larger value wins, and the total adds one less than it. For example,
                    // cloud 5 against local 3 stores 5 and adds 4, while cloud 5 against local 8
                    // keeps 8 and adds 7.
                    if (mPassedCloud > mData[1])
                    {
                        GlobalHelper.LevelDataSet(world, mData[0], mPassedCloud, mData[2], false);
                        mIsSave = true;
                        mLevelTotal += mPassedCloud - 1;
                    }
                    else
                    {
                        mLevelTotal += Mathf.Max(mData[1] - 1, 0);
                    }
                }
            }
        }

        // The level hash is saved once, after all sets, and only if some world changed.
        if (mIsSave)
        {
            GlobalHelper.LevelDataSaveHash();
        }

        // Worlds with no cloud entry still add their local count to the total; a world with no
        // level passed (the arcade world, a new one) adds nothing.
        for (int world = mWorldCloudMax + 1; world <= mRealWorldMax; world++)
        {
            int[] mData = GlobalHelper.LevelDataRead(world);
            mLevelTotal += Mathf.Max(mData[1] - 1, 0);
        }
        PlayerPrefs.SetInt("TotalLevel", mLevelTotal);

        // Flushes prefs to disk so the merge survives a crash or quit.
        PlayerPrefs.Save();
    }
}
