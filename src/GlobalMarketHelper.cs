using UnityEngine;
using Services;

/// <summary>
/// Platform services: the cloud key-value store for backups and the leaderboards.
/// </summary>
public class GlobalMarketHelper
{
	/// <summary>
	/// Board names by type: 0 arcade score, 1 level reached, 2 levels passed in all.
	/// </summary>
	private static string[] leaderBoardNames = new string[] { "score", "level", "levels" };

	/// <summary>
	/// An unknown key gives an empty string.
	/// </summary>
	public static string CloudGetString(string mKey)
	{
		return CloudStore.GetString(mKey);
	}

	public static void CloudSaveString(string mKey, string mValue)
	{
		CloudStore.SetString(mKey, mValue);
	}

	public static void SubmitScore(int mType, long mScore)
	{
		string tmpBoardId = GlobalGameHelper.marketAppleLeaderBoardPrefix + leaderBoardNames[mType];
		SignIn(() => Social.ReportScore(mScore, tmpBoardId, null));
	}

	public static void ShowLeaderboard()
	{
		SignIn(() => Social.ShowLeaderboardUI());
	}

	// Signs the local player in first when needed, then runs mThen.
	private static void SignIn(System.Action mThen)
	{
		if (Social.localUser.authenticated)
		{
			mThen();
			return;
		}
		Social.localUser.Authenticate(tmpOk =>
		{
			if (tmpOk)
			{
				mThen();
			}
		});
	}
}
