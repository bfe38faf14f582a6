/*
 * Handles clicks on a boss-kill reward button, acting on the bk_tag that BossKillRewardBox
 * assigns. Defalt grants the reward directly, each multiplier tag shows a rewarded ad whose key
 * names the multiplier and then closes the reward popup, and None does nothing. Clicks are ignored
 * while the component is disabled, which the popup uses to block early taps.
 */
using UnityEngine;

public class BossKillRewardButton : MonoBehaviour {
    public BK_Tag bk_tag;
    private int[] RewardValue;
    public int[] mRewardValue { get { return RewardValue; } set { RewardValue = value; } }
    private void OnClick()
    {
        // NGUI delivers OnClick by SendMessage, which still reaches disabled components, so this
        // check is what blocks clicks.
        if (!this.enabled) return;
        switch (bk_tag)
        {
            case BK_Tag.Defalt:
                GameManager.gm.BossKillReward(1,true);
                break;
            case BK_Tag.X2:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X2");
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject,0);
                break;
            case BK_Tag.X3:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X3");
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject,0);
                break;
            case BK_Tag.X4:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X4");
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject,0);
                break;
            case BK_Tag.X5:
                Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("bosskill_X5");
                GameManager.gm.POPUP_CLOSE(GameManager.bosskill_reward.gameObject,0);
                break;
        }
    }

}
