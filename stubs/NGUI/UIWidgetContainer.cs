// Stand-in for NGUI's UIWidgetContainer (blank scene): base of UIProgressBar.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
