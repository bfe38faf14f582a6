/*
 * Click target for rebirth rows. It acts on rebirthB, which the owning RebirthInfo row sets.
 * RebirthState stores level, index and cost for level-ups. Selling and evolution use nowLevel and
 * idxxx, stored the same way or by SellBtn.
 */
using UnityEngine;

public class RebirthInfoButton : MonoBehaviour
{
    public RebirthButtonTag rebirthB;
    public int nowLevel;
    public int idxxx;
    /// <summary>
    /// Cost handed over by RebirthState and passed unchanged to RelicsLevelUp.
    /// </summary>
    private long lvupPric;

    public Animation lvup_eff;

    public RebirthInfo rInfo;

    public void RebirthState(int lv, int idx, long lup) {
        nowLevel = lv;
        idxxx = idx;
        lvupPric = lup;
    }

    private void OnClick()
    {
        switch (rebirthB)
        {
            case RebirthButtonTag.None:
                break;
            case RebirthButtonTag.RebirthLevelUp:
                GameManager.equipInit_relic.RelicsLevelUp(nowLevel, lvupPric, idxxx);
                lvup_eff.Play("lvup_eff_list");
                break;
            case RebirthButtonTag.RebirthSell:
                // The sell price is worked out again at click time from the same two tables
                // RebirthInfo uses. It is passed with the RebirthRefound amount to
                // ReliceNoticPopUp.
                int stone_cnt = GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount;
                int sell_ston_cnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_sell_ston")[nowLevel - 1]);
                int s_cCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_cnt_sell_ston")[stone_cnt]);
                long ref_ston = GameDatabase.GetInstance().rDataReturn.RebirthRefound(nowLevel);
                GameManager.gm.ReliceNoticPopUp(idxxx, nowLevel, sell_ston_cnt + s_cCnt, ref_ston);
                break;
            case RebirthButtonTag.MaxLevel:
                //최대 레벨입니다.
                break;
            case RebirthButtonTag.EvolutionLevelUpNoti:
                // Both evolution handlers receive the owning row through rInfo, together with the
                // stored level and index.
                GameManager.equipInit_relic.ReliceEvolutionUpNotic(nowLevel, idxxx, rInfo);
                break;
            case RebirthButtonTag.EvolutionLevelUp:
                GameManager.equipInit_relic.ReliceEvolutionUp(nowLevel, idxxx, rInfo);
                break;
        }
    }
}
