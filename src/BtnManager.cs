/*
 * Runs the game's shared button behaviour. Per-instance fields (btnId, btnSubId, btnJumpPage,
 * pageId, btnSoundId) select what a click does. Start wires the click to OnClick and refreshes the
 * sound icon. For store buttons (btnJumpPage 100 and up) it also registers the object with
 * GlobalStoreHelper and shows the localized price. OnClick first handles scene jumps and destroy
 * codes. It then branches on the active scene name to call that scene's controller singleton.
 * Last, it plays a closing sound chosen by btnSoundId, which some branches rewrite during the
 * click. Purchase and restore clicks start a looping fade that KillBtnSequence stops.
 */
using DG.Tweening;
using Honeti;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnManager : MonoBehaviour
{
	/// <summary>
	/// Page to open through MainController.GamePrepare in MainScene. -1 means none, and 100 hides
	/// the prepare view and toggles the current page.
	/// </summary>
	public int pageId = -1;

	public int btnId;

	public int btnSubId;

	/// <summary>
	/// 1 plays the click sound before the action, 2 plays it after, and -1 plays the error sound
	/// after. Other values play nothing. Some LevelScene branches overwrite this field during a
	/// click, and the new value stays for later clicks.
	/// </summary>
	public int btnSoundId = 1;

	/// <summary>
	/// 1 to 5 load a fixed scene, -99 destroys this button and -100 destroys its parent. Values of
	/// 100 and above name a store product whose ID is the value minus 100, e.g. 103 gives "3".
	/// </summary>
	public int btnJumpPage;

	public Button btnSelf;

	/// <summary>
	/// Looping fade shown while a purchase or restore is pending. It is replaced on each such click
	/// after KillBtnSequence.
	/// </summary>
	private Sequence btnSequence;

	private Sequences btnSequences;

	private void Awake()
	{
		this.btnSelf = base.GetComponent<Button>();
	}

	private void Start()
	{
		this.btnSelf = base.GetComponent<Button>();
		this.btnSelf.onClick.AddListener(delegate()
		{
			this.OnClick();
		});
		// The sound button shows the current sound state on load only in MainScene.
		if (this.btnId == 15 && base.gameObject.scene.name == "MainScene")
		{
			this.SoundBtnChangePng();
		}
		if (this.btnJumpPage >= 100)
		{
			int key = this.btnJumpPage - 100;
			// Registered under the product ID string, e.g. btnJumpPage 102 under "2".
			GlobalStoreHelper.buyBtns[key.ToString()] = base.gameObject;
			// The price label is filled only once the store has initialized (initStatus 1) and
			// knows the product. Otherwise the label keeps its scene text.
			if (GlobalStoreHelper.initStatus == 1 && GlobalStoreHelper.mController != null)
			{
				Product product = GlobalStoreHelper.mController.products.WithID(key.ToString());
				if (product != null)
				{
					Transform priceTransform = base.transform.Find("Price");
					if (priceTransform != null)
					{
						priceTransform.GetComponent<Text>().text = product.metadata.localizedPriceString;
					}
				}
			}
			// Product 0 is shown as already bought, with its button disabled, when
			// GlobalHelper.AdIsDisable returns a positive value.
			if (key == 0 && GlobalHelper.AdIsDisable() > 0)
			{
				base.GetComponent<Button>().enabled = false;
				StoreSceneCtroller.StoreBuyedImage(base.gameObject, true);
			}
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Maps soundStatus to an icon: 0 gives SoundOn, 1 gives SoundOff, -1 gives MusicOff, and any
	/// other value falls back to SoundOn.
	/// </summary>
	private void SoundBtnChangePng()
	{
		string iconName = "SoundOn";
		if (SoundManager.instance.soundStatus == 1)
		{
			iconName = "SoundOff";
		}
		else if (SoundManager.instance.soundStatus == -1)
		{
			iconName = "MusicOff";
		}
		Image iconImage = base.transform.Find("Image").GetComponent<Image>();
		iconImage.sprite = Resources.Load<Sprite>("Images/Btn/Btn_" + iconName);
	}

	/// <summary>
	/// Sets GlobalHelper.screenShotNeeded to 1 and ends after one frame.
	/// </summary>
	private IEnumerator BtnScreenShotDelay()
	{
		GlobalHelper.screenShotNeeded = 1;
		yield return null;
		yield break;
	}

	private void OnClick()
	{
		if (this.btnSoundId == 1)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.hitButton, false, true, 1f);
		}
		GlobalGameHelper.btnClicked = 3;
		string sceneName = base.gameObject.scene.name;
		// Scene jumps return at once, so no scene branch or closing sound runs. A value from 6 to
		// 99 loads nothing but still returns.
		if (this.btnJumpPage > 0 && this.btnJumpPage < 100)
		{
			if (this.btnJumpPage == 1)
			{
				SceneManager.LoadScene("MainScene");
			}
			else if (this.btnJumpPage == 2)
			{
				SceneManager.LoadScene("StickScene");
			}
			else if (this.btnJumpPage == 3)
			{
				SceneManager.LoadScene("LevelScene");
			}
			else if (this.btnJumpPage == 4)
			{
				SceneManager.LoadScene("StoreScene");
			}
			else if (this.btnJumpPage == 5)
			{
				SceneManager.LoadScene("IntroScene");
			}
			return;
		}
		if (this.btnJumpPage == -99)
		{
			DestroyObject(base.gameObject);
			return;
		}
		if (this.btnJumpPage == -100)
		{
			DestroyObject(base.transform.parent.gameObject);
			return;
		}
		// The scene checks below are separate ifs, but each compares the same captured name, so
		// only the branch for the current scene runs.
		if (sceneName == "MainScene")
		{
			// A page button returns right after opening its page, which skips the closing sound.
			if (this.pageId > -1)
			{
				if (this.pageId == 100)
				{
					MainController.instance.GamePrepareHide();
					MainController.instance.GamePrepareToggle(MainController.instance.gamePageId);
				}
				else
				{
					MainController.instance.GamePrepare(this.pageId);
				}
				return;
			}
			else if (this.btnId == 1)
			{
				MainController.instance.gameIsRunning = -1;
				MainController.instance.GamePrepare(0);
			}
			else if (this.btnId == 2)
			{
				// Starting play requires MainController to report a prepared game.
				if (MainController.instance.gameIsPrepared > 0)
				{
					PlayerController.instance.GameStart();
				}
			}
			else if (this.btnId == 10)
			{
				MainController.instance.GamePrepare(5);
			}
			else if (this.btnId == 11)
			{
				GlobalMarketHelper.ShowLeaderboard();
			}
			else if (this.btnId == 12)
			{
				base.StartCoroutine(this.BtnScreenShotDelay());
			}
			else if (this.btnId == 13)
			{
				Application.OpenURL(GlobalGameHelper.MarketUrl(1));
			}
			else if (this.btnId != 14)
			{
				if (this.btnId == 15)
				{
					// Cycles the state. From 0 it goes to -1 and stops playback when
					// soundMusicType is positive, otherwise straight to 1. From -1 it goes to 1.
					// Any other state returns to 0 and restarts beginMusic when soundMusicType is
					// positive.
					if (SoundManager.instance.soundStatus == 0)
					{
						if (SoundManager.instance.soundMusicType > 0)
						{
							SoundManager.instance.soundStatus = -1;
							SoundManager.instance.Stop();
						}
						else
						{
							SoundManager.instance.soundStatus = 1;
						}
					}
					else if (SoundManager.instance.soundStatus == -1)
					{
						SoundManager.instance.soundStatus = 1;
					}
					else
					{
						SoundManager.instance.soundStatus = 0;
						if (SoundManager.instance.soundMusicType > 0)
						{
							SoundManager.instance.Stop();
							SoundManager.instance.PlayMusic(SoundManager.instance.beginMusic, true);
						}
					}
					this.SoundBtnChangePng();
					SoundManager.instance.Cofing(SoundManager.instance.soundStatus);
					// The confirmation click plays in every state except 1, whose icon is
					// SoundOff.
					if (SoundManager.instance.soundStatus != 1)
					{
						SoundManager.instance.PlaySound(SoundManager.instance.hitButton, false, true, 1f);
					}
				}
				else if (this.btnId >= 20 && this.btnId <= 22)
				{
					// Freezes the tweens and coroutines of both continue bars before acting on the
					// choice.
					MainController.instance.gameContinueCoinBar.transform.DOPause();
					MainController.instance.gameContinueVideoBar.transform.DOPause();
					MainController.instance.gameContinueCoinBar.StopAllCoroutines();
					MainController.instance.gameContinueVideoBar.StopAllCoroutines();
					if (this.btnId == 20)
					{
						MainController.instance.GameContinueCallBack();
					}
					else if (this.btnId == 21)
					{
						GlobalHelper.AdShowVideo(0);
					}
					else if (this.btnId == 22)
					{
						// With too few coins, the coin choice falls back to the same callback as
						// button 20.
						if (GlobalHelper.GetCoins() >= GlobalGameHelper.coinUnit())
						{
							MainController.instance.AddCoin(-GlobalGameHelper.coinUnit());
							PlayerController.instance.GameRestart();
						}
						else
						{
							MainController.instance.GameContinueCallBack();
						}
					}
				}
				else if (this.btnId == 49)
				{
					PlayerController.instance.ShowHelp(0);
					MainController.instance.gameIsRunning = -1;
					PlayerController.instance.GameStart();
				}
				else if (this.btnId == 50)
				{
					// Captured before hiding, so a click while the hint store is open closes it
					// and the branch below does not reopen it.
					bool activeSelf = PlayerController.instance.hintStorePanel.gameObject.activeSelf;
					if (activeSelf)
					{
						PlayerController.instance.hintStorePanel.gameObject.SetActive(false);
						MainController.instance.GamePrepareHide(0);
					}
					// Only one hint per round: nothing more happens once hintIsUsed is positive or
					// gameIsRunning is below 1.
					if (PlayerController.hintIsUsed > 0 || MainController.instance.gameIsRunning < 1)
					{
						return;
					}
					// Hints are free in world 0 for levels 0 to 4. For example, world 0 level 4 is
					// free, while level 5 draws one from the stored HintTotal.
					bool freeHint = PlayerController.world == 0 && PlayerController.level < 5;
					if (freeHint || PlayerPrefs.GetInt("HintTotal") > 0)
					{
						PlayerController.hintIsUsed = 1;
						if (!freeHint)
						{
							PlayerController.instance.AddHint(-1);
						}
						PlayerController.instance.ShowHelp(1);
					}
					else if (!activeSelf)
					{
						PlayerController.instance.hintStorePanel.gameObject.SetActive(true);
						MainController.instance.GamePrepareShow(0);
						PlayerController.instance.AddHint(0);
						if (GlobalHelper.GetCoins() < PlayerController.hintPrice)
						{
							PlayerController.instance.hintCoinBar.color = MainController.instance.gameBarDisableColor;
						}
						else
						{
							PlayerController.instance.hintCoinBar.color = MainController.instance.gameBarEnableColors[1];
						}
						if (!GlobalHelper.AdVideoReady())
						{
							PlayerController.instance.hintVideoBar.color = MainController.instance.gameBarDisableColor;
						}
						else
						{
							PlayerController.instance.hintVideoBar.color = MainController.instance.gameBarEnableColors[0];
						}
					}
				}
				else if (this.btnId == 51)
				{
					if (GlobalHelper.GetCoins() >= PlayerController.hintPrice)
					{
						MainController.instance.AddCoin(-PlayerController.hintPrice);
						PlayerController.instance.AddHint(1);
					}
					// Rechecked after buying, so the coin bar greys out once the balance drops
					// below hintPrice.
					if (GlobalHelper.GetCoins() < PlayerController.hintPrice)
					{
						PlayerController.instance.hintCoinBar.color = MainController.instance.gameBarDisableColor;
					}
				}
				else if (this.btnId == 52)
				{
					if (GlobalHelper.AdVideoReady())
					{
						GlobalHelper.AdShowVideo(2);
					}
				}
				else if (this.btnId == 53)
				{
					// Buys product "3". The fade loops on the hint store bar until KillBtnSequence
					// is called.
					string key = "3";
					if (this.StoreCheckCanBuy(key))
					{
						Image hintStoreBar = PlayerController.instance.hintStoreBar;
						this.KillBtnSequence();
						this.btnSequence = DOTween.Sequence();
						this.btnSequence.Append(hintStoreBar.DOFade(0.5f, 0.5f));
						this.btnSequence.Append(hintStoreBar.DOFade(1f, 0.5f));
						this.btnSequence.SetLoops(-1);
						GlobalStoreHelper.mController.InitiatePurchase(key);
					}
					else
					{
						GlobalHelper.PopMsgWithTitle("Sorry, Can't buy this item at present.", "Error", null, 0);
					}
				}
				else if (this.btnId >= 600 && this.btnId <= 700)
				{
					// Picks a language by offset, e.g. 602 gives the third available language,
					// then redraws the current page in it.
					LanguageCode mLanguage = I18N.instance._availableLangs[this.btnId - 600];
					I18N.instance.setLanguage(mLanguage);
					MainController.instance.GamePrepare(MainController.instance.gamePageId);
				}
			}
		}
		if (sceneName == "IntroScene")
		{
			if (this.btnId == 2)
			{
				Application.OpenURL("http://studio.example");
			}
			else if (this.btnId == 3)
			{
				Application.OpenURL("http://www.soundimage.org");
			}
			else if (this.btnId == 13)
			{
				Application.OpenURL(GlobalGameHelper.MarketUrl(1));
			}
		}
		if (sceneName == "StickScene")
		{
			// Stick cards carry btnId 100 plus the stick ID, e.g. 107 gives stick 7. Clicks are
			// ignored while the panel is still scrolling (mouseMoveSpeedNow above 0).
			if (this.btnId > 98)
			{
				if (StickSceneController.instance.stickPanelMaker.mouseMoveSpeedNow <= 0f)
				{
					SoundManager.instance.PlaySound(SoundManager.instance.hitButton, false, true, 1f);
					int stickId = this.btnId - 100;
					int stickPrice = 100;
					Image startBtnImage = base.transform.Find("StartBtn").GetComponent<Image>();
					bool unlocked = false;
					// btnSubId 1 marks an unlocked stick: clicking it saves StickId and loads
					// MainScene. Otherwise a btnSubId above 5 is the price, and any other value
					// costs 100. For example, btnSubId 250 costs 250 coins and btnSubId 0 costs
					// 100.
					if (this.btnSubId == 1)
					{
						startBtnImage.sprite = StickSceneController.instance.stickStartSprite;
						PlayerPrefs.SetInt("StickId", stickId);
						SceneManager.LoadScene("MainScene");
					}
					else
					{
						if (this.btnSubId > 5)
						{
							stickPrice = this.btnSubId;
						}
						if (GlobalHelper.GetCoins() >= stickPrice)
						{
							StickSceneController.instance.AddCoin(-stickPrice);
							this.btnSubId = 1;
							unlocked = true;
							// Unlocked IDs are saved as a comma-terminated list, e.g. "3,7,".
							StickSceneController.instance.stickUnlocked += stickId + ",";
							PlayerPrefs.SetString("StickUnlocked", StickSceneController.instance.stickUnlocked);
							startBtnImage.sprite = StickSceneController.instance.stickUnlockedSprite;
							GlobalGameHelper.GameDataBackUp(0);
						}
						else
						{
							StickSceneController.instance.ShowMsg(0);
						}
					}
					// Only a fresh unlock pops the start image in from zero scale over 0.35 s.
					if (unlocked)
					{
						startBtnImage.transform.localScale = new Vector3(0f, 0f, 1f);
						startBtnImage.transform.DOScale(1f, 0.35f);
					}
				}
			}
			else if (this.btnId == 10)
			{
				// The video button disables itself and dims to 25% alpha before the ad, so it
				// cannot be pressed again.
				this.btnSelf.enabled = false;
				Image videoImage = base.transform.Find("Image").GetComponent<Image>();
				videoImage.color = new Color(1f, 1f, 1f, 0.25f);
				GlobalHelper.AdShowVideo(0);
			}
		}
		if (sceneName == "StoreScene")
		{
			if (this.btnJumpPage >= 100)
			{
				int productIndex = this.btnJumpPage - 100;
				string productId = productIndex.ToString();
				// When this is false, StoreCheckCanBuy has already shown the error popup.
				if (this.StoreCheckCanBuy(productId))
				{
					Image buyImage = base.GetComponent<Image>();
					this.KillBtnSequence();
					this.btnSequence = DOTween.Sequence();
					this.btnSequence.Append(buyImage.DOFade(0.5f, 0.5f));
					this.btnSequence.Append(buyImage.DOFade(1f, 0.5f));
					this.btnSequence.SetLoops(-1);
					GlobalStoreHelper.mController.InitiatePurchase(productId);
				}
			}
			else if (this.btnId == 1)
			{
				Image restoreImage = base.GetComponent<Image>();
				this.KillBtnSequence();
				this.btnSequence = DOTween.Sequence();
				this.btnSequence.Append(restoreImage.DOFade(0.5f, 0.5f));
				this.btnSequence.Append(restoreImage.DOFade(1f, 0.5f));
				this.btnSequence.SetLoops(-1);
				// Passes GlobalStoreHelper's OnTransactionsRestored as the restore result
				// callback.
				GlobalStoreHelper.mAppleExtensions.RestoreTransactions(new Action<bool>(GlobalStoreHelper.instance.OnTransactionsRestored));
			}
			else if (this.btnId == 2)
			{
				GlobalGameHelper.GameDataBackUpRestore();
				StoreSceneCtroller.StoreBuyedImage(base.gameObject, true);
			}
			else if (this.btnId == 3)
			{
				// Calls GameDataBackUp for 0, 1 and 2, then marks the button as done.
				GlobalGameHelper.GameDataBackUp(0);
				GlobalGameHelper.GameDataBackUp(1);
				GlobalGameHelper.GameDataBackUp(2);
				StoreSceneCtroller.StoreBuyedImage(base.gameObject, true);
			}
		}
		if (sceneName == "LevelScene")
		{
			if (this.btnId == 1)
			{
				LevelSceneController.instance.TogglePanelMaker(0);
			}
			else if (this.btnId == 10)
			{
				this.btnSelf.enabled = false;
				Image videoImage = base.transform.Find("Image").GetComponent<Image>();
				videoImage.color = new Color(1f, 1f, 1f, 0.25f);
				GlobalHelper.AdShowVideo(0);
			}
			else if (this.btnId == 0)
			{
				this.btnSoundId = -1;
			}
			else if (this.btnId == 49)
			{
				// Ignored while the panel scrolls, and btnSoundId becomes 0, which silences this
				// and later clicks. With enough coins, World and WorldMax are set to btnSubId and
				// worldGetPrice is charged. The panel is then redrawn and scrolled by old y minus
				// new y, e.g. old 400 and new 0 move it by 400.
				if (LevelSceneController.instance.panelMaker[0].mouseMoveSpeedNow <= 0f)
				{
					if (LevelSceneController.worldGetPrice(this.btnSubId) > GlobalHelper.GetCoins())
					{
						LevelSceneController.instance.ShowMsg(0);
					}
					else
					{
						PlayerPrefs.SetInt("World", this.btnSubId);
						PlayerPrefs.SetInt("WorldMax", this.btnSubId);
						LevelSceneController.instance.AddCoin(-LevelSceneController.worldGetPrice(this.btnSubId));
						GlobalGameHelper.GameDataBackUp(1);
						Vector3 oldPosition = LevelSceneController.instance.panelMaker[0].scrollPanel.transform.localPosition;
						LevelSceneController.instance.DrawPanelMaker(0);
						Vector3 newPosition = LevelSceneController.instance.panelMaker[0].scrollPanel.transform.localPosition;
						LevelSceneController.instance.panelMaker[0].DrawPanleMove(-newPosition.y + oldPosition.y);
					}
				}
				else
				{
					this.btnSoundId = 0;
				}
			}
			else if (this.btnId == 50 || this.btnId == 51)
			{
				// Saves World at once. Button 51 loads MainScene, and 50 opens that world's level
				// panel.
				PlayerPrefs.SetInt("World", this.btnSubId);
				PlayerPrefs.Save();
				if (this.btnId == 51)
				{
					SceneManager.LoadScene("MainScene");
				}
				else
				{
					LevelSceneController.world = this.btnSubId;
					LevelSceneController.instance.TogglePanelMaker(1);
				}
			}
			else if (this.btnId == 60)
			{
				// Level 0 does nothing and silences this button. Other levels are stored through
				// LevelDataSet before MainScene loads.
				if (this.btnSubId == 0)
				{
					this.btnSoundId = 0;
				}
				else
				{
					LevelSceneController.level = this.btnSubId;
					GlobalHelper.LevelDataSet(LevelSceneController.world, LevelSceneController.level, LevelSceneController.levelMax, LevelSceneController.levelMaxPlayTimes, true);
					SceneManager.LoadScene("MainScene");
				}
			}
		}
		// Closing sounds play only for branches that did not return early.
		if (this.btnSoundId == 2)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.hitButton, false, true, 1f);
		}
		if (this.btnSoundId == -1)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.errorAudio, false, true, 1f);
		}
	}

	/// <summary>
	/// Ends tweens on this transform and the stored fade sequence. It is public so the fade can be
	/// stopped from outside once a purchase or restore finishes.
	/// </summary>
	public void KillBtnSequence()
	{
		base.transform.DOKill(false);
		if (this.btnSequence != null)
		{
			this.btnSequence.Kill(false);
		}
		if (this.btnSequences != null)
		{
			this.btnSequences.DOKill(false);
		}
	}

	/// <summary>
	/// Returns true only if the store has initialized, its controller exists and it knows the
	/// product ID. Otherwise it shows an error popup and returns false.
	/// </summary>
	private bool StoreCheckCanBuy(string mId)
	{
		if (GlobalStoreHelper.initStatus != 1 || GlobalStoreHelper.mController == null || GlobalStoreHelper.mController.products.WithID(mId) == null)
		{
			GlobalHelper.PopMsgWithTitle("Sorry, Can't connect to store...Please try later.", "Error", null, 0);
			return false;
		}
		return true;
	}
}
