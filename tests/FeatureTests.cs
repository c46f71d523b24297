// One test a feature, played through the host as a player would.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeti;
using Services;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FeatureTests : Play
{
	[Fact]
	public void StartOpensIntroLinksAndKeepsOneBackground()
	{
		Start();
		Assert.Equal(new Vector3(0, 12, 12), Camera.main.transform.position);
		// The angles are set to arbitrary values first, so reading x 30 and y 180 afterwards shows
		// that SetCamera writes both itself rather than keeping what it found.
		Camera.main.transform.localEulerAngles = new Vector3(10, 20, 0);
		GlobalGameHelper.SetCamera();
		Vector3 tmpAngles = Camera.main.transform.localEulerAngles;
		Assert.Equal(30, tmpAngles.x, 2);
		Assert.Equal(180, tmpAngles.y, 2);
		// Clicks go out in this order so that the first two "[url]" lines can be compared in click
		// order below; the rate link is only matched by its store prefix, since its app id follows
		// it.
		GameHost.Click("StudioBtn");
		GameHost.Click("MusicBtn");
		GameHost.Click("RateBtn");
		Assert.Equal(new[] { "[url] http://studio.example", "[url] http://www.soundimage.org" }, output.Where(l => l.StartsWith("[url]")).Take(2));
		Assert.Contains(output, l => l.StartsWith("[url] https://itunes.apple.com/app/"));
		// The background manager is captured while still in IntroScene, so that Assert.Same after
		// each scene load shows the same object carried over instead of a new one.
		BgStarManager tmpBg = BgStarManager.instance;
		Assert.True(GameHost.Click("PlayBtn"));
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
		Assert.Same(tmpBg, Engine.Objects<BgStarManager>().Single());
		Assert.True(GameHost.Click("IntroBtn"));
		Assert.Equal("IntroScene", SceneManager.GetActiveScene().name);
		Assert.Same(tmpBg, Engine.Objects<BgStarManager>().Single());
		Assert.Single(Engine.Objects<GlobalGameHelper>());
	}

	[Fact]
	public void HomeShowsCoinsSwitchesLanguageAndOpensPages()
	{
		Main("Coins", 42);
		Assert.Equal("C42", Text("Coins"));
		GameHost.Click("LeaderboardBtn");
		Assert.Contains("[leaderboard] ", output);
		GameHost.Click("RateBtn");
		Assert.Contains(output, l => l.StartsWith("[url] https://itunes.apple.com/app/"));
		// Page 6 opens, and the button for the language in use (English at first) is disabled so
		// it cannot be picked again.
		GameHost.Click("LanguageBtn");
		Assert.True(Page(6).activeSelf);
		Assert.False(GameHost.FindButtons("English").Single().enabled);
		// Picking Chinese switches I18N, saves the code "ZH" under the Language key, translates
		// keys such as ^game_over at once and closes page 6.
		Assert.True(GameHost.Click("中文"));
		Assert.Equal(LanguageCode.ZH, I18N.instance._gameLang);
		Assert.Equal("ZH", PlayerPrefs.GetString("Language"));
		Assert.Equal("游戏结束", I18N.instance.getValue("^game_over"));
		Assert.False(Page(6).activeSelf);
		GameHost.Click("LanguageBtn");
		// Reopening the page rebuilds two cloned language buttons, and the disabled one now
		// follows the new language.
		Assert.Equal(2, GameHost.FindButtons("LangBtn(Clone)").Count);
		Assert.False(GameHost.FindButtons("中文").Single().enabled);
		Assert.True(GameHost.Click("CloseBtn"));
		Assert.False(Page(6).activeSelf);
		Assert.True(Page(1).activeSelf);
		Assert.True(GameHost.Click("LevelsBtn"));
		Assert.Equal("LevelScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ArcadeRoundScoresGrowsThePlatformAndEndsOnAMiss()
	{
		Main("PlayTimes", 3);
		Round();
		// Half a second after the round starts there is exactly one type 3 stick, and its x moves
		// within the next 0.2 s, so it slides before any tap.
		GameHost.Wait(0.5f);
		BlockManager tmpStick = Blocks(3).Single();
		float tmpX = tmpStick.transform.localPosition.x;
		GameHost.Wait(0.2f);
		Assert.NotEqual(tmpX, tmpStick.transform.localPosition.x);
		Transform tmpPlanet = PlayerController.instance.groundParent.transform.GetChild(0);
		Assert.Equal(4, tmpPlanet.localScale.z, 3);
		// Five sticks landed side by side score 5 and stay as five type 0 blocks; the platform's z
		// scale then grows from 4 to 4.5 within half a second.
		Land();
		Assert.Equal(5, ScoreManager.instance.Score);
		Assert.Equal("5", PlayerController.instance.scoreTxt.text);
		Assert.Equal(5, Blocks(0).Count);
		GameHost.Wait(0.5f);
		Assert.Equal(4.5f, tmpPlanet.localScale.z, 3);
		// A stick dropped at z 5 ends with status -2; two seconds later the result page 4 is up
		// and page 3 is not.
		Assert.Equal(-2, Drop(0, 5).itemStatus);
		GameHost.Wait(2);
		Assert.True(Page(4).activeSelf);
		Assert.False(Page(3).activeSelf);
		// The record still reads "000" while the message announces a new high score; HighScore
		// becomes 5, PlayTimes goes from 3 to 4 and the score goes to the leaderboard.
		Assert.Equal("000", Text("Record"));
		Assert.Equal("New High Score!", Text("RecordMsg"));
		Assert.Equal(5, Prefs("HighScore"));
		Assert.Equal(4, Prefs("PlayTimes"));
		Assert.Contains("[leaderboard] report f3.score 5", output);
		// Sharing writes ScreenShot.png into the fresh data folder and passes that file to the
		// share output.
		Assert.True(GameHost.Click("ShareBtn"));
		Assert.Contains(output, l => l.StartsWith("[share] ") && l.Contains("ScreenShot.png"));
		Assert.True(File.Exists(Path.Combine(data, "ScreenShot.png")));
	}

	[Fact]
	public void StickOnAStoneDiesAndEndsTheRound()
	{
		Main("PlayTimes", 3);
		Round();
		// One stone is put back at (0.5, 0.168, 0) and the stick is dropped at the same x, so it
		// lands on the stone instead of the platform.
		Engine.Objects<BlockManager>().First(b => b.itemType == 1).transform.localPosition = new Vector3(0.5f, 0.168f, 0);
		BlockManager tmpStick = Drop(0.5f);
		// Landing on the stone turns the stick into type 5 with status -1 and the StickDead
		// controller, and stops the game (-1) before any score.
		Assert.Equal(5, tmpStick.itemType);
		Assert.Equal(-1, tmpStick.itemStatus);
		Assert.Equal("StickDead", tmpStick.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
		Assert.Equal(-1, MainController.instance.gameIsRunning);
		GameHost.Wait(2);
		Assert.True(Page(4).activeSelf);
		Assert.Equal(0, ScoreManager.instance.Score);
	}

	[Fact]
	public void ContinuePopupForCoinsForAVideoOrUntilTheCountdown()
	{
		// The seeds give 100 coins and a second stick; the round is played three times, to end
		// with coins, with a video and with no choice at all.
		Main("PlayTimes", 10, "Coins", 100, "StickUnlocked", ",0,3,");
		Round();
		Land();
		// With no video ready, the popup on page 3 shows after 1.1 s with its video button
		// disabled.
		AdService.videoReady = false;
		Drop(0, 5);
		GameHost.Wait(1.1f);
		Assert.True(Page(3).activeSelf);
		Assert.False(GameHost.FindButtons("VideoContinueBtn")[0].enabled);
		// The coin continue costs 15 (100 to 85), sets gameIsRunning back to 1 and keeps the five
		// landed sticks.
		Assert.True(GameHost.Click("CoinContinueBtn"));
		Assert.Equal(85, Prefs("Coins"));
		Assert.Equal(1, MainController.instance.gameIsRunning);
		Assert.Equal(5, Blocks(0).Count);
		// A second miss in the same round gets no popup: two seconds later only the result page
		// shows.
		Drop(0, 5);
		GameHost.Wait(2);
		Assert.True(Page(4).activeSelf);
		Assert.False(Page(3).activeSelf);
		AdService.videoReady = true;
		Round("RestartBtn");
		Land();
		Drop(0, 5);
		GameHost.Wait(1.1f);
		// Once a video is ready, the video button continues the round after the ad output reports
		// the video completed.
		Assert.True(GameHost.Click("VideoContinueBtn"));
		Assert.Contains("[ad] show video, completed", output);
		Assert.Equal(1, MainController.instance.gameIsRunning);
		Drop(0, 5);
		GameHost.Wait(2);
		Round("RestartBtn");
		Land();
		Drop(0, 5);
		GameHost.Wait(1.1f);
		// With no click, the popup stays for the first 1.1 s and closes itself within 5 more
		// seconds, leaving the result page.
		Assert.True(Page(3).activeSelf);
		GameHost.Wait(5f);
		Assert.False(Page(3).activeSelf);
		Assert.True(Page(4).activeSelf);
	}

	[Fact]
	public void LevelRoundReachesItsTargetAndUnlocksTheNextLevel()
	{
		// World 1 is seeded with LevelData1 "1,1,0", so the round plays level 1 of world 1 and
		// scoreTxt counts down from its target of 5.
		Main("PlayTimes", 10, "World", 1, "WorldMax", 1, "LevelData1", "1,1,0");
		Round();
		Assert.Equal("01-01", PlayerController.instance.levelTxt.text);
		Assert.Equal("5", PlayerController.instance.scoreTxt.text);
		// Each of the five landed sticks takes one off the target, so it reaches "0" and the round
		// ends with gameOverType 1.
		Land();
		Assert.Equal("0", PlayerController.instance.scoreTxt.text);
		Assert.Equal(1, PlayerController.instance.gameOverType);
		GameHost.Wait(2);
		Assert.True(Page(4).activeSelf);
		Assert.True(MainController.instance.gameLevelModePanel.activeSelf);
		Assert.Equal("SUCCESS", Text("Result"));
		// Success moves LevelData1 from "1,1,0" to "2,2,0", reports both level boards and stores 2
		// at index 1 of the cloud WorldLevelData.
		Assert.Equal("2,2,0", PlayerPrefs.GetString("LevelData1"));
		Assert.Contains("[leaderboard] report f3.levels 1", output);
		Assert.Contains("[leaderboard] report f3.level 1", output);
		Assert.Equal("2", GlobalMarketHelper.CloudGetString("WorldLevelData").Split(',')[1]);
		// Restarting plays the next level, 01-02, with a target of 6, and TotalLevel now counts 1.
		Round("RestartBtn");
		Assert.Equal("01-02", PlayerController.instance.levelTxt.text);
		Assert.Equal("6", PlayerController.instance.scoreTxt.text);
		Assert.Equal(1, Prefs("TotalLevel"));
	}

	[Fact]
	public void LevelPickerBuysAWorldAndPlaysItsLevel()
	{
		Main();
		Assert.True(GameHost.Click("LevelsBtn"));
		LevelSceneController tmpPicker = LevelSceneController.instance;
		// With no seeds, world 02 is locked, no 05 button exists and world 01's unlock label shows
		// its price of 1.
		Assert.False(GameHost.FindButtons("02").Single().enabled);
		Assert.Empty(GameHost.FindButtons("05"));
		Assert.Equal("1", GameHost.FindButtons("01").Single().transform.Find("Unlock").GetComponent<Text>().text);
		// With no coins, clicking the world opens the message panel, whose video button brings the
		// shown coins to 20.
		Assert.True(GameHost.Click("01"));
		Assert.True(tmpPicker.msgMainPanel.activeSelf);
		Assert.True(GameHost.Click("VideoBtn"));
		Assert.Equal("0020", tmpPicker.coinText.text);
		Assert.True(GameHost.Click("CloseBtn"));
		Assert.False(tmpPicker.msgMainPanel.activeSelf);
		// The second click buys world 01: 20 - 1 = 19 coins, WorldMax 1 both locally and in the
		// cloud, and world 02's label now shows 200.
		Assert.True(GameHost.Click("01"));
		Assert.Equal(19, Prefs("Coins"));
		Assert.Equal(1, Prefs("WorldMax"));
		Assert.Equal("1", GlobalMarketHelper.CloudGetString("WorldMax"));
		Assert.Equal("200", GameHost.FindButtons("02").Single().transform.Find("Unlock").GetComponent<Text>().text);
		// The third click opens the world: the level picker shows 01-001, panel 1 sits at x 512,
		// and the second level button is still locked.
		Assert.True(GameHost.Click("01"));
		Assert.Equal("01-001", tmpPicker.levelText.text);
		Assert.Equal(512, tmpPicker.panelMaker[1].mainPanel.transform.localPosition.x, 3);
		Assert.False(GameHost.FindButtons("LevelBtn(Clone)")[1].enabled);
		// Dragging 600 to the right brings panel 0 to x 512, and dragging back returns panel 1
		// there.
		GameHost.Drag(600, 0);
		Assert.Equal(512, tmpPicker.panelMaker[0].mainPanel.transform.localPosition.x, 3);
		GameHost.Drag(-600, 0);
		Assert.Equal(512, tmpPicker.panelMaker[1].mainPanel.transform.localPosition.x, 3);
		Assert.True(GameHost.Click("1"));
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
		Round();
		Assert.Equal("01-01", PlayerController.instance.levelTxt.text);
		// Back in LevelScene, the first cloned world button goes straight to MainScene and sets
		// World to 0.
		Scene("LevelScene");
		Assert.True(GameHost.Click("WorldBtn(Clone)", 0));
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
		Assert.Equal(0, Prefs("World"));
	}

	[Fact]
	public void StickShopBuysWithCoinsAndStartsWithTheChosenStick()
	{
		Main("Coins", 150);
		Assert.True(GameHost.Click("SticksBtn"));
		// With 150 coins there are 94 stick buttons; button 4 buys stick 3 for 100, leaving 50,
		// and the unlocked list ",0,3," is saved locally and in the cloud.
		Assert.Equal(94, GameHost.FindButtons("StickBtn(Clone)").Count);
		Assert.True(GameHost.Click("StickBtn(Clone)", 4));
		Assert.Equal(50, Prefs("Coins"));
		Assert.Equal(",0,3,", PlayerPrefs.GetString("StickUnlocked"));
		Assert.Equal(",0,3,", GlobalMarketHelper.CloudGetString("StickUnlocked"));
		// Button 5 costs more than the 50 coins left, so nothing is bought and the message panel
		// opens instead; its video adds 20, giving "0070".
		Assert.True(GameHost.Click("StickBtn(Clone)", 5));
		Assert.Equal(50, Prefs("Coins"));
		Assert.True(StickSceneController.instance.msgMainPanel.activeSelf);
		Assert.True(GameHost.Click("VideoBtn"));
		Assert.Equal("0070", StickSceneController.instance.coinText.text);
		Assert.True(GameHost.Click("BackBtn"));
		Assert.True(GameHost.Click("SticksBtn"));
		// Clicking a stick that is already owned selects it (StickId 3) and returns to MainScene,
		// where the round spawns Hamsto03.
		Assert.True(GameHost.Click("StickBtn(Clone)", 4));
		Assert.Equal(3, Prefs("StickId"));
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
		Round();
		Assert.Equal("Hamsto03(Clone)", Engine.Objects<Animator>().Single().name);
	}

	[Fact]
	public void StickerSheetShowsEveryStickInThreeAnimations()
	{
		Start();
		Scene("StickerScene");
		// The sheet has 31 pages for 93 sticks, three animators each, in the order StickerAction0,
		// 1 and 2.
		Assert.Equal(31, Engine.Find("Scroll").transform.childCount);
		List<Animator> tmpStickers = Engine.Objects<Animator>();
		Assert.Equal(93 * 3, tmpStickers.Count);
		for (int i = 0; i < 93; i++)
		{
			string tmpName = string.Format("Hamsto{0:D2}(Clone)", i);
			Assert.Equal(new[] { "StickerAction0", "StickerAction1", "StickerAction2" },
				tmpStickers.Where(a => a.name == tmpName).Select(a => a.runtimeAnimatorController.name));
			// Sticks are grouped three to a page, so stick 7 sits under Page2 (7 / 3).
			Assert.Equal("Page" + i / 3, tmpStickers.First(a => a.name == tmpName).transform.parent.parent.parent.name);
		}
		// An upward drag of 1200 moves the scroll content above y 1100.
		GameHost.Drag(0, 1200);
		Assert.True(Engine.Find("Scroll").transform.localPosition.y > 1100);
	}

	[Fact]
	public void StoreShowsPricesRestoresAndBacksUpToTheCloud()
	{
		Main("StickUnlocked", ",0,5,", "WorldMax", 2, "LevelData2", "3,4,0");
		Assert.True(GameHost.Click("StoreBtn"));
		// The three Price texts show the store's localized prices in product order.
		Assert.Equal(new[] { "$0.99", "$1.99", "$2.99" }, Engine.Objects<Text>().Where(t => t.name == "Price").Select(t => t.text));
		Assert.True(GameHost.Click("RestoreBtn"));
		GameHost.Wait(1.1f);
		Assert.Contains("[dialog] Restore: Your purchases have been restored.", output);
		Assert.True(GameHost.Click("CloudBackupBtn"));
		Assert.Equal(",0,5,", GlobalMarketHelper.CloudGetString("StickUnlocked"));
		Assert.Equal("2", GlobalMarketHelper.CloudGetString("WorldMax"));
		// Backup writes LevelData2's middle field 4 at index 2 of WorldLevelData, with 0 for
		// worlds 0 and 1, and turns on the backup button's Buyed marker.
		Assert.Equal("0,0,4,", GlobalMarketHelper.CloudGetString("WorldLevelData"));
		Assert.True(GameHost.FindButtons("CloudBackupBtn")[0].transform.Find("Buyed").gameObject.activeSelf);
		// After local data is wiped, the restore rebuilds StickUnlocked and WorldMax and writes
		// LevelData2 as "0,4,0", so only the middle field comes back.
		PlayerPrefs.DeleteAll();
		Assert.True(GameHost.Click("CloudRestoreBtn"));
		Assert.Equal(",0,5,", PlayerPrefs.GetString("StickUnlocked"));
		Assert.Equal(2, Prefs("WorldMax"));
		Assert.Equal("0,4,0", PlayerPrefs.GetString("LevelData2"));
	}

	[Fact]
	public void HintsComeFreeFromTheCountOrFromTheHintStoreAndHelpPausesTheRound()
	{
		Main("PlayTimes", 10, "Coins", 250, "World", 1, "WorldMax", 1, "LevelData1", "1,1,0");
		Round();
		PlayerController tmpPlayer = PlayerController.instance;
		// With no hints owned, the hint button opens the hint store; the coin option takes 200
		// (250 to 50) and greys its bar.
		Assert.True(GameHost.Click("HintBtn"));
		Assert.True(tmpPlayer.hintStorePanel.activeSelf);
		Assert.True(GameHost.Click("HintCoinBtn"));
		Assert.Equal(50, Prefs("Coins"));
		Assert.Equal(MainController.instance.gameBarDisableColor, tmpPlayer.hintCoinBar.color);
		Assert.True(GameHost.Click("HintVideoBtn"));
		// Only the approved purchase goes through, raising HintTotal to 12 after 1.1 s.
		StoreStandIn.ApproveNextPurchase();
		Assert.True(GameHost.Click("HintBuyBtn"));
		GameHost.Wait(1.1f);
		Assert.Equal(12, Prefs("HintTotal"));
		Assert.Equal("12", tmpPlayer.hintTotalText.text);
		Assert.False(Page(7).activeSelf);
		// Closing the store uses one hint at once, down to 11, and shows page 7; a further hint
		// click in the same round uses none.
		Assert.True(GameHost.Click("HintCloseBtn"));
		Assert.False(tmpPlayer.hintStorePanel.activeSelf);
		Assert.True(Page(7).activeSelf);
		Assert.Equal(11, Prefs("HintTotal"));
		Assert.True(GameHost.Click("HintBtn"));
		Assert.Equal(11, Prefs("HintTotal"));

		// Main starts afresh, so the statics and prefs from the level round above are cleared.
		Main("PlayTimes", 10);
		// Help opens page 7 and pauses with gameIsRunning 2; a tap after 0.1 s closes it and
		// resumes at 1.
		Assert.True(GameHost.Click("HelpBtn"));
		Assert.True(Page(7).activeSelf);
		Assert.Equal(2, MainController.instance.gameIsRunning);
		GameHost.Wait(0.1f);
		GameHost.Tap();
		Assert.False(Page(7).activeSelf);
		Assert.Equal(1, MainController.instance.gameIsRunning);
		// The hint button here shows page 7 and sets hintIsUsed to 1 while HintTotal stays 0.
		Assert.True(GameHost.Click("HintBtn"));
		Assert.True(Page(7).activeSelf);
		Assert.Equal(1, PlayerController.hintIsUsed);
		Assert.Equal(0, Prefs("HintTotal"));
	}

	[Fact]
	public void AdsShowAfterEnoughPlaysAndOnlyVideosOnceBought()
	{
		Main("PlayTimes", 15);
		// With PlayTimes seeded at 15, each of five rounds shows a banner, but an interstitial
		// appears only after the fifth round ends.
		for (int i = 0; i < 5; i++)
		{
			Round(i == 0 ? "PlayBtn" : "RestartBtn");
			Assert.Contains("[ad] show banner", output);
			Assert.DoesNotContain("[ad] show interstitial", output);
			Drop(0, 5);
			GameHost.Wait(2);
		}
		Assert.Contains("[ad] show interstitial", output);
		Assert.True(GameHost.Click("HomeBtn"));
		Assert.True(GameHost.Click("StoreBtn"));
		StoreStandIn.ApproveNextPurchase();
		// The approved NoAds purchase sets AdDisable to 1 and disables its button; afterwards a
		// full round writes no "[ad] show" line at all.
		Assert.True(GameHost.Click("NoAdsBtn"));
		GameHost.Wait(1.1f);
		Assert.Equal(1, Prefs("AdDisable"));
		Assert.False(GameHost.FindButtons("NoAdsBtn")[0].enabled);
		Assert.True(GameHost.Click("BackBtn"));
		output.Clear();
		Round();
		Drop(0, 5);
		GameHost.Wait(2);
		Assert.True(Page(4).activeSelf);
		Assert.DoesNotContain(output, l => l.StartsWith("[ad] show"));
		Assert.True(GameHost.Click("HomeBtn"));
		Assert.True(GameHost.Click("SticksBtn"));
		// Even with ads off, the shop's video for a stick that cannot be afforded is still played.
		Assert.True(GameHost.Click("StickBtn(Clone)", 5));
		Assert.True(GameHost.Click("VideoBtn"));
		Assert.Contains("[ad] show video, completed", output);
	}
}
