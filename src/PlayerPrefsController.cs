using UnityEngine;

public enum AudioState
{
	turnOn,
	turnOff
}

/// <summary>
/// Keeps the music and sound effect switches in PlayerPrefs, both on by default (a missing key
/// reads 0, turnOn), and applies a change at once.
/// </summary>
public class PlayerPrefsController
{
	private static PlayerPrefsController instance;
	public AudioState bgMusicState;
	public AudioState soundEffectState;

	public static PlayerPrefsController Instance {
		get {
			if (instance == null) {
				instance = new PlayerPrefsController ();
			}
			return instance;
		}
	}

	PlayerPrefsController ()
	{
		bgMusicState = (AudioState)PlayerPrefs.GetInt ("bgMusicState");
		soundEffectState = (AudioState)PlayerPrefs.GetInt ("soundEffectState");
	}

	public void ChangeBgMusicState ()
	{
		bgMusicState = bgMusicState == AudioState.turnOn ? AudioState.turnOff : AudioState.turnOn;
		PlayerPrefs.SetInt ("bgMusicState", (int)bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState ();
	}

	public void ChangeSoundEffectState ()
	{
		soundEffectState = soundEffectState == AudioState.turnOn ? AudioState.turnOff : AudioState.turnOn;
		PlayerPrefs.SetInt ("soundEffectState", (int)soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState ();
	}
}
