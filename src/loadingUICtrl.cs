/*
 * Fills a loading bar and animates three dots. Each enable resets the timer and the clip width to
 * zero.
 */
using UnityEngine;
using System.Collections;

public class loadingUICtrl : MonoBehaviour
{
	public tk2dClippedSprite loadingBar;
	public float timer;

	public tk2dSprite dian1;
	public tk2dSprite dian2;
	public tk2dSprite dian3;

	void Start()
	{
		
	}

	void OnEnable()
	{
		timer = 0f;
		loadingBar.ClipRect = new Rect (0, 0, 0, 1);

		StartCoroutine (Dian_Show ());
	}

	void Update()
	{
		
		timer = timer + Time.deltaTime;
		// The clip width grows at half a unit per second of scaled time, so it reaches 1 after two
		// seconds; at one second it is 0.5.
		loadingBar.ClipRect=new Rect(0,0,timer/2f,1);

	}

	/// <summary>
	/// The dots step every 0.2 s through none, one, two and three, three times over, and end with
	/// all three visible at 2.4 s. Before the first step they keep their previous state.
	/// </summary>
	IEnumerator Dian_Show(){
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = false;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = true;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = false;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = true;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = false;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = false;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);
		dian1.renderer.enabled = true;
		dian2.renderer.enabled = true;
		dian3.renderer.enabled = true;
	}
}
