/*
 * Two-tap reward popup. The first tap reveals the decoded diamond count and passes it to PSD_Save.
 * A later tap, accepted only after a half-second delay, refreshes the diamond display and closes
 * the popup. Enabling resets the count text and tap state.
 */
using UnityEngine;

public class DiamondRewardPopUp : MonoBehaviour{

	[SerializeField]
	private string RewardName;
	[SerializeField]
	private GameObject exp;
    [SerializeField]
    private GameObject obj_info;
    [SerializeField]
    private UILabel cnt;
    [SerializeField]
    private UISprite icon;

	int mclickCnt;
	public int clickCnt
	{
		get { return mclickCnt; }
		set { mclickCnt = value; }
	}

	string v_rewardCnt;
	public string rewardCnt
	{
		get { return v_rewardCnt; }
		set { v_rewardCnt = value; }
	}

	bool clickBool;
	void OnEnable(){
		cnt.text = "x1";
        clickCnt = 0;
		switch ( RewardName ) {
            case "diamond":
                icon.spriteName = "diabox";
                icon.MakePixelPerfect();
                break;
		}
	}

	void ClickTrue(){
		clickBool = true;
	}
	public void RewardClick(){
        
		if ( clickCnt == 0 ) {
			clickBool = false;
			// ClickTrue runs after 0.5 seconds; until then clickBool stays false and further taps
			// are ignored.
			Invoke( "ClickTrue", 0.5f );
			clickCnt = 1;
			NGUITools.SetActive( exp, true );
            icon.spriteName = "diamond_bigsize";
            icon.MakePixelPerfect();
            // rewardCnt must decode to integer text, or int.Parse throws before PSD_Save is
            // reached.
            int tmp_cnt = int.Parse(GameDatabase.DecodeString(rewardCnt));
            GameManager.StringBuilderRemove();
            cnt.text = GameManager.sb.Append("x").Append(tmp_cnt).ToString();
            
            GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, tmp_cnt, 0);
		} else if ( clickCnt >= 1 && clickBool == true ) {
			clickCnt = 0;
			GameManager.gm.MoneyViewRefresh( "diamond", true );
			GameManager.gm.POPUP_CLOSE( gameObject, 0 );
		}
	}
	void OnClick(){
		switch (RewardName) {
			case "diamond" :
				RewardClick();
                break;
		}
	}
}
