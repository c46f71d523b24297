// The scenes, built in code as Unity's scene files would hold them: only the objects, names and
// fields that the scripts use, with blank placeholder art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Honeti;

/// <summary>
/// Builds each scene in code when Engine loads it, after Register has recorded the scene builders,
/// the button icons and the 93 stick prefabs under their load paths. The builders share a chain of
/// helpers: Obj makes plain positioned objects, Ui makes RectTransform objects, and Label, Picture
/// and Btn build on Ui. Each builder then puts the new objects into the public fields and lists of
/// that scene's controllers. IntroScene also creates GlobalHelper and GlobalStoreHelper, whose
/// Awake keeps the first copy across scenes and destroys any later one.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Each icon is registered under "Images/Btn/Btn_" plus its name and is a blank sprite
		// named like "Btn_SoundOff".
		foreach (string tmpIcon in new string[] { "SoundOn", "SoundOff", "MusicOff", "Arcade" })
		{
			Engine.RegisterAsset("Images/Btn/Btn_" + tmpIcon, Asset<Sprite>("Btn_" + tmpIcon));
		}
		// The D2 format pads to two digits, so i = 7 gives the object "Hamsto07" at the path
		// "Stick/Hamsto07", and the last one is "Hamsto92"; each prefab has only an Animator.
		for (int i = 0; i < 93; i++)
		{
			GameObject tmpStick = Engine.MakePrefab(new GameObject(string.Format("Hamsto{0:D2}", i), typeof(Animator)));
			Engine.RegisterAsset(string.Format("Stick/Hamsto{0:D2}", i), tmpStick);
		}
		// Registering only stores the builder; Engine runs it when the scene loads, as
		// GameHost.Start does for IntroScene right after Register. The names must match those
		// given to SceneManager.LoadScene and the ones GlobalHelper.AdShowVideo compares against.
		Engine.RegisterScene("IntroScene", IntroScene);
		Engine.RegisterScene("MainScene", MainScene);
		Engine.RegisterScene("LevelScene", LevelScene);
		Engine.RegisterScene("StickScene", StickScene);
		Engine.RegisterScene("StoreScene", StoreScene);
		Engine.RegisterScene("StickerScene", StickerScene);
	}

	/// <summary>
	/// The new() constraint lets a blank object be created with only its name set, which is all the
	/// placeholder art needs.
	/// </summary>
	static T Asset<T>(string mName) where T : UnityEngine.Object, new()
	{
		T tmpAsset = new T();
		tmpAsset.name = mName;
		return tmpAsset;
	}

	/// <summary>
	/// Names are the prefix plus an index from zero, so ("StickAction", 4) gives StickAction0 to
	/// StickAction3.
	/// </summary>
	static T[] Assets<T>(string mName, int mTotal) where T : UnityEngine.Object, new()
	{
		T[] tmpList = new T[mTotal];
		for (int i = 0; i < mTotal; i++)
		{
			tmpList[i] = Asset<T>(mName + i);
		}
		return tmpList;
	}

	/// <summary>
	/// SetParent with worldPositionStays false followed by localPosition makes mPosition relative
	/// to the parent; with no parent the object is a root and the position is in world space.
	/// </summary>
	static GameObject Obj(string mName, Transform mParent, Vector3 mPosition, params Type[] mComponents)
	{
		GameObject tmpObject = new GameObject(mName, mComponents);
		if (mParent != null)
		{
			tmpObject.transform.SetParent(mParent, false);
		}
		tmpObject.transform.localPosition = mPosition;
		return tmpObject;
	}

	/// <summary>
	/// The RectTransform is given at construction, before the other components are added, so every
	/// UI component sits on a RectTransform object; GameHost.TreeLine uses this to leave out the "
	/// at" position for UI lines.
	/// </summary>
	static GameObject Ui(string mName, Transform mParent, params Type[] mComponents)
	{
		GameObject tmpObject = new GameObject(mName, typeof(RectTransform));
		foreach (Type tmpType in mComponents)
		{
			tmpObject.AddComponent(tmpType);
		}
		if (mParent != null)
		{
			tmpObject.transform.SetParent(mParent, false);
		}
		return tmpObject;
	}

	static Text Label(string mName, Transform mParent, string mText = "")
	{
		Text tmpText = Ui(mName, mParent, typeof(Text)).GetComponent<Text>();
		tmpText.text = mText;
		return tmpText;
	}

	static Image Picture(string mName, Transform mParent)
	{
		return Ui(mName, mParent, typeof(Image)).GetComponent<Image>();
	}

	/// <summary>
	/// Every button gets an Image, a Button and a BtnManager. Its three numbers are stored as
	/// given, and the page id defaults to -1 when not passed.
	/// </summary>
	static BtnManager Btn(string mName, Transform mParent, int mBtnId = 0, int mJumpPage = 0, int mPageId = -1)
	{
		BtnManager tmpBtn = Ui(mName, mParent, typeof(Image), typeof(Button), typeof(BtnManager)).GetComponent<BtnManager>();
		tmpBtn.btnId = mBtnId;
		tmpBtn.btnJumpPage = mJumpPage;
		tmpBtn.pageId = mPageId;
		return tmpBtn;
	}

	/// <summary>
	/// Every scene builds its own camera, always at (0, 1, -10).
	/// </summary>
	static Camera SceneCamera()
	{
		return Obj("Main Camera", null, new Vector3(0, 1, -10), typeof(Camera)).GetComponent<Camera>();
	}

	/// <summary>
	/// The red part rises and the blue part falls by 0.1 per index, so Colors(6) runs from (0.2,
	/// 0.5, 0.8) to (0.7, 0.5, 0.3).
	/// </summary>
	static Color[] Colors(int mTotal)
	{
		Color[] tmpColors = new Color[mTotal];
		for (int i = 0; i < mTotal; i++)
		{
			tmpColors[i] = new Color(0.2f + 0.1f * i, 0.5f, 0.8f - 0.1f * i);
		}
		return tmpColors;
	}

	static void IntroScene()
	{
		SceneCamera();
		GlobalGameHelper tmpGame = Obj("GlobalGameHelper", null, Vector3.zero, typeof(GlobalGameHelper)).GetComponent<GlobalGameHelper>();
		tmpGame.colors = Colors(6);
		tmpGame.bgColor = new Color(0.1f, 0.1f, 0.1f);
		Obj("GlobalHelper", null, Vector3.zero, typeof(GlobalHelper));
		SoundManager tmpSound = Obj("SoundManager", null, Vector3.zero, typeof(SoundManager)).GetComponent<SoundManager>();
		tmpSound.beginMusic = Asset<AudioClip>("BeginMusic");
		tmpSound.gameMusic = Asset<AudioClip>("GameMusic");
		tmpSound.hitButton = Asset<AudioClip>("HitButton");
		tmpSound.errorAudio = Asset<AudioClip>("Error");
		tmpSound.starAudio = Asset<AudioClip>("Star");
		tmpSound.tapAudio = Asset<AudioClip>("Tap");
		tmpSound.scoreAudio = Asset<AudioClip>("Score");
		tmpSound.gameOverSuccess = Asset<AudioClip>("GameOverSuccess");
		tmpSound.gameOver = Asset<AudioClip>("GameOver");
		tmpSound.gameOver2 = Asset<AudioClip>("GameOver2");
		tmpSound.soundMusicType = 2;
		Obj("BgStar", null, Vector3.zero, typeof(BgStarManager));
		Obj("GlobalStoreHelper", null, Vector3.zero, typeof(GlobalStoreHelper));
		Obj("I18N", null, Vector3.zero, typeof(I18N));
		Obj("IntroSceneCtroller", null, Vector3.zero, typeof(IntroSceneCtroller));
		// The canvas is created after the persistent helpers, and its four buttons are the ones
		// GameHost's click command finds by name.
		Transform tmpCanvas = Ui("Canvas", null, typeof(Canvas)).transform;
		Btn("PlayBtn", tmpCanvas, 0, 1);
		Btn("StudioBtn", tmpCanvas, 2);
		Btn("MusicBtn", tmpCanvas, 3);
		Btn("RateBtn", tmpCanvas, 13);
	}

	static void MainScene()
	{
		Camera tmpCamera = SceneCamera();
		GameObject tmpCanvas = Ui("Canvas", null, typeof(Canvas));
		Obj("BgStar", null, Vector3.zero, typeof(BgStarManager));
		MainController tmpMain = Obj("MainController", null, Vector3.zero, typeof(MainController)).GetComponent<MainController>();
		Obj("MainSceneController", null, Vector3.zero, typeof(MainSceneController));
		PlayerController tmpPlayer = Obj("PlayerController", null, Vector3.zero, typeof(PlayerController)).GetComponent<PlayerController>();
		Obj("ScoreManager", null, Vector3.zero, typeof(ScoreManager));
		tmpMain.cam = tmpCamera;
		tmpMain.mainCanvas = tmpCanvas.GetComponent<Canvas>();
		tmpMain.mainCanvasRect = (RectTransform)tmpCanvas.transform;
		tmpMain.gameBarDisableColor = new Color(0.5f, 0.5f, 0.5f);
		tmpMain.gameBarEnableColors = new Color[] { new Color(0.2f, 0.8f, 0.2f), new Color(0.9f, 0.8f, 0.1f) };
		tmpPlayer.blockColors = Colors(5);
		tmpPlayer.bgPanel0 = Picture("BgPanel0", tmpCanvas.transform).gameObject;
		tmpPlayer.bgPanel1 = Picture("BgPanel1", tmpCanvas.transform).gameObject;
		tmpMain.coinText = Label("Coins", tmpCanvas.transform);

		// The order of this array sets each page's index in gamePages, which the numbered section
		// comments below follow. Reordering it shifts every page index.
		string[] tmpNames = new string[] { "Overlay", "Home", "Round", "Continue", "GameOver", "LevelOverlay", "Language", "Help" };
		Transform[] tmpPages = new Transform[tmpNames.Length];
		for (int i = 0; i < tmpNames.Length; i++)
		{
			tmpPages[i] = Ui(tmpNames[i], tmpCanvas.transform).transform;
			tmpMain.gamePages.Add(tmpPages[i].gameObject);
		}
		// 0: the hint store over the round
		Transform tmpStore = Ui("HintStore", tmpPages[0]).transform;
		tmpPlayer.hintStorePanel = tmpStore.gameObject;
		// The field receives the "Bar" picture inside the button, not the button.
		tmpPlayer.hintCoinBar = Picture("Bar", Btn("HintCoinBtn", tmpStore, 51).transform);
		tmpPlayer.hintVideoBar = Picture("Bar", Btn("HintVideoBtn", tmpStore, 52).transform);
		BtnManager tmpBuy = Btn("HintBuyBtn", tmpStore, 53, 103);
		Label("Price", tmpBuy.transform, "---");
		tmpPlayer.hintStoreBar = Picture("Bar", tmpBuy.transform);
		Btn("HintCloseBtn", tmpStore, 50);
		// 1: home
		Btn("PlayBtn", tmpPages[1], 2);
		Btn("LevelsBtn", tmpPages[1], 0, 3);
		Btn("SticksBtn", tmpPages[1], 0, 2);
		Btn("StoreBtn", tmpPages[1], 0, 4);
		Btn("IntroBtn", tmpPages[1], 0, 5);
		Picture("Image", Btn("SoundBtn", tmpPages[1], 15).transform);
		Btn("LanguageBtn", tmpPages[1], 0, 0, 6);
		Btn("LeaderboardBtn", tmpPages[1], 11);
		Btn("RateBtn", tmpPages[1], 13);
		Btn("HelpBtn", tmpPages[1], 49);
		// 2: the round
		tmpPlayer.scoreTxt = Label("Score", tmpPages[2]);
		tmpPlayer.levelTxt = Label("Level", tmpPages[2]);
		tmpPlayer.hintTotalText = Label("HintTotal", Btn("HintBtn", tmpPages[2], 50).transform, "0");
		// 3: continue
		Btn("NoThanksBtn", tmpPages[3], 20);
		tmpMain.gameContinueVideoBar = Picture("Bar", Btn("VideoContinueBtn", tmpPages[3], 21).transform);
		tmpMain.gameContinueCoinBar = Picture("Bar", Btn("CoinContinueBtn", tmpPages[3], 22).transform);
		// 4: game over
		tmpMain.gameArcadeModePanel = Ui("ArcadePanel", tmpPages[4]);
		tmpMain.gameOverRecordScoreText = Label("Record", tmpMain.gameArcadeModePanel.transform);
		tmpMain.gameOverRecordNowScoreText = Label("RecordToday", tmpMain.gameArcadeModePanel.transform);
		tmpMain.gameOverRecordMsgText = Label("RecordMsg", tmpMain.gameArcadeModePanel.transform);
		tmpMain.gameLevelModePanel = Ui("LevelPanel", tmpPages[4]);
		tmpMain.gameOverSuccess = Label("Result", tmpPages[4]);
		// This label is not inside a button, so the click command cannot reach it; GameHost.Tap
		// presses the screen centre away from every button instead.
		tmpMain.gameOverTapToStart = Label("TapToStart", tmpPages[4], "TAP TO START");
		Btn("RestartBtn", tmpPages[4], 2);
		Btn("HomeBtn", tmpPages[4], 1);
		Btn("ShareBtn", tmpPages[4], 12);
		Btn("LevelOverlayBtn", tmpPages[4], 10);
		tmpMain.gameUnlockBtn = Btn("UnlockBtn", tmpPages[4], 0, 2).gameObject;
		tmpMain.gameUnlockSettingBtn = Btn("UnlockSettingBtn", tmpPages[4], 0, 3).gameObject;
		// 5: level overlay, 6: languages, 7: help
		tmpMain.gameUnlockLevelBtn = Btn("UnlockLevelBtn", tmpPages[5], 0, 3).gameObject;
		// Pages 5 and 6 each have a button named "CloseBtn". When both are active, `click
		// CloseBtn` needs an index to choose between them.
		Btn("CloseBtn", tmpPages[5], 0, 0, 100);
		Btn("CloseBtn", tmpPages[6], 0, 0, 100);
		tmpPlayer.helpFinger = Picture("Finger", tmpPages[7]);
		tmpPlayer.helpText = Label("HelpText", tmpPages[7], "TAP TO DROP");

		// prefabs
		BtnManager tmpLang = Engine.MakePrefab(Btn("LangBtn", null));
		Label("Text", tmpLang.transform);
		tmpMain.langBtnPrefab = tmpLang.gameObject;
		tmpMain.coinAddTextPrefab = Engine.MakePrefab(Label("CoinAddText", null)).gameObject;
		// A stick has a Rigidbody, while the stone below has none and its BlockManager itemType is
		// set to 1. Both use a sphere collider of radius 0.2.
		GameObject tmpStick = Engine.MakePrefab(Obj("Stick", null, Vector3.zero, typeof(BlockManager), typeof(Rigidbody), typeof(SphereCollider)));
		tmpStick.GetComponent<SphereCollider>().radius = 0.2f;
		Obj("Holder", tmpStick.transform, Vector3.zero);
		tmpPlayer.stickPrefab = tmpStick;
		tmpPlayer.planetPrefab = Engine.MakePrefab(Obj("Planet", null, Vector3.zero));
		GameObject tmpStone = Engine.MakePrefab(Obj("Stone", null, Vector3.zero, typeof(BlockManager), typeof(SphereCollider)));
		tmpStone.GetComponent<BlockManager>().itemType = 1;
		tmpStone.GetComponent<SphereCollider>().radius = 0.2f;
		tmpPlayer.stonePrefab = tmpStone;
		// This creates four controllers, StickAction0 to StickAction3, and the last one is renamed
		// StickDead.
		tmpPlayer.stickActions = Assets<RuntimeAnimatorController>("StickAction", 4);
		tmpPlayer.stickActions[3].name = "StickDead";
		tmpPlayer.groundParent = Obj("Ground", null, Vector3.zero);
		tmpPlayer.floatParent = Obj("Float", null, new Vector3(0, 2, 0));
	}

	/// <summary>
	/// This button has no BtnManager; its listener is the given call, which GameHost.Click runs
	/// through onClick.Invoke.
	/// </summary>
	static Button CloseBtn(Transform mParent, UnityEngine.Events.UnityAction mCall)
	{
		Button tmpClose = Ui("CloseBtn", mParent, typeof(Image), typeof(Button)).GetComponent<Button>();
		tmpClose.onClick.AddListener(mCall);
		return tmpClose;
	}

	/// <summary>
	/// A paged list: its main panel holds the scroll panel that LuckyPanelMaker fills and moves.
	/// </summary>
	static LuckyPanelMaker PanelMaker(string mName, Transform mParent, int mItemsPerPage, float mPageHeight, float mX)
	{
		// The object holding LuckyPanelMaker is its own main panel, and its "Scroll" child becomes
		// the scroll panel. mX only shifts the panel sideways.
		GameObject tmpMain = Ui(mName, mParent, typeof(LuckyPanelMaker));
		tmpMain.transform.localPosition = new Vector3(mX, 0);
		LuckyPanelMaker tmpMaker = tmpMain.GetComponent<LuckyPanelMaker>();
		tmpMaker.mainPanel = tmpMain;
		tmpMaker.scrollPanel = Ui("Scroll", tmpMain.transform);
		tmpMaker.areaItemTotal = mItemsPerPage;
		tmpMaker.areaPanelHeight = mPageHeight;
		return tmpMaker;
	}

	/// <summary>
	/// The message panel of the level picker and the stick shop: too few coins, with a video button.
	/// </summary>
	static GameObject MsgPanel(Transform mParent, List<GameObject> mPanels, UnityEngine.Events.UnityAction mHide)
	{
		// The "Msg" object is returned as the main message panel, and only its "NoCoins" child is
		// added to mPanels. The close button calls mHide, which both callers pass as their own
		// HideMsg.
		GameObject tmpMsg = Ui("Msg", mParent);
		GameObject tmpNoCoins = Ui("NoCoins", tmpMsg.transform);
		Label("Text", tmpNoCoins.transform, "NOT ENOUGH COINS");
		Picture("Image", Btn("VideoBtn", tmpNoCoins.transform, 10).transform);
		CloseBtn(tmpNoCoins.transform, mHide);
		mPanels.Add(tmpNoCoins);
		return tmpMsg;
	}

	static void LevelScene()
	{
		SceneCamera();
		Transform tmpCanvas = Ui("Canvas", null, typeof(Canvas)).transform;
		LevelSceneController tmpLevel = Obj("LevelSceneController", null, Vector3.zero, typeof(LevelSceneController)).GetComponent<LevelSceneController>();
		tmpLevel.bgImage = Picture("Bg", tmpCanvas);
		tmpLevel.bgColor = new Color(0.1f, 0.1f, 0.1f);
		tmpLevel.currentItemColor = new Color(1f, 0.8f, 0.2f);
		tmpLevel.worldBtnColors = Colors(6);
		tmpLevel.coinText = Label("Coins", tmpCanvas);
		LuckyPanelMaker tmpWorlds = PanelMaker("WorldPanel", tmpCanvas, 6, 1200, 512);
		tmpWorlds.bgColor = new Color(0.1f, 0.1f, 0.2f);
		LuckyPanelMaker tmpLevels = PanelMaker("LevelPanel", tmpCanvas, 20, 1000, 1536);
		tmpLevels.bgColor = new Color(0.2f, 0.1f, 0.1f);
		// Index 0 is the world list and index 1 is the level list in both panelMaker and
		// panelMakerUIMainPanel. Each UI panel sits at the same x as its maker, 512 and 1536,
		// which are 1024 apart.
		tmpLevel.panelMaker.Add(tmpWorlds);
		tmpLevel.panelMaker.Add(tmpLevels);
		tmpLevel.panelMakerUIMainPanel.Add(Ui("WorldPanelUI", tmpCanvas));
		tmpLevel.panelMakerUIMainPanel.Add(Ui("LevelPanelUI", tmpCanvas));
		tmpLevel.panelMakerUIMainPanel[0].transform.localPosition = new Vector3(512, 0);
		tmpLevel.panelMakerUIMainPanel[1].transform.localPosition = new Vector3(1536, 0);
		tmpLevel.levelText = Label("LevelText", tmpLevel.panelMakerUIMainPanel[1].transform);
		Btn("WorldsBtn", tmpLevel.panelMakerUIMainPanel[1].transform, 1);
		Btn("BackBtn", tmpCanvas, 0, 1);
		tmpLevel.msgMainPanel = MsgPanel(tmpCanvas, tmpLevel.msgPanels, tmpLevel.HideMsg);

		BtnManager tmpWorldBtn = Engine.MakePrefab(Btn("WorldBtn", null, 50));
		Label("Text", tmpWorldBtn.transform);
		// A zero scale hides these children while keeping them active. GameHost.TreeLine skips
		// zero-scale objects, so they are left out of `tree` output until something scales them
		// up.
		Label("Unlock", tmpWorldBtn.transform).transform.localScale = Vector3.zero;
		Picture("Unlocked", tmpWorldBtn.transform).transform.localScale = Vector3.zero;
		Picture("Locked", tmpWorldBtn.transform).transform.localScale = Vector3.zero;
		tmpLevel.worldPanelBtnPrefab = tmpWorldBtn.gameObject;
		BtnManager tmpLevelBtn = Engine.MakePrefab(Btn("LevelBtn", null, 60));
		Label("Text", tmpLevelBtn.transform);
		Picture("Locked", tmpLevelBtn.transform).transform.localScale = Vector3.zero;
		tmpLevel.levelPanelBtnPrefab = tmpLevelBtn.gameObject;
	}

	static void StickScene()
	{
		SceneCamera();
		Transform tmpCanvas = Ui("Canvas", null, typeof(Canvas)).transform;
		StickSceneController tmpStick = Obj("StickSceneController", null, Vector3.zero, typeof(StickSceneController)).GetComponent<StickSceneController>();
		tmpStick.coinText = Label("Coins", tmpCanvas);
		// Nine sticks per page on a 1100-high page, centred at x = 0.
		tmpStick.stickPanelMaker = PanelMaker("StickPanel", tmpCanvas, 9, 1100, 0);
		tmpStick.stickStartSprite = Asset<Sprite>("StickStart");
		tmpStick.stickUnlockedSprite = Asset<Sprite>("StickUnlocked");
		tmpStick.stickLockedSprite = Asset<Sprite>("StickLocked");
		BtnManager tmpBtn = Engine.MakePrefab(Btn("StickBtn", null));
		Picture("StartBtn", tmpBtn.transform);
		tmpStick.stickBtnPrefab = tmpBtn.gameObject;
		Btn("BackBtn", tmpCanvas, 0, 1);
		tmpStick.msgMainPanel = MsgPanel(tmpCanvas, tmpStick.msgPanels, tmpStick.HideMsg);
	}

	/// <summary>
	/// A store button with its "bought" mark, hidden until it applies.
	/// </summary>
	static BtnManager StoreBtn(string mName, Transform mParent, int mBtnId, int mJumpPage)
	{
		// The "Buyed" mark is hidden with SetActive(false) rather than a zero scale; TreeLine
		// still skips it, through activeSelf.
		BtnManager tmpBtn = Btn(mName, mParent, mBtnId, mJumpPage);
		Picture("Buyed", tmpBtn.transform).gameObject.SetActive(false);
		// Only buttons with a jump page of 100 or more get a price: NoAdsBtn and the two coin
		// buttons do, but the restore and cloud buttons at 0 do not.
		if (mJumpPage >= 100)
		{
			Label("Price", tmpBtn.transform, "---");
		}
		return tmpBtn;
	}

	static void StoreScene()
	{
		SceneCamera();
		Transform tmpCanvas = Ui("Canvas", null, typeof(Canvas)).transform;
		StoreSceneCtroller tmpStore = Obj("StoreSceneCtroller", null, Vector3.zero, typeof(StoreSceneCtroller)).GetComponent<StoreSceneCtroller>();
		tmpStore.coinText = Label("Coins", tmpCanvas);
		StoreBtn("NoAdsBtn", tmpCanvas, 0, 100);
		StoreBtn("Coins100Btn", tmpCanvas, 0, 101);
		StoreBtn("Coins1000Btn", tmpCanvas, 0, 102);
		// The restore button is kept so that GlobalStoreHelper.OnTransactionsRestored can stop its
		// pulse through KillBtnSequence.
		tmpStore.restoreBtn = StoreBtn("RestoreBtn", tmpCanvas, 1, 0);
		StoreBtn("CloudRestoreBtn", tmpCanvas, 2, 0);
		StoreBtn("CloudBackupBtn", tmpCanvas, 3, 0);
		Btn("BackBtn", tmpCanvas, 0, 1);
	}

	static void StickerScene()
	{
		SceneCamera();
		Transform tmpCanvas = Ui("Canvas", null, typeof(Canvas)).transform;
		AppleStickerController tmpSticker = Obj("AppleStickerController", null, Vector3.zero, typeof(AppleStickerController)).GetComponent<AppleStickerController>();
		// Three stickers per page. updateStatus is set only for this panel maker among all the
		// scenes.
		tmpSticker.stickPanelMaker = PanelMaker("StickerPanel", tmpCanvas, 3, 1100, 0);
		tmpSticker.stickPanelMaker.updateStatus = true;
		// This creates three controllers, StickerAction0 to StickerAction2, and the sticker prefab
		// is a bare Image.
		tmpSticker.stickActions = Assets<RuntimeAnimatorController>("StickerAction", 3);
		tmpSticker.stickPrefab = Engine.MakePrefab(Picture("StickerItem", null)).gameObject;
	}
}
