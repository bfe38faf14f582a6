/*
 * Fills one row of the equipment skill list. SetData turns a skill id into a text slot, then sends
 * id 12 to List_4 and ids 4 to 7 to List_0123. Both paths read player values from GameDatabase
 * user data and table files, and test an upgrade price against the userData0 value at index 4.
 * From that they set the icon, labels, backgrounds and equipBtn for one of three states:
 * upgradable, capped, or short on that value. List_0123 also picks which evolution button shows
 * and keeps the row locked until the player level reaches the skill's threshold.
 */
using UnityEngine;

public class EquipmentTapSkillInfo : cUIScrollListBase{

	//UserDataList - Item
	[SerializeField]	private UISprite sprite_icon;
	/// <summary>
	/// Only indices 0 and 3 are written: 0 changes with each state, and 3 becomes "No" when nothing
	/// can be bought.
	/// </summary>
	[SerializeField]	private UISprite[] sprite_bg;
	/// <summary>
	/// The code also writes index 6 (the stat text) and index 7 (the text under the level bar), so
	/// the array needs at least eight labels.
	/// </summary>
	[SerializeField]	private UILabel[] label_equipment;	//0 - v_level / 1 - Contents / 2 - Inventory item Lv Up Price / 3 - level Max / 4 - 진화 필요 LV / 5- 스킬 진화 문구, 
	//Button - Lv Up
	[SerializeField]	private EquipmentInfoButton equipBtn;
	[SerializeField]	private UIAtlas[] uAtlas;		//0 - icon / 1 - bg


	//진화 버튼
	[SerializeField]	private EquipmentInfoButton equipEvo_change;
	//스킬 재료
	[SerializeField]	private EquipmentInfoButton equipEvo_Up;

	[SerializeField]	private UISprite[] sprite_equipEvo;
	[SerializeField]	private UILabel[] label_equipEvo;


	string dataNamedd;
	string equipNamedd;


	//인덱스
	public int idxx;
	/// <summary>
	/// The text slot for the current id. It indexes equipTap_text1, equipTap_skill_name and the
	/// default icon name, and it picks branches in List_0123.
	/// </summary>
	public int text_dixx;

	[SerializeField]	private Color[] mColor;

	//MAX인 경우 비활성화팡함숭
	[SerializeField]	private UISprite[] sprite_maxLv;

	//스킬 딜레이 타임
	float delayTime = 0;


	//좋은색
	[SerializeField]	private Color[] color_priceTxt;

	/// <summary>
	/// Rebuilds the row from the id stored by the last SetData, so changes to user data since then
	/// show up.
	/// </summary>
	public void RefreshData(){
		SetData(idxx);
	}


	public void SetData(int idx){
		// Stored first because both list builders read idxx instead of taking a parameter.
		idxx = idx;


		// Ids 4, 5, 6 and 7 map to slots 0 to 3, and id 12 maps to slot 4. Any other id leaves
		// text_dixx at its previous value.
		switch(idx){
		case 4: text_dixx = 0; break;
		case 5: text_dixx = 1; break;
		case 6: text_dixx = 2; break;
		case 7: text_dixx = 3; break;
		case 12: text_dixx = 4; break;
		}

		// Slot 4 has its own layout, and slots 0 to 3 share List_0123.
		if(text_dixx == 4){
			List_4();	
		}else{
			List_0123();
		}

	}


	//4번 리스트 돈주머니
	void List_4(){
		// The userData0 value at index 4 is the amount tested against price. The userData4 value
		// at index 12 is the level shown on this row and also indexes the price table.
		int currentlv = 	int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
		int attackLv = 	int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
		// Indexed directly by attackLv, so the table needs an entry for every level up to the cap.
		int price = 	int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[attackLv]);

		string text = GameDatabase.EtcStringLoad("etc_string", 549);					//공격력 x %
		

		string[] attackstring = new string[]{2.ToString()};
		
		// Below level 100 the template argument is "2" and the first icon is used. From 100 on it
		// is "5" with the second icon, and exactly 100 also calls GameManager's icon refresh.
		if(attackLv < 100){
			sprite_icon.spriteName = "icon_skill_info_4_1";
			attackstring[0] = 2.ToString();
		}else{
			//돈스피어 최대치 100 시 환각아이콘으로 전환
			if(attackLv == 100) GameManager.gm.FPO_IconButtoNRefresh();
			
			sprite_icon.spriteName = "icon_skill_info_4_2";
			attackstring[0] = 5.ToString();
		}

