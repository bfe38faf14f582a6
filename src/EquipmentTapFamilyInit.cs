/*
 * Holds only a serialized reference to a draggable list panel, with no behavior of its own.
 */
using UnityEngine;

public class EquipmentTapFamilyInit : MonoBehaviour {

    [SerializeField]
    private UIDraggablePanel2 ud_panel2;   
    
}
