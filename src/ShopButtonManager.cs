/*
 * Runs the shop, the starter-gift panel, the first-purchase panel and the four in-game items. Item
 * counts and gift flags are kept in CYVETOPrefs, and the counts are mirrored into text meshes.
 * Awake loads the stored values, OnEnable wires every button, and Start hooks the game events.
 * Opening any panel sets isShoping and timeScale 0, which pauses play and makes the item buttons
 * ignore taps; the close handlers undo both. Using an item raises a static effect flag that other
 * scripts such as UFOCtrl2 poll, and a coroutine clears it later.
 */
using UnityEngine;
using System.Collections;

public class ShopButtonManager : MonoBehaviour
{
	public tk2dUIItem title_shopButton;
	public static bool isTitleShop;		//判断点击商店时，如果是购买礼品一
	public tk2dUIItem closeShopUI;
	public tk2dUIItem closeShopUI2;
	public tk2dUIItem closeShopUI3;

	//新手礼品一
	public GameObject newComerUI;
	public GameObject firstGetUI;
	public static bool isNewComer;			//判断是不是新手状态
	public int newComer;
	public static bool isFirstBuy;			//判断是否是首次购买
	public int firstBuy;
	public tk2dUIItem newComer_Get;			//领取-新手大礼包
	public tk2dUIItem first_Get;			//领取-首次购买大礼包
	public AudioClip bt_Clip;				//按钮点击声音
	public AudioClip buy_sucess;
	public AudioClip buy_fail;

	//第一次购买
	public static bool f_get;
	public int f;

	//商店
	public GameObject shopUI;				//商店
	public static bool isShoping;			//判断是不是商店状态
	public static bool isRemoveAllEnemy;	//判断是否是-清全屏
	public static bool isReduceSpeed;		//判断是否是-减速
	public static bool isDoubleScore;		//判断是否是-双倍积分

	public tk2dUIItem shopHomeButton;
	//游戏道具
	public tk2dUIItem effectProp_AddLife;
	public tk2dUIItem effectProp_RemoveAllEnemy;
	public tk2dUIItem effectProp_ReduceSpeed;
	public tk2dUIItem effectProp_DoubleScore;

	//购买道具
	public tk2dUIItem buy_AddLife_Prop;
	public tk2dUIItem buy_RemoveAllEnemy_Prop;
	public tk2dUIItem buy_ReduceSpeed_Prop;
	public tk2dUIItem buy_DoubleScore_Prop;

	public tk2dTextMesh Item_1Text;
	public tk2dTextMesh Item_2Text;
	public tk2dTextMesh Item_3Text;
	public tk2dTextMesh Item_4Text;

	public static int Item_1Num;
	public static int Item_2Num;
	public static int Item_3Num;
	public static int Item_4Num;

	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static ShopButtonManager _instance;
	void Awake()
	{
		_instance = this;

		CYVETOPrefs.Init ("14702");

		Item_1Num = CYVETOPrefs.GetInt ("Item_1_Num_1");
		Item_2Num = CYVETOPrefs.GetInt ("Item_2_Num_2");
		Item_3Num = CYVETOPrefs.GetInt ("Item_3_Num_3");
		Item_4Num = CYVETOPrefs.GetInt ("Item_4_Num_4");

		Item_1Text.text = "x" + Item_1Num.ToString () + "";
		Item_2Text.text = "x" + Item_2Num.ToString () + "";
		Item_3Text.text = "x" + Item_3Num.ToString () + "";
		Item_4Text.text = "x" + Item_4Num.ToString () + "";

		#region 第一次初始数目
		// f counts how many times the starter items have been granted. A stored 0 means not yet,
		// so f_get is true. Values other than 0 and 1 leave f_get as it was.
		f = CYVETOPrefs.GetInt ("f_2");
		if (f == 0) {
			f_get = true;
		}
		if (f == 1) {
			f_get = false;
		}

		#endregion

		#region 新手状态判断
		// Any non-zero stored value ends the newcomer state. newComer_GetEnent raises and stores
		// this value.
		newComer = CYVETOPrefs.GetInt ("newComer");
		if (newComer == 0) {
			isNewComer = true;
		} else {
			isNewComer = false;
		}
		#endregion

		#region 首次购买判断
		// This value is read only here. isFirstBuy keeps it until Awake runs again, even after
		// first_GetEvent raises the stored count.
		firstBuy = CYVETOPrefs.GetInt ("firstBuy");
		if (firstBuy == 0) {
			isFirstBuy = true;
		} else {
			isFirstBuy = false;
		}
		#endregion
	}


