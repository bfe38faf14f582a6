/*
 * Resets the draggable panel and shows ani on enable, then reveals every hidObj once the panel's
 * local y passes 50. Disabling hides them, clears the latch and hides ani.
 */
using UnityEngine;

public class Detail_Scrollview_objOnOff : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 upanel;
	[SerializeField]
	private Transform uPanelTrans;
	[SerializeField]
	private GameObject[] hidObj; //해당 오브젝트가 컨테이너 안으로 밀어넣을때
	bool selfTrue;

    [SerializeField]
    private GameObject ani;
    
	void OnEnable()
	{
		upanel.ResetPosition();

        NGUITools.SetActive(ani, true);
	}

	void OnDisable()
	{
		for (int i = 0; i < hidObj.Length; i++)
		{
			NGUITools.SetActive(hidObj[i], false);
		}

		selfTrue = false;
        NGUITools.SetActive(ani, false);
	}

	void Update()
	{
		// selfTrue latches, so the objects are switched on only once per enable.
		if (!selfTrue)
		{
			if (uPanelTrans.localPosition.y > 50f)
			{
				for (int i = 0; i < hidObj.Length; i++)
				{
					NGUITools.SetActive(hidObj[i], true);
				}

				selfTrue = true;
			}
		}
	}
}
