/*
 * Plays one looping music track that lasts across scenes, using the same find-or-create singleton
 * and duplicate-destroying Awake as the sound-effect player. The volume field remembers the last
 * level set by ChangePositionAndLoud while music was on. CheckBGMusicState restores that level, or
 * falls back to 0.3 when nothing has been recorded. The saved bgMusicState switch decides between
 * sound and silence.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour {
		
		private static BackgroundMusicController instance;
		private AudioSource audioSrc;
		private float volume;
		
		
		public static BackgroundMusicController Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType( typeof( BackgroundMusicController ) ) as BackgroundMusicController;
					
					if (instance == null) {
						instance =
						new GameObject ("BackgroundMusicController").AddComponent<BackgroundMusicController> ();
					}
				}
				
				return instance;
				
			}
		}
		
		void Awake ()
		{
			if (instance == null) {
				instance = this;
				
				DontDestroyOnLoad (gameObject);
				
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
				audioSrc.loop = true;
				
				CheckBGMusicState ();
			}
		}

		
		public void Play (AudioClip clip)
		{		
			//There is no audio is currently playing.
			if (base.audio.isPlaying == false) {
				ChangePositionAndLoud ();
				audioSrc.clip = clip;
				audioSrc.Play ();
				
				//There is a audio clip is currently playing.
			} else {
				ChangePositionAndLoud ();
				// Calling Play again with the clip already loaded only refreshes position and
				// volume, so the running track is not restarted from the beginning.
				if (base.audio.clip != clip) {
					audioSrc.Stop ();
					audioSrc.clip = clip;
					audioSrc.Play ();
				}
				
			}
		}
		
		public void ChangePositionAndLoud ()
		{
			GameObject tempCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			gameObject.transform.position = tempCamera.transform.position;
			
			if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
				if (Application.loadedLevelName == "GameScene") {
					audioSrc.volume = 0.4f;
				} else {
				audioSrc.volume = 0.4f;
				}
				volume = audioSrc.volume;
			}		
		}
		
		public void ChangePosition ()
		{
			GameObject tempCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			gameObject.transform.position = tempCamera.transform.position;
			
		}
		
		public void CheckBGMusicState ()
		{
			if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
				// At the first Setup no Play has run yet, so volume is still 0 and the music
				// starts at 0.3. After a Play with music on, the stored 0.4 is reused instead.
				if (volume == 0) {
					audioSrc.volume = 0.3f;
				} else {
					audioSrc.volume = volume;
				}
			} else {
				audioSrc.volume = 0;
			}
		}
		
		public void CheckBGMusicState_On ()
		{
			if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
				audioSrc.volume = 0.3f;
			}
		}
		
		public void CheckBGMusicState_Off ()
		{
			if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOff) {
				audioSrc.volume = 0;
			}
		}
}
