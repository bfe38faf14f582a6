/*
 * Drives the relic screen. The point balance is stored at userData0 index 1 and is shown against
 * the price of the next relic draw; the draw button is enabled when the balance covers that price.
 * The screen also fills a scrolling list of 40 relic slots in a grouped order. Each relic's level
 * is stored at userData3 under the relic index, and "0" means the relic is not owned. An upgrade
 * goes through ReliceEvolutionUpNotic, which fills and opens a confirmation popup, and then
 * ReliceEvolutionUp, which checks the diamond and point costs and consumes diamonds. It then calls
 * RelicsLevelUp, which deducts the points, raises the level and sends the change to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class RebirthInit : MonoBehaviour
{
    [SerializeField] UIDraggablePanel2 ud_panel2;
    public UILabel Label_Rebirth_Point;
    [SerializeField] UIProgressBar rebPnt_pB;
    public ButtonMng rbt_Bmng;
    [SerializeField] UISprite rbt_Bmng_bg;

    [SerializeField] GameObject object_title;

    #region Relice_Level_Evolution

    [SerializeField] GameObject obj_ReliceEvolutionUp;
    [SerializeField] UISprite relie_icon;
    [SerializeField] UISprite relie_iconbg;
    [SerializeField] UILabel relice_notiText;
    [SerializeField] UILabel relice_price;
    [SerializeField] UILabel relice_dia;

    [SerializeField] RebirthInfoButton okBtn;

    #endregion

    /// <summary>
    /// Relic indices in display order; list row n shows relic list_rI_AddCnt[n].
    /// </summary>
    private List<int> list_rI_AddCnt = new List<int>();

    /// <summary>
    /// Indexed by relic index, not by row. Start fills it with 40 nulls, and rows write themselves
    /// in as they are bound, so unbound relics stay null.
    /// </summary>
    public List<RebirthInfo> tempReb = new List<RebirthInfo>();

    private void Start()
    {   
        // The slots must exist before RebirthPopOnRefresh binds rows, because binding writes to
        // tempReb[info.iiddxx].
        for(int i=0; i < 40; i++)
        {
            tempReb.Add(null);
        }

        RebirthPopOnRefresh();
    }
    /// <summary>
    /// Refreshes the balance and button each time the panel is shown. On the first enable this runs
    /// before Start, while tempReb is still empty, so its row refresh loop does nothing.
    /// </summary>
    void OnEnable()
    {
        RebirthSellCheck();
    }

    /// <summary>
    /// Returns silently without opening the popup when points are below rebirth_up_point[relicslv].
    /// The diamond cost is only displayed here and is checked later in ReliceEvolutionUp.
    /// </summary>
    public void ReliceEvolutionUpNotic(int relicslv, int idxxx, RebirthInfo rInfo)
    {
        long userDataDiamond = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        long needLevelUpPrice = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[relicslv]);

        if (userDataDiamond < needLevelUpPrice) return;

        long porNeedDia = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("val_relice_upDia")[relicslv]);

        // rebirth_name is read one past the relic index, so relic 0 uses entry 1.
        string relicName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[idxxx + 1];

        GameManager.sb.Remove(0, GameManager.sb.Length);
        // The icon sprite is top_buff_ followed by the relic index; for example, relic 5 gives
        // top_buff_5.
        relie_icon.spriteName = GameManager.sb.Append("top_buff_").Append(idxxx).ToString();
        relie_icon.MakePixelPerfect();

        // The background reflects the level the relic will have after the upgrade.
        relie_iconbg.spriteName = Relice.getInstance().EvolutionEffectBgName(relicslv + 1);

        // Hands the level, index and row to the confirm button.
        okBtn.nowLevel = relicslv;
        okBtn.idxxx = idxxx;

        string relice_text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[216];
        string[] relice_notiArr = new string[] { relicslv.ToString(), relicName };
        // etc_string entry 216 is a template filled with the current level and the relic name.
        relice_notiText.text = GameDatabase.GetInstance().StringChangeInput(relice_text, relice_notiArr);

        GameManager.StringBuilderRemove();

        // {0:n0} adds group separators in the current culture; for example, 12500 shows as " :
        // 12,500".
        relice_price.text = string.Format(" : {0:n0}", needLevelUpPrice);
        relice_dia.text = string.Format(" : {0:n0}", porNeedDia);
        okBtn.rInfo = rInfo;

        GameManager.gm.POPUP_OPEN(obj_ReliceEvolutionUp);
    }

    /// <summary>
    /// Does nothing while offline. Success needs both DiamondAll() &gt;= val_relice_upDia[relicslv]
    /// and points &gt;= rebirth_up_point[relicslv]. Otherwise a diamond shortfall is reported first
    /// (notice 73), then a point shortfall (notice 217), and the popup closes in either case.
    /// </summary>
    public void ReliceEvolutionUp(int relicslv, int idxxx, RebirthInfo rInfo)
    {
        if (!NetworkManager.Instance.InternetReachability())
        {
            return;
        }
        long needLevelUpPrice = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[relicslv]);

        long userDataDiamond = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        //원유석을 사용하기 전 다른부분에서 원유석을 소비한게 있는지 체크
        int porNeedDia = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("val_relice_upDia")[relicslv]);

        // The diamond balance for this check comes from DiamondAll, not from the stored userData0
        // entry.
        int porReturnUsingDia = GameDatabase.GetInstance().gInfoValue.DiamondAll();

        if (porReturnUsingDia >= porNeedDia && userDataDiamond >= needLevelUpPrice)
        {
            // The level-up effect plays on the row before the data changes.
            rInfo.rIb.lvup_eff.Play("lvup_eff_list");

            // Consumes porNeedDia through PSD_Counsume before RelicsLevelUp deducts the points.
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, porNeedDia, 0, false);

            RelicsLevelUp(relicslv, needLevelUpPrice, idxxx);
            GameManager.gm.POPUP_CLOSE(obj_ReliceEvolutionUp, 0);
        }
        else if (porReturnUsingDia < porNeedDia)
        {
            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
            GameManager.gm.POPUP_CLOSE(obj_ReliceEvolutionUp, 0);
        }
        else if (userDataDiamond < needLevelUpPrice)
        {
            GameManager.gm.NotiTextPopUp(217, null, ButtonTag.DiamondBuyTapMove, false, false);
            GameManager.gm.POPUP_CLOSE(obj_ReliceEvolutionUp, 0);
        }
       
    }

    public void RebirthBtnLevelUp()
    {
        RebirthSellCheck();
    }

    /// <summary>
    /// Rejects level 0 (not owned) and below. If the stored balance is zero or negative and the
    /// price is non-zero, it sets the balance to "0", refreshes the panel and stops without
    /// upgrading. Otherwise, for example, a price of 100 against a balance of 350 stores 250 and
    /// raises userData3[idxxx] from 3 to 4.
    /// </summary>
    public void RelicsLevelUp(int nowLevel, long lvupPric, int idxxx)
    {
        if (nowLevel < 1)
            return;

        if (!NetworkManager.Instance.InternetReachability())
        {
            return;
        }

        long userDataDiamond = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));

        if (userDataDiamond <= 0 && lvupPric != 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 1, "0");
            GameManager.equipInit_relic.RebirthSellCheck();

            return;
        }

        GameDatabase.GetInstance().DictionarySetData("userData0", 1, (userDataDiamond - lvupPric).ToString());
        GameDatabase.GetInstance().DictionarySetData("userData3", idxxx, (nowLevel + 1).ToString());

        // Recomputes relic data, refreshes the shown info and the relic panel held by
        // GameManager.equipInit_relic, and raises quest counter 14. It then sends the new level
        // and the user info to the server.
        GameDatabase.GetInstance().rDataReturn.RelicsIn();

        GameManager.gm.ViewInfoRefresh();
        GameManager.equipInit_relic.RebirthBtnLevelUp();

        //퀘스트 체크
        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(14);

        NetworkManager.Instance.RelicUpdateSender(idxxx, nowLevel + 1);

        NetworkManager.Instance.UserInfoSender();
    }


    /// <summary>
    /// Counts owned relics (userData3 not "0") across 40 slots and uses that count to index
    /// rebirth_all_cnt for the next draw price. The draw button is enabled only when the balance
    /// reaches that price and fewer than 40 relics are owned. For example, a balance of 500, a
    /// price of 400 and 12 relics owned give the label "500 / 400", an enabled button and a ratio
    /// of 1.25 for the bar.
    /// </summary>
    public void RebirthSellCheck()
    {
        int cnt_reli = 0;

        for (int i = 0; i < 40; i++)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
                cnt_reli++;
        }

        long userData_reliceBonusPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));

        // A negative stored balance is reset to "0" here, but the local copy keeps its value for
        // the rest of this pass.
        if (userData_reliceBonusPoint <= 0)
            GameDatabase.GetInstance().DictionarySetData("userData0", 1, "0");

        long sPotioNPrice = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_all_cnt")[cnt_reli]);

        int p_sPoCount = 0;

        long needLevelUpPrice_all = sPotioNPrice + p_sPoCount;

        GameManager.StringBuilderRemove();

        Label_Rebirth_Point.text = GameManager.sb.Append(string.Format("{0:n0}", userData_reliceBonusPoint))
            .Append(" / ")
            .Append(string.Format("{0:n0}", needLevelUpPrice_all))
            .ToString();

        if (userData_reliceBonusPoint >= needLevelUpPrice_all)
        {
            if (cnt_reli < 40)
            {
                rbt_Bmng.bt = ButtonTag.Rebirth_RndExtract;
                rbt_Bmng_bg.spriteName = "main3_07";
            }
            else
            {
                rbt_Bmng.bt = ButtonTag.None;
                rbt_Bmng_bg.spriteName = "main-copy_61";
            }
        }
        else
        {
            rbt_Bmng.bt = ButtonTag.None;
            rbt_Bmng_bg.spriteName = "main-copy_61";
        }

        float porintBar = (float)userData_reliceBonusPoint / (float)needLevelUpPrice_all;

        rebPnt_pB.value = porintBar;

        // Refreshes only rows whose bound relic index matches their slot and skips slots that were
        // never bound.
        for (int i = 0; i < tempReb.Count; i++)
        {
            if (tempReb[i] != null && i == tempReb[i].iiddxx)
            {
                tempReb[i].RefreshData();
            }
        }

    }
    
    /// <summary>
    /// Rebuilds the display order in groups. The groups are: owned relics below level 10, then
    /// levels 11 to 19, then level 10 where BoolEvolution is true, then level 20, then level 10
    /// where BoolEvolution is false, and finally relics that are not owned.
    /// </summary>
    public void RebirthPopOnRefresh()
    {
        RebirthSellCheck();

        list_rI_AddCnt = new List<int>();

        int allCount = 40;

        for (int i = 0; i < allCount; i++)
        {
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
            {
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i)) < 10)
                    list_rI_AddCnt.Add(i);
            }
        }

        for (int i = 0; i < allCount; i++)
        {
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
            {
                var level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
                if (level >= 11 && level < 20)
                {
                    list_rI_AddCnt.Add(i);
                }

            }
        }

        for (int i = 0; i < allCount; i++)
        {
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
            {
                var check = Relice.getInstance().BoolEvolution(i);
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i)) == 10
                    && check)
                {
                    list_rI_AddCnt.Add(i);
                }
            }
        }

        for (int i = 0; i < allCount; i++)
        {
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) == "20")
                    list_rI_AddCnt.Add(i);
            }
        }

        for (int i = 0; i < allCount; i++)
        {
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
            {
                var check = Relice.getInstance().BoolEvolution(i);
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i)) == 10
                    && !check)
                {
                    list_rI_AddCnt.Add(i);
                }
            }
        }

        for (int i = 0; i < allCount; i++)
        {
            if (!GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(i))
                list_rI_AddCnt.Add(i);
        }

        // Binds 40 rows. Each row shows the relic at its position in the order and registers
        // itself in tempReb under its own relic index.
        ud_panel2.Init(allCount, (UIListItem item, int index) => {
            var info = item.Target.GetComponent<RebirthInfo>();
            info.SetData(list_rI_AddCnt[index]);
            tempReb[info.iiddxx] = info;
        });
        // Scrolls the rebuilt list back to its start.
        ud_panel2.ResetPosition();
        
    }
}
