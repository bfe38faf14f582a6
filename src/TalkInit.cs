/*
 * Builds the talk list with one row per chrt_talk entry after entry 0, which is skipped.
 */
using UnityEngine;

public class TalkInit : MonoBehaviour
{
    [SerializeField] UIDraggablePanel2 ud_panel2;
	// Use this for initialization
	void Start ()
    {
        int allCount = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk").Length - 1;

        ud_panel2.Init(allCount, (UIListItem item, int index) => {
            var info = item.Target.GetComponent<TalkInfo>();
            info.SetData(index);
        });
    }
}
