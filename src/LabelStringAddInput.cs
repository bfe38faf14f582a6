/*
 * At start, reads one text-table entry, passes it with AddInputStr through StringChangeInput and
 * shows the result.
 */
using UnityEngine;

public class LabelStringAddInput : MonoBehaviour
{
	[SerializeField]
	private int txt_number;

	[SerializeField]
	private UILabel aLabel;

	[SerializeField]
	private string[] AddInputStr;

	[SerializeField]
	private string stringDataName = "tap_text";

	private void Start()
	{
		string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.stringDataName)[this.txt_number];
		string text2 = GameDatabase.GetInstance().StringChangeInput(text, this.AddInputStr);
		this.aLabel.text = text2;
	}
}
