/*
 * Renders one slot of a scrollable material list in the making popup and turns a tap on it into a
 * selection on the shared MakingMaterialInit. SetData unpacks an object[] of {zero-based id,
 * count, type string}, stores a one-based m_Number, and picks an icon, a count label and a BTN
 * action for the type. NowSelectItem then highlights the slot if it matches the popup's current
 * selection. OnClick clears the previously highlighted frame kept in mm_init.sprite_NowIconLine,
 * writes the new selection into mm_init, shows the large icon and calls the matching info method.
 * The highlight is the sprite name "making_bg7", and "No" means blank.
 */
using UnityEngine;

public class MakingMaterialInfo : cUIScrollListBase
{
  /// <summary>
  /// Popup controller that OnClick writes the selection into. It also holds sprite_NowIconLine, the
  /// single highlighted frame shared by all slots. NowSelectItem reads the selection through
  /// GameManager.making_popup.mm_init instead of this field.
  /// </summary>
  public MakingMaterialInit mm_init;
  /// <summary>
  /// Action chosen by SetData from the type; OnClick switches on it. BTN.NONE, set by NoData or by
  /// an id of -1, matches no case there, so a tap does nothing.
  /// </summary>
  public BTN btn;
  [SerializeField]
  private UISprite sprite_Icon;
  [SerializeField]
  private UISprite sprite_IconLine;
  [SerializeField]
  private UILabel label_Cnt;
  /// <summary>
  /// Position of this slot in the list; RefSetData reuses it to refresh the slot in place.
  /// </summary>
  public int m_Index;
  /// <summary>
  /// One more than dataValue[0], so id 0 gives 1. OnClick and the text-table lookups subtract 1
  /// again to get back to the id.
  /// </summary>
  public int m_Number;
  public int m_Count;
  /// <summary>
  /// The string "null" marks an empty slot, and OnClick returns early for it.
  /// </summary>
  public string m_Type = string.Empty;

  /// <summary>
  /// Because SetData rewrites a slot's contents, the highlight is recomputed here from the popup's
  /// stored selection (type string plus number) instead of being kept on the slot.
  /// </summary>
  private void NowSelectItem(string m_Type, int idxddddd)
  {
    if (!(GameManager.making_popup.mm_init.now_mMaterialStr == m_Type))
    {
      this.sprite_IconLine.spriteName = "No";
    }
    else
    {
      // Box clicks store now_mMaterialNum as 0 while the slot number is id+1, so the number is
      // lowered by one before comparing. For example, a "dia_box" slot with id 0 has number 1,
      // which becomes 0 and matches.
      switch (m_Type)
      {
        case "mat_box":
        case "dia_box":
        case "jry_box":
          --idxddddd;
          break;
      }
      if (idxddddd == GameManager.making_popup.mm_init.now_mMaterialNum)
      {
        // Storing this frame lets the next click on any slot reset this highlight.
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
      }
      else
        this.sprite_IconLine.spriteName = "No";
    }
  }

  /// <summary>
  /// Reapplies data at the stored m_Index; dataValue has the same layout SetData expects.
  /// </summary>
  public void RefSetData(object[] dataValue)
  {
    this.SetData(dataValue, this.m_Index);
  }

