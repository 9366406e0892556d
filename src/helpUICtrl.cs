/*
 * Pages through five help sprites with left and right buttons. Each enable resets the page to 1.
 */
using UnityEngine;

public class helpUICtrl : MonoBehaviour
{
	public tk2dUIItem left_button;
	public tk2dUIItem right_button;
	public int help_index;

	public tk2dSprite help1;
	public tk2dSprite help2;
	public tk2dSprite help3;
	public tk2dSprite help4;
	public tk2dSprite help5;

	void OnEnable()
	{
		help_index = 1;
		left_button.OnClick += LeftButtonEvent;
		right_button.OnClick += RightButtonEvent;
	}

	void OnDisable()
	{
		left_button.OnClick -= LeftButtonEvent;
		right_button.OnClick -= RightButtonEvent;
	}

	/// <summary>
	/// The checks run in rising order, so a page lowered by one never meets a later matching check.
	/// 3 becomes 2 and stops, and page 1 stays 1.
	/// </summary>
	void LeftButtonEvent()
	{
		if (help_index == 1) {
			help_index = 1;
		}
		if (help_index == 2) {
			help_index = 1;
		}
		if (help_index == 3) {
			help_index = 2;
		}
		if (help_index == 4) {
			help_index = 3;
		}
		if (help_index == 5) {
			help_index = 4;
		}
	}

	/// <summary>
	/// The checks run in falling order for the same reason, so 2 becomes 3 and stops, and page 5
	/// stays 5.
	/// </summary>
	void RightButtonEvent()
	{
		if (help_index == 5) {
			help_index = 5;
		}
		if (help_index == 4) {
			help_index = 5;
		}
		if (help_index == 3) {
			help_index = 4;
		}
		if (help_index == 2) {
			help_index = 3;
		}
		if (help_index == 1) {
			help_index = 2;
		}
	}

	void Start()
	{
		
	}

	/// <summary>
	/// Each frame, only the sprite for the current page is shown. An index outside 1–5 leaves the
	/// sprites as they were.
	/// </summary>
	void Update()
	{
		if (help_index == 1) {
			help1.gameObject.SetActive (true);
			help2.gameObject.SetActive (false);
			help3.gameObject.SetActive (false);
			help4.gameObject.SetActive (false);
			help5.gameObject.SetActive (false);
		}
		if (help_index == 2) {
			help1.gameObject.SetActive (false);
			help2.gameObject.SetActive (true);
			help3.gameObject.SetActive (false);
			help4.gameObject.SetActive (false);
			help5.gameObject.SetActive (false);
		}
		if (help_index == 3) {
			help1.gameObject.SetActive (false);
			help2.gameObject.SetActive (false);
			help3.gameObject.SetActive (true);
			help4.gameObject.SetActive (false);
			help5.gameObject.SetActive (false);
		}
		if (help_index == 4) {
			help1.gameObject.SetActive (false);
			help2.gameObject.SetActive (false);
			help3.gameObject.SetActive (false);
			help4.gameObject.SetActive (true);
			help5.gameObject.SetActive (false);
		}
		if (help_index == 5) {
			help1.gameObject.SetActive (false);
			help2.gameObject.SetActive (false);
			help3.gameObject.SetActive (false);
			help4.gameObject.SetActive (false);
			help5.gameObject.SetActive (true);
		}
	}
}
