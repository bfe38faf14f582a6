/*
 * Drives a jewelry purchase panel with five offer slots. It tracks which slot is selected and
 * shows that jewel's icon, level name, ability text and buy price. It also manages a refresh
 * button that is free once NetworkManager's refresh timer reaches zero and otherwise shows a fixed
 * price. Refresh re-fills the five slot widgets in Jry_Purch_Info, rebuilds the refresh button and
 * starts the TimeCheck coroutine. TimeCheck redraws the countdown bar and HH:MM:SS label every
 * second. JewelryListShake clears the stored per-slot values and asks NetworkManager for a new
 * list.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System.Collections.Generic;

public class JewelryPurchaseInit : MonoBehaviour {

	/// <summary>
	/// Selection copied from the chosen slot's j_idx, j_lv and j_cnt; -1 in all three means nothing
	/// is selected.
	/// </summary>
	private int m_SelectIdx;
	private int m_SelectLv;
    private int m_SelectCnt;

    public int SelectIdx {
		get {
			return m_SelectIdx;
		}

		set {
			m_SelectIdx = value;
		}
	}

	public int SelectLv {
		get {
			return m_SelectLv;
		}

		set {
			m_SelectLv = value;
		}
	}

    public int SelectCnt {
        get {
            return m_SelectCnt;
        }

        set {
            m_SelectCnt = value;
        }
    }

    /// <summary>
    /// Slot widgets; Refresh indexes entries 0 to 4, so it needs at least five entries.
    /// </summary>
    public JewelryPurchaseInfo[] Jry_Purch_Info;

    [SerializeField] private JewelryButtonMng buy_jBm;
    [SerializeField] private UISprite spr_buy_jBm;
    [SerializeField] private UILabel lab_buy_jBm;

    [SerializeField] private UILabel lab_buy_price;
    [SerializeField] private UISprite spr_dia;

    [SerializeField] private JewelryButtonMng refresh_jBm;
    [SerializeField] private UISprite spr_refresh_jBm;
    [SerializeField] private UILabel lab_refresh_jBm;

    [SerializeField] private UILabel lab_refresh_price;
    [SerializeField] private UILabel lab_free_time;

    [SerializeField] private UIProgressBar progressBar_time;
    private float time = 0f;

    [SerializeField] private UISprite spr_select_icon;
    [SerializeField] private UILabel lab_lv_name;
    [SerializeField] private UILabel lab_info_text;

    [SerializeField] private GameObject obj_free_eff;

    /// <summary>
    /// first makes OnEnable skip rebuilding on the very first enable; Refresh checks userfirst
    /// before calling JewelryListRefresh.
    /// </summary>
    private bool first = false;
    private bool userfirst = false;

    private void OnEnable()
    {
        // On later enables the selection is cleared, then the refresh button and the buy label are
        // rebuilt.
        if (first)
        {
            NowSelectJewelryInfo(-1);
            JewelryListRefresh();

            BuyTap();
        }
        else
        {
            // The first enable only resets the selection and sets first, so the next enable
            // rebuilds the panel.
            SelectIdx = -1;
            SelectLv = -1;
            SelectCnt = -1;

            first = true;
        }
    }

    /// <summary>
    /// Sets the buy label and the price text. The price comes from JewelryBuyCount(SelectLv); no
    /// selected slot, or a count of -1, shows "x??".
    /// </summary>
    void BuyTap()
    {
        lab_buy_jBm.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[92];

        if (SelectSlot == -1)
        {
            lab_buy_price.text = "x??";
        }
        else
        {
            // int.Parse throws if the returned text is not an integer.
            int buyCount = int.Parse(GameDatabase.GetInstance().gInfoValue.JewelryBuyCount(SelectLv));
            if(buyCount != -1)
            {
                // Each use of the shared GameManager.sb is preceded by StringBuilderRemove.
                GameManager.StringBuilderRemove();
                lab_buy_price.text = GameManager.sb.Append("x").Append(buyCount).ToString();
            }
            else
            {
                lab_buy_price.text = "x??";
            }
        }
    }

    /// <summary>
    /// Fills the progress bar with remaining time divided by the limit. It shows HH:MM:SS while
    /// time remains, or 00:00:00 plus the free effect (turned on once) when it has run out. It then
    /// waits and starts itself again.
    /// </summary>
    IEnumerator TimeCheck()
    {
        long timeInCnt = NetworkManager.Instance.m_JryRefreshTime;

        // The 0.1 factors cancel in the ratio: 1800 remaining of a 3600 limit gives 180 / 360 =
        // 0.5.
        double vA = timeInCnt * 0.1f;
        double vB = NetworkManager.Instance.mJryLimitTime * 0.1f;
        progressBar_time.value = (float)(vA / vB);

        if(timeInCnt > 0)
        {
            TimeLabel(timeInCnt);
        }
        else
        {
            if(!obj_free_eff.activeSelf)
            {
                lab_free_time.text = "00:00:00";
                NGUITools.SetActive(obj_free_eff, true);
            }
        }

        yield return new WaitForSeconds(1f * Time.timeScale);
        StartCoroutine(TimeCheck());
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds. For example, 3725 gives 1, 2 and 5, shown as
    /// "01:02:05". Hours do not wrap, so 90000 shows "25:00:00".
    /// </summary>
    private void TimeLabel(long timeInCnt)
    {
        long h = (long)(timeInCnt / 3600);
        long m = (long)((timeInCnt % 3600) / 60);
        long s = (long)(timeInCnt % 60);

        lab_free_time.text = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }

    /// <summary>
    /// Index of the selected slot (0 to 4), or -1; set by NowSelectJewelryInfo and read by BuyTap.
    /// </summary>
    public int SelectSlot = -1;

    /// <summary>
    /// Counts how many of the five slots hold j_idx -1, then sets the refresh button. It is free
    /// when the timer is at or below zero; otherwise it shows a fixed x100 and TimeCheck is
    /// started.
    /// </summary>
    public void JewelryListRefresh()
    {
        int cnt = 0;
        for (int i = 0; i < 5; i++)
        {
            GameManager.StringBuilderRemove();
            string get_Slot_list = GameManager.sb.Append("jewelryBuyList").Append(i).ToString();

            // Path Jewelry_Data → JewelryBuy → jewelryBuyList{i} → j_idx; for example, slot 2
            // reads key "jewelryBuyList2".
            int get_idx = (int)GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"]
                                            .Obj["JewelryBuy"].Obj[get_Slot_list].Obj["j_idx"].Number;

            if (get_idx == -1)
            {
                cnt += 1;
            }
        }

        // When all five slots are empty and the timer has run out, the button becomes a free
        // refresh and the method returns early, leaving the effect, bar and time label unchanged.
        if(cnt == 5 && NetworkManager.Instance.m_JryRefreshTime <= 0)
        {
            userfirst = true;

            refresh_jBm.jb_tag = JewelryButtonTag.JewelryFreeRefresh;
            lab_refresh_jBm.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[91];

            lab_refresh_price.text = "FREE 1";

            userfirst = false;

            return;
        }

        if(NetworkManager.Instance.m_JryRefreshTime <= 0)
        {
            refresh_jBm.jb_tag = JewelryButtonTag.JewelryFreeRefresh;
            if(!obj_free_eff.activeSelf)
            {
                NGUITools.SetActive(obj_free_eff, true);
            }
            lab_refresh_jBm.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[91];
            lab_refresh_price.text = "FREE 2";

            progressBar_time.value = 0;
            lab_free_time.text = "00:00:00";
        }
        else
        {
            refresh_jBm.jb_tag = JewelryButtonTag.JewelryStonRefresh;
            lab_refresh_jBm.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[90];

            int nowRefresh = 100;

            GameManager.StringBuilderRemove();
            lab_refresh_price.text = GameManager.sb.Append("x").Append(nowRefresh).ToString();

            // A new TimeCheck is started each time this branch runs.
            StartCoroutine(TimeCheck());
        }
    }

    void Update () {
		
	}

    /// <summary>
    /// Type 2 first charges 100 through PSD_Counsume(0, cost). Every type then zeroes the stored
    /// keys jelewry_buy_slot0 to jelewry_buy_slot4 and sends the list request with the same type.
    /// </summary>
    public void JewelryListShake(int type)
    {
        if(type == 2)
        {
            int cost = 100;
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, cost);
            // 보석갱신 개수
        }

        for (int i = 0; i < 5; ++i)
        {
            GameManager.StringBuilderRemove();
            string get_Slot_list = GameManager.sb.Append("jelewry_buy_slot").Append(i).ToString();

            EncryptedPlayerPrefs.SetInt(get_Slot_list, 0);
        }

        NetworkManager.Instance.JewelryBuyListSender(type);
    }

    /// <summary>
    /// Clears the selection (default -1), redraws the five slots, and hides the free effect before
    /// JewelryListRefresh, so the effect comes back only if that method turns it on.
    /// </summary>
    public void Refresh()
    {
        NowSelectJewelryInfo();
        for (int i = 0; i < 5; ++i)
        {
            Jry_Purch_Info[i].SetData();
        }

        if(obj_free_eff.activeSelf)
        {
            NGUITools.SetActive(obj_free_eff, false);
        }
        if(!userfirst)
        {
            JewelryListRefresh();
        }
        // Draws the current remaining time at once, then TimeCheck keeps it updated.
        GameManager.jryPurchaseInit.TimeLabel(NetworkManager.Instance.m_JryRefreshTime);

        StartCoroutine(TimeCheck());
    }

    /// <summary>
    /// With a slot index, reads that slot's j_idx, j_lv and j_cnt and fills the icon, level name,
    /// ability text and an active buy button. It resets every other slot's highlight sprite to
    /// "No". With -1, it clears the selection and all highlights and grays out the buy button.
    /// </summary>
    public void NowSelectJewelryInfo(int j_idx = -1)
    {
        SelectSlot = j_idx;
        lab_buy_jBm.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[92];
        if(j_idx != -1)
        {
            for (int i = 0; i < Jry_Purch_Info.Length; i++)
            {
                if(i != j_idx)
                {
                    Jry_Purch_Info[i].spr_jry_select_icon.spriteName = "No";
                }
            }

            GameManager.StringBuilderRemove();
            string get_Slot_list = GameManager.sb.Append("jewelryBuyList").Append(j_idx).ToString();
            
            Boomlagoon.JSON.JSONObject jb_obj = GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"]
                                            .Obj["JewelryBuy"].Obj[get_Slot_list].Obj;

            SelectIdx = (int)jb_obj["j_idx"].Number;
            SelectLv = (int)jb_obj["j_lv"].Number;
            SelectCnt = (int)jb_obj["j_cnt"].Number;

            GameManager.StringBuilderRemove();
            // SelectIdx 2 and SelectLv 4 give the sprite name "jewelry_2_4".
            string get_Icon = GameManager.sb.Append("jewelry_").Append(SelectIdx).Append("_").Append(SelectLv).ToString();

            spr_select_icon.spriteName = get_Icon;

            GameManager.StringBuilderRemove();
            string get_idx_info = GameManager.sb.Append("jewelry_").Append(SelectIdx).ToString();

            string get_jry_info = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(get_idx_info)[SelectLv];

            GameManager.StringBuilderRemove();
            // The level is shown plus one: j_lv 0 shows "Lv1" followed by the name at
            // jry_idx_name[SelectIdx].
            string jry_lv_txt = GameManager.sb.Append("Lv").Append(SelectLv + 1)
                                .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[SelectIdx]).ToString();

            lab_lv_name.text = jry_lv_txt;

            GameManager.StringBuilderRemove();
            string get_jry_ability = GameManager.sb.Append("jewelry_ability_").Append(SelectIdx).ToString();

            int ability = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(get_jry_ability)[SelectLv]);

            // "\\n" is a literal backslash-n in the text data; it is turned into a real line
            // break. StringChangeInput then fills in the description line for this level and the
            // ability number.
            string get_changeInfo = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jewelry_ability_info_text")[SelectIdx].Replace("\\n", "\n");

            string[] get_changeInput = new string[]
            {
                get_jry_info, ability.ToString()
            };
            string set_changeInfo = GameDatabase.GetInstance().StringChangeInput(get_changeInfo, get_changeInput);

            lab_info_text.text = set_changeInfo;

            int buy_price = 100;
            int buy_price_dia = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));

            GameManager.StringBuilderRemove();
            lab_buy_price.text = GameManager.sb.Append("x").Append(buy_price).ToString();
            lab_buy_price.color = Color.white;
            spr_buy_jBm.spriteName = "main3_07";
            lab_buy_jBm.color = Color.white;
            spr_dia.spriteName = "diamond";

            // BuyTap runs last, so its JewelryBuyCount price replaces the x100 written above.
            BuyTap();
        }
        else
        {
            SelectIdx = -1;
            SelectLv = -1;
            SelectCnt = -1;

            for (int i = 0; i < Jry_Purch_Info.Length; i++)
            {
                Jry_Purch_Info[i].spr_jry_select_icon.spriteName = "No";
            }

            // With no selection, the gray colors and alternate sprites replace the active button
            // look.
            spr_dia.spriteName = "diamond_gray";
            spr_select_icon.spriteName = "No";
            lab_lv_name.text = string.Empty;
            lab_info_text.text = string.Empty;

            lab_buy_price.text = "x??";
            lab_buy_price.color = Color.gray;
            spr_buy_jBm.spriteName = "main-copy_61";
            lab_buy_jBm.color = Color.gray;
        }
    }
}
