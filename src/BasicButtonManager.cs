/*
 * Runs the game scene's menu flow by switching UI panels on and off, pausing through
 * Time.timeScale, and passing screen changes to GameEventManager. Button handlers are attached in
 * OnEnable and removed in OnDisable. Game-event handlers are attached in Start and removed in
 * OnDestroy. Most title, pause and audio buttons do nothing while ShopButtonManager.isShoping is
 * set. The static isReturnTitle flag is raised when the title comes back, and moving scene objects
 * poll it so they can destroy themselves.
 */
using UnityEngine;
using System.Collections;

public class BasicButtonManager : MonoBehaviour {
	
	public AudioClip musicClip_1;
	/// <summary>
	/// Raised by GameReturnTitleEvent. Cleared in Start, after the loading delay, and whenever a
	/// Boad is enabled. Other scripts read it every frame.
	/// </summary>
	public static bool isReturnTitle;
	
	public AudioClip mainMusicClip;    // 主界面背景音乐
	public AudioClip buttonClip;
	
	public GameObject titleUI;
	public GameObject loadingUI;
	public GameObject helpUI;
	public GameObject orderUI;
	public GameObject mainUI;
	public GameObject pauseUI;
	public GameObject endUI;
	public GameObject main_end_ScoreUI;
	
	public tk2dUIItem musicButton;
	public tk2dSlicedSprite MusicSprite;
	public tk2dUIItem soundButton;
	public tk2dSlicedSprite soundSprite;
	
	public tk2dUIItem title_help;
	public tk2dUIItem title_order;
	public tk2dUIItem title_start;
	
	public tk2dUIItem aboutReturnTitle;
	public tk2dUIItem orderReturnTitle;
	public tk2dUIItem helpReturnTitle;

	public tk2dUIItem pauseButton;
	public tk2dUIItem paus_Continue;
	public tk2dUIItem pause_help;
	public tk2dUIItem pause_returnTitle;
	/// <summary>
	/// 1 means help was opened from the title and 2 means it was opened from the pause panel.
	/// helpReturnTitleEvent uses it to decide where to go back, then resets it to 1.
	/// </summary>
	public int help_state = 1;
	
	public tk2dUIItem end_Resume;
	public tk2dUIItem end_ReturnTitle;
	
	void Awake ()
	{
		SSWPrefs.Init ("YOUR_APP_ID");
		
		// Both button sprites show the saved switches from the start.
		ShowSoundEffectButton ();
		ShowBGMusicButton ();
		BackgroundMusicController.Instance.Play (musicClip_1);
	}
	
	// Use this for initialization
	void Start ()
	{
		isReturnTitle = false;
		
		// These subscriptions are removed in OnDestroy, so a destroyed instance leaves no handler on
		// the static events.
		GameEventManager.GameStart += GameStartEvent;
		GameEventManager.GameNextLevel += GameNextLevelEvent;
		GameEventManager.GameOver += GameOverEvent;
		GameEventManager.GameReturnTitle += GameReturnTitleEvent;
	}
	
	void OnDestroy ()
	{
		GameEventManager.GameStart -= GameStartEvent;
		GameEventManager.GameNextLevel -= GameNextLevelEvent;
		GameEventManager.GameOver -= GameOverEvent;
		GameEventManager.GameReturnTitle -= GameReturnTitleEvent;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		//test
		if (Input.GetKey (KeyCode.A)) {
			// Holding A freezes game time and holding D restores it, without the pause panel.
			Time.timeScale = 0;
		}
		if (Input.GetKey (KeyCode.D)) {
			Time.timeScale = 1;
		}

	}
	
	void GameStartEvent ()
	{
	}
	
	void GameNextLevelEvent ()
	{
	}
	
	void GamePauseEvent ()
	{
	}
	
	void GameOverEvent ()
	{
	}
	
	void GameReturnTitleEvent ()
	{
		// Time scale is reset first, because this handler can be reached from the pause panel
		// while time is frozen at 0.
		Time.timeScale = 1f;
		titleUI.gameObject.SetActive (true);
		orderUI.gameObject.SetActive (false);
		mainUI.gameObject.SetActive (false);
		pauseUI.gameObject.SetActive (false);
		main_end_ScoreUI.gameObject.SetActive (false);
		endUI.gameObject.SetActive (false);
		
		// Objects still in play see this flag on their next Update and destroy themselves.
		isReturnTitle = true;
	}
	
	
	void OnEnable ()
	{
		soundButton.OnClick += SoundButtionEvent;
		musicButton.OnClick += MusicButtonEvent;
		
		title_help.OnClick += titleHelpButtonEvent;
		title_order.OnClick += titleOrderButtonEvent;
		title_start.OnClick += titleStartButtonEvent;
		
		orderReturnTitle.OnClick += orderReturnTitleEvent;
		helpReturnTitle.OnClick += helpReturnTitleEvent;
		
		pauseButton.OnClick += pauseButtonEvent;
		paus_Continue.OnClick += pauseContinueButtonEvent;
		pause_help.OnClick += pauseHelpButtonEvent;
		pause_returnTitle.OnClick += pauseReturnTitleButtonEvent;
		
		end_ReturnTitle.OnClick += EndReturnTitleEvent;
		end_Resume.OnClick += EndResumeEvent;
	}
	
