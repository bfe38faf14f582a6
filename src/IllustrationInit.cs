/*
 * Drives the illustration collection screen. On enable it totals the star bonus, sorts the 152
 * entries into three groups and feeds the draggable panel, whose callback passes each cell's
 * 1-based index to IllustrationInfo.SetData. IllustReliceReward runs after a reward: it writes the
 * popup message, refreshes the view, recomputes the sword damage and the star total, then opens
 * the popup. The group lists are fields that are cleared and refilled on every refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class IllustrationInit : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel2 ud_panel2;
    [SerializeField]
    UILabel starallCnt;
    public UILabel label_maxAllDmg;
    [SerializeField]
    GameObject ReliceRewardPopUp;             // 리셀 보상 받은 팝업 
    [SerializeField]
    UILabel label_reliceText;
    [SerializeField]
    UILabel label_total_reliceText;

    [SerializeField]
    UILabel label_bottom_Text;

    /// <summary>
    /// The three group lists hold zero-based slots, and AllIllust joins them in group order to give
    /// the display order.
    /// </summary>
    List<int> CompleateIllust = new List<int>();
    List<int> CompleRewardIllust = new List<int>();
    List<int> UnfinishedIllust = new List<int>();
    List<int> AllIllust = new List<int>();

    bool init = false;
    void OnEnable()
    {
        IllustCompleateRefresh();
    }

    public void IllustCompleateRefresh()        // 일러스트 데이터를 가져와서 완성, 완성 후 보상 받음 , 미완성으로 리스트 분류 후 Init 시킨다.
    {
        // Recomputes the star total before the list is rebuilt, so the header uses the current
        // owned counts.
        StarAllCount();

        // 완성과 미완성으로 분류해서 정렬하고 해당 자료로 IllustrationInfo 보낸다.
        IllustStart();
        ud_panel2.ResetPosition();
    }

    void IllustStart()
    {
        CompleateIllust.Clear();                  CompleRewardIllust.Clear();                 UnfinishedIllust.Clear();                 AllIllust.Clear();
        // Catalog rows are read at a + 1 while user dictionaries use a, so slot 0 matches catalog
        // row 1.
        int AllCnt = 152;

        for (int a = 0; a < AllCnt; a++)
        {
            int iCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[a + 1]);

            // One-card entries: owned and unclaimed go first, owned with claim flag 1 go second,
            // and all others, including unowned ones, go to the unfinished group.
            if (iCnt == 1)
            {
                int rwd_Get = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", a));
                if(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", a)) >= 1 && rwd_Get == 0)
                {
                    CompleateIllust.Add(a);             // Compleat리스트에 넣어줌
                }
                else if(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", a)) >= 1 && rwd_Get == 1)
                {
                    CompleRewardIllust.Add(a);          // 보상 받은 고로 끝
                }
                else
                {
                    UnfinishedIllust.Add(a);            // 언피니쉬 리스트에 넣음
                }
            }
            else if (iCnt == 10)
            {
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", a)) >= 10)
                {
                    CompleateIllust.Add(a);             // Compleat리스트에 넣어줌
                }
                else if(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", a)) > 0)
                {
                    CompleRewardIllust.Add(a);          // Reward리스트에 넣어줌
                }
                else
                {
                    UnfinishedIllust.Add(a);
                }
            }
        }

        // The groups are joined in order and each group keeps ascending slots. E.g. slot 5
        // unclaimed, slot 2 claimed and slot 0 unowned give [5, 2, 0].
        for (int a = 0; a < CompleateIllust.Count; a++)
        {
            AllIllust.Add(CompleateIllust[a]);
        }
        for(int a = 0; a<CompleRewardIllust.Count; a++)
        {
            AllIllust.Add(CompleRewardIllust[a]);
        }
        for (int a = 0; a < UnfinishedIllust.Count; a++)
        {
            AllIllust.Add(UnfinishedIllust[a]);
        }
        
        int maxCnt = 152;
        // The panel is told there are 152 rows; each callback reads AllIllust at the row index and
        // adds 1 to get the 1-based index that SetData expects.
        ud_panel2.Init(maxCnt, (item, index) =>
        {
            IllustrationInfo illust = item.Target.GetComponent<IllustrationInfo>();
            illust.SetData(AllIllust[index] + 1);
        });
    }

    /// <summary>
    /// Fills and opens the reward popup; ill_number is used as a 1-based row into the catalog
    /// tables.
    /// </summary>
    public void IllustReliceReward(long r_point, int ill_number)                  // 리셀 보상 팝업 보여줄 것 
    {
        int cardCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[ill_number]);
        
        string us5Str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[316];          // 미공개검 데미지: 
        string us0Str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[317];          // % 상승

        string rlcStr1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[314];          // <color=#07bf7d> '
        string rlcStr12 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[315];          // </color>보상이 적립돼었습니다.

        // The message depends on the card count; with r_point 0 or another count the labels keep
        // their old text, but damage, totals and the popup still update.
        if (r_point > 0 && cardCnt == 10)
        {
            string rlcStr2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[313].Replace("\\n", "\n");    //' 팝업 포인트 모았다고 알려주는 \n + 200 \n 획득할 수 있는 화면
            string index_name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_name")[ill_number];
            GameManager.StringBuilderRemove();
            // "{0:n0}" adds group separators, e.g. 12000 becomes "12,000" under an English
            // culture.
            label_reliceText.text = GameManager.sb
                .Append(rlcStr1)
                .Append(index_name)
                .Append(rlcStr2)
                .Append(string.Format("{0:n0}", r_point))
                .Append(rlcStr12).ToString();              // 리셀 갯수를 보여줌


            // 뷰 인포를 리프레쉬 해줌
            GameManager.gm.ViewInfoRefresh();
            

            // The running total is read from userData0 slot 1 after the view refresh and shown
            // between texts 316 and 317.
            long rp = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
            GameManager.StringBuilderRemove();
            label_total_reliceText.text = GameManager.sb
                .Append(us5Str)
                .Append(string.Format("{0:n0}", rp))
                .Append(us0Str)
                .ToString();
            label_bottom_Text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[318];
        }
        else if (r_point > 0 && cardCnt == 1)
        {
            string rlcStr2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[319].Replace("\\n", "\n");    // 전 200장 미공개검 모았을 때
            string index_name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_name")[ill_number];
            GameManager.StringBuilderRemove();
            label_reliceText.text = GameManager.sb
                .Append(rlcStr1)
                .Append(index_name)
                .Append(rlcStr2)
                .Append(string.Format("{0:n0}", r_point))
                .Append(rlcStr12).ToString();              // 리셀 갯수를 보여줌

            
            // 뷰 인포를 리프레쉬 해줌
            GameManager.gm.ViewInfoRefresh();

            long rp = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
            GameManager.StringBuilderRemove();
            label_total_reliceText.text = GameManager.sb
                .Append(us5Str)
                .Append(string.Format("{0:n0}", rp))
                .Append(us0Str)
                .ToString();
            label_bottom_Text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[320];
        }
        

        // Sword damage and the star total are recomputed before the popup opens, so the screen
        // behind it is current.
        GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
        StarAllCount();

        GameManager.gm.POPUP_OPEN(ReliceRewardPopUp);
    }

    void StarAllCount()                     // 모든 별 갯수를 초기화 해줌
    {
        // Sum of owned copies times rating over all slots: 2 copies at rating 5 plus 1 at rating 3
        // gives 13, shown with "%".
        int maxCnt = 152;
        int allStarCnt = 0;
        for (int a = 0; a < maxCnt; a++)
        {
            int getCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", a));
            int rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[a + 1]);
            allStarCnt += getCnt * rating;
        }

        string plustStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[309];              // 최대공격력
        string strOcup = GameDatabase.EtcStringLoad("etc_string", 520);

        GameManager.StringBuilderRemove();
        label_maxAllDmg.text = GameManager.sb.Append(plustStr)
            .Append(allStarCnt).Append("%")
            .Append(strOcup)
            .Append(" ※")
            .ToString();
        starallCnt.text = allStarCnt.ToString();
    }
}