	/// <summary>
	/// Game events are hooked in Start and released in OnDestroy, unlike the buttons. They
	/// therefore stay subscribed while the object is disabled.
	/// </summary>
	void Start()
	{
		GameEventManager.GameStart += GameStartEvent;					//游戏开始
		GameEventManager.GameNextLevel += GameNextLevelEvent;			//游戏下一关
		GameEventManager.GameOver += GameOverEvent;						//游戏结束
		GameEventManager.GameReturnTitle += GameReturnTitleEvent;		//返回首页
	}

	void OnDestroy()
	{
		GameEventManager.GameStart -= GameStartEvent;
		GameEventManager.GameNextLevel -= GameNextLevelEvent;
		GameEventManager.GameOver -= GameOverEvent;
		GameEventManager.GameReturnTitle -= GameReturnTitleEvent;
	}

	/// <summary>
	/// For a newcomer, the gift panel pauses play, isShoping blocks the item buttons, and the
	/// in-game shop button stays disabled. It is re-enabled when the gift is taken or
	/// closeShopUIEvent3 closes the panel.
	/// </summary>
	void GameStartEvent()
	{
		if (isNewComer) {
			newComerUI.gameObject.SetActive (true);
			Time.timeScale = 0f;
			isShoping = true;
			shopHomeButton.enabled = false;
		} else {
			newComerUI.gameObject.SetActive (false);
		}
	}

	void GameNextLevelEvent()
	{

	}

	void GameReturnTitleEvent()
	{

	}

	void GameOverEvent()
	{

	}


	void Update()
	{
	}
		
	#region 游戏道具显示
	/// <summary>
	/// Grants the starter items: counts 0,0,0,0 become 2,1,1,1 and show as x2, x1, x1, x1. It then
	/// stores the counts and raises f so the grant is not repeated on a later launch, and clears
	/// f_get for this session.
	/// </summary>
	public void Show_Item_NumberInit(){
		//游戏道具
		Item_1Num += 2;
		Item_2Num += 1;
		Item_3Num += 1;
		Item_4Num += 1;
		CYVETOPrefs.SetInt ("Item_1_Num_1", Item_1Num);
		CYVETOPrefs.SetInt ("Item_2_Num_2", Item_2Num);
		CYVETOPrefs.SetInt ("Item_3_Num_3", Item_3Num);
		CYVETOPrefs.SetInt ("Item_4_Num_4", Item_4Num);
		Item_1Text.text = "x" + Item_1Num.ToString () + "";
		Item_2Text.text = "x" + Item_2Num.ToString () + "";
		Item_3Text.text = "x" + Item_3Num.ToString () + "";
		Item_4Text.text = "x" + Item_4Num.ToString () + "";
		Item_1Text.Commit ();
		Item_2Text.Commit ();
		Item_3Text.Commit ();
		Item_4Text.Commit ();

		//f++保存
		f = f + 1;
		CYVETOPrefs.SetInt ("f_2", f);
		Debug.Log (f);
		Debug.Log (CYVETOPrefs.GetInt ("f_2"));


		f_get = false;
	}

