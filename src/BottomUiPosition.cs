/*
 * Each frame, sets this object's local position from whether GameManager.popup_Tap_LIST holds
 * entries: at origin with useObj hidden while any are open, otherwise at y -30 with useObj shown.
 */
using UnityEngine;

public class BottomUiPosition : MonoBehaviour
{
    [SerializeField]       private GameObject useObj;
    private                Transform t;

    private  Vector3[] tPos = new Vector3[] { Vector3.zero, new Vector3(0f, -30, 0f) };

    void Awake()
    {
        t = GetComponent<Transform>();
    }
    void Update()
    {
        if ( GameManager.popup_Tap_LIST.Count > 0 ) {
            // Comparing against the target first means the move and SetActive run only when the
            // state changes, not every frame.
            if ( t.localPosition != tPos[0] ) {
                t.localPosition = tPos[0];
                NGUITools.SetActive(useObj, false);
            }
        }
        else {
            if ( t.localPosition != tPos[1] ) {
                t.localPosition = tPos[1];
                NGUITools.SetActive(useObj, true);
            }
        }
    }
}
