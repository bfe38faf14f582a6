/*
 * Builds five design rows in the making shop panel and redraws them on later activations.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingShopInit : MonoBehaviour {

    [SerializeField]
    UIDraggablePanel2 ud_panel2;

    bool first;

    List<int> tempMkDesignNumber = new List<int>();
    public List < MakingShopInfo> tempMkDesignMsi = new List<MakingShopInfo>();

    /// <summary>
    /// The first enable, before Start, is skipped because Start builds the rows; later enables
    /// redraw them.
    /// </summary>
    void OnEnable() {
		if (first) {
			SetDataRef();
		}
        first = true;
    }

    void Start() {
        for (int i = 0; i < 5; i++) {
            tempMkDesignNumber.Add(i);
        }
        StartSetData();
    }

    public void StartSetData() {
        int gSetCountAll = 5;
        ud_panel2.Init(gSetCountAll, (item, index) => {
            MakingShopInfo msi = item.Target.GetComponent<MakingShopInfo>();
            msi.SetData(index, "design");
            // Rows are appended in bind order, and SetDataRef uses each list position as the row
            // index.
            tempMkDesignMsi.Add(msi);
        });
    }

    public void SetDataRef() {
		for (int i = 0; i < tempMkDesignMsi.Count; i++) {
			tempMkDesignMsi [i].SetData (i, "design");
		}
    }
}