	/// <summary>
	/// Stores the current counts and refreshes all four labels. A change to any Item_nNum is
	/// persisted only once this runs, which is why every item handler and shop button calls it.
	/// </summary>
	public void Show_Item_Number(){
		CYVETOPrefs.SetInt ("Item_1_Num_1", Item_1Num);
		CYVETOPrefs.SetInt ("Item_2_Num_2", Item_2Num);
		CYVETOPrefs.SetInt ("Item_3_Num_3", Item_3Num);
		CYVETOPrefs.SetInt ("Item_4_Num_4", Item_4Num);
		Item_1Text.text = "x" + Item_1Num.ToString () + "";
		Item_2Text.text = "x" + Item_2Num.ToString () + "";
		Item_3Text.text = "x" + Item_3Num.ToString () + "";
		Item_4Text.text = "x" + Item_4Num.ToString () + "";
		Item_1Text.Commit ();
		Item_2Text.Commit ();
		Item_3Text.Commit ();
		Item_4Text.Commit ();
		Debug.Log ("second ........");
	}
	#endregion
	/// <summary>
	/// Resets the effect flags on every enable, then subscribes each button. OnDisable removes the
	/// same fifteen handlers, so re-enabling does not add duplicates.
	/// </summary>
	void OnEnable(){
		isTitleShop = true;
		isShoping = false;
		isRemoveAllEnemy = false;
		isReduceSpeed = false;
		isDoubleScore = false;
		title_shopButton.OnClick += title_shopHomeButtonEvent;
		closeShopUI.OnClick += closeShopUIEvent;
		closeShopUI2.OnClick += closeShopUIEvent2;
		closeShopUI3.OnClick += closeShopUIEvent3;

		newComer_Get.OnClick += newComer_GetEnent;
		first_Get.OnClick += first_GetEvent;

		shopHomeButton.OnClick += shopHomeButtonEvent;
		//使用道具
		effectProp_AddLife.OnClick += effectProp_AddLifeEvent;
		effectProp_RemoveAllEnemy.OnClick += effectProp_RemoveAllEnemyEvent;
		effectProp_ReduceSpeed.OnClick += effectProp_ReduceSpeedEvent;
		effectProp_DoubleScore.OnClick += effectProp_DoubleScoreEvent;

		//购买道具
		buy_AddLife_Prop.OnClick += buy_AddLife_PropEvent;
		buy_RemoveAllEnemy_Prop.OnClick += buy_RemoveAllEnemy_PropEvent;
		buy_ReduceSpeed_Prop.OnClick += buy_ReduceSpeed_PropEvent;
		buy_DoubleScore_Prop.OnClick += buy_DoubleScore_PropEvent;
	}
	void OnDisable(){
		title_shopButton.OnClick -= title_shopHomeButtonEvent;
		closeShopUI.OnClick -= closeShopUIEvent;
		closeShopUI2.OnClick -= closeShopUIEvent2;
		closeShopUI3.OnClick -= closeShopUIEvent3;
		newComer_Get.OnClick -= newComer_GetEnent;
		first_Get.OnClick -= first_GetEvent;

		shopHomeButton.OnClick -= shopHomeButtonEvent;

		//使用道具
		effectProp_AddLife.OnClick -= effectProp_AddLifeEvent;
		effectProp_RemoveAllEnemy.OnClick -= effectProp_RemoveAllEnemyEvent;
		effectProp_ReduceSpeed.OnClick -= effectProp_ReduceSpeedEvent;
		effectProp_DoubleScore.OnClick -= effectProp_DoubleScoreEvent;

		//购买道具
		buy_AddLife_Prop.OnClick -= buy_AddLife_PropEvent;
		buy_RemoveAllEnemy_Prop.OnClick -= buy_RemoveAllEnemy_PropEvent;
		buy_ReduceSpeed_Prop.OnClick -= buy_ReduceSpeed_PropEvent;
		buy_DoubleScore_Prop.OnClick -= buy_DoubleScore_PropEvent;
	}

