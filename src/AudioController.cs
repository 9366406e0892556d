/*
 * Keeps one sound-effect player that lasts across scene loads. The Instance getter finds or
 * creates it, and Awake keeps the first copy and destroys later ones. Setup gives it an
 * AudioSource that does not play on awake, with a volume that follows the saved sound-effect
 * switch. Play and PlayButtonAudio move the object to the main camera's position before each
 * one-shot.
 */
using UnityEngine;

	public class AudioController : MonoBehaviour
	{
		private static AudioController instance;
		private GameObject cameraTemp;
		private AudioSource audioSrc;
		private AudioClip buttonAudioClip;
		
		public static AudioController Instance {
			get {
				if (instance == null) {
					// A copy already in the scene is preferred. Only when none exists is a new
					// object created, and its Awake then registers it.
					instance = FindObjectOfType (typeof(AudioController)) as AudioController;
					
					if (instance == null) {
						instance =
						new GameObject ("AudioController").AddComponent<AudioController> ();
					}
				}
				
				return instance;
				
			}
		}
		
		void Awake ()
		{
			Debug.Log ("awake+++++++");
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			
			if (instance == null) {
				instance = this;
				
				DontDestroyOnLoad (gameObject);
				buttonAudioClip = Resources.Load ("gen_click") as AudioClip;
			} else if (instance != this) {
				// Destroy only takes effect at the end of the frame, so the return is what stops a
				// duplicate from running Setup and adding a source.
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
			// CheckSoundEffectState runs only when the source is added here, so an AudioSource
			// already on the object keeps its own volume.
			if (audioSrc == null) {
				audioSrc = gameObject.AddComponent<AudioSource> ();
				audioSrc.playOnAwake = false;
				
				CheckSoundEffectState ();
			}
		}
		

		
		public void Play (AudioClip clip)
		{
			if (camera == null) {
				Debug.Log ("null");
				cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
				
			}
			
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
				Debug.Log ("null");
				cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			}
			
			gameObject.transform.position = cameraTemp.transform.position;
			audioSrc.PlayOneShot (buttonAudioClip);
			
			
		}
		
		public void CheckSoundEffectState ()
		{
			if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
				audioSrc.volume = 0.8f;
			} else {
				
				audioSrc.volume = 0;
			}
		}
		
		
	}
