/*
 * Writes a Debug.Log line naming the handler whenever one of these NGUI input callbacks runs.
 */
using UnityEngine;

public class CCCCCC : MonoBehaviour
{
    void OnHoverOver()
    {
        Debug.Log("OnHoverOver");
    }

    void OnPress()
    {
        Debug.Log("OnPress");
    }

    void OnRelease()
    {
        Debug.Log("OnRelease");
    }

    void OnSelece()
    {
        Debug.Log("OnSelece");
    }

    void OnDeselect()
    {
        Debug.Log("OnDeselect");
    }
}
