/*
 * Places a board according to the level. On levels 1, 2 and 4 it tweens to (0, -3.8) over 2.5
 * seconds when enabled. On levels 3 and 5 it scrolls left and wraps from x < -5.5 back to 5.5. It
 * destroys itself on game over or on return to title.
 */
using UnityEngine;

public class Boad : MonoBehaviour {

	public float boadMoveSpeed = 0.4f;
	
	
	void OnEnable() {


		// Clearing the flag here means objects created for a new round are not destroyed at once.
		BasicButtonManager.isReturnTitle = false;
		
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
		
		if (GameController.level == 3 || GameController.level == 5) {
			transform.Translate (Vector3.left * Time.deltaTime * boadMoveSpeed);
			if (transform.position.x < -5.5f) {
				transform.position = new Vector3 (5.5f, -3.8f, -1);
			}
		}
	}
	
	void BoadMove()
	{
		if (GameController.level == 1 || GameController.level == 2||GameController.level==4) {
			iTween.MoveTo(gameObject,new Vector3(0,-3.8f,-1),2.5f);
		}

				Debug.Log ("boad move.....");

	}

}
