/*
 * Shows one family member owned by the player as a scroll list row. SetData reads the player's
 * entry at the given index from FamilyClass.json_sv_data_family and looks up that member's static
 * info by its f_idx. It then fills the name, level, rating, speed, progress, upgrade price and the
 * state of the field and level-up buttons; index -1 shows the freeObj placeholder instead. While a
 * member is shown, Update recomputes the damage label on a timer, using the f_idx and f_use_idx
 * cached by the last SetData.
 */
using UnityEngine;
using NSharedTypeDatabase;
using P31RestKit;
using Boomlagoon.JSON;

/// <summary>
/// Equipment tap a family info.
/// </summary>
public class EquipmentTap_aFamilyInfo : cUIScrollListBase
{
	[SerializeField] private string jStr;
    [SerializeField]
    private UISprite spr_f_icon;
    [SerializeField]
    private UILabel label_f_lv_name;
    [SerializeField]
    private UILabel label_f_damage;
	[SerializeField]
	private UILabel label_f_spd;
    [SerializeField]
    private UILabel label_f_rating;
    [SerializeField]
    private UILabel label_f_ever_level;
    [SerializeField]
    private UILabel label_f_ability;
    [SerializeField]
    private UIProgressBar pBar_raffle_count;
    [SerializeField]
    private UILabel label_f_up_price;
    [SerializeField]
    private UISprite spr_up_bg;
    [SerializeField]
    private UISprite spr_up_bg2;
    [SerializeField]
    UILabel label_max_txt;
    [SerializeField]
    UISprite[] max;
    [SerializeField]
    UISprite max_bg;
    [SerializeField]
    UnityEngine.Color[] rating_color;
    [SerializeField]
    ButtonMng b_FieldSetGet;
    [SerializeField]
    ButtonMng b_Detail;
    [SerializeField]
    UISprite rating_text_bg;
    [SerializeField]
    EquipmentInfoButton b_moneyUpBtn;
    [SerializeField]
    UILabel l_set_get_field;
    [SerializeField]
    UISprite s_set_get_field_icon;
    [SerializeField]
    UISprite s_set_get_field_bg;
    [SerializeField]
    UILabel l_ever_maxLv;

    /// <summary>
    /// Row index into the player's family array; -1 means the placeholder row.
    /// </summary>
    [SerializeField]
	public int nIDX = 0;
    /// <summary>
    /// Family id taken from the player's entry, or -1 while the placeholder is shown; -1 stops the
    /// damage refresh.
    /// </summary>
    [SerializeField]
    int f_idx = 0;
    int f_use_idx = 0;

    public GameObject freeObj;
    public GameObject famitlyObj;

	/// <summary>
	/// Countdown to the next damage refresh.
	/// </summary>
	private float refTime = 1f;

    public void SetDataRefresh()
    {
        SetData(nIDX);
    }

	void Update()
	{
        if (f_idx == -1)
        {
            return;
        }

        // Time.deltaTime is already scaled, so the decrement is timeScale squared times real time:
        // at timeScale 2 the label refreshes about every 0.25 s of real time, and at 0 it stops.
        refTime -= Time.timeScale * Time.deltaTime;
		if (refTime < 0)
        {
            AtkDamage(f_use_idx);
            refTime = 1.0f;
		}
	}

    /// <summary>
    /// Damage starts from the base value in mFamilyDmg at f_idx. It is passed through
    /// FamilyDamageSkillForBigInteger with gInfoValue.xSkl_family_x and then formatted by
    /// ConvertMoneyToString.
    /// </summary>
    void AtkDamage(int fuse=0)
    {
        if (f_idx == -1)
        {
            return;
        }

        long fDam = GameDatabase.GetInstance().gInfoValue.mFamilyDmg[f_idx];
        ScottGarland.BigInteger result = GameManager.gm.FamilyDamageSkillForBigInteger((ScottGarland.BigInteger)fDam, GameDatabase.GetInstance().gInfoValue.xSkl_family_x);
        string strText = GameDatabase.EtcStringLoad("etc_string", 359);
        GameManager.StringBuilderRemove();
        label_f_damage.text = GameManager.sb.Append(strText).Append(GameManager.ConvertMoneyToString(result.ToString())).ToString();
    }
 