	#region 新手礼品一
	/// <summary>
	/// Takes the starter gift. It stores a raised newComer so the panel stays closed on the next
	/// launch, resumes play and re-enables the shop button. Items are granted only while f_get is
	/// true; otherwise the counts are just refreshed.
	/// </summary>
	void newComer_GetEnent(){
		newComer = newComer + 1;
		CYVETOPrefs.SetInt ("newComer", newComer);
		isNewComer = false;
		newComerUI.gameObject.SetActive (false);
		Time.timeScale = 1f;
		shopHomeButton.enabled = true;

		if (f_get) {
			Show_Item_NumberInit ();
		}
		else{
			Show_Item_Number ();
		}
		isShoping = false;
	}
	#endregion

	#region 首次购买
	/// <summary>
	/// Stores the raised firstBuy and then asks EasySDK for the purchase. Item counts are not
	/// changed here.
	/// </summary>
	void first_GetEvent(){
		firstBuy = firstBuy + 1;
		CYVETOPrefs.SetInt ("firstBuy", firstBuy);
		EasySDK.CallPurchases ("30000884236405");
		EffectMusicController.Instance.Play (bt_Clip);
	}
	#endregion

	#region 主页的商店

	/// <summary>
	/// Only opens a panel and never closes one: when a panel is already up, nothing changes except
	/// the refreshed counts.
	/// </summary>
	void title_shopHomeButtonEvent(){
		if (!isShoping) {
			Debug.Log ("title shop home.....");
			Time.timeScale = 0f;
			//商店按钮
			if (isFirstBuy) {
				firstGetUI.gameObject.SetActive (true);
			}
			else{
				shopUI.gameObject.SetActive (true);
			}
			isShoping = true;
		}
		Show_Item_Number ();
	}


	#endregion

	#region 游戏的商店
	/// <summary>
	/// Toggles the panel. The first tap pauses play and shows firstGetUI while isFirstBuy is true,
	/// otherwise shopUI. A second tap hides that same panel and resumes.
	/// </summary>
	void shopHomeButtonEvent()
	{
		//商店按钮
		if (!isShoping) {
			Debug.Log ("shop home.....");
			Time.timeScale = 0f;
			//商店按钮
			if (isFirstBuy) {
				firstGetUI.gameObject.SetActive (true);
			}
			else{
				shopUI.gameObject.SetActive (true);
			}
			isShoping = true;
		} else {
			Time.timeScale = 1f;
			if (isFirstBuy) {
				firstGetUI.gameObject.SetActive (false);
			}
			else{
				shopUI.gameObject.SetActive (false);
			}
			isShoping = false;
		}
		Show_Item_Number ();
	}
	#endregion

	#region 使用具体的游戏道具
	//使用加血
	void effectProp_AddLifeEvent()
	{
		// Lives rise only from the range 1–4, and each rise spends one item; at 0 or 5 nothing is
		// spent. For example, lives 4 with items 3 becomes lives 5 with items 2.
		if (!isShoping) {
			if (Item_1Num > 0) {
				Debug.Log ("add life.....");
				if (GameController.lifes < 5 && GameController.lifes > 0) {
					GameController.lifes = GameController.lifes + 1;
					Item_1Num = Item_1Num - 1;
					EffectMusicController.Instance.Play (buy_sucess);
				}
				if (GameController.lifes >= 5) {
					GameController.lifes = 5;
				}
			} else {
				// With no items left, the fail sound plays and the shop opens paused.
				Debug.Log ("no life....");
				EffectMusicController.Instance.Play (buy_fail);
				Show_Shop_UI ();
			}
			Show_Item_Number ();
		}
	}