  /// <summary>
  /// Expects dataValue[0] as an int id, [1] as an int count and [2] as a type string. Unboxing
  /// requires exactly these types, so a boxed long or a non-string at [2] throws
  /// InvalidCastException.
  /// </summary>
  public void SetData(object[] dataValue, int index)
  {
    this.m_Index = index;
    this.m_Number = (int) dataValue[0] + 1;
    this.m_Count = (int) dataValue[1];
    this.m_Type = (string) dataValue[2];
    // The highlight is decided before the type switch; for "null" the switch then blanks the frame
    // anyway.
    this.NowSelectItem(this.m_Type, this.m_Number);
    // Type strings not listed here leave the icon, label and btn from the previous SetData.
    switch (this.m_Type)
    {
      case "null":
        this.label_Cnt.text = string.Empty;
        this.sprite_Icon.spriteName = "No";
        this.sprite_IconLine.spriteName = "No";
        break;
      // Tickets and boxes share one pattern: an "x"+count label, a fixed icon and a dedicated BTN.
      // Box tiers map to icon suffixes c→0, b→1, a→2, s→3, ss→4, and OnClick passes the same index
      // to MaterialBoxInfo.
      case "fmy_ticket_b":
        // GameManager.sb is a shared builder, and every string built on it in this class is
        // preceded by a StringBuilderRemove call.
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mi_ticket_b";
        this.btn = BTN.fmy_ticket_b;
        break;
      case "fmy_ticket_p":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mi_ticket_p";
        this.btn = BTN.fmy_ticket_p;
        break;
      case "mat_box_c":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mat_box_0";
        this.btn = BTN.MatBox_c;
        break;
      case "mat_box_b":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mat_box_1";
        this.btn = BTN.MatBox_b;
        break;
      case "mat_box_a":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mat_box_2";
        this.btn = BTN.MatBox_a;
        break;
      case "mat_box_s":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mat_box_3";
        this.btn = BTN.MatBox_s;
        break;
      case "mat_box_ss":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "mat_box_4";
        this.btn = BTN.MatBox_ss;
        break;
      case "dia_box":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "dia_box";
        this.btn = BTN.DiaBox;
        break;
      case "jry_box":
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.sprite_Icon.spriteName = "jewelry_box";
        this.btn = BTN.JewelryBox;
        break;
      // Item and design share the label and button logic; only the icon source differs. An item
      // icon comes from the "mkSpr_list" table at m_Number-1, which is the id. A design icon is
      // "design_"+id, so id 3 gives "design_3".
      case "item":
      case "design":
        if (this.m_Type == "item")
        {
          GameManager.StringBuilderRemove();
          this.sprite_Icon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mkSpr_list")[this.m_Number - 1];
        }
        else if (this.m_Type == "design")
        {
          GameManager.StringBuilderRemove();
          this.sprite_Icon.spriteName = GameManager.sb.Append("design_").Append(dataValue[0]).ToString();
        }
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        // m_Number is 0 only when the id was -1. Such a slot gets BTN.NONE, so it can't be
        // selected.
        if (this.m_Number == 0)
        {
          this.btn = BTN.NONE;
          break;
        }
        this.btn = BTN.Select;
        break;
      // The icon index m_Number-1 equals the id, so id 2 gives "inapp_icon_expend_2".
      case "expend":
        GameManager.StringBuilderRemove();
        this.sprite_Icon.spriteName = GameManager.sb.Append("inapp_icon_expend_").Append(this.m_Number - 1).ToString();
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        if (this.m_Number == 0)
        {
          this.btn = BTN.NONE;
          break;
        }
        this.btn = BTN.ExpendSelect;
        break;
      // Unlike item, design and expend, dayDg_Item always gets BTN.Select with no check on the id.
      case "dayDg_Item":
        GameManager.StringBuilderRemove();
        this.sprite_Icon.spriteName = GameManager.sb.Append("day_dg_item_").Append(dataValue[0]).ToString();
        GameManager.StringBuilderRemove();
        this.label_Cnt.text = GameManager.sb.Append("x").Append(dataValue[1]).ToString();
        this.btn = BTN.Select;
        break;
    }
  }

