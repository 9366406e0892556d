/*
 * Runs a round as a chain of stage coroutines. Start subscribes the handlers to GameEventManager's
 * static events and OnDestroy removes them. GameStart resets the static counters, sets run and
 * starts stage 1. Stages 1 to 4 each spawn Boad objects and an opening wave, then loop, spawning a
 * random wave after each 10 second wait until score reaches the next band. At that point they
 * raise level, slide their Boad objects off, destroy them and start the next stage. Update redraws
 * score and life icons every frame and, while run is set, fires GameOver when lifes drops to 0.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// musicClip goes to BackgroundMusicController in Start; the other four clips go to
    /// EffectMusicController alongside the spawns in the stage coroutines.
    /// </summary>
    public AudioClip musicClip; 
    public AudioClip planeClip; 
    public AudioClip zhishenjiClip; 
    public AudioClip huojianClip; 
    public AudioClip birdClip; 
    /// <summary>
    /// GameOverEvent hides mainUI and shows endUI.
    /// </summary>
    public GameObject mainUI;
    public GameObject endUI;

    /// <summary>
    /// Stage coroutines test run only when they start. Game over and the return to title stop them.
    /// </summary>
    public static bool run;
    /// <summary>
    /// Set true as each stage begins and required by every score check in the stage loops; stage 1
    /// clears it when moving to stage 2, and the next stage sets it again.
    /// </summary>
    public bool enterNextLv;

    /// <summary>
    /// Static round state, reset by GameStart and GameReturnTitle. score is shown every frame and
    /// selects the stage through the bands 200, 900, 2100 and 4200. lifes selects the icons and
    /// ends the round at 0 or below, and level tells each stage loop when to stop. deathNum and
    /// saveNUm are only reset in this class.
    /// </summary>
    public static int lifes;
    public static int score;
    public static int level;
    public static int deathNum;
    public static int saveNUm;

    /// <summary>
    /// Life icons in the order they change: as lifes falls from 5, life1 switches to 按钮6 first,
    /// then life2, and so on until life5 at 0 or below.
    /// </summary>
    public tk2dSprite life1;
    public tk2dSprite life2;
    public tk2dSprite life3;
    public tk2dSprite life4;
    public tk2dSprite life5;

    public tk2dTextMesh scoreText;
    public tk2dTextMesh bestScoreText;

    /// <summary>
    /// Prefabs placed with Spawn by the stage coroutines. plane2Prefab is only used from stage 2 on
    /// and boad2Prefab only in stages 4 and 5. ufoPrefab and cloudPrefab appear only in the
    /// single-plane waves.
    /// </summary>
    public Plane1 plane1Prefab;
    public Plane2 plane2Prefab;
    public Plane3 plane3Prefab;
	
    public Boad boad1Prefab;
    public Boad2 boad2Prefab;
	
    public BirdCrtl birdPrefab;
    public UFOCtrl2 ufoPrefab;
    public CloudCtrl2 cloudPrefab;
	
    void Start()
    {
        BackgroundMusicController.Instance.Play(musicClip);
        // The events are static, so the handlers must be detached in OnDestroy; otherwise a
        // destroyed controller would still be called when an event fires.
        GameEventManager.GameStart += GameStartEvent;
        GameEventManager.GameNextLevel += GameNextLevelEvent;
        GameEventManager.GameOver += GameOverEvent;
        GameEventManager.GameReturnTitle += GameReturnTitleEvent;
    }

    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStartEvent;
        GameEventManager.GameNextLevel -= GameNextLevelEvent;
        GameEventManager.GameOver -= GameOverEvent;
        GameEventManager.GameReturnTitle -= GameReturnTitleEvent;
    }

    void Update()
    {
        // Concatenating with an empty string turns the int into text; this and the icon refresh
        // below run every frame.
        scoreText.text = score + (string.Empty);
        People_Lifes_NUM_Show();
    }

    void GameStartEvent()
    {
        // Refreshes the best-score label from SSWPrefs before play starts.
        ShowBestScroe(endUICtrl.Top1Score);
        // Cleared first, because objects that poll BasicButtonManager.isReturnTitle, such as Feng
        // and FishCtrl, destroy themselves while it is true.
        BasicButtonManager.isReturnTitle = false;
        // run must be true before the StartCoroutine below, because level_1_GameSet checks it once
        // on entry and does nothing if it is false.
        run = true;

        lifes = 5;
        score = 0;
        level = 1;
        deathNum = 0;
        saveNUm = 0;

        life1.SetSprite("按钮5");
        life2.SetSprite("按钮5");
        life3.SetSprite("按钮5");
        life4.SetSprite("按钮5");
        life5.SetSprite("按钮5");

        // Only stage 1 is started here; each later stage is started by the one before it.
        StartCoroutine(level_1_GameSet());
    }

    void GameNextLevelEvent()
    {
    }
    /// <summary>
    /// Stops the stage and resets counters and icons. It neither sets run nor starts a stage, so
    /// GameStart is still needed to play again.
    /// </summary>
    void GameReturnTitleEvent()
    {
        // Stops whichever stage coroutines this component has running, so no further waves spawn.
        StopAllCoroutines();
        lifes = 5;
        score = 0;
        level = 1;
        deathNum = 0;
        saveNUm = 0;

        life1.SetSprite("按钮5");
        life2.SetSprite("按钮5");
        life3.SetSprite("按钮5");
        life4.SetSprite("按钮5");
        life5.SetSprite("按钮5");
    }
    void GameOverEvent()
    {
        run = false;
        StopAllCoroutines();
        mainUI.gameObject.SetActive(false);
        endUI.gameObject.SetActive(true);
        // The final score goes to endUICtrl through its static _instance, which must already be
        // set when this runs.
        endUICtrl._instance.ShowTopScore(score);
    }
    /// <summary>
    /// Displays the best score stored under Top1Score in SSWPrefs, writes that same value back and
    /// appends a space; Commit pushes the new text to the tk2d mesh.
    /// </summary>
    public void ShowBestScroe(int Top1Score)
    {
        Top1Score = SSWPrefs.GetInt("Top1Score");

        SSWPrefs.SetInt("Top1Score", Top1Score);

        bestScoreText.text = Top1Score + " ";

        bestScoreText.Commit();
    }
    /// <summary>
    /// Called from Update every frame, and exactly one branch matches for lifes from 1 to 5 or
    /// below 1. For example, lifes 3 turns life1 and life2 to 按钮6 and leaves life3 to life5 on 按钮5.
    /// A value above 5 matches none and leaves the icons as they were.
    /// </summary>
    void People_Lifes_NUM_Show()
    {
        if (lifes == 5)
        {
            life1.SetSprite("按钮5");
            life2.SetSprite("按钮5");
            life3.SetSprite("按钮5");
            life4.SetSprite("按钮5");
            life5.SetSprite("按钮5");
        }
        if (lifes == 4)
        {
            life1.SetSprite("按钮6");
            life2.SetSprite("按钮5");
            life3.SetSprite("按钮5");
            life4.SetSprite("按钮5");
            life5.SetSprite("按钮5");
        }
        if (lifes == 3)
        {
            life1.SetSprite("按钮6");
            life2.SetSprite("按钮6");
            life3.SetSprite("按钮5");
            life4.SetSprite("按钮5");
            life5.SetSprite("按钮5");
        }
        if (lifes == 2)
        {
            life1.SetSprite("按钮6");
            life2.SetSprite("按钮6");
            life3.SetSprite("按钮6");
            life4.SetSprite("按钮5");
            life5.SetSprite("按钮5");
        }
        if (lifes == 1)
        {
            life1.SetSprite("按钮6");
            life2.SetSprite("按钮6");
            life3.SetSprite("按钮6");
            life4.SetSprite("按钮6");
            life5.SetSprite("按钮5");
        }
        if (lifes <= 0)
        {	
            life1.SetSprite("按钮6");
            life2.SetSprite("按钮6");
            life3.SetSprite("按钮6");
            life4.SetSprite("按钮6");
            life5.SetSprite("按钮6");
            // GameOverEvent clears run, so later frames with lifes still at 0 do not fire the
            // event again.
            if (run)
            {				
                GameEventManager.triggerGameOver();
            }
        }
    }

    public void SetGame()
    {
    }

    /// <summary>
    /// Stage 1 places one Boad at x 4, sends a first plane after 3 seconds, then one plane per 10
    /// second wait while score is under 200. At 200 to 899 it becomes stage 2 and hands over to
    /// level_2_GameSet. run and level are checked only on entry; after that only StopAllCoroutines
    /// ends it.
    /// </summary>
    private IEnumerator level_1_GameSet()
    {	
        if (level == 1 && run)
        {									
            enterNextLv = true;
            Vector3 boad1_Pos = new Vector3(4, -3.8f, -1);
            Boad boad1 = boad1Prefab.Spawn(boad1_Pos);
            // Drawn before the wait, with equal odds: 0 gives Plane1 with planeClip, and 1 gives
            // Plane3 with zhishenjiClip.
            int level_1_index_1 = Random.Range(0, 2);
			
            yield return new WaitForSeconds(3);
			
            Vector3 plane1_Pos = new Vector3(6, 3, -1);
							
            if (level_1_index_1 == 0)
            {
                plane1Prefab.Spawn(plane1_Pos);	
                EffectMusicController.Instance.Play(planeClip);
            }
            else
            {
                plane3Prefab.Spawn(plane1_Pos);	
                EffectMusicController.Instance.Play(zhishenjiClip);

            }
			
	
            // The loop ends once level is no longer 1, which the handover below sets before its
            // waits; the stage 2 coroutine then runs on its own while this one finishes.
            while (level == 1)
            {
                // score is checked before the 10 second wait, so a wave still spawns if score
                // passes 200 during the wait. For example, with 190 at the check and 210
                // afterwards, the plane still appears and the next pass moves to stage 2.
                if (score < 200)
                {
                    int level_1_index_2 = Random.Range(0, 2);
                    yield return new WaitForSeconds(10);
                    Vector3 plane1_Pos2 = new Vector3(6, 3, -1);
                    if (level_1_index_2 == 0)
                    {
                        plane1Prefab.Spawn(plane1_Pos2);	
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    else
                    {					
                        plane3Prefab.Spawn(plane1_Pos2);	
                        EffectMusicController.Instance.Play(zhishenjiClip);
                    }
                }

                if (score >= 200 && score < 900 && enterNextLv)
                {	
                    // level and enterNextLv change before the first yield, so this branch cannot
                    // run twice and the loop stops after the handover.
                    level = 2;	
                    enterNextLv = false;
                    yield return new WaitForSeconds(1);
                    Debug.Log(PeopleController.isLive);
                    // The Boad slides to x -6 over 1.8 seconds and the wait below matches, so it
                    // is destroyed when the move ends.
                    iTween.MoveTo(boad1.gameObject, new Vector3(-6f, -3.8f, -1f), 1.8f);
                    yield return new WaitForSeconds(1.8f);
                    Destroy(boad1.gameObject);
                    StartCoroutine(level_2_GameSet());
                }		
            }
        }

    }

    /// <summary>
    /// Stage 2 places one Boad at x 4, then two Plane1 at x 6 and 8 after 3 seconds and a bird 2
    /// seconds later. It then spawns one of five random waves per 10 second wait while score is 200
    /// to 899, and moves to stage 3 at 900 to 2099.
    /// </summary>
    private IEnumerator level_2_GameSet()
    {

        if (level == 2 && run)
        {					
            enterNextLv = true;			
            Vector3 boad1_Pos = new Vector3(4, -3.8f, -1);
            Boad boad2 = boad1Prefab.Spawn(boad1_Pos);

            yield return new WaitForSeconds(3);

            Vector3 plane1_Pos = new Vector3(6, 3, -1);
            Vector3 plane2_Pos = new Vector3(8, 3, -1);
            plane1Prefab.Spawn(plane1_Pos);
            plane1Prefab.Spawn(plane2_Pos);
            EffectMusicController.Instance.Play(planeClip);
			
            yield return new WaitForSeconds(2);

            // With int bounds the height is 0 or 1. The wave-0 bird in the loop reuses bird_Pos,
            // so that bird appears at the height picked when the stage began.
            Vector3 bird_Pos = new Vector3(6, Random.Range(0, 2), -1);
            birdPrefab.Spawn(bird_Pos);
            EffectMusicController.Instance.Play(birdClip);
            while (level == 2)
            {
                if (score >= 200 && score < 900 && enterNextLv)
                {
                    // 0 to 4 selects one of the five waves below with equal odds; only one if
                    // block runs.
                    int level_2_index_1 = Random.Range(0, 5);

                    yield return new WaitForSeconds(10);
                    Vector3 plane_LV2_Pos1 = new Vector3(6, 3, -1);
                    Vector3 plane_LV2_Pos2 = new Vector3(8, 3, -1);
                    // With int bounds Random.Range(0, 1) returns 0, so UFOs and clouds appear at y
                    // 0.
                    Vector3 ufo_Pos2 = new Vector3(6, Random.Range(0, 1), -1);
                    if (level_2_index_1 == 0)//两架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        plane3Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        birdPrefab.Spawn(bird_Pos);
                        
                        EffectMusicController.Instance.Play(birdClip);
										
                    }
                    if (level_2_index_1 == 1)//两架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        plane1Prefab.Spawn(plane_LV2_Pos2);
                       
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_2_index_1 == 2)//一架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                       
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_2_index_1 == 3)//一架火箭战机
                    {
                        plane2Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(huojianClip);
                    }
                    if (level_2_index_1 == 4)//一架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        // An index2 of 0 out of 0 to 3 gives a UFO, a 1 in 4 chance; otherwise a
                        // cloud appears.
                        int index2 = Random.Range(0, 4);
                        if (index2 == 0)
                        {
                            ufoPrefab.Spawn(ufo_Pos2);
                        }
                        else
                        {
                            cloudPrefab.Spawn(ufo_Pos2);
                        }
                    }
 
                }
				
                // enterNextLv stays true here, and level_3_GameSet sets it again. Raising level
                // before the yield keeps this branch from repeating.
                if (score >= 900 && score < 2100 && enterNextLv)
                {
                    level = 3;
                    yield return new WaitForSeconds(1);
                    iTween.MoveTo(boad2.gameObject, new Vector3(-6f, -3.8f, -1f), 2);
                    // The wait is 0.2 seconds longer than the 2 second move, so the Boad is
                    // destroyed after it reaches x -6.
                    yield return new WaitForSeconds(2.2f);
                    Destroy(boad2.gameObject);
                    StartCoroutine(level_3_GameSet());
                }
            }
        }
    }
    /// <summary>
    /// Stage 3 follows stage 2 but uses two Boad objects at x 0 and 5.5, one opening Plane1 and the
    /// band 900 to 2099; at 2100 to 4199 it moves to stage 4.
    /// </summary>
    private IEnumerator level_3_GameSet()
    {
		
        if (level == 3 && run)
        {			
            enterNextLv = true;	
            Vector3 boad1_Pos = new Vector3(0, -3.8f, -1);
            Boad boad_1 = boad1Prefab.Spawn(boad1_Pos);
            Vector3 boad1_Pos2 = new Vector3(5.5f, -3.8f, -1);
            Boad boad_2 = boad1Prefab.Spawn(boad1_Pos2);
            yield return new WaitForSeconds(3);
			
            Vector3 plane1_Pos = new Vector3(6, 3, -1);
            plane1Prefab.Spawn(plane1_Pos);
            EffectMusicController.Instance.Play(planeClip);
            yield return new WaitForSeconds(2);
			
            Vector3 bird_Pos = new Vector3(6, Random.Range(0, 2), -1);
            birdPrefab.Spawn(bird_Pos);	
            EffectMusicController.Instance.Play(birdClip);
            while (level == 3)
            {
                if (score >= 900 && score < 2100 && enterNextLv)
                {
                    int level_3_index_1 = Random.Range(0, 5);

                    yield return new WaitForSeconds(10);
                    Vector3 plane_LV2_Pos1 = new Vector3(6, 3, -1);
                    Vector3 plane_LV2_Pos2 = new Vector3(8, 3, -1);
                    Vector3 ufo_Pos2 = new Vector3(6, Random.Range(0, 1), -1);
                    if (level_3_index_1 == 0)//两架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        plane3Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        birdPrefab.Spawn(bird_Pos);
			
                        EffectMusicController.Instance.Play(birdClip);
                    }
                    if (level_3_index_1 == 1)//两架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        plane1Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_3_index_1 == 2)//一架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                       
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_3_index_1 == 3)//一架火箭战机
                    {
                        plane2Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(huojianClip);
                    }
                    if (level_3_index_1 == 4)//一架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        // Range(0, 3) makes a UFO a 1 in 3 chance here, against 1 in 4 in stage 2.
                        int index = Random.Range(0, 3);
                        if (index == 0)
                        {
                            ufoPrefab.Spawn(ufo_Pos2);
                        }
                        else
                        {
                            cloudPrefab.Spawn(ufo_Pos2);
                        }
                    }

					 				
                }

                if (score >= 2100 && score < 4200 && enterNextLv)
                {
                    level = 4;
                    yield return new WaitForSeconds(1);

                    // Both Boad objects move to the same point at x -6 and are destroyed together
                    // after the 2.2 second wait.
                    iTween.MoveTo(boad_1.gameObject, new Vector3(-6, -3.8f, -1), 2f);
                    iTween.MoveTo(boad_2.gameObject, new Vector3(-6, -3.8f, -1), 2f);
                    yield return new WaitForSeconds(2.2f);
                    Destroy(boad_1.gameObject);
                    Destroy(boad_2.gameObject);
                    StartCoroutine(level_4_GameSet());
                }
            }
        }
    }
    /// <summary>
    /// Stage 4 uses two Boad2 objects at x -1.5 and 1.5, y -4, with the band 2100 to 4199; at 4200
    /// to 6199 it moves to stage 5.
    /// </summary>
    private IEnumerator level_4_GameSet()
    {
        if (level == 4 && run)
        {			
            enterNextLv = true;		
            Vector3 boad1_Pos = new Vector3(-1.5f, -4, -1);
            Boad2 boad4_1 = boad2Prefab.Spawn(boad1_Pos);

            Vector3 boad1_Pos2 = new Vector3(1.5f, -4, -1);
            Boad2 boad4_2 = boad2Prefab.Spawn(boad1_Pos2);
            yield return new WaitForSeconds(3);

            Vector3 plane1_Pos = new Vector3(6, 3, -1);
            plane1Prefab.Spawn(plane1_Pos);
            EffectMusicController.Instance.Play(planeClip);
			
            yield return new WaitForSeconds(2);
						
            Vector3 bird_Pos = new Vector3(6, Random.Range(0, 2), -1);
            birdPrefab.Spawn(bird_Pos);
            EffectMusicController.Instance.Play(birdClip);
            while (level == 4)
            {
                if (score >= 2100 && score < 4200 && enterNextLv)
                {
                    int level_4_index_1 = Random.Range(0, 5);

                    yield return new WaitForSeconds(10);
                    Vector3 plane_LV2_Pos1 = new Vector3(6, 3, -1);
                    Vector3 plane_LV2_Pos2 = new Vector3(8, 3, -1);
                    Vector3 ufo_Pos2 = new Vector3(6, Random.Range(0, 1), -1);
                    if (level_4_index_1 == 0)//两架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        plane3Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        birdPrefab.Spawn(bird_Pos);
                         
                        EffectMusicController.Instance.Play(birdClip);
                    }
                    if (level_4_index_1 == 1)//两架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        plane1Prefab.Spawn(plane_LV2_Pos2);
                      
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_4_index_1 == 2)//一架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_4_index_1 == 3)//一架火箭战机
                    {
                        plane2Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(huojianClip);
                    }
                    if (level_4_index_1 == 4)//一架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        int index = Random.Range(0, 3);
                        if (index == 0)
                        {
                            ufoPrefab.Spawn(ufo_Pos2);
                        }
                        else
                        {
                            cloudPrefab.Spawn(ufo_Pos2);
                        }
                    }						
                }
				
                if (score >= 4200 && score < 6200 && enterNextLv)
                {
                    level = 5;					
                    yield return new WaitForSeconds(1);					
                    iTween.MoveTo(boad4_1.gameObject, new Vector3(-6f, -4, -1f), 2);
                    iTween.MoveTo(boad4_2.gameObject, new Vector3(-6f, -4, -1f), 2);
                    yield return new WaitForSeconds(2.2f);
                    Destroy(boad4_1.gameObject);
                    Destroy(boad4_2.gameObject);
                    StartCoroutine(level_5_GameSet());
                }
            }
        }
    }

    /// <summary>
    /// Stage 5 is the last and uses the same Boad2 layout as stage 4. Its loop has no upper score
    /// bound and no handover, so waves continue after each 10 second wait until GameOverEvent or
    /// GameReturnTitleEvent stops the coroutines.
    /// </summary>
    private IEnumerator level_5_GameSet()
    {			

        if (level == 5 && run)
        {						
            enterNextLv = true;
            Vector3 boad1_Pos = new Vector3(-1.5f, -4f, -1);
            Boad2 boad4_1 = boad2Prefab.Spawn(boad1_Pos);
            Vector3 boad1_Pos2 = new Vector3(1.5f, -4, -1);
            Boad2 boad4_2 = boad2Prefab.Spawn(boad1_Pos2);
            yield return new WaitForSeconds(3);

            Vector3 plane1_Pos = new Vector3(6, 3, -1);
            plane1Prefab.Spawn(plane1_Pos);
            EffectMusicController.Instance.Play(planeClip);

			
            yield return new WaitForSeconds(2);
						
            Vector3 bird_Pos = new Vector3(6, Random.Range(0, 2), -1);
            birdPrefab.Spawn(bird_Pos);
            EffectMusicController.Instance.Play(birdClip);

            while (level == 5)
            {
                if (score >= 4200 && enterNextLv)
                {
                    int level_5_index_1 = Random.Range(0, 5);

                    yield return new WaitForSeconds(10);
                    Vector3 plane_LV2_Pos1 = new Vector3(6, 3, -1);
                    Vector3 plane_LV2_Pos2 = new Vector3(8, 3, -1);
                    Vector3 ufo_Pos2 = new Vector3(6, Random.Range(0, 1), -1);
                    if (level_5_index_1 == 0)//两架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
                        plane3Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(zhishenjiClip);
                        birdPrefab.Spawn(bird_Pos);
                        
                        EffectMusicController.Instance.Play(birdClip);
                    }
                    if (level_5_index_1 == 1)//两架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        plane1Prefab.Spawn(plane_LV2_Pos2);
                        
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    if (level_5_index_1 == 2)//一架战机
                    {
                        plane1Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(planeClip);
                    }
                    // Wave 3 here also adds a UFO or cloud, unlike in stages 2 to 4; waves 3 and 4
                    // both give a UFO 1 in 4 times.
                    if (level_5_index_1 == 3)//一架火箭战机
                    {
                        plane2Prefab.Spawn(plane_LV2_Pos1);
                        
                        EffectMusicController.Instance.Play(huojianClip);
                        int index = Random.Range(0, 4);
                        if (index == 0)
                        {
                            ufoPrefab.Spawn(ufo_Pos2);
                        }
                        else
                        {
                            cloudPrefab.Spawn(ufo_Pos2);
                        }
                    }

                    if (level_5_index_1 == 4)//一架特攻机
                    {
                        plane3Prefab.Spawn(plane_LV2_Pos1);
						
                        EffectMusicController.Instance.Play(zhishenjiClip);
						
                        int index = Random.Range(0, 4);
                        if (index == 0)
                        {
                            ufoPrefab.Spawn(ufo_Pos2);
                        }
                        else
                        {
                            cloudPrefab.Spawn(ufo_Pos2);
                        }
                    }
					
                }
            }
        }
    }
}
