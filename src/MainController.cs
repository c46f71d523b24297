/*
 * Drives the game's menu pages as a singleton MonoBehaviour: it shows and hides entries of
 * gamePages, keeps the coin label current and fills in the game-over, continue, help and language
 * pages. GamePrepare(pageId) is the central entry point. It hides every page but 0, turns play
 * time gathered in coinTimer into coins, configures the requested page, and records it in
 * gamePageId. The continue page starts a five-second countdown coroutine that ends in
 * GameContinueCallBack, which returns to page 1 if page 2 is still current. Update keeps the
 * static instance set and adds to coinTimer while gameIsRunning is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Honeti;
using DG.Tweening;

public class MainController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a second copy is destroyed immediately, and Update restores it if it is ever
	/// cleared.
	/// </summary>
	public static MainController instance = null;

	public GameObject homeGameCube;
	public GameObject homeGameCubeLine;

	public Camera cam;			// reference to main camera

	public Canvas mainCanvas;		// reference to main canvas
	public RectTransform mainCanvasRect;	// reference to canvas rect transform

	[HideInInspector]
	public int gameIsRunning = 0; 	// flag if game running
	[HideInInspector]
	public int gamePageId = 0;

	public GameObject langBtnPrefab;

	public GameObject	gameArcadeModePanel;
	public GameObject	gameLevelModePanel;
	public Text	gameOverScoreText;
	public Text	gameOverRecordScoreText;
	public Text	gameOverRecordNowScoreText;
	public Text	gameOverRecordMsgText;

	public Text	coinText;
	public GameObject	coinAddTextPrefab;
	/// <summary>
	/// Seconds of play not yet paid out; GamePrepare turns each whole 6 seconds into one coin and
	/// keeps the remainder.
	/// </summary>
	public static float 	coinTimer;

	public Image	gameContinueVideoBar;
	public Image	gameContinueCoinBar;
	public Color	gameBarDisableColor;
	public Color[]	gameBarEnableColors;

	public GameObject	gameUnlockBtn;
	public GameObject	gameUnlockSettingBtn;
	public GameObject	gameUnlockLevelBtn;

	public Text	gameOverSuccess;
	public Text	gameOverTapToStart;

	public List<GameObject> gamePages = new List<GameObject>();

	public GameObject gameOverScoreBg;

	/// <summary>
	/// Any value below zero means no current colour, so mapGetRandColorId may return any index.
	/// </summary>
	public int mapColorId = -2;
	[HideInInspector]
	public int gameIsPrepared = 1;

	void Awake ()
	{
		if (MainController.instance) {
			DestroyImmediate(gameObject);
		} else {
			MainController.instance = this;
		}
	}

    void Start ()
	{
		GlobalGameHelper.SetCamera(false);

		// Resets every page to unit scale before the first GamePrepare(0).
		for (int i = 0; i < gamePages.Count; i++) {
			gamePages[i].transform.localScale = new Vector3(1f, 1f, 1f);
		}

		GamePrepare(0);
	}

	public static void mapBgColorChange()
	{
		MainController.instance.mapColorId = MainController.mapGetRandColorId(MainController.instance.mapColorId);

		MainController.instance.cam.backgroundColor = GlobalGameHelper.instance.colors[MainController.instance.mapColorId];
		// The camera always ends on this fixed grey; the random index is still kept in mapColorId.
		MainController.instance.cam.backgroundColor = new Color(0.1254902f, 0.1254902f, 0.1254902f);
	}

	/// <summary>
	/// Picks a colour index different from the current one. With a current id, the range shrinks by
	/// one and a hit on the current id is swapped for the last index, which the shrunk range cannot
	/// produce. For example, with 5 colours and current id 2, Range(0, 4) gives 0 to 3, and 2
	/// becomes 4. Passing -1 uses the stored mapColorId.
	/// </summary>
	public static int mapGetRandColorId(int mNowId)
	{
		int colorLen = GlobalGameHelper.instance.colors.Length;

		if (mNowId == -1)
			mNowId = MainController.instance.mapColorId;

		if (mNowId > -1)
			colorLen--;

		int rNum = UnityEngine.Random.Range(0, colorLen);

		if (mNowId > -1 && rNum == mNowId) {
			rNum = GlobalGameHelper.instance.colors.Length - 1;
		}

		return rNum;
	}

	public void AddCoin(int mAddCoinTotal)
    {
        GlobalHelper.AddCoins (mAddCoinTotal);

        // Shows the saved total with at least two digits, so 7 becomes "C07"; AddCoin(0) only
        // refreshes the label.
        coinText.text = string.Format("C{0:D2}", GlobalHelper.GetCoins ());
    }
		
	 
	/// <summary>
	/// Returns the stored help count, or -1 while help is unused and fewer than 3 plays are
	/// recorded, so callers see 0 only once help is unused after three plays.
	/// </summary>
	int GamePrepareCheckLevelUsed()
	{
		int helpLevelUsed = PlayerPrefs.GetInt("HelpLevelUsed", 0);

		if (helpLevelUsed < 1 && GlobalHelper.GetPlayTimes() < 3) {
			return -1;
		}

		return helpLevelUsed;
	}

	public void GamePrepareHide()
	{
		for (int i = 0; i < gamePages.Count; i++) {
			if (i != 0)
				GamePrepareHide(i);
		}
	}

	public void GamePrepareShow(int mPageId)
	{
		gamePages[mPageId].SetActive (true);
	}

	public void GamePrepareHide(int mPageId)
	{
		gamePages[mPageId].SetActive (false);
	}

	/// <summary>
	/// Page 0 hides itself and shows page 1; page 1 shows pages 0, 4 and 2; other ids do nothing.
	/// </summary>
	public void GamePrepareToggle (int mPageId)
	{
		if (mPageId == 0) {
			GamePrepareHide (0);
			GamePrepareShow (1);

		} else if (mPageId == 1) {
			GamePrepareShow (0);
			GamePrepareShow (4);
			GamePrepareShow (2);
		}
	}
		
	public void GamePrepare(int mPageId)
	{
		GamePrepareHide ();

		// Restarts the start music only when sound is on, a music type is set, the page is not the
		// continue page, and no music is already playing.
		if (SoundManager.instance.soundStatus == 0 && SoundManager.instance.soundMusicType > 0 && mPageId != 2) {
			if (!SoundManager.instance.IsMusicOn())
			{
				SoundManager.instance.Stop();
				SoundManager.instance.PlayMusic(SoundManager.instance.beginMusic, true);
			}
		}

		// coins
		int coinSaveTime = 6;
		int addCoins = 0;

		// For example, coinTimer 13.5 gives addCoins 2 and leaves 1.5 seconds.
		if (MainController.coinTimer >= coinSaveTime) {
			addCoins = (int)(MainController.coinTimer / coinSaveTime);
			MainController.coinTimer -= addCoins * coinSaveTime;
		}

		// Called even with zero so the coin label is refreshed on every page change.
		AddCoin( addCoins );

		if (addCoins != 0) {
			GameObject tmpObject = Instantiate(coinAddTextPrefab);

			Text tmpObjectText = tmpObject.GetComponent<Text>();
			tmpObjectText.text = string.Format("+{0}", addCoins);
			// The floating "+N" label sits on page 0 and is destroyed after 2.5 s.
			tmpObject.transform.SetParent(gamePages[0].transform, false);

			Destroy(tmpObject, 2.5f);
		}


		// current get start windows
		if (mPageId == 0) {
			GamePrepareHide (0);
		} else {
			GamePrepareShow (0);
		}
		
		// For the home request, page 0 is hidden and the toggle then shows page 1.
		if (mPageId == 0) {
			// home menu start 
			
			GamePrepareCall ();

			GamePrepareToggle (mPageId);

			GlobalHelper.AdHideBannerTry();

		} else if (mPageId == 1) {
			// Level mode depends on PlayerController.world; gameOverType 1 marks a cleared level
			// and uses the success text.
			bool levelMode = (PlayerController.world > 0);

			if (!levelMode) {
				gameArcadeModePanel.SetActive (true);
				gameLevelModePanel.SetActive (false);
			} else {
				gameArcadeModePanel.SetActive (false);

				if (PlayerController.instance.gameOverType == 1) {
					gameLevelModePanel.SetActive (true);

					PlayerController.instance.scoreTxt.text = string.Empty;
				} else {
					gameLevelModePanel.SetActive (false);
				}
			}

			// 随机背景颜色
			GlobalGameHelper.colorId = GlobalHelper.RandomGetDifferentInt(GlobalGameHelper.colorId, 4, 0);
			// Fades the background panel to the chosen colour over 3 s.
			PlayerController.instance.bgPanel0.GetComponent<Image>().DOColor(GlobalGameHelper.instance.colors[GlobalGameHelper.colorId], 3f);

			// game over page
			GamePrepareToggle (mPageId);

			Color tmpColor = new Color (1f, 1f, 1f, 0f);
			// Killing running fades first keeps an old tween from overriding the reset alpha.
			gameOverTapToStart.DOKill();
			gameOverTapToStart.color = tmpColor;
			gameOverTapToStart.DOFade (1, 1.5f).SetDelay(0.5f);

			if (levelMode) {
				gameOverSuccess.DOKill();
				gameOverSuccess.color = tmpColor;
				gameOverSuccess.DOFade (1, 1.5f);

				if (PlayerController.instance.gameOverType == 1) {
					gameOverSuccess.text = I18N.instance.getValue ("^success").ToUpper();
				} else {
					gameOverSuccess.text = I18N.instance.getValue ("^game_over").ToUpper();
				}
			} else {
				int oldScore = ScoreManager.instance.OldHighScore;

				// D3 pads to three digits, so 42 is shown as "042".
				gameOverRecordScoreText.text = string.Format("{0:D3}", oldScore);
				oldScore = ScoreManager.instance.OldTodayHighScore;
				gameOverRecordNowScoreText.text = string.Format("{0:D3}", oldScore);
				
				// Beating the all-time best shows high_score, beating only today's best shows
				// high_score_now, and otherwise the message is cleared.
				if (ScoreManager.instance.Score > ScoreManager.instance.OldTodayHighScore)
				{
					if (ScoreManager.instance.Score > ScoreManager.instance.OldHighScore) {
						gameOverRecordMsgText.text = I18N.instance.getValue ("^high_score");
					} else {
						gameOverRecordMsgText.text = I18N.instance.getValue ("^high_score_now");
					}
				} else {
					gameOverRecordMsgText.text = string.Empty;
				}
			}

			// Runs only on arrival at page 1 from another page, so one game counts once: submit a
			// score that beats today's best, count the play, and show a page ad after more than 15
			// total plays when playTimesNow is at least 5.
			if (gamePageId != mPageId) {
				if (ScoreManager.instance.Score > ScoreManager.instance.OldTodayHighScore)
				{
					GlobalMarketHelper.SubmitScore (0, ScoreManager.instance.Score);
				}

				// get play times.
				GlobalHelper.AddPlayTimes();

				// 展示页面广告
				if (GlobalHelper.AdIsDisable() == 0) {
					int everyTimesAdShowPage = 5;
					if (GlobalHelper.GetPlayTimes() > everyTimesAdShowPage * 3 && GlobalHelper.playTimesNow >= everyTimesAdShowPage) {
						GlobalHelper.AdShowPage();
					}
				}
			}

			if (gameIsPrepared < 1) {
				Invoke("GamePrepareCall", 0.25f);
			}

			// 第二个页面控件toggle动画处理
			bool pageTwoQuickPlayBtnAndFirst = false;
			if (gameUnlockSettingBtn) {
				// Completing the tweens before resetting the position keeps endless jump loops
				// from stacking across visits.
				this.gameUnlockSettingBtn.transform.DOKill(true);
				this.gameUnlockSettingBtn.transform.localPosition = new Vector3(-170, -450, -5);

				// When help is unused, the settings button bounces endlessly, and the unlock
				// button is then not animated.
				if (GamePrepareCheckLevelUsed() == 0) {
					this.gameUnlockSettingBtn.transform.DOLocalJump(new Vector3(0, 0, 0), 30f, 1, 1)
						.SetRelative(true)
						.SetLoops(-1);

					pageTwoQuickPlayBtnAndFirst = true;
				}
			}

			if (gameUnlockBtn) {
				this.gameUnlockBtn.transform.DOKill(true);
				this.gameUnlockBtn.transform.localPosition = new Vector3(0, -450, -5);
			}

			if (!pageTwoQuickPlayBtnAndFirst) {
				// The unlock button bounces only when the player holds at least 100 coins.
				if (gameUnlockBtn && GlobalHelper.GetCoins () >= 100) {
					this.gameUnlockBtn.transform.DOLocalJump(new Vector3(0, 0, 0), 30f, 1, 1)
						.SetRelative(true)
						.SetLoops(-1);
				}
			}
		} else if  (mPageId == 2) { // 第三个弹窗-继续游戏
			GamePrepareShow (2);
			GamePrepareShow (3);

			// Slides the continue panel in from x = -1024 over 0.5 s.
			this.gamePages [3].transform.DOKill (false);
			this.gamePages [3].transform.localPosition = new Vector3 (-1024, 0);
			this.gamePages [3].transform.DOLocalMoveX (0, .5f).SetEase(Ease.OutBack);

			// Both bars start full because the countdown shrinks one of them to zero width.
			gameContinueVideoBar.transform.localScale = new Vector3 (1, 1, 1);
			gameContinueCoinBar.transform.localScale = new Vector3 (1, 1, 1);

			Button tmpVideoBar = this.gameContinueVideoBar.transform.parent.GetComponent<Button>();
			Button tmpCoinBar = this.gameContinueCoinBar.transform.parent.GetComponent<Button>();

			if (!PlayerController.instance.GameContinueCanUseCoin()) {
				tmpCoinBar.enabled = false;
				gameContinueCoinBar.color = this.gameBarDisableColor;
			} else {
				tmpCoinBar.enabled = true;
				gameContinueCoinBar.color = this.gameBarEnableColors[1];
			}


			// With a video ready, the video bar counts down; otherwise the coin bar does. Both
			// coroutines run on the video bar's Image.
			if (GlobalHelper.AdVideoReady ()) {
				this.gameContinueVideoBar.StartCoroutine (GameContinueCall (this.gameContinueVideoBar));

				tmpVideoBar.enabled = true;
				this.gameContinueVideoBar.color = this.gameBarEnableColors[0];
			} else {
				tmpVideoBar.enabled = false;
				this.gameContinueVideoBar.color = this.gameBarDisableColor;

				this.gameContinueVideoBar.StartCoroutine (GameContinueCall (this.gameContinueCoinBar));
			}
		} else if (mPageId == 5) {
			// Overlays page 5 on the recorded page; when help is unused, the help button's alpha
			// pulses between 1 and 0.2.
			GamePrepareToggle (gamePageId);
			GamePrepareShow (5);

			if (gameUnlockLevelBtn) {
				Image helpBtnImage = gameUnlockLevelBtn.GetComponent<Image>();
				helpBtnImage.DOKill(true);

				Color tmpColor = helpBtnImage.color;
				tmpColor.a = 1;
				helpBtnImage.color = tmpColor;

				if (GamePrepareCheckLevelUsed() == 0) {
					tmpColor.a = 0.2f;
					helpBtnImage.DOColor (tmpColor, 0.5f).SetLoops (-1);
				}
			}
		} else if (mPageId == 6) {
			GamePrepareToggle (gamePageId);
			GamePrepareShow (6);

			for (int i = 0; i < gamePages[6].transform.childCount; i++)
			{
				GameObject tmpObj = gamePages[6].transform.GetChild(i).gameObject;

				// The decrement keeps the index on the child that slid into the destroyed one's
				// place.
				if (tmpObj.name.Contains("LangBtn")) {
					DestroyImmediate(tmpObj);
					i--;
				}
			}

			int availableLength = I18N.instance._availableLangs.Count;
			float addY = 170;
			// Buttons sit in two columns at x = ±190, in rows 170 apart, starting at count × 170 /
			// 4. For example, 4 languages give rows at y 170 and 0.
			float tmpY = availableLength * addY / 4.0f;

			LanguageCode historyCode = I18N.instance._gameLang;
			int hY = 0;

			for (int i = 0; i < availableLength; i++)
			{
				GameObject tmpObj = Instantiate(langBtnPrefab, new Vector3(i % 2 == 0 ? -190 : 190, tmpY - (hY * addY),0), Quaternion.identity);
				tmpObj.transform.SetParent(gamePages[6].transform, false);

				Text tmpObjText = tmpObj.GetComponentInChildren<Text>();
				// Each language is set in turn so its button shows its own name; the original is
				// restored after the loop.
				I18N.instance._gameLang = I18N.instance._availableLangs[i];

				tmpObjText.text = I18N.instance.getValue("^language_name");

				BtnManager bm = tmpObj.GetComponent<BtnManager>();
				bm.btnId = 600 + i;

				// The current language's button is disabled and greyed out.
				if (I18N.instance._gameLang == historyCode) {
					tmpObj.GetComponent<Button>().enabled = false;
					tmpObj.GetComponent<Image>().color = new Color(0.36470591f, 0.36470591f, 0.36470591f, 1);
				}

				if (i % 2 == 1)
					hY++;
			}

			I18N.instance._gameLang = historyCode;
		}
		
		// 记录游戏当前页面ID 
		if (gamePageId != mPageId) { // 排除
			// Overlay pages 5 to 7 are not recorded, so returning from them uses the underlying
			// page.
			if (!(mPageId >= 5 && mPageId <= 7)) {
				gamePageId = mPageId;
			}
		}
	}
    
	public void GamePrepareCall()
	{
		gameIsPrepared = 1;
	}

	public void GameContinueCallBack()
	{
		// Acts only while page 2 is current, so a countdown that ends after leaving the continue
		// page changes nothing.
		if (MainController.instance.gamePageId == 2) {
			gameContinueCoinBar.StopAllCoroutines ();
			gameContinueVideoBar.StopAllCoroutines ();

			// Music type 2 is stopped before returning to page 1.
			if(SoundManager.instance.soundStatus == 0 && SoundManager.instance.soundMusicType == 2) {
				SoundManager.instance.Stop();
			}

			MainController.instance.GamePrepare (1);
		}
	}

	IEnumerator GameContinueCall(Image mObject)
	{
        // The bar shrinks over the same 5 s the coroutine waits before ending the continue offer.
        mObject.transform.DOScaleX(0, 5f);

		yield return new WaitForSeconds(5f);

		GameContinueCallBack ();
    }

    void Update ()
	{
        if (!MainController.instance)
		{
			MainController.instance = this;
		}

        if (gameIsRunning > 0)
		{
			// GamePrepare pays this out as coins at 6 seconds each.
			MainController.coinTimer += Time.deltaTime;
		}
	}
}
