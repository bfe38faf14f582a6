/*
 * Sets a label once at start to one entry of a game text table, chosen by table name and index.
 */
using System;
using UnityEngine;

public class LabelStringAdd : MonoBehaviour
{
	[SerializeField]
	private int dataStr_num;

	[SerializeField]
	private UILabel text_label;

	[SerializeField]
	private string dataStr_name = "tap_text";

	private void Start()
	{
		// Both spellings of the intro name go to IntroTextLoad; any other name is read from the
		// text file data.
		if (this.dataStr_name == "introText" || this.dataStr_name == "introtext")
		{
			this.text_label.text = GameDatabase.GetInstance().IntroTextLoad(this.dataStr_num);
		}
		else
		{
			// Literal backslash-n pairs become real line breaks, so "A\nB" in the data shows on
			// two lines.
			string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.dataStr_name)[this.dataStr_num].Replace("\\n", "\n");
			this.text_label.text = text;
		}
	}
}
