/*
 * Flies the object along three linear legs and then destroys it. The legs take 10 s to (-2,1,-1),
 * 12 s to (2.5,0,-1) and 10 s to (-6,1,-1). It is also destroyed on game over, or on any frame
 * where the clear-screen or return-to-title flag is set.
 */
using UnityEngine;

public class UFOCtrl2 : MonoBehaviour
{
	
	void OnEnable()
	{
		GameEventManager.GameStart += GameStartEvent;
		GameEventManager.GameOver += GameOverEvent;

		UFO_Fly1 ();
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
		Destroy (gameObject);
	}

	void Update()
	{
		if (ShopButtonManager.isRemoveAllEnemy) {
			Destroy (gameObject);
		}
		if (BasicButtonManager.isReturnTitle) {
			Destroy (gameObject);
		}
	}

	void UFO_Fly1(){
		
		// iTween calls oncomplete by method name on this object, so renaming UFO_Fly2, UFO_Fly3 or
		// Recycle_UFO breaks the chain.
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 10f, 
			"oncomplete", "UFO_Fly2",
			"oncompletetarget", gameObject,
			"position",new Vector3(-2f,1f,-1f)));
	}

	void UFO_Fly2(){
		
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 12f, 
			"oncomplete", "UFO_Fly3",
			"oncompletetarget", gameObject,
			"position",new Vector3(2.5f,0f,-1f)));
	}

	void UFO_Fly3(){
		
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.linear, "time", 10f, 
			"oncomplete", "Recycle_UFO",
			"oncompletetarget", gameObject,
			"position",new Vector3(-6f,1f,-1f)));
	}

	void Recycle_UFO()
	{
		Destroy (gameObject);
	}
}
