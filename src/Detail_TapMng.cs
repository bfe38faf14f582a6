/*
 * Runs a tab bar. TapSelfTrue shows the tab whose name matches the given object and hides the
 * rest. TapState paints each button white when its tab is active and black otherwise.
 */
using UnityEngine;

public class Detail_TapMng : MonoBehaviour
{
    [SerializeField]
	private UISprite[] button_bg;
    [SerializeField]
	private UILabel[] button_txt;
    [SerializeField]
	private GameObject[] dTap;

	// Use this for initialization
	void OnEnable()
	{
		TapState();
	}

	void TapState()
    {
		for (int i = 0; i < dTap.Length; i++)
		{
			if (dTap[i].activeSelf)
			{
				button_bg[i].color = Color.white;
			}
			else
			{
				button_bg[i].color = Color.black;
			}
		}
	}

    public void TapSelfTrue(GameObject obj)
    {
		// An already active object is ignored, so repeated clicks on the open tab change nothing.
		if (!obj.activeSelf)
		{
			for (int i = 0; i < dTap.Length; i++)
			{
				if (dTap[i].name == obj.name)
				{
					NGUITools.SetActive(dTap[i], true);

					if (dTap[i].GetComponent<UIDraggablePanel2>())
					{
						dTap[i].GetComponent<UIDraggablePanel2>().ResetPosition();
					}
				}
				else
				{
					NGUITools.SetActive(dTap[i], false);
				}
			}

			TapState();
		}
    }

}
