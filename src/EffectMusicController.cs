/*
 * A second sound-effect player that lasts across scenes, with the same find-or-create singleton
 * and first-copy-wins Awake as AudioController. It loads a different button clip from Resources
 * and uses 0.5 volume when effects are on.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour
{
	private static EffectMusicController instance;
	private GameObject cameraTemp;
	private AudioSource audioSrc;
	private AudioClip buttonAudioClip;
	
	public static EffectMusicController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(EffectMusicController)) as EffectMusicController;
				
				if (instance == null) {
					instance =
						new GameObject ("AudioController").AddComponent<EffectMusicController> ();
				}
			}
			
			return instance;
			
		}
	}
	
	void Awake ()
	{
		cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		
		if (instance == null) {
			instance = this;
			// Only the surviving instance loads the button clip. A duplicate is destroyed before
			// Setup, so it never adds an AudioSource.
			DontDestroyOnLoad (gameObject);
			buttonAudioClip = Resources.Load ("button_click") as AudioClip;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		
		Setup ();
	}
	
	void Setup ()
	{
		if (audioSrc == null) {
			audioSrc = gameObject.GetComponent<AudioSource> ();
		}
		if (audioSrc == null) {
			audioSrc = gameObject.AddComponent<AudioSource> ();
			audioSrc.playOnAwake = false;
			
			CheckSoundEffectState ();
		}
	}
	
	public void Play (AudioClip clip)
	{
		if (camera == null) {
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			
		}
		
		// The player moves to the main camera before each one-shot, so the sound plays from the
		// camera's position.
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (clip);
		
	}
	
	public void Stop ()
	{
		audioSrc.Stop ();
	}
	
	public void PlayButtonAudio ()
	{
		if (camera == null) {
			
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (buttonAudioClip);
		
		
	}
	
	/// <summary>
	/// Setup calls this only when it adds the source. After that, the volume changes only when this
	/// is called again.
	/// </summary>
	public void CheckSoundEffectState ()
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
			audioSrc.volume = 0.5f;
		} else {
			
			audioSrc.volume = 0;
		}
	}
	
}
