/*
 * Controls one falling skydiver. OnEnable resets its per-fall flags. Update opens the umbrella on
 * the first live click, turns a long enough mouse drag into a sideways push with a wind effect,
 * spawns one fish below y -3.6, and drifts the skydiver left while it touches a boat on levels 3
 * and 5. Trigger hits wrap it at the side borders, give a life for a bird, or start a single
 * coroutine that scores a landing or counts a death. That coroutine then destroys the object and
 * clears the static isLive flag, as game over and return-to-title also do.
 */
using UnityEngine;
using System.Collections;

public class PeopleController : MonoBehaviour   
{
    //手势开始的位置
    public Vector2 startPos = Vector2.zero;
    //手势结束的位置
    public Vector2 endPos = Vector2.zero;  
    public float peopleMoveSpeed = 0.5f;
    public float peopleDropSpeed = 1f;
    public AudioClip openClip;
    public AudioClip dieClip;
    public AudioClip safeClip;
    public AudioClip windClip;
    public AudioClip lifeClip;
    public AudioClip lightClip;
    public AudioClip ufoClip;

    public bool isHitBoad;
    public FishCtrl fishPrefab;
    public bool isFirstCreatFish;

    public Vector3 Dirction;

    public float minDistance = 150;

    /// <summary>
    /// Static, so it is shared by every skydiver: each OnEnable sets it true and every destroy path
    /// in this class sets it false.
    /// </summary>
    public static bool isLive;
    public bool open_shan;//打开防风伞
    private bool isFirst;
    public bool canCtrl;//可以控制手指改变方向
    public bool peopleDie;//是否死亡
    public bool isFistDie;//是否已经死去
    public bool isFirstGetScore;//保证只计算一次分数
    tk2dSprite peopleSprite;
    tk2dSpriteAnimator peopleAnimation;

    public float angle;//点击屏幕的角度
    public bool touchEnd;
    public Vector3 mouse_Pos;
    Vector2 direction;
    public Feng fengAnimastor;
 
    bool Ondrag; //用一个判断鼠标拖动的 bool
    float Axisx; //声明下Axisx
    float Axisy; //Axisy
    float Cxy; //差值

    /// <summary>
    /// Runs each time the object is enabled, so every flag that steers a fall is set back to its
    /// start value here; OnDisable removes the same event handlers.
    /// </summary>
    void OnEnable()
    {
        isLive = true;
        GameEventManager.GameStart += GameStartEvent;
        GameEventManager.GameOver += GameOverEvent;
        Dirction = Vector3.down;
        peopleDropSpeed = 1f;
        open_shan = false;
        // Lets Update call People_Open_Shan only once per fall, even though open_shan stays true.
        isFirst = true;
        canCtrl = false;
        peopleDie = false;
        // True means this skydiver can still die or land; each death or landing coroutine clears it
        // so a second hazard or boat hit in the same fall is ignored.
        isFistDie = true;
        isFirstCreatFish = true;
        isFirstGetScore = true;
        isHitBoad = false;
        // Starts true, but opening the umbrella clears it, so a swipe is only analysed after a
        // later mouse release.
        touchEnd = true;
    }

    void OnDisable()
    {
        GameEventManager.GameStart -= GameStartEvent;
        GameEventManager.GameOver -= GameOverEvent;
    }

    void GameStartEvent()
    {

    }

    void GameOverEvent()
    {
        Destroy(gameObject);
        isLive = false;
    }

    void Start()
    {
        mouse_Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        peopleSprite = gameObject.GetComponent<tk2dSprite>();
        peopleAnimation = gameObject.GetComponent<tk2dSpriteAnimator>();
        fengAnimastor.CreatePool();
        // The skydiver starts falling at 1 unit per second; People_Open_Shan slows this to 0.8.
        rigidbody2D.velocity = new Vector2(0, -1f);
    }

    /// <summary>
    /// A drag counts only if it arrives after the press, because Update clears Ondrag on every
    /// mouse press.
    /// </summary>
    void OnGUI()
    {
        if ((Event.current.type == EventType.MouseDrag) && !ShopButtonManager.isShoping)
        {
            Ondrag = true;
        }
    }

