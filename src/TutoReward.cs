/*
 * Animates a tutorial reward icon to a target and grants the reward on arrival. Start points
 * Target at GameManager.gm.ETC_GAMEOBJECT[1]. StartITween moves the object to Target's world
 * position over duration seconds, and iTween then calls DropPotioSton by name. DropPotioSton saves
 * reward[1] as the first or second PSD_Save amount for the codes "p" or "s", then hides the
 * object.
 */
using System.Collections;
using UnityEngine;

public class TutoReward : MonoBehaviour {

    public iTween.LoopType loopYype;

    // 월드 좌표에서 목표가 되는 곳
    public Transform Target;
    public string[] reward = new string[2];

    Hashtable tweenParam = new Hashtable();

    public iTween.EaseType easeType = iTween.EaseType.linear;

    public float duration = 0.25f;

    void Start()
    {
        Target = GameManager.gm.ETC_GAMEOBJECT[1].transform;
    }

    public void StartITween()
    {
        // The target position is read once when the tween starts, so later moves of Target are not
        // followed.
        Vector3 target_position = Target.position;

        tweenParam = new Hashtable();
        tweenParam.Clear();

       
        tweenParam.Add("easetype", easeType);
        tweenParam.Add("time", duration);

        tweenParam.Add("position", target_position);
       
        // iTween sends this callback by method name, so renaming DropPotioSton would stop the
        // reward from being granted.
        tweenParam.Add("oncomplete", "DropPotioSton");

        iTween.MoveTo(gameObject, tweenParam);
    }
   

    void DropPotioSton()
    {
        if (reward[0] == "p")
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(reward[1]), 0, 0, 0, true,true);
        }
        else if (reward[0] == "s")
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Save(0, int.Parse(reward[1]), 0, 0, true,true);
        }

        NGUITools.SetActive(gameObject, false);
    }
}
