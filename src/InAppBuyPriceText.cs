/*
 * Fills this object's UILabel once at start with the price text GameDatabase returns for the
 * Inspector-set package name.
 */
using UnityEngine;

public class InAppBuyPriceText : MonoBehaviour
{
	[SerializeField]
	private UILabel text_label;

	[SerializeField]
	private string packgName;

	private void Start()
	{
		this.text_label = base.GetComponent<UILabel>();
		this.text_label.text = GameDatabase.GetInstance().InAppPriceText(this.packgName);
	}
}
