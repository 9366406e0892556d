/*
 * Hides the sprite and its three rings on enable. When a collider tagged Player enters, it flashes
 * them in a 0.7-second sequence: the rings switch on inward from quan3, then turn off in order.
 * Repeated hits start overlapping coroutines.
 */
using UnityEngine;
using System.Collections;

public class UFOCtrl : MonoBehaviour
{
	public tk2dSprite quan1;
	public tk2dSprite quan2;
	public tk2dSprite quan3;
	void Start()
	{
		
	}

	void OnEnable()
	{
		GetComponent<tk2dSprite> ().renderer.enabled = false;
		quan1.renderer.enabled = false;
		quan2.renderer.enabled = false;
		quan3.renderer.enabled = false;
	}

	void Update()
	{
		
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			StartCoroutine (triggerPlayer ());
		}
	}

	IEnumerator triggerPlayer(){
		
		GetComponent<tk2dSprite> ().renderer.enabled = true;
		quan3.renderer.enabled = true;
		yield return new WaitForSeconds (0.1f);
		quan2.renderer.enabled = true;
		yield return new WaitForSeconds (0.1f);
		quan1.renderer.enabled = true;
		yield return new WaitForSeconds (0.1f);
		quan3.renderer.enabled = false;
		yield return new WaitForSeconds (0.2f);

		GetComponent<tk2dSprite> ().renderer.enabled = false;
		yield return new WaitForSeconds (0.1f);
		quan2.renderer.enabled = false;
		yield return new WaitForSeconds (0.1f);
		quan1.renderer.enabled = false;
	}
}
