/*
 * Moves a bird left at the shared static speed, playing its clip when enabled. The bird destroys
 * itself on game over, on return to the title, or once it passes x = -10.
 */
using UnityEngine;

public class BirdCrtl : MonoBehaviour {

	public static float birdFlySpeed = 0.5f;
	
	public AudioClip birdClip;
	
	void OnEnable ()
	{
		GameEventManager.GameStart += GameStartEvent;
		GameEventManager.GameOver += GameOverEvent;
		
		EffectMusicController.Instance.Play (birdClip);
	}
	
	void OnDisable ()
	{
		GameEventManager.GameStart -= GameStartEvent;
		GameEventManager.GameOver -= GameOverEvent;
	}
	
	void GameStartEvent ()
	{
		
	}
	
	void GameOverEvent ()
	{
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
		
		if (BasicButtonManager.isReturnTitle)
		{
			Destroy (gameObject);
		}
		
		transform.Translate (Vector3.left * Time.deltaTime * birdFlySpeed);
			if (transform.position.x < -10f) {
				Destroy (gameObject);
			}
	}
}
