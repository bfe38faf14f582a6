// Stand-in for the UIDraggablePanel2 add-on's cUIScrollListBase: base of the game's list-item scripts.
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
}
