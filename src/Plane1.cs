/*
 * Flies a plane left at plane1FlySpeed units per second. Once the plane passes x 1, a coroutine
 * waits 0.5 seconds and then drops one, two or three skydivers from where the plane is at that
 * moment. The plane is destroyed past x -10, on game over, or on return to title.
 */
using UnityEngine;
using System.Collections;

public class Plane1 : MonoBehaviour
{
    public PeopleController peoplePrefab;
    public float plane1FlySpeed = 2f;
    public bool isFirst ;

    void OnEnable()
    {
        GameEventManager.GameStart += GameStartEvent;
        GameEventManager.GameOver += GameOverEvent;
        // Reset on every enable, so each plane starts its drop coroutine only once.
        isFirst = true;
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
        Destroy(gameObject);
    }
    void Update()
    {
        if(BasicButtonManager.isReturnTitle)
        {
            Destroy(gameObject);
        }
        transform.Translate(Vector3.left*Time.deltaTime*plane1FlySpeed);
        if(transform.position.x <-10f)
        {
            Destroy(gameObject);
        }
        // StartCoroutine runs CreatPeople up to its first yield at once, so isFirst is cleared in
        // this same frame and the coroutine is not started twice.
        if(transform.position.x < 1f && isFirst)
        {

            StartCoroutine(CreatPeople());

        }
    }

    IEnumerator CreatPeople()
    {
        isFirst = false;
        yield return new WaitForSeconds(0.5f);

        // The int overload excludes 6, so index is 0 to 5: one skydiver with chance 1/2, two with
        // 1/3, three with 1/6.
        int index = Random.Range(0,6);
        if(index== 0)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
        }
        if(index== 1)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
        }
        if(index== 2)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
        }
        if(index== 3)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
            // The position is read again after each wait. At speed 2, the next skydiver appears
            // 0.4 units further left.
            yield return new WaitForSeconds(0.2f);
            peoplePrefab.Spawn(gameObject.transform.position);
        }
        if(index== 4)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
            yield return new WaitForSeconds(0.2f);
            peoplePrefab.Spawn(gameObject.transform.position);
        }
        if(index== 5)
        {
            peoplePrefab.Spawn(gameObject.transform.position);
            yield return new WaitForSeconds(0.2f);
            peoplePrefab.Spawn(gameObject.transform.position);
            yield return new WaitForSeconds(0.2f);
            peoplePrefab.Spawn(gameObject.transform.position);

        }
    }

}
