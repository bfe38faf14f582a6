using UnityEngine;

public class ExpendablesShopInit : MonoBehaviour {

	[SerializeField]	private UIDraggablePanel2 ud_panel2;
	
	private static UIDraggablePanel2.ChangeIndexDelegate of;
	
	void Start(){
		// A fixed count of four rows, with each row index passed straight on as the item index.
		int k = 4;
		ud_panel2.Init(k, (item, index) =>{
			ExpendablesShopInfo util = item.Target.GetComponent<ExpendablesShopInfo>();
			util.SetData(index);	
		});	
	}

}
