/*
 * A share-reward button whose behaviour depends on tap_type. Instances that are not "main"
 * subscribe to shrRwd while enabled and hide themselves when it fires. On each enable they show
 * the reward notice, or the no-reward notice when dayOfWeek is "completion". The "main" instance
 * subscribes to shr_main_On and shr_main_Off for its lifetime and tints its icon and label white
 * or gray, starting from the stored mainShareOnOff value.
 */
using UnityEngine;

public class ToDayShareRewardBtn : MonoBehaviour {

    [SerializeField] private string tap_type;
    [SerializeField] private UISprite spr_icon;
    [SerializeField] private UILabel lab_txt;
    [SerializeField] private GameObject obj_reward_notice;
    [SerializeField] private GameObject obj_noreward_notice;

	void OnEnable () {
        // Paired with the unsubscribe in OnDisable, so the hide handler is attached only while the
        // object is enabled.
        if(this.tap_type != "main")
            VoidDelegate.shrRwd += this.OBjectHide;

        string cDate = CsvData.GetInstance().GetEdata().dayOfWeek;

        if(cDate == "completion" && this.tap_type != "main"){
            NGUITools.SetActive(obj_reward_notice, false);
            NGUITools.SetActive(obj_noreward_notice, true);
        }
        else if(this.tap_type != "main"){
            NGUITools.SetActive(obj_reward_notice, true);
            NGUITools.SetActive(obj_noreward_notice, false);
        }

	}

	// Use this for initialization
	void Start () {

        if(this.tap_type == "main"){

            VoidDelegate.shr_main_On += MainShareOn;
            VoidDelegate.shr_main_Off += MainShareOff;
            
            int main_share_OnOff = CsvData.GetInstance().GetEdata().mainShareOnOff;

            // A value of 0 means on; any other value greys the button.
            if(main_share_OnOff == 0)
                MainShareOn();
            else
                MainShareOff();
        }

	}

    void OnDisable(){
        if(this.tap_type != "main")
            VoidDelegate.shrRwd -= this.OBjectHide;
    }

    /// <summary>
    /// The main handlers are removed here rather than in OnDisable, so they stay attached while the
    /// object is inactive.
    /// </summary>
    void OnDestroy(){
        if(this.tap_type == "main"){
            VoidDelegate.shr_main_On -= MainShareOn;
            VoidDelegate.shr_main_Off -= MainShareOff;
        }
    }

    public void OBjectHide(){
        NGUITools.SetActive(this.gameObject, false);
    }
 
    void MainShareOn(){
        
        this.spr_icon.color = Color.white;
        this.lab_txt.color = Color.white;
    }

    void MainShareOff(){
        
        this.spr_icon.color = Color.gray;
        this.lab_txt.color = Color.gray;    

    }

}
