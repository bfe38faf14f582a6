/*
 * Fills the jewel scroll list from NewJewelryDataBase.JewelryInitList and shows an explanatory
 * popup built from four etc_string texts. The list is rebuilt on every enable except the first,
 * and on Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class SwordJewelryInit : MonoBehaviour
{
    [SerializeField] UIDraggablePanel2 ud_panel2;
    public SwordJewelryInfo Select_SwordJryInfo;
    bool first = false;

    [SerializeField] GameObject noti;
    [SerializeField]
    private UILabel lab_text1, lab_text2, lab_text3, lab_text4;

    public Dictionary<int, int[]> jryObjInfo = new Dictionary<int, int[]>();

    /// <summary>
    /// The first enable only sets the flag, so the list is not built at that point.
    /// </summary>
    void OnEnable()
    {
        if (first)
        {
            JewelryListInit();
        }
        else
        {
            first = true;
        }
    }

    public void Refresh()
    {
        JewelryListInit();
    }

    public void JewelryListInit()
    {
        JSONArray jTemp_okList = NewJewelryDataBase.JewelryInitList();
       

        ud_panel2.Init(jTemp_okList.Length, (UIListItem item, int index) => {
            var info = item.Target.GetComponent<SwordJewelryInfo>();
            info.SetData(jTemp_okList[index].Obj, index);
        });

        int nowJidx = GameManager.jryInit.SelectIdx;
        int nowLevel = GameManager.jryInit.SelectLv;

        int des_count = NewJewelryDataBase.GetCount(nowJidx, nowLevel);

        // The scroll position is reset only when the selected jewel's count is zero or less; while
        // the selection still exists, the view stays in place.
        if (des_count <= 0)
        {
            ud_panel2.ResetPosition();
        }
    }

    void UpdateCurrent()
    {
        ud_panel2.UpdateCurrentPosition();
    }

    public void NotiPopUp()
    {
        lab_text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[117];
        // Literal backslash-n sequences in the table text are turned into real line breaks.
        lab_text2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[118].Replace("\\n", "\n");
        lab_text3.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[119].Replace("\\n", "\n");
        lab_text4.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[120];

        GameManager.gm.POPUP_OPEN(noti);
    }
}