	//使用清全屏道具
	void effectProp_RemoveAllEnemyEvent()
	{
		if (!isShoping) {
			if (Item_2Num > 0) {
				// A running effect is not restarted; the flag stays true until its coroutine
				// clears it.
				if (!isRemoveAllEnemy) {
					EffectMusicController.Instance.Play (buy_sucess);
					Debug.Log ("remove all enemy.....");
					isRemoveAllEnemy = true;
					StartCoroutine (endRemoveAllEnemy ());
				}
				Item_2Num = Item_2Num - 1;
			} else {
				EffectMusicController.Instance.Play (buy_fail);
				Show_Shop_UI ();
			}
			Show_Item_Number ();
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time. While the shop is open (timeScale 0), this one-second
	/// window is paused.
	/// </summary>
	IEnumerator endRemoveAllEnemy(){
		yield return new WaitForSeconds (1f);
		isRemoveAllEnemy = false;
	}

	//使用减速的道具
	void effectProp_ReduceSpeedEvent()
	{
		if (!isShoping) {
			if (Item_3Num > 0) {
				if (!isReduceSpeed) {
					EffectMusicController.Instance.Play (buy_sucess);
					Debug.Log ("reduce speed....");
					isReduceSpeed = true;
					StartCoroutine (endReduceSpeed ());
				}
				Item_3Num = Item_3Num - 1;
			} else {
				EffectMusicController.Instance.Play (buy_fail);
				Show_Shop_UI ();
			}
			Show_Item_Number ();
		}
	}

	/// <summary>
	/// Ends the slow-down after five seconds of scaled play time.
	/// </summary>
	IEnumerator endReduceSpeed(){
		yield return new WaitForSeconds (5f);
		isReduceSpeed = false;
	}

	//使用双倍积分
	void effectProp_DoubleScoreEvent()
	{
		if (!isShoping) {
			if (Item_4Num > 0) {
				if (!isDoubleScore) {
					EffectMusicController.Instance.Play (buy_sucess);
					Debug.Log ("double score...");
					isDoubleScore = true;
					StartCoroutine (endDoubleScore ());
				}
				Item_4Num = Item_4Num - 1;
			} else {
				EffectMusicController.Instance.Play (buy_fail);
				Show_Shop_UI ();
			}
			Show_Item_Number ();
		}
	}

	/// <summary>
	/// Ends double scoring after twenty seconds of scaled play time.
	/// </summary>
	IEnumerator endDoubleScore(){
		yield return new WaitForSeconds (20f);
		isDoubleScore = false;
	}

	/// <summary>
	/// Each buy button sends its own fixed product code to EasySDK.CallPurchases. Item counts are
	/// not changed in these handlers.
	/// </summary>
	void buy_AddLife_PropEvent()
	{
		EasySDK.CallPurchases ("30000884236401");
		EffectMusicController.Instance.Play (bt_Clip);
	}
	void buy_RemoveAllEnemy_PropEvent()
	{
		EasySDK.CallPurchases ("30000884236402");
		EffectMusicController.Instance.Play (bt_Clip);
	}
	void buy_ReduceSpeed_PropEvent()
	{
		EasySDK.CallPurchases ("30000884236403");
		EffectMusicController.Instance.Play (bt_Clip);
	}
	void buy_DoubleScore_PropEvent()
	{
		EasySDK.CallPurchases ("30000884236404");
		EffectMusicController.Instance.Play (bt_Clip);
	}

	/// <summary>
	/// Uses the same panel choice as the shop buttons. It is called when an item runs out.
	/// </summary>
	void Show_Shop_UI ()
	{
		if (isFirstBuy) {
			firstGetUI.gameObject.SetActive (true);
		}
		else{
			shopUI.gameObject.SetActive (true);
		}
		isShoping = true;
		Time.timeScale = 0f;
	}

	#endregion

	//关闭商店UI按钮
	void closeShopUIEvent()
	{
		// Each close handler hides one panel, resumes time and clears isShoping. closeShopUIEvent3
		// also re-enables the shop button that GameStartEvent disabled.
		shopUI.gameObject.SetActive (false);
		Time.timeScale = 1f;
		isShoping = false;
	}

	//关闭firstUI按钮
	void closeShopUIEvent2()
	{
		firstGetUI.gameObject.SetActive (false);
		Time.timeScale = 1f;
		isShoping = false;
	}

	//关闭newUI
	void closeShopUIEvent3()
	{
		newComerUI.gameObject.SetActive (false);
		Time.timeScale = 1f;
		isShoping = false;
		shopHomeButton.enabled = true;
	}
}
