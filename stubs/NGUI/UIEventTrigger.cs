// Stand-in for NGUI's UIEventTrigger (blank scene): marks an object that forwards NGUI events; only found, never called.
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
}