    public void SetData(int idx)
    {
        nIDX = idx;

        if(idx == -1)
        {
            f_idx = -1;

            // The objects are toggled only when the current state differs and freeObj is set;
            // without freeObj, famitlyObj is left as it is.
            if (freeObj != null && freeObj.activeSelf == false)
            {
                NGUITools.SetActive(freeObj, true);
                NGUITools.SetActive(famitlyObj, false);
            }

            return;
        }
        else
        {
            if (freeObj != null && freeObj.activeSelf==true)
            {
                NGUITools.SetActive(famitlyObj, true);
                NGUITools.SetActive(freeObj, false);
            }
        }


        JSONObject myGetF = FamilyClass.json_sv_data_family[idx].Obj;

        f_idx = int.Parse(myGetF["f_idx"].Str);
        int f_lv = int.Parse(myGetF["f_level"].Str);
        // maxLv caps the level-up button and ever_highLv sets the MAX badge for f_p_level; e.g. an
        // f_p_level of 10 or more shows MAX.
        int maxLv = 200;
        int ever_maxLv = int.Parse(myGetF["f_p_level"].Str);
        int ever_highLv = 10;

        GameManager.StringBuilderRemove();
        // The icon sprite is named by the bare family id; e.g. id 12 uses sprite "12".
        spr_f_icon.spriteName = GameManager.sb.Append(f_idx).ToString();
        if (spr_f_icon != null)
        {
            spr_f_icon.MakePixelPerfect();
        }

        JSONObject json_f_m_inform = FamilyClass.FamilyInfo(f_idx);

        string f_name = json_f_m_inform["f_name"].Str;
        int f_rating = int.Parse(json_f_m_inform["f_rating"].Str);
        float f_def = (float)json_f_m_inform["f_def_ability"].Number;

        // If the entry lacks f_use, the field button keeps its earlier look and f_use_idx keeps
        // the value from an earlier call.
        if (myGetF.ContainsKey("f_use"))
        {
            f_use_idx = int.Parse(myGetF["f_use"].Str);

            if (f_use_idx == 0)
            {
                l_set_get_field.text = GameDatabase.EtcStringLoad("etc_string", 492);
                s_set_get_field_icon.spriteName = "f_raffel_bat_1";
                s_set_get_field_bg.color = Color.white;
            }
            else
            {
                l_set_get_field.text = GameDatabase.EtcStringLoad("etc_string", 493);
                s_set_get_field_icon.spriteName = "f_raffel_bat_2";
                s_set_get_field_bg.color = Color.red;
            }
        }

        AtkDamage(f_use_idx);

        float intervalS;
		intervalS = FamilyClass.FmyAttackSpeed(f_rating, f_lv);
		// The value from FmyAttackSpeed is inverted before display; e.g. 0.5 is shown as 2.000
		// with the h/s suffix.
		intervalS = 1f / intervalS;

        //speed
		string spsp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[382];
        GameManager.StringBuilderRemove();
		label_f_spd.text = GameManager.sb.Append(spsp).Append(((float)intervalS).ToString("N3")).Append("h/s[-]").ToString();

        GameManager.StringBuilderRemove();
        label_f_lv_name.text = GameManager.sb.Append("Lv").Append(f_lv).Append(",").Append(f_name).ToString();
        
        string fr = GameDatabase.EtcStringLoad("etc_string", 489);
        string[] foutput = new string[] { FamilyClass.FamilyRatingAbphabet(f_rating).ToString() };
        string fr_change = GameDatabase.GetInstance().StringChangeInput(fr, foutput);

        label_f_rating.text = fr_change;

        // f_rating indexes rating_color directly, so rating_color needs an entry for every rating
        // value in use.
        label_f_rating.color = rating_color[f_rating];
        rating_text_bg.color = rating_color[f_rating];

        string fev = GameDatabase.EtcStringLoad("etc_string", 490);
        string[] fevoutput = new string[] { ever_maxLv.ToString() };
        string fev_change = GameDatabase.GetInstance().StringChangeInput(fev, fevoutput);

        label_f_ever_level.text = fev_change;

        label_f_ability.text = json_f_m_inform["f_ability_txt"].Str;

        int[] nowSt = FamilyClass.aNowCountState(myGetF, json_f_m_inform);

        // nowSt holds a current and a total count, e.g. {3, 4} gives 0.75; null fills the bar.
        if (nowSt != null)
        {
            pBar_raffle_count.value = (float)nowSt[0] / (float)nowSt[1];
        }
        else
        {
            pBar_raffle_count.value = 1.0f;
        }

        ScottGarland.BigInteger f_upPrice = FamilyClass.mUpPrice(f_lv);
        ScottGarland.BigInteger nowMyM = GameManager.GetAllMoney();
        // Compares all money against the price for the current level. This sprite choice stands
        // even when the max-level branch below blacks the background out.
        if (nowMyM < f_upPrice)
        {
            spr_up_bg.spriteName = "main-copy_61";
        }
        else
        {
            spr_up_bg.spriteName = "main3_07";
        }

        if (ever_maxLv >= ever_highLv)
        {
            l_ever_maxLv.text = "MAX";

            max[0].alpha = 1.0f;
            max[1].alpha = 1.0f;
        }
        else
        {
            l_ever_maxLv.text = string.Empty;

            max[0].alpha = 0.0f;
            max[1].alpha = 0.0f;
        }

        b_FieldSetGet.etcNumber = idx;
        b_Detail.etcNumber = idx;

        // At or above maxLv the level-up button tag is cleared and both numbers are set to -1.
        // Otherwise the button carries the row index and the family id for InventoryFamilyLvUp.
        if (f_lv >= maxLv)
        {
            max_bg.spriteName = "POP-up-copy_45";
            b_moneyUpBtn.equipB = EquipButtonTag.None;
            b_moneyUpBtn.etcNumber = -1;
            b_moneyUpBtn.etcNumber2 = -1;
            spr_up_bg.color = UnityEngine.Color.black;
            spr_up_bg2.color = UnityEngine.Color.black;
            label_f_up_price.text = string.Empty;
            label_max_txt.text = GameDatabase.EtcStringLoad("etc_string", 491);
        }
        else
        {
            max_bg.spriteName = "POP-up-copy_42";
            b_moneyUpBtn.equipB = EquipButtonTag.InventoryFamilyLvUp;
            b_moneyUpBtn.etcNumber = idx;
            b_moneyUpBtn.etcNumber2 = f_idx;
            spr_up_bg.color = UnityEngine.Color.white;
            spr_up_bg2.color = UnityEngine.Color.white;
            GameManager.StringBuilderRemove();
            label_f_up_price.text = GameManager.sb.Append(GameManager.ConvertMoneyToString(f_upPrice.ToString())).ToString();
            label_max_txt.text = string.Empty;
        }
    }
}