	void OnDisable ()
	{
		soundButton.OnClick -= SoundButtionEvent;
		musicButton.OnClick -= MusicButtonEvent;
		
		title_help.OnClick -= titleHelpButtonEvent;
		title_order.OnClick -= titleOrderButtonEvent;
		title_start.OnClick -= titleStartButtonEvent;
		
		orderReturnTitle.OnClick -= orderReturnTitleEvent;
		helpReturnTitle.OnClick -= helpReturnTitleEvent;
		
		pauseButton.OnClick -= pauseButtonEvent;
		paus_Continue.OnClick -= pauseContinueButtonEvent;
		pause_help.OnClick -= pauseHelpButtonEvent;
		pause_returnTitle.OnClick -= pauseReturnTitleButtonEvent;
		
		end_ReturnTitle.OnClick -= EndReturnTitleEvent;
		end_Resume.OnClick -= EndResumeEvent;
	}
	
	void SoundButtionEvent ()
	{
		// Toggles the stored switch, then redraws the button sprite from the new state.
		if (!ShopButtonManager.isShoping) {
			PlayerPrefsController.Instance.ChangeSoundEffectState ();
			ShowSoundEffectButton ();
		}

	}
	
	void MusicButtonEvent ()
	{
		if (!ShopButtonManager.isShoping) {
			PlayerPrefsController.Instance.ChangeBgMusicState ();
			ShowBGMusicButton ();
		}

	}
	
	void titleHelpButtonEvent ()
	{
		if (!ShopButtonManager.isShoping) {
			titleUI.gameObject.SetActive (false);
			helpUI.gameObject.SetActive (true);
		}

	}
	
	void titleOrderButtonEvent ()
	{
		if (!ShopButtonManager.isShoping) {
			Debug.Log ("order.....");
			titleUI.gameObject.SetActive (false);
			orderUI.gameObject.SetActive (true);
		}

	}
	
	void titleQuitButtionEvent ()
	{
		Debug.Log ("退出游戏");
		Application.Quit ();
	}
	
	void titleStartButtonEvent ()
	{
		if (!ShopButtonManager.isShoping) {
			titleUI.gameObject.SetActive (false);
			
			loadingUI.gameObject.SetActive (true);
			mainUI.gameObject.SetActive (true);
			
			main_end_ScoreUI.gameObject.SetActive (true);
			// The loading panel stays up for two seconds. WaitForSeconds counts scaled time, so
			// this would not finish while timeScale is 0.
			StartCoroutine (titleStartEvent ());
		}

	}
	
	IEnumerator titleStartEvent ()
	{
		yield return new WaitForSeconds (2.0f);
		loadingUI.gameObject.SetActive (false);

		
		isReturnTitle = false;
		
		mainUI.gameObject.SetActive (true);
		// Game start is announced only after the delay, once the loading panel is hidden.
		GameEventManager.triggerGameStart ();
	}
	
	void ShowBGMusicButton ()
	{
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			MusicSprite.spriteId = MusicSprite.GetSpriteIdByName ("anjianj_03");
			Debug.Log ("turn on ......");
		} else {
			MusicSprite.spriteId = MusicSprite.GetSpriteIdByName ("anjian_03");
			Debug.Log ("turn off .....");
		}
	}
	
	void ShowSoundEffectButton ()
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
			soundSprite.spriteId = soundSprite.GetSpriteIdByName ("anjian_05");
		} else {
			soundSprite.spriteId = soundSprite.GetSpriteIdByName ("anjianj_05");
		}
	}
	
	void helpReturnTitleEvent ()
	{
		if (help_state == 1) {
			helpUI.gameObject.SetActive (false);
			titleUI.gameObject.SetActive (true);
		}
		// The two checks run in order, and state 2 is reset to 1 only inside the second check, so
		// one click never takes both branches.
		if (help_state == 2) {
			helpUI.gameObject.SetActive (false);
			pauseUI.gameObject.SetActive (false);
			help_state = 1;
			
			Time.timeScale = 1f;
		}
	}
	
	void orderReturnTitleEvent ()
	{
		orderUI.gameObject.SetActive (false);
		titleUI.gameObject.SetActive (true);
	}
	
	void pauseButtonEvent ()
	{
		if (!ShopButtonManager.isShoping) {
			// Stopping time freezes every Update movement that scales by Time.deltaTime while the
			// pause panel is shown.
			Time.timeScale = 0f;
			pauseUI.gameObject.SetActive (true);
		}

	}
	
	void pauseContinueButtonEvent ()
	{
		Time.timeScale = 1f;
		pauseUI.gameObject.SetActive (false);
	}
	
	void pauseHelpButtonEvent ()
	{
		Time.timeScale = 0f;
		// Marks help as opened from pause, so its return button closes the pause panel as well and
		// restarts time.
		help_state = 2;
		helpUI.gameObject.SetActive (true);
	}
	
	void pauseReturnTitleButtonEvent ()
	{
		// Going back to the title passes through the event, so every subscriber reacts, including
		// this class's GameReturnTitleEvent.
		GameEventManager.triggerGameReturnTitle ();
	}
	
	void EndResumeEvent ()
	{
		// Moves the end panel to y = 12 before hiding it. Then the main panel reopens,
		// GameController.run is set, and game start is raised for a new round.
		endUI.gameObject.transform.position = new Vector3 (0, 12, 0);
		endUI.gameObject.SetActive (false);
		mainUI.gameObject.SetActive (true);

		GameController.run = true;
		GameEventManager.triggerGameStart ();
	}
	void EndReturnTitleEvent ()
	{
		GameEventManager.triggerGameReturnTitle ();
	}
	
	void QuitGameEvent ()
	{
	}
	
	void ReturnGameEvent ()
	{
	}
}
