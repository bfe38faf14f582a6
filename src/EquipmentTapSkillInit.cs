/*
 * Builds the equipment skill list once and keeps its rows current. Start binds each panel row to
 * an EquipmentTapSkillInfo with an id from a fixed order. OnEnable snapshots the skill levels and
 * redraws, and OnDisable passes that snapshot to GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentTapSkillInit : MonoBehaviour {
	
	[SerializeField]	private UIDraggablePanel2 ud_panel2;
	

	public GameObject[] SkillEvo_POPUP;
	public Evolution_KangTa[] evo_kangTa;
	public Evolution_Girgi[] evo_grigi;

	bool init = false;


	List<int> lslsls = new List<int>();
	//초기화
	void Start(){
		int k = GameDatabase.GetInstance().gInfoValue.EquipmentSkillCount;
		
		// Row 0 gets id 12, which uses the List_4 layout, followed by 4, 6, 5 and 7.
		// EquipmentSkillCount must not exceed these five ids.
		lslsls.Add(12);
		lslsls.Add(4);
		lslsls.Add(6);
		lslsls.Add(5);
		lslsls.Add(7);
		
		// Padding with nulls lets the bind callback store by index. Rows not yet bound stay null
		// and are skipped on refresh.
		for(int i = 0; i < k; i++){
			temp.Add(null);
		}
		
		ud_panel2.Init(k, (item, index) =>{
			EquipmentTapSkillInfo util = item.Target.GetComponent<EquipmentTapSkillInfo>();
			util.SetData(lslsls[index]);
			
			temp[index] = util;
			
		});
		init = true;

	}
	
	public List<EquipmentTapSkillInfo> temp = new List<EquipmentTapSkillInfo>();
	

	
	
	List<int> init_skill_level = new List<int>();

	void OnEnable(){
		// Unity calls OnEnable before Start on first activation, so nothing runs until Start has
		// bound the rows.
		if(!init)
			return;
		
		init_skill_level.Clear();//초기화
		
		// Records userData4 levels 0 to 12 as they stand when the tab opens. OnDisable passes this
		// list on.
		for(int i = 0; i < 13; i++){
			//userData4
			int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
			init_skill_level.Add(level);
		}
		
		EquipTapSkillRefresh();
	}
	
	//껐을 때
	void OnDisable(){
		GameManager.gm.SKillDataUpdate(init_skill_level);
	}
	
	public void EquipTapSkillRefresh(){
		int k = GameDatabase.GetInstance().gInfoValue.EquipmentSkillCount;
		
		for(int i = 0; i < temp.Count; i++){
			if(temp[i] != null)
				temp[i].RefreshData();
		}
		
		
		// After the rows, every skill_lac entry reloads its level atlas.
		for(int j = 0; j < GameManager.gm.skill_lac.Length; j++){
			GameManager.gm.skill_lac[j].GetSkillLevelAtlas();
		}
	}
	
	
	
	
}
