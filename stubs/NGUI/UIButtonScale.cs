// Stand-in for NGUI's UIButtonScale (blank scene): scales a button on hover/press; nothing to animate here.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
