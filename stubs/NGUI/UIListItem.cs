// Stand-in for the UIDraggablePanel2 add-on's UIListItem: one row of the list, its object and index.
using UnityEngine;

public class UIListItem
{
	public GameObject Target;
	public int Index;
}
