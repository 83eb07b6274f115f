using UnityEngine;

/// <summary>
/// Plays the game's sound effects through one AudioSource, each over the ones before, silent
/// while muted. The mute is kept.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager>
{
	#region Events

	public delegate void MuteEvent();
	public static event MuteEvent OnMuteChanged;

	#endregion

	#region MonoBehaviour

	void Awake()
	{
		mAudioSource = GetComponent<AudioSource>();
	}

	#endregion

	#region Mute

	public bool isMute
	{
		get { return PlayerPrefs.GetInt("sound.mute", 0) == 1; }
	}

	public void ToggleMute()
	{
		PlayerPrefs.SetInt("sound.mute", isMute ? 0 : 1);
		if (OnMuteChanged != null)
			OnMuteChanged();
	}

	#endregion

	#region Play

	public void Play(AudioClip clip)
	{
		Play(clip, 1f);
	}

	public void Play(AudioClip clip, float volume)
	{
		if (isMute)
			return;

		mAudioSource.PlayOneShot(clip, volume);
	}

	#endregion

	#region Members

	AudioSource mAudioSource;

	#endregion
}