		// The etc_string 549 template and the one-element attackstring array both go to
		// StringChangeInput.
		label_equipment[1].text = GameDatabase.GetInstance().StringChangeInput(text, attackstring);
		
		equipBtn.etcNumber = 4;

		// Example: held 300, price 250, level 40, cap 200 gives haveitem true and kmaxlv false, so
		// the first branch runs.
		bool haveitem = (currentlv >= price) ? true : false;
		bool kmaxlv = (attackLv >= GameDatabase.GetInstance().gInfoValue.EquipmentAttackMaxLv ) ? true : false;
		
		//상점 - 돈스피어 파워업 업그레이드 가능
		if(haveitem && !kmaxlv){
			// Only this branch calls EquipSkillBtnInfo and arms the button. The short-on-value
			// branch leaves equipB as it was.
			equipBtn.EquipSkillBtnInfo(idxx);
			
			equipBtn.equipB = EquipButtonTag.InvenroryItemLvUp;
			
			
			// GameManager.sb is one shared builder, so it is emptied before each label is built.
			GameManager.sb.Remove(0, GameManager.sb.Length);
			label_equipment[2].text = GameManager.sb.Append("x").Append(price).ToString();
			label_equipment[2].color = Color.white;
			label_equipment[2].effectColor = color_priceTxt[0];
			
			sprite_maxLv[0].alpha = 0;
			sprite_maxLv[1].alpha = 0;



			
			equipBtn.BtnSpr.spriteName = "main3_07";
			equipBtn.BtnSpr_img.spriteName = "main-copy_14";
			
			sprite_bg[0].spriteName = "POP-up-copy_45";
			sprite_bg[3].spriteName = "main-copy_39";
			
			sprite_bg[0].spriteName = "POP-up-copy_45";
			
			sprite_maxLv[0].alpha = 0;
			sprite_maxLv[1].alpha = 0;

			
		}else if(kmaxlv){//공격력 증가 업데이트 최대치 도달. 상점창 공격력 증가 비활성화
			// The first branch already excludes the cap, so a capped row lands here whatever
			// amount is held.
			equipBtn.equipB = EquipButtonTag.None;
			
			sprite_maxLv[0].alpha = 1;
			sprite_maxLv[1].alpha = 1;
			
			sprite_bg[0].spriteName = "POP-up-copy_45";
			
			label_equipment[2].text = string.Empty;
			label_equipment[7].text = string.Empty;

			equipBtn.BtnSpr.spriteName = "No";
			equipBtn.BtnSpr_img.spriteName = "No";
			
			sprite_bg[3].spriteName = "No";
			
			
			sprite_bg[0].spriteName = "POP-up-copy_45";
			
			sprite_maxLv[0].alpha = 1;
			sprite_maxLv[1].alpha = 1;

		}else{//인벤토리에 재료 부족. 업글 불가.
			// The level is under the cap but the held amount is below price. The price still
			// shows, with the second outline colour.
			sprite_maxLv[0].alpha = 0;
			sprite_maxLv[1].alpha = 0;
			
			sprite_bg[0].spriteName = "POP-up-copy_42";
			
			GameManager.sb.Remove(0, GameManager.sb.Length);
			label_equipment[2].text = GameManager.sb.Append("x").Append(price).ToString();
			
			label_equipment[2].effectColor = color_priceTxt[1];
			
			equipBtn.BtnSpr.spriteName = "main-copy_61";
			equipBtn.BtnSpr_img.spriteName = "main-copy_15";
			
			sprite_bg[0].spriteName = "POP-up-copy_34";
			
			sprite_maxLv[0].alpha = 0;
			sprite_maxLv[1].alpha = 0;
		}
		
		string text2 = GameDatabase.EtcStringLoad("tap_text", 325);						//XX 등급 착용 시
		GameManager.StringBuilderRemove();
		// Example: level 37 gives "LV37, " followed by the tap_text 325 text.
		label_equipment[0].text = GameManager.sb.Append("LV").Append(attackLv ).Append(", ").Append(text2).ToString();
		//(레벨 xx, 스킬 명)
		