  /// <summary>
  /// Each branch keeps the same order: reset the old frame, record the selection on mm_init, show
  /// the large icon, highlight this frame and store it as the current one, then call the mm_init
  /// method that fills in the details.
  /// </summary>
  private void OnClick()
  {
    if (this.m_Type == "null")
      return;
    switch (this.btn)
    {
      case BTN.Select:
        // No frame is stored before the first selection, hence the null check.
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        // BTN.Select covers three types, and the type string picks the branch; any other type
        // reaches the break below without selecting.
        if (this.m_Type == "item")
        {
          this.mm_init.now_mMaterialNum = this.m_Number;
          this.mm_init.now_mMaterialStr = "item";
          this.mm_init.sprite_SelectIcon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mkSpr_list")[this.m_Number - 1];
          // NGUI's MakePixelPerfect resizes the sprite to the new image's native size, since the
          // icons differ in size.
          this.mm_init.sprite_SelectIcon.MakePixelPerfect();
          GameManager.StringBuilderRemove();
          this.mm_init.label_SelectName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_mt")[this.m_Number - 1];
          this.sprite_IconLine.spriteName = "making_bg7";
          this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
          this.mm_init.MakingPossible(this.m_Number, "item");
          break;
        }
        if (this.m_Type == "design")
        {
          this.mm_init.now_mMaterialNum = this.m_Number;
          this.mm_init.now_mMaterialStr = "design";
          GameManager.StringBuilderRemove();
          this.mm_init.sprite_SelectIcon.spriteName = GameManager.sb.Append("design_").Append(this.m_Number - 1).ToString();
          this.mm_init.sprite_SelectIcon.MakePixelPerfect();
          // The displayed name is the "mk_na" entry at the id, joined by a space to etc_string
          // entry 334.
          string txtFileData1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[this.m_Number - 1];
          string txtFileData2 = GameDatabase.EtcStringLoad("etc_string", 334);
          GameManager.StringBuilderRemove();
          this.mm_init.label_SelectName.text = GameManager.sb.Append(txtFileData1).Append(" ").Append(txtFileData2).ToString();
          this.sprite_IconLine.spriteName = "making_bg7";
          this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
          this.mm_init.MakingPossible(this.m_Number, "design");
          break;
        }
        if (!(this.m_Type == "dayDg_Item"))
          break;
        this.mm_init.now_mMaterialNum = this.m_Number;
        this.mm_init.now_mMaterialStr = "dayDg_Item";
        GameManager.StringBuilderRemove();
        this.mm_init.sprite_SelectIcon.spriteName = GameManager.sb.Append("day_dg_item_").Append(this.m_Number - 1).ToString();
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        string txtFileData3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_add_item")[this.m_Number - 1];
        GameManager.StringBuilderRemove();
        this.mm_init.label_SelectName.text = GameManager.sb.Append(txtFileData3).ToString();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        // Item and design pass the one-based m_Number to MakingPossible, but this branch passes
        // the id (m_Number-1).
        this.mm_init.MakingPossible(this.m_Number - 1, "dayDg_Item");
        break;
      case BTN.fmy_ticket_b:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        // Tickets record number 0 and name the type by its icon. FamilyTicketInfo gets 0 for the b
        // ticket and 1 for the p ticket.
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mi_ticket_b";
        this.mm_init.sprite_SelectIcon.spriteName = "mi_ticket_b";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.FamilyTicketInfo(0);
        break;
      case BTN.fmy_ticket_p:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mi_ticket_p";
        this.mm_init.sprite_SelectIcon.spriteName = "mi_ticket_p";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.FamilyTicketInfo(1);
        break;
      case BTN.MatBox_c:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mat_box_c";
        this.mm_init.sprite_SelectIcon.spriteName = "mat_box_0";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        // MaterialBoxInfo gets the tier index that also suffixes the icon, from 0 for c up to 4
        // for ss.
        this.mm_init.MaterialBoxInfo(0);
        break;
      case BTN.MatBox_b:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mat_box_b";
        this.mm_init.sprite_SelectIcon.spriteName = "mat_box_1";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.MaterialBoxInfo(1);
        break;
      case BTN.MatBox_a:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mat_box_a";
        this.mm_init.sprite_SelectIcon.spriteName = "mat_box_2";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.MaterialBoxInfo(2);
        break;
      case BTN.MatBox_s:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mat_box_s";
        this.mm_init.sprite_SelectIcon.spriteName = "mat_box_3";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.MaterialBoxInfo(3);
        break;
      case BTN.MatBox_ss:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "mat_box_ss";
        this.mm_init.sprite_SelectIcon.spriteName = "mat_box_4";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.MaterialBoxInfo(4);
        break;
      case BTN.DiaBox:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "dia_box";
        // The selection panel uses the "_big" sprite, while the list slot shows "dia_box".
        this.mm_init.sprite_SelectIcon.spriteName = "dia_box_big";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.DiaBoxInfo();
        break;
      case BTN.JewelryBox:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        this.mm_init.now_mMaterialNum = 0;
        this.mm_init.now_mMaterialStr = "jry_box";
        this.mm_init.sprite_SelectIcon.spriteName = "jewelry_box_big";
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        this.mm_init.JewelryBoxInfo();
        break;
      case BTN.ExpendSelect:
        if ((Object) this.mm_init.sprite_NowIconLine != (Object) null)
          this.mm_init.sprite_NowIconLine.spriteName = "No";
        // Stores the one-based number but passes the id to InAppExpendInfo; for example, a slot
        // with id 2 stores 3 and requests 2.
        this.mm_init.now_mMaterialNum = this.m_Number;
        this.mm_init.now_mMaterialStr = "expend";
        GameManager.StringBuilderRemove();
        string str = GameManager.sb.Append("inapp_icon_expend_").Append(this.m_Number - 1).ToString();
        this.mm_init.sprite_SelectIcon.spriteName = str;
        this.mm_init.sprite_SelectIcon.MakePixelPerfect();
        this.mm_init.InAppExpendInfo(this.m_Number - 1);
        this.sprite_IconLine.spriteName = "making_bg7";
        this.mm_init.sprite_NowIconLine = this.sprite_IconLine;
        break;
    }
  }

  /// <summary>
  /// Blanks the slot. m_Type becomes empty rather than "null", so OnClick passes its early check,
  /// but BTN.NONE matches no case and nothing happens.
  /// </summary>
  public void NoData()
  {
    this.btn = BTN.NONE;
    this.m_Number = 0;
    this.m_Type = string.Empty;
    this.sprite_Icon.spriteName = "No";
    this.sprite_IconLine.spriteName = "No";
    this.label_Cnt.text = string.Empty;
  }
}
