/*
 * Sets sprite "37" on enable, then destroys the object after half a second or on return to title.
 */
using UnityEngine;

public class Feng : MonoBehaviour {

	void Start () 
	{
		Invoke("FengPlay",0.5f);
	}
	
	void OnEnable()
	{
		gameObject.GetComponent<tk2dSprite>().SetSprite("37");	
	}
	
	void FengPlay()
	{
		Destroy(gameObject);
	}
	void Update () {
		if(BasicButtonManager.isReturnTitle)
		{	
			Destroy(gameObject);	
		}
	}
}
