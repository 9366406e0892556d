/*
 * Each time the object is enabled it picks one of three sprites at random and bobs up 0.2 units,
 * then back down, over 0.3 seconds each way. The moves are chained through iTween oncomplete
 * callbacks, which call FishMoveDown and then Recycle_Fish by name on this object. The object is
 * destroyed when the descent ends, or earlier if BasicButtonManager.isReturnTitle is set.
 */
using UnityEngine;

public class FishCtrl : MonoBehaviour
{

    void OnEnable()
    {
        FishChange();
    }

    void Update()
    {
        if (BasicButtonManager.isReturnTitle)
        {
            Destroy(gameObject);
        }
    }
    void FishChange()
    {
        // With int arguments Random.Range excludes the upper bound, so n is 0, 1 or 2 and exactly
        // one branch below runs.
        int n = Random.Range(0,3);	
        if(n == 0)
        {
            GetComponent<tk2dSprite>().SetSprite("鲨鱼1_03");	
        }
        if(n == 1)
        {
            GetComponent<tk2dSprite>().SetSprite("鲨鱼2_03");
                    
        }
        if(n == 2)
        {
            GetComponent<tk2dSprite>().SetSprite("鲨鱼3_03");		
        }	
        FishMoveUp();
    }

    void FishMoveUp()
    {
        iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, 0.2f, 0),
                                  "time", 0.3f,
                                  "oncomplete", "FishMoveDown",
                                  "oncompletetarget", gameObject
                                  ));	
    }
    void FishMoveDown()
    {
        iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0,-0.2f, 0),
                                  "time", 0.3f,
                                  "oncomplete", "Recycle_Fish",
                                  "oncompletetarget", gameObject
                                  ));	
    }
    void Recycle_Fish()
    {
        Destroy(gameObject);	
    }
}
