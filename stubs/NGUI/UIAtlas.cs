// Stand-in for NGUI's UIAtlas (blank scene): a sprite atlas, no texture here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
