using UnityEngine;

/// <summary>
/// Persistent music and effect player; made in IntroScene, later copies destroy themselves.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioClip beginMusic;
	public AudioClip gameMusic;
	public AudioClip hitButton;
	public AudioClip errorAudio;
	public AudioClip starAudio;
	public AudioClip tapAudio;
	public AudioClip scoreAudio;
	public AudioClip gameOverSuccess;
	public AudioClip gameOver;
	public AudioClip gameOver2;

	/// <summary>
	/// 0 all on, -1 music off with sounds on, 1 all off; saved by Cofing.
	/// </summary>
	[HideInInspector]
	public int soundStatus = 0;
	/// <summary>
	/// 0 no music, 1 the menu music all the time, 2 menu music and a separate round music.
	/// </summary>
	public int soundMusicType = 0;

	AudioSource musicSource;
	AudioSource soundSource;

	void Awake()
	{
		if( instance ){
			DestroyImmediate( this.gameObject );
			return;
		}else{
			instance = this;
			DontDestroyOnLoad( this.gameObject );
		};
		musicSource = gameObject.AddComponent<AudioSource>();
		soundSource = gameObject.AddComponent<AudioSource>();
		soundStatus = PlayerPrefs.GetInt("SoundStatus");
	}

	public void Cofing(int mStatus)
	{
		PlayerPrefs.SetInt("SoundStatus", mStatus);
	}

	public void PlayMusic(AudioClip mClip, bool mLoop)
	{
		if (soundStatus != 0)
		{
			return;
		}
		musicSource.clip = mClip;
		musicSource.loop = mLoop;
		musicSource.Play();
	}

	public void Stop()
	{
		musicSource.Stop();
	}

	public void PauseMusic()
	{
		musicSource.Pause();
	}

	public void ResumeMusic()
	{
		musicSource.UnPause();
	}

	public bool IsMusicOn()
	{
		return musicSource.isPlaying;
	}

	/// <summary>
	/// mStopLast cuts the effect playing before (the round's sounds); mOneShot plays over it
	/// (button clicks), else the clip becomes the effect source's own.
	/// </summary>
	public void PlaySound(AudioClip mClip, bool mStopLast, bool mOneShot = false, float mVolume = 1f)
	{
		if (soundStatus == 1)
		{
			return;
		}
		if (mStopLast)
		{
			soundSource.Stop();
		}
		if (mOneShot)
		{
			soundSource.PlayOneShot(mClip, mVolume);
		}
		else
		{
			soundSource.clip = mClip;
			soundSource.volume = mVolume;
			soundSource.Play();
		}
	}
}
