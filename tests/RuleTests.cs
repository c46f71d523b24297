// The rules that the features rest on, where a fault would hide.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class RuleTests : Play
{
	/// <summary>
	/// Reads a key from the cloud store kept by the market helper.
	/// </summary>
	static string Cloud(string mKey)
	{
		return GlobalMarketHelper.CloudGetString(mKey);
	}

	[Fact]
	public void CloudBackupAndRestoreKeepTheHigherValueEverywhere()
	{
		Start("StickUnlocked", ",0,3,", "WorldMax", 1, "LevelData0", "1,1,0", "LevelData1", "2,5,0");
		GlobalMarketHelper.CloudSaveString("StickUnlocked", ",0,7,");
		GlobalMarketHelper.CloudSaveString("WorldMax", "2");
		GlobalMarketHelper.CloudSaveString("WorldLevelData", "1,3,4,9,");
		// Backup 0 merges the stick lists (",0,3," with ",0,7," gives ",0,3,7,") into the cloud
		// only, and backup 1 keeps the cloud's higher WorldMax of 2.
		GlobalGameHelper.GameDataBackUp(0);
		GlobalGameHelper.GameDataBackUp(1);
		Assert.Equal(",0,3,7,", Cloud("StickUnlocked"));
		Assert.Equal(",0,3,", PlayerPrefs.GetString("StickUnlocked"));
		Assert.Equal("2", Cloud("WorldMax"));
		// The restore brings the merged sticks and WorldMax 2 back and keeps the local LevelData0
		// and LevelData1; world 2 is rebuilt from cloud index 2 as "0,4,0", and world 3 is not
		// created while WorldMax is 2.
		GlobalGameHelper.GameDataBackUpRestore();
		Assert.Equal(",0,3,7,", PlayerPrefs.GetString("StickUnlocked"));
		Assert.Equal(2, Prefs("WorldMax"));
		Assert.Equal("1,1,0", PlayerPrefs.GetString("LevelData0"));
		Assert.Equal("2,5,0", PlayerPrefs.GetString("LevelData1"));
		Assert.Equal("0,4,0", PlayerPrefs.GetString("LevelData2"));
		Assert.False(PlayerPrefs.HasKey("LevelData3"));
		Assert.Equal(7, Prefs("TotalLevel"));
		PlayerPrefs.SetInt("WorldMax", 3);
		GlobalGameHelper.GameDataBackUp(1);
		Assert.Equal("3", Cloud("WorldMax"));
		// Backup 2 takes the higher middle field per world, so index 1 goes from 3 to the local 5,
		// and it also writes LevelData3 as "0,9,0" now that WorldMax is 3.
		GlobalGameHelper.GameDataBackUp(2);
		Assert.Equal("1,5,4,9,", Cloud("WorldLevelData"));
		Assert.Equal("0,9,0", PlayerPrefs.GetString("LevelData3"));
		// A lower cloud WorldMax of 1 does not pull the local 3 down on restore.
		GlobalMarketHelper.CloudSaveString("WorldMax", "1");
		GlobalGameHelper.GameDataBackUpRestore();
		Assert.Equal(3, Prefs("WorldMax"));
	}

	[Fact]
	public void RoundStartSetsTheLevelTargetAndTheContinuesItAllows()
	{
		// LevelData1 "10,10,19" starts level 10: the label is 01-10, the target is 14, there are
		// four stones, the platform has z scale 4, and the third field goes from 19 to 20.
		Main("PlayTimes", 10, "World", 1, "WorldMax", 1, "LevelData1", "10,10,19");
		Round();
		PlayerController tmpPlayer = PlayerController.instance;
		Assert.Equal("01-10", tmpPlayer.levelTxt.text);
		Assert.Equal("14", tmpPlayer.scoreTxt.text);
		Assert.Equal(4, Blocks(1).Count);
		Assert.Equal(4, tmpPlayer.groundParent.transform.GetChild(0).localScale.z, 3);
		Assert.Equal("10,10,20", PlayerPrefs.GetString("LevelData1"));
		// The scores add up to 4, 5, 8 and 14, giving 0, 1, 2 and 3 continues allowed.
		foreach (int[] tmpCase in new[] { new[] { 4, 0 }, new[] { 1, 1 }, new[] { 3, 2 }, new[] { 6, 3 } })
		{
			ScoreManager.instance.AddScore(tmpCase[0]);
			Assert.Equal(tmpCase[1], tmpPlayer.gameContinueTotal);
		}
		MainController.instance.gameIsRunning = -1;
		PlayerPrefs.SetInt("World", 0);
		// In World 0 the round starts with "0" shown, creates LevelData0 as "1,0,1", and a score
		// of 30 allows one continue.
		tmpPlayer.GameStart();
		Assert.Equal("0", tmpPlayer.scoreTxt.text);
		Assert.Equal("1,0,1", PlayerPrefs.GetString("LevelData0"));
		ScoreManager.instance.AddScore(30);
		Assert.Equal(1, tmpPlayer.gameContinueTotal);
	}

	[Fact]
	public void WorldPriceIsOneThenAHundredAWorldUpToAThousand()
	{
		// Worlds cost 1 for world 1, then 100 a world (300 for world 3), and stay at 1000 from
		// world 10 on.
		Assert.Equal(1, LevelSceneController.worldGetPrice(1));
		Assert.Equal(300, LevelSceneController.worldGetPrice(3));
		Assert.Equal(1000, LevelSceneController.worldGetPrice(10));
		Assert.Equal(1000, LevelSceneController.worldGetPrice(12));
	}

	[Fact]
	public void FallingStickKillsAStandingStickButPassesADeadOne()
	{
		Main("PlayTimes", 3);
		Round();
		// The first stick lands as type 0 and is then marked dead by hand, so a second stick
		// dropped at the same x lands normally (score 2).
		BlockManager tmpFirst = Drop(0);
		Assert.Equal(0, tmpFirst.itemType);
		tmpFirst.itemStatus = -1;
		BlockManager tmpSecond = Drop(0);
		Assert.Equal(0, tmpSecond.itemStatus);
		Assert.Equal(2, ScoreManager.instance.Score);
		Assert.Equal(1, MainController.instance.gameIsRunning);
		// A third stick dropped onto the living second one kills it (StickDead), dies itself as
		// type 4 and ends the game with the score still at 2.
		BlockManager tmpThird = Drop(0);
		Assert.Equal(-1, tmpSecond.itemStatus);
		Assert.Equal("StickDead", tmpSecond.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
		Assert.Equal(-1, tmpThird.itemStatus);
		Assert.Equal(4, tmpThird.itemType);
		Assert.Equal(-1, MainController.instance.gameIsRunning);
		Assert.Equal(2, ScoreManager.instance.Score);
	}

	[Fact]
	public void PlayTimePaysACoinEverySixSecondsAndKeepsTheRest()
	{
		Main("PlayTimes", 3);
		Round();
		// About 13 s of play pay two 6-second coins; the rest stays in coinTimer between 1 and 2 s
		// and does not grow on the result page, and the "+2" popup is gone by then.
		GameHost.Wait(13);
		Drop(0, 5);
		GameHost.Wait(2);
		Assert.Equal(2, Prefs("Coins"));
		Assert.Equal("C02", Text("Coins"));
		Assert.Equal("+2", Text("CoinAddText(Clone)"));
		float tmpRest = MainController.coinTimer;
		Assert.InRange(tmpRest, 1f, 2f);
		GameHost.Wait(3);
		Assert.Equal(tmpRest, MainController.coinTimer);
		Assert.DoesNotContain(Engine.Objects<UnityEngine.UI.Text>(), t => t.name == "CoinAddText(Clone)");
	}

	[Fact]
	public void StoreDeclinesUnpaidPurchasesAndAnApprovalCoversOnlyTheNext()
	{
		Main();
		Assert.True(GameHost.Click("StoreBtn"));
		// An unapproved purchase fails with a dialog; one approval covers only the next purchase,
		// so the second Coins100 click fails again.
		Assert.True(GameHost.Click("Coins100Btn"));
		GameHost.Wait(1.1f);
		Assert.Contains(output, l => l.StartsWith("[dialog] Purchase failed"));
		Assert.Equal(0, Prefs("Coins"));
		StoreStandIn.ApproveNextPurchase();
		Assert.True(GameHost.Click("Coins1000Btn"));
		GameHost.Wait(1.1f);
		Assert.Equal(1000, Prefs("Coins"));
		Assert.Equal("1000", Text("Coins"));
		Assert.True(GameHost.Click("Coins100Btn"));
		GameHost.Wait(1.1f);
		Assert.Equal(1000, Prefs("Coins"));
		Assert.Equal(2, output.Count(l => l.StartsWith("[dialog] Purchase failed")));
		// With initStatus reset to 0, even an approved purchase shows the store connection error
		// and pays nothing.
		GlobalStoreHelper.initStatus = 0;
		StoreStandIn.ApproveNextPurchase();
		Assert.True(GameHost.Click("Coins100Btn"));
		GameHost.Wait(1.1f);
		Assert.Contains(output, l => l.StartsWith("[dialog] Error: Sorry, Can't connect to store"));
		Assert.Equal(1000, Prefs("Coins"));
	}

	[Fact]
	public void SoundButtonCyclesOnMusicOffOffAndKeepsTheChoice()
	{
		Main();
		AudioSource tmpMusic = SoundManager.instance.GetComponent<AudioSource>();
		Assert.True(tmpMusic.isPlaying);
		Assert.Equal("Btn_SoundOn", Sprite("SoundBtn"));
		// Starting from 0, the button cycles -1, 1, 0, -1; the music plays only at 0, and each
		// value is saved under SoundStatus.
		foreach (int tmpStatus in new[] { -1, 1, 0, -1 })
		{
			Assert.True(GameHost.Click("SoundBtn"));
			Assert.Equal(tmpStatus, SoundManager.instance.soundStatus);
			Assert.Equal(tmpStatus, Prefs("SoundStatus"));
			Assert.Equal(tmpStatus == 0, tmpMusic.isPlaying);
			Assert.Equal(tmpStatus == 0 ? "Btn_SoundOn" : tmpStatus == 1 ? "Btn_SoundOff" : "Btn_MusicOff", Sprite("SoundBtn"));
		}
		Assert.Equal("BeginMusic", tmpMusic.clip.name);
		PlayerPrefs.Save();
		// Restarting the host on the same data folder reloads -1, so the music stays silent and
		// the music-off sprite is shown.
		GameHost.Start(data, 1, 1080, 1920);
		Assert.True(GameHost.Click("PlayBtn"));
		Assert.Equal(-1, SoundManager.instance.soundStatus);
		Assert.Equal("Btn_MusicOff", Sprite("SoundBtn"));
		Assert.False(SoundManager.instance.GetComponent<AudioSource>().isPlaying);
	}
}
