/*
 * Each time the object is enabled, calls SetData on every entry of its serialized array, in array
 * order.
 */
using UnityEngine;

public class ConsumeBuyList : MonoBehaviour {
    [SerializeField]
    private InAppExpendBuyPrefabInfo[] m_InAppExpendBuyPrefabInfo;

	// Use this for initialization
	void OnEnable () {
        SetData();
	}

    public void SetData()
    {
        for (int i = 0; i < m_InAppExpendBuyPrefabInfo.Length; i++)
        {
            m_InAppExpendBuyPrefabInfo[i].SetData();
        }
        
    }
}
