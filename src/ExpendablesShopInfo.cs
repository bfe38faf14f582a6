/*
 * Fills one consumable shop row from its index. The index builds the icon name, selects the name
 * and info from the shop_expend tables, and goes to the button. Literal "\n" sequences in the info
 * text become real line breaks.
 */
using UnityEngine;

public class ExpendablesShopInfo : cUIScrollListBase{

	[SerializeField]	private UISprite icon;
	[SerializeField]	private UILabel label_name;
	[SerializeField]	private UILabel label_info;
	[SerializeField]	private UILabel label_buyPrice;
	[SerializeField]	private ButtonMng bm;



	public void SetData(int idx){
		GameManager.StringBuilderRemove();
		icon.spriteName = GameManager.sb.Append("inapp_icon_expend_").Append(idx).ToString();

		GameManager.StringBuilderRemove();
		label_name.text = GameManager.sb.Append( GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[idx] ).ToString();

		label_info.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_info")[idx].Replace("\\n", "\n");
		
		bm.etcNumber = idx;
	}


}
