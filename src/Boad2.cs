/*
 * Works like Boad for a second board. Levels 1 and 2 tween it to (0, -4) over 2.5 seconds, and
 * level 5 scrolls it left, wrapping from x < -3 to 3. Game over or return to title destroys it.
 * Unlike Boad, it leaves the return-to-title flag unchanged.
 */
using UnityEngine;

public class Boad2 : MonoBehaviour {
	
	public float boadMoveSpeed = 0.4f;
	
	// Use this for initialization
	void OnEnable() {

		GameEventManager.GameStart += GameStartEvent;
		GameEventManager.GameOver += GameOverEvent;
		
		BoadMove ();
		
	}
	void OnDisable() {

		GameEventManager.GameStart -= GameStartEvent;
		GameEventManager.GameOver -= GameOverEvent;
	}
	
	void GameStartEvent()
	{
		
	}
	
	void GameOverEvent()
	{
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
		
		if(BasicButtonManager.isReturnTitle)
		{
			Destroy (gameObject);
		}
		
		if (GameController.level == 5) {
			transform.Translate (Vector3.left * Time.deltaTime * boadMoveSpeed);
			if (transform.position.x < -3f) {
				transform.position = new Vector3 (3f, -4, -1);
			}
		}
	}
	
	void BoadMove()
	{
		if (GameController.level == 1 || GameController.level == 2) {
			iTween.MoveTo(gameObject,new Vector3(0,-4,-1),2.5f);
		}
		if (GameController.level == 4) {
		}
		
		
		Debug.Log ("boad move.....");
		
	}
}
