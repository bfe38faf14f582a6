using UnityEngine;

/// <summary>
/// day dia box quest view position.
/// </summary>
public class DayDiaBoxQuestViewPosition : MonoBehaviour
{
    private Transform t = null;
    
    
    private Vector3[] tPos = new Vector3[2]
                            {
                                new Vector3(500.0f, 0.0f, 0.0f),
                                new Vector3(0.0f, 0.0f, 0.0f)
                            };

	// Use this for initialization
	void Awake () {
        t = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.popup_Tap_LIST.Count > 0)
        {
            if (t.localPosition != tPos[0])
            {
                t.localPosition = tPos[0];
            }
        }
        else
        {
            if (t.localPosition != tPos[1])
            {
                t.localPosition = tPos[1];
            }
        }
	}
}
