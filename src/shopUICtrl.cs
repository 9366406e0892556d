/*
 * Each time the shop opens, it slides its four panels to the origin one after another.
 */
using UnityEngine;
using System.Collections;

public class shopUICtrl : MonoBehaviour
{
	public GameObject shop_1_UI;
	public GameObject shop_2_UI;
	public GameObject shop_3_UI;
	public GameObject shop_4_UI;

	void OnEnable()
	{
		StartCoroutine (show_ShopUI ());
	}

	IEnumerator show_ShopUI(){
		// The wait uses real time because the shop opens with timeScale 0, and scaled waits would
		// not advance.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + 0.2f) {
			yield return null;
		}
		// Each slide lasts 0.8 s and ignores the time scale, with delays of 0.1, 0.2, 0.4 and 0.6
		// s. The last panel arrives 1.6 s after enable.
		Shop_1_UI_show ();
		Shop_2_UI_show ();
		Shop_3_UI_show ();
		Shop_4_UI_show ();
	}

	void Shop_1_UI_show(){
		print ("1");
		iTween.MoveTo (shop_1_UI.gameObject, iTween.Hash ("ignoretimescale",true,"easetype", iTween.EaseType.linear, "time", 0.8f, "delay", 0.1f,
			"position",new Vector3(0f,0f,0f)));
	}

	void Shop_2_UI_show(){
		print ("2");
		iTween.MoveTo (shop_2_UI.gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 0.8f, "delay", 0.2f,
			"ignoretimescale",true,
			"position",new Vector3(0f,0f,0f)));
	}

	void Shop_3_UI_show(){
		print ("3");
		iTween.MoveTo (shop_3_UI.gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 0.8f, "delay", 0.4f,
			"ignoretimescale",true,
			"position",new Vector3(0f,0f,0f)));
	}

	void Shop_4_UI_show(){
		print ("4");
		iTween.MoveTo (shop_4_UI.gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 0.8f, "delay", 0.6f,
			"ignoretimescale",true,
			"position",new Vector3(0f,0f,0f)));
	}

}
