using System;
using UnityEngine;

/// <summary>
/// Score of the round in MainScene, with the best score ever and the best of today.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	public static ScoreManager instance;

	/// <summary>
	/// Called with the new score after each AddScore.
	/// </summary>
	public static Action<int> ScoreUpdated;

	[HideInInspector]
	public int Score = 0;
	/// <summary>
	/// Best scores as they stood before the round, so the game-over page can compare.
	/// </summary>
	[HideInInspector]
	public int OldHighScore = 0;
	[HideInInspector]
	public int OldTodayHighScore = 0;

	void Awake()
	{
		instance = this;
	}

	static string Today()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}

	static int GetTodayHighScore()
	{
		// Today's best starts again on a new day.
		if (PlayerPrefs.GetString("HighScoreDay") != Today())
		{
			return 0;
		}
		return PlayerPrefs.GetInt("HighScoreToday");
	}

	public void Reset()
	{
		OldHighScore = PlayerPrefs.GetInt("HighScore");
		OldTodayHighScore = GetTodayHighScore();
		Score = 0;
	}

	public void AddScore(int mScore)
	{
		Score += mScore;
		if (Score > PlayerPrefs.GetInt("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", Score);
		}
		if (Score > GetTodayHighScore())
		{
			PlayerPrefs.SetInt("HighScoreToday", Score);
			PlayerPrefs.SetString("HighScoreDay", Today());
		}
		if (ScoreUpdated != null)
		{
			ScoreUpdated(Score);
		}
	}
}