    void Update()
    {
        #region 减速
        // While this flag is set, the velocity is overwritten every frame, so swipe pushes have no
        // lasting effect.
        if(ShopButtonManager.isReduceSpeed)
        {
            rigidbody2D.velocity = new Vector2(0, -0.1f);
        }
        #endregion

        #region 回到到标题（在左下角设置界面）
        if(BasicButtonManager.isReturnTitle)
        {
            Destroy(gameObject);
            isLive = false;
        }
        #endregion
        
        #region 碰到物体小船推着移动
        // isHitBoad is set by a boat trigger in OnTriggerEnter2D, and the push applies only on
        // these two levels.
        if(GameController.level ==3 || GameController.level == 5)
        {
            if(isHitBoad)
            {
                gameObject.transform.Translate(Vector3.left*Time.deltaTime*peopleMoveSpeed);
            }
        }
        #endregion

        #region 超出屏幕创建鱼（超出暂停钮的位置）
        // The flag limits this to one fish per fall, placed 0.6 units below the skydiver.
        if(gameObject.transform.position.y < -3.6f && isFirstCreatFish)
        {
          
            Vector3 fishPos = new Vector3(transform.position.x, transform.position.y -0.6f, transform.position.z);
            fishPrefab.Spawn(fishPos);
            isFirstCreatFish = false;
        }
        #endregion

        #region 单击屏幕打开防风伞，落地触发
        // The press that opens the umbrella also records startPos below, so that first press can
        // itself start a swipe.
        if (Input.GetMouseButtonDown (0) && !peopleDie) 
        {
			open_shan = true;
		} 

		if(open_shan && isFirst)
        {          
           isFirst = false;
           People_Open_Shan();      
           canCtrl = true;
           touchEnd =false;         
        }
        #endregion
      
        #region 判断手势方向（屏幕切换一次方向只能改变一次）
		if (Input.GetMouseButtonDown (0) &&!ShopButtonManager.isShoping) 
        {
			startPos = Input.mousePosition;//从手指按下记录坐标
			Ondrag = false; //按下时设置拖动值为 false
		}

		if (Input.GetMouseButtonUp (0) && !ShopButtonManager.isShoping) 
        {
            endPos = Input.mousePosition;//手指释放的坐标             
            touchEnd =true;
		}

		// Runs on the frame of a release, once the umbrella is open and the skydiver is alive. If
		// AnalyzeSwipe rejects a short drag, touchEnd stays true and it is checked again each
		// frame until the next press.
		if (touchEnd && canCtrl && !peopleDie && Ondrag) 
        {           
		    AnalyzeSwipe (startPos, endPos);//开始分析
			People_Postion_Change();
		} 
        #endregion
    }

    /// <summary>
    /// Moves along Dirction, set to down in OnEnable, at peopleDropSpeed units per second without
    /// going through the rigidbody.
    /// </summary>
    public void People_Drop()
    {
         this.transform.Translate(Dirction*peopleDropSpeed*Time.deltaTime);
    }
    //打开防风伞
    public void People_Open_Shan()
    {
        peopleAnimation.Play("Jump2"); 
        EffectMusicController.Instance.Play(openClip);
        rigidbody2D.velocity=new Vector2(0,-0.8f);
    }

    //改变位移(无用)
    public void People_Change_Distance()
    {
      
    }


    /// <summary>
    /// Example: start (100,100) and end (400,500) are 500 pixels apart, which is at least 150. The
    /// unit direction is (0.6,0.8) and the angle is 53.13. A velocity of (0,-0.8) becomes
    /// (0.18,-0.56), and the wind is spawned at -0.6 x and -0.8 y from the skydiver.
    /// </summary>
    private void AnalyzeSwipe(Vector2 start, Vector2 end)
    {
        // The distance is in screen pixels, so drags shorter than minDistance cause no push.
        if (Vector2.Distance(start, end) < minDistance)
        {
            return;
        }
        // Clearing touchEnd makes each release apply at most one push.
        touchEnd = false;
        direction = end - start;
        Vector2 direction_standard = direction / Mathf.Sqrt( direction.x * direction.x + direction.y * direction.y );  
        // Vector2.Angle is unsigned (0 to 180), so downward swipes are mapped to 180 to 360 for
        // the wind rotation. For example, 45 below the right direction gives 315.
        float direction_angle = Vector2.Angle(direction, Vector2.right);
        if(end.y > start.y)
        {
            angle = direction_angle;
        }
        else
        {
            angle = 360 - direction_angle;
        }
 
        rigidbody2D.velocity += direction_standard*0.3f;
        Vector2 speed_new = rigidbody2D.velocity;
        // Keeps the skydiver falling: an upward push from -0.5 to -0.2 is set to -0.4, while -0.56
        // is left as it is.
        if(speed_new.y >=-0.3)
        {
           speed_new.y = -0.4f;
        }
        rigidbody2D.velocity = speed_new;
        Vector3 pos = new Vector3(transform.position.x - direction_standard.x,transform.position.y - direction_standard.y,transform.position.z);

        fengAnimastor.Spawn(pos,Quaternion.Euler (0, 0, angle));
        EffectMusicController.Instance.Play(windClip);
    }
  
    public void People_Postion_Change()
    {

    } 

