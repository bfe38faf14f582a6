/*
 * Opens an illustration on click only when its userData5 entry is above zero.
 */
using UnityEngine;

public class IllustrationButton : MonoBehaviour {
	
	public int idx;
	
	
	void OnClick(){
		// idx counts from 1, so the entry and the opened illustration both use idx minus one.
		int data = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData5", idx - 1) );

		if(data > 0)
			GameManager.gm.IllustTapOpen(idx - 1, false, true);
	}
}
