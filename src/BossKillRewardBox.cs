/*
 * Runs the reward popup shown after a boss kill or a sword level-up: it shows a default reward,
 * may offer a video-ad bonus box, and counts down three seconds before claiming the default reward
 * itself. OnEnable closes the popup at once if type is empty; otherwise it schedules RewardPopUp
 * after 0.1 seconds and starts TimeCount. RewardPopUp fills the labels from table data chosen by
 * type and decides whether a video box appears with which multiplier, passing that choice to
 * BossKillRewardButton through bk_tag. OnDisable resets the buttons and the countdown, so type
 * must be set before each activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;

public class BossKillRewardBox : MonoBehaviour
{
    [SerializeField] private Transform Reward_boxParent;
    [SerializeField] private BossKillRewardButton Reward_Defalt;
    [SerializeField] private BossKillRewardButton Reward_Video;
    [SerializeField] private UISprite spr_vReward_Box;
    [SerializeField] private UILabel gold_defalt;
    [SerializeField] private UILabel potion_defalt;
    [SerializeField] private UILabel ston_defalt;
    [SerializeField] private UILabel label_timecnt;
    [SerializeField] private UILabel label_videoBoxName;
    [SerializeField] private UILabel bottomText;
    [SerializeField] private UILabel left_boxText;
    [SerializeField] private UISprite spr_box_l;
    [SerializeField] private UISprite spr_box_r;
    public string type = string.Empty;
    /// <summary>
    /// Seconds left on the countdown; reset to 3 both in OnDisable and in RewardPopUp.
    /// </summary>
    private int timeC = 3;
    

    /// <summary>
    /// Invoked by name 0.5 seconds after RewardPopUp disables both buttons, and
    /// BossKillRewardButton ignores clicks while disabled, so early taps are dropped.
    /// </summary>
    private void ButtonEnableTrue()
    {
        Reward_Defalt.enabled = true;
        Reward_Video.enabled = true;
    }

    private void OnDisable()
    {
        Reward_Defalt.enabled = false;
        Reward_Video.enabled = false;
        timeC = 3;
        label_timecnt.text = "3";
    }

    private void OnEnable()
    {
        // Any non-empty type other than "boss" or "swordLvUp" keeps the defaults: potion 1, ston 1
        // and a 10 percent video chance.
        if (type == string.Empty)
        {
            GameManager.gm.POPUP_CLOSE(gameObject,0);
            return;
        }
        Invoke("RewardPopUp", 0.1f);
        StartCoroutine(TimeCount());
    }

    private void RewardPopUp()
    {
        Reward_Defalt.enabled = false;
        Reward_Video.enabled = false;
        Invoke("ButtonEnableTrue", 0.5f);
        // This slot value is both the table index for sword level-up rewards and the argument for
        // the gold price shown below.
        int n_swUpslot = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",0));

        timeC = 3;
        float videoOutput = 10f;
        int potion = 1;
        int ston = 1;
        int rValnum = 0;
        if (type == "boss")
        {
            int boss_rValLen = GameDatabase.GetInstance().gInfoValue.GetTextFieldValueLenth("boss_kill_reward_potion");
            // The row index grows by 5 per map rotation and is clamped to the last row; with 3
            // rotations and a 10-row table, 15 is clamped to 9.
            rValnum = GameDatabase.GetInstance().gInfoValue.MapRotateCount() * 5;

            if (rValnum >= boss_rValLen)
            {
                rValnum = boss_rValLen - 1;
            }

            potion = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_potion")[rValnum]);
            ston = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_ston")[rValnum]);
            videoOutput = GameDatabase.GetInstance().gInfoValue.b_vbox;
            bottomText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[398];
            left_boxText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[397];
            spr_box_l.spriteName = "boss_kill_bos_0";
            spr_box_r.spriteName = "boss_kill_treasure_box";
        }
        else if (type == "swordLvUp")
        {
            // With the level-jump reward flag set, the previous slot's reward row and price are
            // used.
            if (GameManager.gm.LvJump10BoolReward)
            {
                n_swUpslot--;
            }
            potion = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdValp")[n_swUpslot]);
            ston = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdVals")[n_swUpslot]);
            videoOutput = GameDatabase.GetInstance().gInfoValue.s_vbox;
            bottomText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[399];
            left_boxText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[400];
            spr_box_l.spriteName = "sword_up_box0";
            spr_box_r.spriteName = "sword_up_box_m";
        }
        spr_box_l.MakePixelPerfect();
        spr_box_r.MakePixelPerfect();

        BigInteger change;
        // The gold shown comes from the sword reinforce price for n_swUpslot for both popup types.
        change = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(n_swUpslot);
        gold_defalt.text = GameManager.ConvertMoneyToString(change.ToString());

        GameManager.StringBuilderRemove();
        potion_defalt.text = GameManager.sb.Append("x").Append(potion).ToString();
        GameManager.StringBuilderRemove();
        ston_defalt.text = GameManager.sb.Append("x").Append(ston).ToString();


        int bonus = 1;
        // Random.Range with int bounds returns 0 to 99, so videoOutput acts as a percent: with 10,
        // values 0 to 9, or 10 chances in 100, offer the video box.
        int random_num = UnityEngine.Random.Range(0, 100);
        if (random_num < videoOutput)
        {
            if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
            {
                // A second roll picks the bonus: 0–2 gives 4 (3%), 3–9 gives 3 (7%), 10–44 gives 2
                // (35%) and 45–99 gives 1 (55%).
                int bonusShuffle = UnityEngine.Random.Range(0, 100);
                    
                if (bonusShuffle < 3)
                {
                    bonus = 4;
                }
                else if (bonusShuffle >= 3 && bonusShuffle <10)
                {
                    bonus = 3;
                }
                else if(bonusShuffle >= 10 && bonusShuffle <45)
                {
                    bonus = 2;
                }
                else if (bonusShuffle >= 45)
                {
                    bonus = 1;
                }
            }
        }
        else
        {
            bonus = 0;
        }
        int rewardTag = 2;
        // No video box: the button is hidden, the box parent is moved to x 60 and the method
        // returns.
        if (bonus == 0)
        {
            Reward_Video.bk_tag = BK_Tag.None;
            rewardTag = 0;
            Reward_boxParent.localPosition = new Vector3(60f, 0f, 0f);
            NGUITools.SetActive(Reward_Video.gameObject, false);
            return;
        }

        if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
        {
            Reward_Video.bk_tag = BK_Tag.None;
            rewardTag = 0;
            Reward_boxParent.localPosition = new Vector3(60f, 0f, 0f);
            NGUITools.SetActive(Reward_Video.gameObject, false);
            return;
        }
        string bkXName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[396];
        Reward_boxParent.localPosition = new Vector3(0f, 0f, 0f);

        NGUITools.SetActive(Reward_Video.gameObject, true);
        // The tag is one step above the bonus roll, so bonus 1 shows X2 and bonus 4 shows X5.
        switch (bonus)
        {
            case 1:
                label_videoBoxName.text = bkXName;
                Reward_Video.bk_tag = BK_Tag.X2;
                rewardTag = 2;
                break;
            case 2:
                label_videoBoxName.text = bkXName;
                Reward_Video.bk_tag = BK_Tag.X3;
                rewardTag = 3;
                break;
            case 3:
                label_videoBoxName.text = bkXName;
                Reward_Video.bk_tag = BK_Tag.X4;
                rewardTag = 4;
                break;
            case 4:
                label_videoBoxName.text = bkXName;
                Reward_Video.bk_tag = BK_Tag.X5;
                rewardTag = 5;
                break;
        }
    }

    /// <summary>
    /// Each pass waits one second, lowers timeC and updates the label, then starts a new copy of
    /// itself, so three passes take about three seconds. At zero it grants the default reward and
    /// closes the popup. Deactivating the object stops the running coroutine.
    /// </summary>
    IEnumerator TimeCount()
    {
        yield return new WaitForSeconds(1f);
        timeC = timeC - 1;
        label_timecnt.text = timeC.ToString();
        if (timeC <= 0)
        {
            GameManager.gm.BossKillReward(1,true);
            GameManager.gm.POPUP_CLOSE(gameObject,0);
            yield break;
        }
        StartCoroutine(TimeCount());
    }
}
