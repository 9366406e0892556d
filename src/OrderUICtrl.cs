/*
 * Shows the three stored best scores on three text meshes each time the object is enabled, reading
 * Top1Score, Top2Score and Top3Score from SSWPrefs; Awake publishes the instance through the
 * static _instance.
 */
using UnityEngine;

public class OrderUICtrl : MonoBehaviour
{

    public tk2dTextMesh Top1ScoreText;
    public tk2dTextMesh Top2ScoreText;
    public tk2dTextMesh Top3ScoreText;

    public static OrderUICtrl _instance = null;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        ShowBestScroe(endUICtrl.Top1Score, endUICtrl.Top2Score, endUICtrl.Top3Score);	
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each score is read from SSWPrefs, written back under the same key, shown with a trailing
    /// space and committed so the text mesh updates.
    /// </summary>
    public void ShowBestScroe(int Top1Score, int Top2Score, int Top3Score)
    {
        Top1Score = SSWPrefs.GetInt("Top1Score");
        Top2Score = SSWPrefs.GetInt("Top2Score");
        Top3Score = SSWPrefs.GetInt("Top3Score");

        SSWPrefs.SetInt("Top1Score", Top1Score);
        SSWPrefs.SetInt("Top2Score", Top2Score);
        SSWPrefs.SetInt("Top3Score", Top3Score);

        Top1ScoreText.text = Top1Score + " ";
        Top2ScoreText.text = Top2Score + " ";
        Top3ScoreText.text = Top3Score + " ";

        Top1ScoreText.Commit();
        Top2ScoreText.Commit();
        Top3ScoreText.Commit();
    }
}
