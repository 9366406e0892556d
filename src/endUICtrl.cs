/*
 * Shows the end-of-game panel with rescued count, death count, score and best score, and slides it
 * in from y=12 on each enable. ShowTopScore merges the new score into three stored ranks and
 * rewrites the labels.
 */
using UnityEngine;

public class endUICtrl : MonoBehaviour
{
	public tk2dTextMesh saveNumText;
	public tk2dTextMesh dieNumText;
	public tk2dTextMesh nowScoreText;
	public tk2dTextMesh bestScoreText;
	public static int Top1Score;
	public static int Top2Score;
	public static int Top3Score;

	public static endUICtrl _instance;
	void Awake()
	{
		_instance = this;
		saveNumText.text = GameController.saveNUm + " 人";
		dieNumText.text = GameController.deathNum + " 人";
		nowScoreText.text = GameController.score + " 分";
		bestScoreText.text = Top1Score + " 分";
	}

	void OnEnable()
	{
		transform.position = new Vector3 (0f, 12f, 0f);

		iTween.MoveTo (gameObject, new Vector3 (0f, 0f, 0f), 1.5f);
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f,
			"delay", 0.5f,
			"position", new Vector3 (0f, 0f, 0f)));

	}

	/// <summary>
	/// Example: stored 100, 80, 50 with new score 90 gives max12=100, min12=80, max3Now=90 and
	/// min3Now=50. That makes Top1=100, min12&lt;max3Now gives Top2=90, and Top3=max(80,50)=80. The
	/// lowest of the four values is dropped.
	/// </summary>
	public void ShowTopScore(int nowScore)
	{
		Top1Score = CYVETOPrefs.GetInt ("Top1Score");
		Top2Score = CYVETOPrefs.GetInt ("Top2Score");
		Top3Score = CYVETOPrefs.GetInt ("Top3Score");

		// max12 and min12 order the old top two; max3Now and min3Now order the old third and the
		// new score.
		int max12 = Mathf.Max (Top1Score, Top2Score);
		int min12 = Mathf.Min (Top1Score, Top2Score);
		int min3Now = Mathf.Min (Top3Score, nowScore);
		int max3Now = Mathf.Max (Top3Score, nowScore);
		Top1Score = Mathf.Max (max12, max3Now);
		if (max12 >= max3Now) {
			if (min12 >= max3Now) {
				Top2Score = min12;
				Top3Score = max3Now;
			} else if (min12 < max3Now) {
				Top2Score = max3Now;
				Top3Score = Mathf.Max (min12, min3Now);
			}
		} else if (max12 < max3Now) {
			if (min3Now > max12) {
				Top2Score = min3Now;
				Top3Score = max12;
			} else if (min3Now <= max12) {
				Top2Score = max12;
				Top3Score = Mathf.Max (min12, min3Now);
			}
		}
		CYVETOPrefs.SetInt ("Top1Score", Top1Score);
		CYVETOPrefs.SetInt ("Top2Score", Top2Score);
		CYVETOPrefs.SetInt ("Top3Score", Top3Score);

		saveNumText.text = GameController.saveNUm + " 人";
		dieNumText.text = GameController.deathNum + " 人";
		nowScoreText.text = nowScore + " 分";
		bestScoreText.text = Top1Score + " 分";
		bestScoreText.Commit ();
	}

}
