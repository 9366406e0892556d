/*
 * Flies a cloud along three linear iTween legs, each started by the previous leg's oncomplete
 * callback. The legs go to (-1, 1) over 8 s, to (2.5, -1) over 10 s, and to (-6, 1) over 10 s, and
 * the cloud is destroyed when the last leg ends. It is also destroyed on game over, while the
 * shop's remove-all flag is set, or on return to title.
 */
using UnityEngine;

public class CloudCtrl2 : MonoBehaviour {

	void OnEnable ()
	{
		GameEventManager.GameStart += GameStartEvent;
		GameEventManager.GameOver += GameOverEvent;
		
		Cloud_Fly1 ();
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
		if (ShopButtonManager.isRemoveAllEnemy) {
			Destroy (gameObject);
		}
		
		if (BasicButtonManager.isReturnTitle)
		{
			Destroy (gameObject);
		}
		

	}
	
	
	
	void Cloud_Fly1 ()
	{
		// oncomplete names a method that is called by message on oncompletetarget, so renaming
		// Cloud_Fly2, Cloud_Fly3 or Recycle_UFO breaks the chain.
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 8f,
	                                        "oncomplete", "Cloud_Fly2", "oncompletetarget", gameObject,
		                                      "position", new Vector3 (-1f,1f,-1f)));
		
	}
	
	void Cloud_Fly2 ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 10f,
	                                        "oncomplete", "Cloud_Fly3", "oncompletetarget", gameObject, 
		                                      "position", new Vector3 (2.5f,-1f,-1f)));

		
	}
	
	void Cloud_Fly3 ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 10f,
	                                        "oncomplete", "Recycle_UFO", "oncompletetarget", gameObject,
		                                      "position", new Vector3 (-6f,1f,-1f)));
		
	}

	
	void Recycle_UFO ()
	{		
		Destroy (gameObject);
	}
}