    #region 碰撞
    /// <summary>
    /// Each tag check is a separate if, but hazards and boats only act while isFistDie is still
    /// true.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        #region 移动边界改变
        // Wraps to the opposite side at x 2.8 or -2.8 and keeps y and z unchanged.
        if(other.tag == "border_left")
        {
            transform.position =  new Vector3(2.8f,transform.position.y,transform.position.z);
            Debug.Log("border_left");
        }
        if(other.tag == "border_right")
        {
            transform.position = new Vector3(-2.8f,transform.position.y,transform.position.z);
            Debug.Log("border_right");

        }
        #endregion
        #region 碰到小船得分
        if(other.tag=="Boad" && isFirstGetScore && isFistDie)
        {
            isHitBoad = true;
            StartCoroutine(triggerBoad());
            Debug.Log("trigger chuan..........");
            
        }
        #endregion

        #region 碰到闪电树或电线死亡
        if(other.tag=="ShanDian" && isFistDie)
        {
            Debug.Log("trigger shandian..........");
            StartCoroutine(triggerShanDian());
        }
        #endregion
        #region 碰到小鸟生命+1
        if(other.tag=="Bird")
        {
            Debug.Log("trigger bird..........");
            // Lives never exceed 5: 4 becomes 5, and 5 stays 5.
            if(GameController.lifes < 5)
            {
                GameController.lifes ++;
            }
            if(GameController.lifes >=5)
            {
                GameController.lifes = 5;
            }
            EffectMusicController.Instance.Play(lifeClip);
            Destroy(other.gameObject);
        }
        #endregion
        #region 碰到UFO死亡
        if(other.tag=="UFO" && isFistDie)
        {
            Debug.Log("trigger UFO..... ");
            StartCoroutine(triggerUFO());
        }
        #endregion
        #region 碰到鱼死亡
        if(other.tag=="Fish" && isFistDie)
        {
             Debug.Log("trigger fish..... ");
             StartCoroutine(triggerFish());
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// open_shan decides the outcome. With the umbrella open, it is a landing worth 100, or 200
    /// with double score, and saveNUm is increased. Without it, the skydiver crashes, losing a
    /// life. Both branches wait 0.7 seconds before destroying the object.
    /// </summary>
    IEnumerator triggerBoad()
    {
        isFirstGetScore = false;
        isFistDie = false;
        if(open_shan)
        {
            canCtrl = false;
            rigidbody2D.velocity = Vector2.zero;
            peopleAnimation.Play("Jump3"); 
            // The collider is made a trigger, so no further physical contact happens during the
            // 0.7 second wait.
            GetComponent<BoxCollider2D>().isTrigger = true;
            EffectMusicController.Instance.Play(safeClip);
            if(ShopButtonManager.isDoubleScore)
            {
               GameController.score+=100;
            }
            GameController.score+=100;
            GameController.saveNUm ++;
            yield return new WaitForSeconds(0.7f);
            Destroy(gameObject);
            isLive = false;
        }
        else
        {
            peopleDie = true;
            canCtrl = false;
            isFirst =false;
            rigidbody2D.velocity = Vector2.zero;
            peopleAnimation.Play("Die1"); 
            GetComponent<BoxCollider2D>().isTrigger = true;
            EffectMusicController.Instance.Play(dieClip);
            GameController.lifes--;
            GameController.deathNum++;
            yield return new WaitForSeconds(0.7f);
            Destroy(gameObject);
            isLive = false;
        }

    }

    /// <summary>
    /// The life and the death are counted at once. The Die2 animation and the sound follow after
    /// 0.2 seconds, and the object is removed 0.5 seconds after the hit.
    /// </summary>
    IEnumerator triggerShanDian()
    {
        isFistDie = false;
        peopleDie = true;
        GameController.lifes--;
        GameController.deathNum++;
        yield return new WaitForSeconds(0.2f);
        rigidbody2D.velocity = Vector2.zero;
        peopleAnimation.Play("Die2"); 
        EffectMusicController.Instance.Play(lightClip);
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
        isLive = false;
    }

    /// <summary>
    /// Same timing as triggerShanDian, but it plays Die3 and the UFO sound.
    /// </summary>
    IEnumerator triggerUFO()
    {
        isFistDie = false;
        peopleDie = true;
        GameController.lifes--;
        GameController.deathNum++;
        yield return new WaitForSeconds(0.2f);
        rigidbody2D.velocity = Vector2.zero;
        peopleAnimation.Play("Die3"); 
        EffectMusicController.Instance.Play(ufoClip);
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
        isLive = false;
    }

    /// <summary>
    /// The sound plays at once, but the life is taken only about 0.4 seconds later, just before
    /// destroying, and no death animation is played.
    /// </summary>
    IEnumerator triggerFish()
    {
        EffectMusicController.Instance.Play(dieClip);
        isFistDie = false;
        peopleDie = true;
        yield return new WaitForSeconds(0.2f);
        rigidbody2D.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.2f);
        GameController.lifes--;
        GameController.deathNum++;
        Destroy(gameObject);
        isLive = false;
    }

}
