/*
 * Builds the making list with the five basic auras first, owned ones (field 1 above 0) before
 * unowned ones, followed by every special aura in order. The scroll panel fills rows on demand and
 * stores each row by aura number. MakingSelectBg uses this to highlight the aura the slot manager
 * has selected.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

public class MakingInit : MonoBehaviour
{
    [SerializeField] private UIDraggablePanel2 ud_panel2;
    [SerializeField] private int a_count;

    public MakingSlotMng making_sm;

    public List<int> haveMaking_CK = new List<int>();
    public List<int> noMaking_CK = new List<int>();
    public List<int> arrNum = new List<int>();
    public List<MakingInfo> arrMaking = new List<MakingInfo>();
   
    // Use this for initialization
    void Start ()
    {
        MakingListStart();
    }

    public void MakingListStart()
    {
        haveMaking_CK.Clear();
        noMaking_CK.Clear();
        arrNum.Clear();
        arrMaking.Clear();
        GameDatabase.GetInstance().OoraMakingValueDicIn();

        //aurora
        a_count = 5 + CsvRowAurora.GetAuroraSpecialCount();
        // arrMaking is pre-filled with nulls so that the panel callback can store rows by aura
        // number. Example: with only records 0 and 2 owned, the order is 0, 2, 1, 3, 4, then 5
        // onward.
        for (int i = 0; i < 5; i++)
        {
            arrMaking.Add(null);
            string data = GameDatabase.GetInstance().LoadMakingDicData(i);
            string[] dataArr = GameDatabase.GetInstance().MakingStringChangeArray(data);

            if (int.Parse(dataArr[1]) > 0)
            {
                haveMaking_CK.Add(i);
            }
            else
            {
                noMaking_CK.Add(i);
            }
        }

        for (int i = 0; i < haveMaking_CK.Count; i++)
        {
            arrNum.Add(haveMaking_CK[i]);
        }

        for (int i = 0; i < noMaking_CK.Count; i++)
        {
            arrNum.Add(noMaking_CK[i]);
        }

        for(int i = 5; i < CsvRowAurora.GetAuroraSpecialCount() + 5; i++)
        {
            arrMaking.Add(null);
            arrNum.Add(i);
        }
        //end: aurora
        
        InitMaking();

        MakingSelectBg();

        GameManager.making_popup.m_init.making_sm.MakingImteList();
    }

    void InitMaking()
    {
        // Rows at positions below 5 are always basic auras because those were listed first.
        ud_panel2.Init(a_count, delegate (UIListItem item, int index) {
            MakingInfo mkInfo = item.Target.GetComponent<MakingInfo>();
            mkInfo.SetData(arrNum[index], ( index < 5 ? "old" : "special"));

            this.arrMaking[arrNum[index]] = (mkInfo);
        });
    }

    public void MakingSelectBg()
    {
        a_count = 5 + CsvRowAurora.GetAuroraSpecialCount();
        if (arrMaking.Count > 0)
        {
            // Highlights the row whose aura number equals making_sm.idx and resets all the others.
            for (int i = 0; i < a_count; i++)
            {
                if (making_sm.idx == i)
                {
                    arrMaking[i].item_bg[0].spriteName = "POP-up-copy_45";    //text 선택된곳 이미지
                }
                else
                {
                    arrMaking[i].item_bg[0].spriteName = "POP-up-copy_34"; //리스트 이미지
                }
            }
        }
    }

    /// <summary>
    /// An idx of -1 matches no row, so no row stays highlighted after the list is disabled.
    /// </summary>
    private void OnDisable()
    {
        making_sm.idx = -1;
        MakingSelectBg();
    }
}
