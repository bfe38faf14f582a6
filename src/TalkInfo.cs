/*
 * Shows one numbered line of character talk; row idx uses chrt_talk entry idx + 1, so row 0
 * displays "1." followed by entry 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalkInfo : cUIScrollListBase
{

    [SerializeField] UILabel label_talk;

    public void SetData(int idx)
    {
        GameManager.sb.Remove(0, GameManager.sb.Length);

        label_talk.text = GameManager.sb.Append(idx + 1).Append(".")
            .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk")[idx + 1])
            .ToString();
    }
}