		string _2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[373];//"공격력 x " //373
		string _3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];//증가      //374

		//돈 공격력
		float skillPct = (GameDatabase.GetInstance().gInfoValue.mSkillPercent[4] * 100);
		
		GameManager.StringBuilderRemove();
		// mSkillPercent[4] times 100, formatted with N0 (no decimals, group separators), so 2.5
		// shows as 250.
		label_equipment[6].text = GameManager.sb.Append(_2).Append(skillPct.ToString("N0")).Append(_3).ToString();
		//공격력 x  (2,5\n배) 증가
		
		sprite_icon.MakePixelPerfect();
		
		// List_4 has no locked state, so label 5 never carries an unlock level here.
		label_equipment[5].text = string.Empty;
	}


	/// <summary>
	/// Handles ids 4 to 7. It reads level, price and unlock state, builds the multiplier line, lets
	/// the evolution region choose buttons and icon, then applies one of four states: locked,
	/// capped, upgradable or short.
	/// </summary>
	void List_0123(){		
		int currentlv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));		//현재 유저 레벨
		int currentKkanLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));	//보유한 돈 정보 갱신
		// This level indexes both the price table and the delay table, and it picks every level
		// band below.
		int NumberOfLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", idxx));			//현재 스킬 레벨
		int price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[NumberOfLevel]); //레벨업 구매 비용

		// Example: a table price of 120 becomes 240 before the haveitem test.
		if(idxx == 6 || idxx ==7)
			price *= 2;//유리 망치: 5-10 catch 폭발 단가도 2배가 되도록 조정

		// delayTime is a field, and only slots 0 and 2 load a new value. It is printed only for
		// ids 4 and 6, which map to exactly those slots.
		if(text_dixx == 0 || text_dixx == 2)
			delayTime = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[NumberOfLevel]);

		// Slots 0 and 2 can rise by Equipment_KG_EvoMaxLevel above EquipmentSkillMaxLv. For ids 4
		// and 6, the cap test below compares this against the level plus evo_addLevel.
		int maxLv = GameDatabase.GetInstance().gInfoValue.EquipmentSkillMaxLv + GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel;
		//유리눈 망치 따로 예외 처리 한다
		if(text_dixx == 1 || text_dixx == 3)
			maxLv = GameDatabase.GetInstance().gInfoValue.EquipmentAttackMaxLv;
		
		//해당하는 스킬 3,4,5,6 이 획득했느냐
		string pp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[372];
		
		bool sGet = false;
		bool haveitem = false;
		// The unlock test needs player level of at least 10, 25, 55 or 80 for ids 4, 5, 6 and 7.
		// Each etcNumber set here equals the id's text slot.
		switch(idxx){
		case 4:
			if(currentlv >= 10)
				sGet= true;
			else 
				sGet = false;

			equipEvo_change.etcNumber = 0;
			equipBtn.etcNumber = 0;
			break;
		case 5:
			if(currentlv >= 25)
				sGet = true;
			else 
				sGet = false;

			equipBtn.etcNumber = 1;
			break;
		case 6:
			if(currentlv >= 55)
				sGet = true;
			else 
				sGet = false;

			equipEvo_change.etcNumber = 2;
			equipBtn.etcNumber = 2;
			break;
		case 7:
			if(currentlv >= 80)
				sGet = true;
			else 
				sGet = false;
			
			equipBtn.etcNumber = 3;
			
			break;
		}

		// Uses the doubled price for ids 6 and 7.
		if(currentKkanLv >= price)
			haveitem = true;

		
		//스킬 텍스트 정보 뿌리기
		int idxxtext = 0;
		string textValue = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipTap_text1")[text_dixx];		//해당 스킬 타입 얻기 최초 문장(XX 등급 착용시)
		
		string data = string.Empty;
		string dataM = string.Empty;
		
		// data is the multiplier suffix for the level band. In slots 0 and 2, level 100 with the
		// userData0 value 0 gives x10, level 100 with value 1 gives x15, and level 50 with value 1
		// gives an empty suffix.
		switch (text_dixx) {
		case 0:
			idxxtext = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));		//돈스피어 barrage 디쇼 언락 조건
			GameManager.StringBuilderRemove();

			if(NumberOfLevel <= 100 && idxxtext == 0)
				data = GameManager.sb.Append(" x10").Append(pp).ToString();		//1~100 레벨 구간
			else if(NumberOfLevel >= 100 && NumberOfLevel <= 200)
				data = GameManager.sb.Append(" x15").Append(pp).ToString();		//100 ~ 200
			
			dataM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[377];//"(1.5초 마다 발사)"
			break;
		case 1:
			idxxtext = 0;//유리눈 망치

			GameManager.StringBuilderRemove();
			// Slots 1 and 3 ignore userData0. Level 100 already falls in the higher band, and a
			// level above 200 leaves data empty.
			if(NumberOfLevel <100)
				data = GameManager.sb.Append(" x2").Append(pp).ToString();		//1~100 레벨 구간
			else if(NumberOfLevel >= 100 && NumberOfLevel <= 200)
				data = GameManager.sb.Append(" x4").Append(pp).ToString();		//100~200 레벨 구간
			
			dataM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[378];	//"(2.0초 마다 발사)"
			break;
		case 2:
			idxxtext = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));			//돈스피어 카툰 디쇼 언락 조건
			GameManager.StringBuilderRemove();
			
			if(NumberOfLevel <= 100  && idxxtext == 0)
				data = GameManager.sb.Append(" x10").Append(pp).ToString();		//1~100 레벨 구간
			else if(NumberOfLevel >= 100 && NumberOfLevel <= 200)
				data = GameManager.sb.Append(" x15").Append(pp).ToString();		//100 ~ 200
			
			dataM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[377];//"(1.5초 마다 발사)"
			break;
		case 3:
			idxxtext = 0;//유리 망치
			GameManager.StringBuilderRemove();
			
			if(NumberOfLevel <100)
				data = GameManager.sb.Append(" x5").Append(pp).ToString();		//1~100 레벨 구간
			else if(NumberOfLevel >= 100 && NumberOfLevel <= 200)
				data = GameManager.sb.Append(" x10").Append(pp).ToString();		//100~200 레벨 구간
			
			dataM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[378];//"(2.0초 마다 발사)"
			break;
		}

		//시전 스킬
		bool sNameSwitch = false;
		string sNameM = string.Empty;
		

		GameManager.StringBuilderRemove();
		// The label text is the slot sentence, then the multiplier suffix, then the
		// firing-interval text, in that order.
		label_equipment[1].text = GameManager.sb.Append(textValue).Append(data).Append(dataM).ToString();					//(CX등급 착용 시 / 공격력 X 5 배 증가). (2.3초 마다 X 발사)


		// findCode is the userData0 index holding the evolution value: 29 for slot 0, 30 for slot
		// 2, and -1 for slots 1 and 3. For slots 0 and 2 it matches idxxtext.
		int findCode = -1;

		//CANON 레벨 확인
		switch(text_dixx){
		case 0: findCode = 29; break;
		case 1: findCode = -1; break;
		case 2: findCode = 30; break;
		case 3: findCode = -1; break;
		}
		
		int canon_upLv = -1;
		
		if(findCode != -1)
			canon_upLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", findCode));
		
		// For findCode 29, a canon_upLv of 1 or 2 selects userData4 index 8 or 9. For findCode 30
		// it selects 10 or 11. Any other value, including 0, leaves fulIdx at -1.
		int fulIdx = -1;
		//이번 스킬에 해당되는 정수값을 얻기
		switch(findCode){
		case 29: 
			switch(canon_upLv){
			case 1: fulIdx = 8; break;
			case 2: fulIdx = 9; break;
			}
			break;
		case 30: 
			switch(canon_upLv){
			case 1: fulIdx = 10; break;
			case 2: fulIdx = 11; break;
			}
			break;
		case 31: fulIdx = -1; break;
		case 32: fulIdx = -1; break;
		}
		
		int evo_addLevel = 0;
		int skill_addValue = 0;
		//해당 스킬의 정수값을 기반으로 다른 스킬값을 검사한다
		if(fulIdx != -1){
			// A nonzero skill_addValue counts as a recorded evolution in the branches below.
			skill_addValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", fulIdx));		//SKILL ID 값 8,9,10,11 - note _ setPlayerInfo.gameDatabase
		}
		
		
		
		#region 진화
		///		강화 스킬 구매 버튼 활성화
		///	1.해당 스킬이 활성화되어있을 때
		///	2.해당 스킬이 해금되었고
		///	3.강화조건을 충족했을 때
		
		//1단 레벨에 해당될 때 : 스킬 달성 상태가 아니고 해당 슬롯의 레벨이 100이 안될 때
		if(NumberOfLevel < 100 && fulIdx == -1){//재료확인 (스킬 소환체 레벨이 100이 안되고,,,,)
			// Under level 100 with no selected entry, both evolution buttons are hidden and the
			// slot's default icon is used. Under 100 with fulIdx set, none of the three branches
			// runs, and the icon and buttons keep their earlier state.
			equipEvo_Up.etcNumber = -1;
			
			equipEvo_change.equipB = EquipButtonTag.None;
			
			NGUITools.SetActive(equipEvo_change.gameObject, false);
			NGUITools.SetActive(equipEvo_Up.gameObject , false);

			if(text_dixx == 1){
				sprite_icon.spriteName = "lmIcon_x2_def";
			}else if(text_dixx == 3){
				sprite_icon.spriteName = "lmIcon_x5_def";
			}else{
				GameManager.StringBuilderRemove();
				sprite_icon.spriteName = GameManager.sb.Append("equipTap_skill_").Append(text_dixx).ToString();	
			}

			
			sprite_icon.MakePixelPerfect();
		}//스킬 소환체 레벨 100 이고, 진화 타입 검사(스킬 획득 X)
		else if(NumberOfLevel == 100 && skill_addValue == 0 && idxxtext == 0){//Skill_Update
			if(text_dixx == 0 || text_dixx == 2){//1,2단계
				equipEvo_Up.etcNumber = text_dixx;
				//UPDATE
				string s1 = string.Empty;
				string s2 = string.Empty;
				
				switch(findCode){
				case 29:
					s1 = "skill_one_up_1";
					s2 = "skill_one_up_2";
					break;
				case 30:
					s1 = "skill_twoo_up_1";
					s2 = "skill_twoo_up_2";
					break;
				}
				equipEvo_Up.BtnSpr_img.spriteName = s1;
				equipEvo_Up.BtnSpr_img2.spriteName = s2;

				equipEvo_Up.BtnSpr_img.MakePixelPerfect();
				equipEvo_Up.BtnSpr_img2.MakePixelPerfect();

				NGUITools.SetActive(equipBtn.gameObject, false);
				NGUITools.SetActive(equipEvo_change.gameObject , false);
				NGUITools.SetActive(equipEvo_Up.gameObject , true);

				GameManager.StringBuilderRemove();
				sprite_icon.spriteName = GameManager.sb.Append("equipTap_skill_").Append(text_dixx).ToString();
			}else 
				if(text_dixx == 1 || text_dixx == 3){
				NGUITools.SetActive(equipBtn.gameObject, true);
				NGUITools.SetActive(equipEvo_change.gameObject , false);
				NGUITools.SetActive(equipEvo_Up.gameObject , false);				
				
				if(text_dixx == 1){
					sprite_icon.spriteName = "lmIcon_x4_evo";
				}else if(text_dixx == 3){
					sprite_icon.spriteName = "lmIcon_x10_evo";
				}
			}
			

			sprite_icon.MakePixelPerfect();

		}else {
			//2단계 확장 시 : 2단 확장 스킬 획득
			if(NumberOfLevel >= 100){
				// A recorded evolution sets sNameSwitch, so label 0 later uses sNameM.
				// evo_addLevel comes from userData4 at index 8, 9, 10 or 11, chosen by findCode
				// and the value 1 or 2. Example: findCode 29 with value 2 reads tap_text 172 and
				// userData4 index 9.
				if(skill_addValue > 0 || idxxtext > 0){
					
					sNameSwitch = true;
					
					NGUITools.SetActive(equipBtn.gameObject, false);
					NGUITools.SetActive(equipEvo_change.gameObject , true);
					equipEvo_change.equipB = EquipButtonTag.SkillEvolutionUp;
					
					NGUITools.SetActive(equipEvo_Up.gameObject , false);
					
					int iconidx = 0;
					string tex = string.Empty;

					switch(findCode){
					case 29:
						
						tex = "small_skill_one_up_";
						
						if(idxxtext == 1){
							iconidx =2;
							sNameM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[170];
							evo_addLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
						}
						else if(idxxtext == 2){
							iconidx =1;
							sNameM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[172];
							evo_addLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
						}
						break;
					case 30:
						tex = "small_skill_twoo_up_";
						if(idxxtext == 1){
							iconidx =2;
							sNameM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[175];
							evo_addLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
						}
						else if(idxxtext == 2){
							iconidx =1;
							sNameM = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[177];
							evo_addLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));
						}
						break;
					case 31: evo_addLevel = 0; break;
					case 32: evo_addLevel = 0; break;
					}
					
					GameManager.StringBuilderRemove();
					
					
					
					// The button sprite takes iconidx, while the row icon takes the value itself.
					// So value 1 gives a button ending "_2" and an icon ending "_1".
					string ttex = GameManager.sb.Append(tex).Append(iconidx).ToString();
					equipEvo_change.BtnSpr_img.spriteName = ttex;
					equipEvo_change.BtnSpr_img.MakePixelPerfect();
					
					
					GameManager.StringBuilderRemove();
					
					string tex2 = GameManager.sb.Append(tex).Append(idxxtext).ToString();
					
					sprite_icon.spriteName = tex2;

				}else if(NumberOfLevel >= 100 && skill_addValue == 0 && idxxtext == 0){
					if(text_dixx == 1){
						sprite_icon.spriteName = "lmIcon_x4_evo";
					}else if(text_dixx == 3){
						sprite_icon.spriteName = "lmIcon_x10_evo";
					}	
				}
			}

				
		}
				
				
		#endregion

		sprite_icon.MakePixelPerfect();

		string xAtkText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[373];//"공격력 x " //373
		string pctText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];//증가      //374

		string xdelayText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[375];//문구     //375

		string perNSec = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[376];//초 마다 발사   //376


		//특정 스킬 보유
		if(sGet){
		
			// For ids 4 and 6 the evolution button shows once the level is above 100, or at
			// exactly 100 with sNameSwitch set. Otherwise the region above decides. Ids 5 and 7
			// always hide it.
			if(NumberOfLevel >= 100 && (NumberOfLevel > 100 || sNameSwitch) && (idxx== 4 || idxx == 6)){//돈xx 진화
				NGUITools.SetActive(equipEvo_change.gameObject , true);
			}else if(idxx == 5 || idxx == 7){//유리눈 망치
				NGUITools.SetActive(equipEvo_change.gameObject , false);
			}

			label_equipment[5].text = string.Empty;
			
			

			sprite_bg[0].spriteName = "POP-up-copy_45";
			sprite_bg[3].spriteName = "main-copy_39";//진화 조건 NO버튼
			equipBtn.EquipSkillBtnInfo(idxx);
			
			
			// The suffix is only built for ids 5 and 7, and only goes into label 0 when no
			// evolution name is used.
			string unLockSkillPct = string.Empty;
			switch(idxx){
			case 5:
				GameManager.StringBuilderRemove();
				if(idxx == 5 && NumberOfLevel < 100){
					unLockSkillPct = GameManager.sb.Append("x2").Append(pp).ToString();		//1~100 레벨 구간
				}else if(idxx == 5 && NumberOfLevel >= 100 && NumberOfLevel <= 200){
					unLockSkillPct = GameManager.sb.Append("x4").Append(pp).ToString();		//100 ~ 200
				}
				break;
			case 7:
				GameManager.StringBuilderRemove();
				if(idxx == 7 && NumberOfLevel < 100){
					unLockSkillPct = GameManager.sb.Append("x5").Append(pp).ToString();		//1~100 레벨 구간
				}else if(idxx == 7 && NumberOfLevel >= 100 && NumberOfLevel <= 200){
					unLockSkillPct = GameManager.sb.Append("x10").Append(pp).ToString();		//100 ~ 200
				}
				break;
			}


			// Example: level 100 with an evo_addLevel of 15 reads "LV115" followed by the
			// evolution name.
			if(sNameSwitch){
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[0].text = GameManager.sb.Append("LV").Append(NumberOfLevel + evo_addLevel).Append(", ").Append(sNameM).ToString();//증가될 레벨은 이 상정에서만 보이도록 함
			}else{
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[0].text = GameManager.sb.Append("LV").Append(NumberOfLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipTap_skill_name")[text_dixx]).Append(unLockSkillPct).ToString();
			}
			string unLockSkillName = string.Empty;
			
			switch(idxx){
			case 4: case 6://돈xx 진화
				// Indexed by the combined level, so skl_1_pct needs entries up to the raised cap.
				// The value is shown times 100 with N0, followed by the delay read earlier.
				float skillPct = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("skl_1_pct")[NumberOfLevel + evo_addLevel]) * 100; //돈 디쇼는 배수 연산이 아닌 값을 입력해 준다
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				unLockSkillName = GameManager.sb.Append(xAtkText).Append(skillPct.ToString("N0")).Append(pctText).Append(xdelayText).Append(delayTime).Append(perNSec).ToString();
				label_equipment[6].text = unLockSkillName;
				
				// From here on NumberOfLevel includes evo_addLevel, so the cap test compares 100 +
				// 15 = 115 against maxLv.
				NumberOfLevel += evo_addLevel;
				break;
			case 5: case 7://유리눈 망치
				float skillPct2 = 0;

				//잭팟 스킬
				if(idxx == 5){
					// Unlocked ids 5 and 7 show a fixed mSkillPercent entry (index 1 or 3), not a
					// value scaled by level.
					skillPct2 = GameDatabase.GetInstance().gInfoValue.mSkillPercent[1] * 100;
				}//력키톱니 스킬 idxx == 7
				else if(idxx == 7){
					skillPct2 = GameDatabase.GetInstance().gInfoValue.mSkillPercent[3] * 100;
				}
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				unLockSkillName = GameManager.sb.Append(xAtkText).Append(skillPct2.ToString("N0")).Append(pctText).ToString();
				label_equipment[4].text = string.Empty;
				label_equipment[6].text = unLockSkillName;
				break;
			}
			
			
			string fText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[291];//[290] = [291] 문구 통일
			
			label_equipment[7].text = fText;
			
			//Lv 바 밑 단어 수정
			label_equipment[7].color = Color.white;
			
			
			// These are the same three states as List_4, tested against maxLv and, for ids 4 and
			// 6, the combined level.
			if(NumberOfLevel >= maxLv){
				equipBtn.equipB = EquipButtonTag.None;
				
				sprite_maxLv[0].alpha = 1;
				sprite_maxLv[1].alpha = 1;
				
				sprite_bg[0].spriteName = "POP-up-copy_45";
				
				label_equipment[2].text = string.Empty;
				label_equipment[7].text = string.Empty;
				
				//red
				equipBtn.BtnSpr.spriteName = "No";
				equipBtn.BtnSpr_img.spriteName = "No";
				
				sprite_bg[3].spriteName = "No";
			}else if(NumberOfLevel < maxLv && haveitem){
				// Only this state arms equipBtn for a level-up. The short state below leaves
				// equipB unchanged.
				equipBtn.equipB = EquipButtonTag.InvenroryItemLvUp;
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[2].text = GameManager.sb.Append("x").Append(price).ToString();
				
				label_equipment[2].color = Color.white;
				label_equipment[2].effectColor = color_priceTxt[0];
				
				sprite_maxLv[0].alpha = 0;
				sprite_maxLv[1].alpha = 0;
				
				//red
				equipBtn.BtnSpr.spriteName = "main3_07";
				equipBtn.BtnSpr_img.spriteName = "main-copy_14";
				
				
				
				sprite_bg[0].spriteName = "POP-up-copy_45";
				
				
				sprite_bg[3].spriteName = "main-copy_39";

			}else if(NumberOfLevel < maxLv && !haveitem){
				sprite_maxLv[0].alpha = 0;
				sprite_maxLv[1].alpha = 0;
				
				sprite_bg[0].spriteName = "POP-up-copy_42";
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[2].text = GameManager.sb.Append("x").Append(price).ToString();
				
				label_equipment[2].effectColor = color_priceTxt[1];
				
				equipBtn.BtnSpr.spriteName = "main-copy_61";
				equipBtn.BtnSpr_img.spriteName = "main-copy_15";
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				// This replaces the label 0 text set above with the base name only, dropping the
				// evolution name and multiplier suffix.
				label_equipment[0].text = GameManager.sb.Append("LV").Append(NumberOfLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipTap_skill_name")[text_dixx]).ToString();
				
				label_equipment[5].text = string.Empty;
			}
			
		}else{//스킬 미 획득 상태 시
			// Locked row: the buttons are hidden or disarmed, the lock sprite replaces the icon,
			// and label 5 shows the same player-level thresholds as the unlock test.
			NGUITools.SetActive(equipEvo_change.gameObject , false);
			NGUITools.SetActive(equipEvo_Up.gameObject.gameObject , false);

			sprite_bg[0].spriteName = "POP-up-copy_42";
			sprite_bg[3].spriteName = "No";
			
			equipBtn.BtnSpr.spriteName = "main-copy_61";
			
			equipBtn.equipB = EquipButtonTag.None;
			
			sprite_maxLv[0].alpha = 0;
			sprite_maxLv[1].alpha = 0;

			//lock icon
			sprite_icon.spriteName = "button_lock";
			sprite_icon.MakePixelPerfect();
			
			label_equipment[2].text = string.Empty;
			label_equipment[4].text = string.Empty;
			label_equipment[7].text = string.Empty;
			
			equipBtn.BtnSpr.spriteName = "No";
			equipBtn.BtnSpr_img.spriteName = "No";
			
			switch(idxx){
			case 4:
				label_equipment[5].text = "10";	break;
			case 5:
				label_equipment[5].text ="25";
				break;
			case 6:
				label_equipment[5].text ="55";
				break;
			case 7:
				label_equipment[5].text ="80";
				break;
			}
			
			// With RelicsProssCnt above 1 and a level already owned, stats are previewed while
			// locked. Here ids 5 and 7 scale by level, so level 10 with xSkl_x2 of 0.02 shows 20.
			// evo_addLevel is not applied.
			if(GameDatabase.GetInstance().rDataReturn.RelicsProssCnt > 1 && NumberOfLevel > 0 ){			//초승달 선지급 시 데이터 노출 처리
				string unLockSkillName = string.Empty;
				
				switch(idxx){
				case 4: case 6://돈xx 진화
					float skillPct = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("skl_1_pct")[NumberOfLevel]) * 100; //돈 디쇼는 배수 연산이 아닌 값을 입력해 준다
					
					GameManager.sb.Remove(0, GameManager.sb.Length);
					unLockSkillName = GameManager.sb.Append(xAtkText).Append(skillPct.ToString("N0")).Append(pctText).Append(xdelayText).Append(delayTime).Append(perNSec).ToString();
					label_equipment[6].text = unLockSkillName;
					break;
				case 5: case 7://유리눈 망치
					float skillPct2 = 0;
					
					//잭팟 스킬
					if(idxx == 5){
						skillPct2 = NumberOfLevel * GameDatabase.GetInstance().gInfoValue.xSkl_x2 * 100;
					}//력키톱니 스킬 idxx == 7
					else if(idxx == 7){
						skillPct2 = NumberOfLevel * GameDatabase.GetInstance().gInfoValue.xSkl_x5 * 100;
					}
					GameManager.sb.Remove(0, GameManager.sb.Length);
					unLockSkillName = GameManager.sb.Append(xAtkText).Append(skillPct2.ToString("N0")).Append(pctText).ToString();
					label_equipment[4].text = string.Empty;
					label_equipment[6].text = unLockSkillName;
					break;
				}
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[0].text = GameManager.sb.Append("LV").Append(NumberOfLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipTap_skill_name")[text_dixx]).ToString();
			}else{
				GameManager.sb.Remove(0, GameManager.sb.Length);
				// The text is wrapped in NGUI colour markup. Label 0 then shows only the skill
				// name with no level.
				label_equipment[6].text = "[838383FF]? ? ? ? ? ? ? ?[-]";
				
				GameManager.sb.Remove(0, GameManager.sb.Length);
				label_equipment[0].text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipTap_skill_name")[text_dixx]).ToString();
				
			}
			
			
			
		}
	}


}
