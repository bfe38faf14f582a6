/*
 * Sets up the making popup with its four tab panels; tab 3 is the one that starts open.
 */
using UnityEngine;

public class MakingPopUp : MonoBehaviour {

    public UIPanel[] panel_making;
    public UISprite[] panel_making_BtnSpr;
    public UILabel[] panel_makinr_label;

    public MakingInit m_init;
    public MakingMaterialInit mm_init;
    public MakingSelectInit ms_init;
    public MakingHihgStonInit mhs_init;

    public Color[] rating_color;

    public int lastTap;

    void Awake()
    {
        // All four panels are made fully opaque, then only index 3 stays active. Each array needs
        // at least four elements for the fixed indices here and in Start.
        panel_making[0].alpha = 1f;
        panel_making[1].alpha = 1f;
        panel_making[2].alpha = 1f;
        panel_making[3].alpha = 1f;
        for (int i = 0; i < panel_making.Length; i++)
        {
            if (i == 3)
            {
                NGUITools.SetActive(panel_making[i].gameObject, true);
            }
            else
            {
                NGUITools.SetActive(panel_making[i].gameObject, false);
            }
        }
    }

	void Start () {
        // Tab 3 gets a white button and a white label with a black outline; the other tabs get the
        // reverse.
        panel_making_BtnSpr[0].color = Color.black;
        panel_making_BtnSpr[1].color = Color.black;
        panel_making_BtnSpr[2].color = Color.black;
        panel_making_BtnSpr[3].color = Color.white;

        panel_makinr_label[0].color = Color.black;
        panel_makinr_label[0].effectColor = Color.white;
        panel_makinr_label[1].color = Color.black;
        panel_makinr_label[1].effectColor = Color.white;
        panel_makinr_label[2].color = Color.black;
        panel_makinr_label[2].effectColor = Color.white;
        panel_makinr_label[3].color = Color.white;
        panel_makinr_label[3].effectColor = Color.black;
    }

}
