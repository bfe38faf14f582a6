using UnityEngine;
using System;
using UnityEngine.Analytics;

#if UNITY_ANDROID || UNITY_IOS
using UnityEngine.Advertisements;
#endif
using System.Runtime.InteropServices;
using System.Linq;
using LitJson;

public partial class GameManager : MonoBehaviour
{
	private void InstantiateObjectCreate()
	{
		//--------- Optimization
		obj_Optimization.Add(ETC_GAMEOBJECT[16]); //sword center effect
		obj_Optimization.Add(ETC_GAMEOBJECT[19]); //sword wind effect

		//-----------------------------------------

		//allWindow parent
		swordCenterUIAllPnt = ETC_GAMEOBJECT[12].transform;

		//swordCenter
		NGUITools.SetActive (ETC_GAMEOBJECT [23], true);
	
		if (!swordCenterUIAllPnt.gameObject.activeSelf) {
			NGUITools.SetActive (swordCenterUIAllPnt.gameObject, true);
		}

	

		gameParent = GameObject.Find ("GameViewMapParent").transform;
		gameMosterParent = GameObject.Find ("GameMonsterParent").transform;
		swordUiBoxPnt = GameObject.Find ("Sword-box").transform;
		viewBgPnt = GameObject.Find ("VIEW_BG").transform;
		gameView_parent = GameObject.Find ("GameView").transform;
		gamebox = GameObject.Find ("game-box").transform;
		pocketParent = GameObject.Find ("pockball_monsterlist").transform;
		pocketMosRateTarget = GameObject.Find ("pockballrotetarget").transform;

		swordUIBoxPopUpParent = GameObject.Find ("popup_parent").transform;

		

		GameObject temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab("tap_quest_list")) as GameObject;
		
		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);

		popup_quest = temp;


		NGUITools.SetActive (popup_quest, false);

		Transform[] t1 = temp.GetComponentsInChildren<Transform> ();
		for (int idx = 0; idx < t1.Length; ++idx) {

			if (t1 [idx].name == "ScrollView-Panel_quest") {
				popup_questInit = t1 [idx].GetComponent<QuestInit> ();
			}

			if (t1 [idx].name == "ScrollView-Panel_day_quest") {
				popup_day_questInit = t1 [idx].GetComponent<DayQuestInit> ();
			}
		}

		NGUITools.SetActive (popup_questInit.gameObject, true);
		NGUITools.SetActive (popup_day_questInit.gameObject, false);

		NGUITools.SetActive (popup_quest, false);





		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_MonsterKill_PotionStonDrop")) as GameObject;

		temp.transform.parent = gameMosterParent.transform;
		PrefabCreatePRSDefalt (temp);


		int idxCNt = 0;

		Transform[] kkplist = temp.GetComponentsInChildren<Transform> ();

		for (int idx = 0; idx < kkplist.Length; ++idx) {

			StringBuilderRemove ();

			if (kkplist [idx].name == sb.Append ("mKill_ps_drop_").Append (idxCNt).ToString()) {

				obj_mkill_ps = kkplist [idx].GetComponent<MonsterKillDropPotionSton>();
				NGUITools.SetActive (kkplist [idx].gameObject, false);

				++idxCNt;

			}
		
		}



		//--------------
		//popup_appQuit

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_appQuit")) as GameObject;

		popupAppEscap = temp;

		popupAppEscap.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (popupAppEscap);


		NGUITools.SetActive (popupAppEscap, false);



		//------------
		//making window

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_making_list")) as GameObject;

		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);

		making_popup = temp.GetComponent<MakingPopUp> ();

		Transform[] maklist = temp.GetComponentsInChildren<Transform> ();

		GameObject mkResultHigh = null;

		for (int i = 0; i < maklist.Length; ++i) {

			if (maklist [i].name == "ScrollView-Making") {

				making_popup.m_init = maklist [i].GetComponent<MakingInit> ();
				making_popup.m_init.making_sm.idx = -1;

			}

			if (maklist[i].name == "effect_explosion")	{
				obj_Optimization.Add (maklist [i].gameObject);
			}

			if (maklist[i].name == "making_high_ston_result")	{
				mkResultHigh = maklist [i].gameObject;
			}

			if (maklist[i].name == "ScrollView-MakingShop")
				mkshopInit = maklist [i].GetComponent<MakingShopInit> ();

		}

		making_list = temp;

		NGUITools.SetActive (mkResultHigh, false);
		NGUITools.SetActive (making_list, false);



		//--------------
		//word map
		//inst_word_map

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_word_map")) as GameObject;
		inst_word_map = temp;
		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);


		NGUITools.SetActive (inst_word_map, false);




		//---------------
		//object_Button_MagicFinger

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_Button_MagicFinger")) as GameObject;


		fingerMV = temp.GetComponent<FingerMainViewSort> ();


		temp.transform.parent = swordUiBoxPnt.parent;
		PrefabCreatePRSDefalt (temp);


		Transform[] mfinger = temp.GetComponentsInChildren<Transform> ();


		for (int i = 0; i < mfinger.Length; ++i) {

			if (mfinger[i].name == "magicFinger_magic_touch") {
				object_mFinger_btn [0] = mfinger [i].gameObject;
			}
			if (mfinger[i].name == "magicFinger_auto_touch_ef1") {
				object_mFinger_eff [0] = mfinger [i].gameObject;
			}
			if (mfinger[i].name == "magicFinger_mind_push") {
				object_mFinger_btn [1] = mfinger [i].gameObject;
			}
			if (mfinger[i].name == "magicFinger_auto_touch_ef2") {
				object_mFinger_eff [1] = mfinger [i].gameObject;
			}

			if (mfinger[i].name == "magicFinger_angel_finger") {
				object_mFinger_btn [2] = mfinger [i].gameObject;
			}

			if (mfinger[i].name == "object_expend_3") {
				object_expend_mainActive [3] = mfinger [i].gameObject;
			}

			if (mfinger[i].name == "Label_expend3_time") {
				label_main_expend3 = mfinger [i].GetComponent<UILabel>();
			}

			if (mfinger[i].name == "Label_af_delaytime") {
				label_angelfinger = mfinger [i].GetComponent<UILabel>();
			}

			if (mfinger [i].name == "Sprite1") {
				object_mFinger_spr [0] = mfinger [i].GetComponent<UISprite>();
			}

			if (mfinger [i].name == "Sprite2") {
				object_mFinger_spr [1] = mfinger [i].GetComponent<UISprite>();
			}

		}

		for (int i = 0; i < 2; ++i) {

			NGUITools.SetActive (object_mFinger_btn[i], false);
			NGUITools.SetActive (object_mFinger_eff[i], false);

		}

		fingerMV.FingerList.Add (object_expend_mainActive [3].transform);
		NGUITools.SetActive (object_expend_mainActive [3], false);



		//--------- pet insertion

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_aFamily")) as GameObject;


		temp.transform.parent = gamebox.transform;
		PrefabCreatePRSDefalt (temp);



		aFmy_chrt_mng = temp.GetComponent<aFamilyCharacterMng> ();

		GameDatabase.GetInstance ().gInfoValue.SettingFamilyDamage ();

		//--------------
		//popup_synopsis

		if (GameDatabase.GetInstance ().gInfoValue.sinopState) {


			temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_synopsis")) as GameObject;


			temp.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt (temp);


			NGUITools.SetActive (temp, true);

			Tutorial (); // and tutorial Execute


		}


		//-----------
		//illus
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_illustration_GetTap")) as GameObject;


		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);



		illsu_tap = temp.GetComponent<IllustrationOpen> ();


		NGUITools.SetActive (temp, false);






		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_RandomTreasureField")) as GameObject;

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		random_treasure_sc = temp.GetComponent<TreasureRandom> ();
		random_treasure = temp;


		NGUITools.SetActive (temp, false);




		//-------
		//option
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_option")) as GameObject;

		temp.transform.parent = swordUIBoxPopUpParent.transform;

		PrefabCreatePRSDefalt (temp);




		object_Option = temp;


		optionTap = temp.GetComponent<OptionTap> ();


		Transform[] opt = temp.GetComponentsInChildren<Transform> ();


		for (int i = 0; i < opt.Length; ++i) {

			if (opt [i].name == "text_optionSound") {
				text_optionSound = opt [i].GetComponent<UILabel> ();
			}
			if (opt [i].name == "uspr_optionSound_bg") {
				uspr_optionSound_bg = opt [i].GetComponent<UISprite> ();
			}
			if (opt [i].name == "text_optionPush") {
				text_optionPush = opt [i].GetComponent<UILabel> ();
			}
			if (opt [i].name == "uspr_optionPush_bg") {
				uspr_optionPush_bg = opt [i].GetComponent<UISprite> ();
			}
			if (opt [i].name == "text_optionAutoSkill") {
				text_optionAutoSkill = opt [i].GetComponent<UILabel> ();
			}
			if (opt [i].name == "uspr_optionAutoSkill_bg") {
				uspr_optionAutoSkill_bg = opt [i].GetComponent<UISprite> ();
			}
			if (opt [i].name == "text_optionAutoSkillChange") {
				text_optionAutoSkillChange = opt [i].GetComponent<UILabel> ();
			}
			if (opt [i].name == "uspr_bg_option_AutoSkillChange") {
				uspr_optionAutoSkillChange_bg = opt [i].GetComponent<UISprite> ();
			}

			//name id

			if (opt [i].name == "Label_userNickName") {

				opt [i].GetComponent<UILabel> ().text = (LoginData.getInstance ().mNickname);

			}
			if (opt [i].name == "Label_userGoogleId") {

				string gpUserId = NetworkManager.Instance.UserId ();
				string clClassId = NetworkManager.Instance.ClaSaveId ();

				if (gpUserId != string.Empty) {
					opt [i].GetComponent<UILabel> ().text = (gpUserId);
				} else {
					opt [i].GetComponent<UILabel> ().text = (clClassId);
				}

		
			}


		}



		//fu share

		for (int idx = 0; idx < opt.Length; ++idx) {

			if (opt [idx].name == "Button-FriendUrl_Share") {
				fu_share = opt [idx].GetComponent<FriendUrlShare> ();
			}
				
		}



		NGUITools.SetActive (object_Option, false);



		//equip tap object popup
		//--------------

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_equipment_list")) as GameObject;

		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);

		equipTapObject = temp;


		Transform[] equipList = temp.GetComponentsInChildren<Transform> ();

		for (int idx = 0; idx < equipList.Length; ++idx) {

			//equipment
			if (equipList [idx].name == "ScrollView-equip-Panel_equip") {

				uipanel_equipTap_equip = equipList [idx].GetComponent<UIPanel> ();
				uipanel_equipTap_equip.alpha = 1.0f;

				equipInit_equip = equipList [idx].GetComponent<EquipmentInit> ();

			}


			if (equipList [idx].name == "ScrollView-equip-Panel_skill") {

				uipanel_equipTap_skill = equipList [idx].GetComponent<UIPanel> ();
				uipanel_equipTap_skill.alpha = 1.0f;

				equipInit_skill = equipList [idx].GetComponent<EquipmentTapSkillInit> ();

			}

			if (equipList [idx].name == "ScrollView-equip-Panel_afamily") {

				uipanel_equipTap_family = equipList [idx].GetComponent<UIPanel> ();
				uipanel_equipTap_family.alpha = 1.0f;

				equipInit_family = equipList [idx].GetComponent<EquipmentTap_aFamilyInit> ();

			}

			if (equipList [idx].name == "ScrollView-equip-Panel_ever") {

				uipanel_equipTap_everlasting = equipList [idx].GetComponent<UIPanel> ();
				uipanel_equipTap_everlasting.alpha = 1.0f;

				equipInit_everl = equipList [idx].GetComponent<EverlastingStatsInit> ();

			}

			if (equipList [idx].name == "ScrollView-equip-Panel_relic") {

				uipanel_equipTap_relic = equipList [idx].GetComponent<UIPanel> ();
				uipanel_equipTap_relic.alpha = 1.0f;

				equipInit_relic = equipList [idx].GetComponent<RebirthInit> ();

			}


		}

		NGUITools.SetActive (uipanel_equipTap_equip.gameObject, false);
		NGUITools.SetActive (uipanel_equipTap_skill.gameObject, false);
		NGUITools.SetActive (uipanel_equipTap_family.gameObject, false);
		NGUITools.SetActive (uipanel_equipTap_everlasting.gameObject, true);
		NGUITools.SetActive (uipanel_equipTap_relic.gameObject, false);

		NGUITools.SetActive (equipTapObject, false);





		//---------------------------------------------
		//CenterSwordEffect



		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_Center_Sword_Effect")) as GameObject;


		temp.transform.parent = swordCenterUIAllPnt.transform;
		PrefabCreatePRSDefalt (temp);


		CenterSwordEffect = temp;

		obj_Optimization.Add (CenterSwordEffect); 


		Transform[] csList = CenterSwordEffect.GetComponentsInChildren<Transform> ();


		for (int i = 0; i < csList.Length; ++i) {
		
			if (csList [i].name == "ground20") {
				mCenterSwordColor = csList [i].GetComponent<ParticleAnimator> ();
				break;
			}

		}



		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_Boss_Direct_Button") as GameObject);
		object_boss_direct = temp;
		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		Transform[] bbList = temp.GetComponentsInChildren<Transform> ();

		for (int i = 0; i < bbList.Length; ++i) {

			if (bbList [i].name == "Label_boss_direct_potion") {

				label_boss_direct = bbList [i].GetComponent<UILabel>();

				break;
			}

		}

		NGUITools.SetActive (temp, false);



		//treasure form
		//treasure popup2

		label_treasure_reward_gold2 = new UILabel[GameDatabase.GetInstance ().gInfoValue.TreasureCnt];


		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_treasure2") as GameObject);


		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);


		Transform[] tsLIst = temp.GetComponentsInChildren<Transform> ();


		treasure_AllReward = temp.GetComponent<TreasureAllReward> ();

		for (int idx = 0; idx < tsLIst.Length; ++idx) {

			if (tsLIst [idx].name.Contains ("Label_treasure2_gold")) {
				label_treasure_reward_gold2 [0] = tsLIst [idx].GetComponent<UILabel> ();
			}

			if (tsLIst [idx].name.Contains ("Label_treasure2_potion")) {
				label_treasure_reward_gold2 [1] = tsLIst [idx].GetComponent<UILabel> ();
			}

			if (tsLIst [idx].name.Contains ("Label_treasure2_stone")) {
				label_treasure_reward_gold2 [2] = tsLIst [idx].GetComponent<UILabel> ();
			}

			if (tsLIst [idx].name.Contains ("bk_reward_making_item")) {
				bk_reward_object = tsLIst [idx].gameObject;
			}

			if (tsLIst [idx].name.Contains ("Label_mk_cnt")) {
				bk_reward_mk_cnt = tsLIst [idx].GetComponent<UILabel> ();
			}

			if (tsLIst [idx].name.Contains ("Sprite_mk_icon")) {
				bk_reward_mk_icon = tsLIst [idx].GetComponent<UISprite> ();
			}


		}


		NGUITools.SetActive (treasure_AllReward.gameObject, false);



		//--------------
		//popup_BossKillReward
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_BossKillReward") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		bosskill_reward = temp.GetComponent<BossKillRewardBox> ();


		NGUITools.SetActive (bosskill_reward.gameObject, false);



		//--------------
		//popup_BossKillVideoRandomBox
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_BossKillVideoRandomBox") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);


		Transform[] mFVWList = temp.GetComponentsInChildren<Transform> ();



		for (int idx = 0; idx < mFVWList.Length; ++idx) {

			if (mFVWList [idx].name == "Sprite_BossKill_VideoRandomBox") {
				bk_vRewardResult = mFVWList [idx].GetComponent<UISprite> ();
			}

			if (mFVWList [idx].name == "Object_Button") {
				bk_vRweardBtn = mFVWList [idx].GetComponent<ButtonMng>();
			}
				
			if (mFVWList [idx].name == "Object_explosion") {
				Object_explosion = mFVWList [idx].gameObject;
				NGUITools.SetActive (mFVWList [idx].gameObject, false);
			}
			if (mFVWList [idx].name == "obj_explosion") {
				obj_Optimization.Add (mFVWList [idx].gameObject);
			}


		}





		bosskill_VidoeReward = temp;

		NGUITools.SetActive (bosskill_VidoeReward.gameObject, false);



		//treasure popup1
		treasure_popup1 = new GameObject[GameDatabase.GetInstance ().gInfoValue.TreasureCnt];



		label_treasure_reward_gold1 = new UILabel[GameDatabase.GetInstance ().gInfoValue.TreasureCnt];
		label_treasure_reward_potion = new UILabel[GameDatabase.GetInstance ().gInfoValue.TreasureCnt];
		label_treasure_reward_ston =  new UILabel[GameDatabase.GetInstance ().gInfoValue.TreasureCnt];



		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_treasure1") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);




		treasure_popup1 [0] = temp;

		Transform[] tsobj = temp.GetComponentsInChildren<Transform> ();


		int tmIdx = 1;
		int glIdx = 0;
		int ptIdx = 0;
		int dnIdx = 0;



		for (int idx = 0; idx < tsobj.Length; ++idx) {

			if (tsobj [idx].name.Contains ("Label_reward_title")) {

				label_treasure_reward_title1 = tsobj [idx].GetComponent<UILabel> ();
			}
				

			if (tsobj [idx].name == "Button-VideoBox") {

				treasure_video_box = tsobj [idx].gameObject;

			}

			if (tsobj [idx].name == "Button-box-0") {

				treasure_defalt_box = tsobj [idx].gameObject;

			}

			StringBuilderRemove ();

			if (tsobj [idx].name.Contains (sb.Append("Button-box-").Append(tmIdx).ToString())) {

				treasure_popup1 [tmIdx] = tsobj[idx].gameObject;

				++tmIdx;


			}


			StringBuilderRemove ();

			if (tsobj [idx].name.Contains (sb.Append("Label_treasure_m_").Append(glIdx).ToString())) {

				label_treasure_reward_gold1 [glIdx] = tsobj [idx].GetComponent<UILabel> ();

				++glIdx;

			}

			StringBuilderRemove ();

			if (tsobj [idx].name.Contains (sb.Append("Label_treasure_p_").Append(ptIdx).ToString())) {

				label_treasure_reward_potion[ptIdx] = tsobj [idx].GetComponent<UILabel> ();

				++ptIdx;

			}

			StringBuilderRemove ();

			if (tsobj [idx].name.Contains (sb.Append("Label_treasure_d_").Append(dnIdx).ToString())) {

				label_treasure_reward_ston[dnIdx] = tsobj [idx].GetComponent<UILabel> ();

				++dnIdx;

			}
		
		}


		NGUITools.SetActive (temp, false);


		if (lab_potionOnOff == null) {
			lab_potionOnOff = GameObject.Find ("Sprite_potion_onOff_label").GetComponent<UILabel> ();
		}
		if (spr_RebirthButton == null) {
			spr_RebirthButton = GameObject.Find ("Sprite_Button_Rebirth").GetComponent<UISprite> ();
		}




		//upradeResultPop

		if (obj_upgradeResultPop == null) {

			obj_upgradeResultPop = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_sword_upgrade_result")) as GameObject;
			tdoe_upgradeResultPop = obj_upgradeResultPop.GetComponent<TimeDelayObjectEnable> ();

			obj_upgradeResultPop.transform.parent = swordUiBoxPnt.transform;

			obj_upgradeResultPop.transform.localPosition = new Vector3 (0f, 0f, -1000f);

			obj_upgradeResultPop.transform.localEulerAngles = Vector3.zero;

			obj_upgradeResultPop.transform.localScale = Vector3.one;

			Transform[] resultpoplist = obj_upgradeResultPop.GetComponentsInChildren<Transform> ();

			int upIdx = 0;
			for (int idx = 0; idx < resultpoplist.Length; ++idx) {

				StringBuilderRemove ();

				if (resultpoplist [idx].name.Contains (sb.Append ("Label_result").Append (upIdx).ToString())) {

					upgradeResultTxt [upIdx] = resultpoplist [idx].GetComponent<UILabel> ();
					upIdx++;
				}

				if (resultpoplist [idx].name == "level_bg_effect") {
					obj_Optimization.Add (resultpoplist [idx].gameObject);

				}


				if (resultpoplist [idx].name.Contains ("ground_0")) {

					upgradeResultEff = resultpoplist [idx].GetComponent<ParticleAnimator> ();

				}

				if (resultpoplist [idx].name.Contains ("Sprite_ResultBg")) {

					upgradeResultBg = resultpoplist [idx].GetComponent<UISprite> ();
					upgradeResultBgTweenObject = resultpoplist [idx].GetComponent<TweenObject> ();

				}


				if (resultpoplist [idx].name.Contains ("BUTTON_LIST")) {

					srIn = resultpoplist [idx].GetComponent<SwordReinforceIn> ();

				}

				if (resultpoplist [idx].name.Contains ("Sprite_sword_image")) {

					upgradeResultSword = resultpoplist [idx].GetComponent<UISprite> ();
					upgradeResulTweenObject = resultpoplist [idx].GetComponent<TweenObject> ();

				}

				if (resultpoplist [idx].name == "effect_Button_dia_percentUp") {
					ItemButtonEffect [6] = resultpoplist [idx].gameObject;
				}

				if (resultpoplist [idx].name.Contains ("Button-share")) {
					result_share = resultpoplist [idx].gameObject;
				}



				//expend object
				if (resultpoplist [idx].name.Contains ("Label_expen_cnt")) {
					label_result_expend1 = resultpoplist [idx].GetComponent<UILabel>();
				}

				if (resultpoplist [idx].name.Contains ("Label_expen2_perc")) {
				
					label_result_expend2 = resultpoplist [idx].GetComponent<UILabel>();
				}

				if (resultpoplist [idx].name.Contains ("object_expend_1")) {
					object_expend_resultActive [1] = resultpoplist [idx].gameObject;
				}

				if (resultpoplist [idx].name.Contains ("object_expend_2")) {
					object_expend_resultActive [2] = resultpoplist [idx].gameObject;
				}

				if (resultpoplist [idx].name.Contains ("r_Label_bomb10_cnt")) {
					object_expend_resultCnt [1] = resultpoplist [idx].GetComponent<UILabel> ();
				}

				if (resultpoplist [idx].name.Contains ("r_Label_bomb10_on_off")) {
					object_expend_resultOnOff [1] = resultpoplist [idx].GetComponent<UILabel> ();
				}

				if (resultpoplist [idx].name.Contains ("r_Label_fruit_cnt")) {
					object_expend_resultCnt [2] = resultpoplist [idx].GetComponent<UILabel> ();
				}

				if (resultpoplist [idx].name.Contains ("r_Label_fruit_on_off")) {
					object_expend_resultOnOff [2] = resultpoplist [idx].GetComponent<UILabel> ();
				}
			}

			NGUITools.SetActive (result_share, false);
			NGUITools.SetActive (upgradeResultEff.gameObject, false);

			NGUITools.SetActive (object_expend_resultActive [1], false);
			NGUITools.SetActive (object_expend_resultActive [2], false);
			NGUITools.SetActive (obj_upgradeResultPop, false);
		}


		//sword reinforce effect
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("object_sword_upgrade_explosion")) as GameObject;
		temp.transform.parent = swordUIBoxPopUpParent.transform;

		sword_upgrad_expl_root = temp;

		PrefabCreatePRSDefalt (temp);

		obj_Optimization.Add (temp);

		Transform[] expList = temp.GetComponentsInChildren<Transform> ();

		int upEpxCnt = 0;

		for (int idx = 0; idx < expList.Length; ++idx) {
		
			if (expList [idx].name.Contains ("SwordReinforce_explosion" + upEpxCnt)) {

				sword_upgrad_expl [upEpxCnt] = expList [idx].gameObject;
				NGUITools.SetActive (sword_upgrad_expl [upEpxCnt], false);
				++upEpxCnt;

				if (upEpxCnt >= 5) {
					break;
				}
			}

		}



		//notice

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_notice")) as GameObject;

		temp.transform.parent = swordUIBoxPopUpParent.transform;

		PrefabCreatePRSDefalt (temp);


		OBJ_Notic = temp;

		_notic = temp.GetComponent<Notic> ();


		Transform[] ntcLIst = temp.GetComponentsInChildren<Transform> ();


		for (int idx = 0; idx < ntcLIst.Length; ++idx) {

			if (ntcLIst [idx].name == "notic_text") {

				lab_conf_info = ntcLIst [idx].GetComponent<UILabel> ();

			}

			if (ntcLIst [idx].name == "Button-no") {

				notic_no_button = ntcLIst [idx].GetComponent<ButtonMng>();

			}

			if (ntcLIst [idx].name == "Button-ok") {

				notic_ok_button = ntcLIst [idx].GetComponent<ButtonMng>();

			}

			if (ntcLIst [idx].name == "notic_title_bg") {

				notic_title_bg = ntcLIst [idx].GetComponent<UISprite>();
			}

			if (ntcLIst [idx].name == "no_text") {

				notic_no_text = ntcLIst [idx].GetComponent<UILabel>();

			}

			if (ntcLIst [idx].name == "ok_text") {

				notic_ok_text = ntcLIst [idx].GetComponent<UILabel>();

			}
		}


		NGUITools.SetActive (OBJ_Notic, false);




		temp = null;




		for (int idx = 0; idx < 30; ++idx) {

			temp = Instantiate (GameDatabase.LoadPrefab ("object_InPocket_Basic")) as GameObject;

			temp.transform.parent = pocketParent.transform;

			create_defalt_pocket.Add (temp.GetComponent<InPocket> ());

			create_defalt_pocket [idx].number = idx;

			create_defalt_pocket [idx].transform.localPosition = Vector3.zero;
			create_defalt_pocket [idx].transform.localScale = Vector3.one;
			create_defalt_pocket [idx].transform.localEulerAngles = Vector3.zero;

			NGUITools.SetActive (create_defalt_pocket [idx].gameObject, false);

		}

		for (int idx = 0; idx < 10; ++idx) {

			temp = Instantiate (GameDatabase.LoadPrefab ("object_InPocket_Boss")) as GameObject;

			temp.transform.parent = pocketParent.transform;

			create_boss_pocket.Add (temp.GetComponent<InPocket> ());

			create_boss_pocket [idx].number = idx;

			create_boss_pocket [idx].transform.localPosition = Vector3.zero;
			create_boss_pocket [idx].transform.localScale = Vector3.one;
			create_boss_pocket [idx].transform.localEulerAngles = Vector3.zero;

			NGUITools.SetActive (create_boss_pocket [idx].gameObject, false);

		}

		if (pocketeCntffect == null) {

			GameObject temp2 = Instantiate (GameDatabase.LoadPrefab ("object_Pocket_Throw_Attack")) as GameObject;

			temp2.transform.parent = gamebox.transform;
			PrefabCreatePRSDefalt (temp2);

			int pIdx = 0;

			Transform[] potionCnt = temp2.GetComponentsInChildren<Transform> ();
			for (int i = 0; i < potionCnt.Length; ++i) {

				if (potionCnt [i].name.Contains ("mask_ball_16_center")) {
					pocketeCntffect = potionCnt [i].gameObject;
				}


				StringBuilderRemove ();



				if (potionCnt [i].name.Contains (sb.Append("mask_missile_10_rigid_throw_").Append(pIdx).ToString())) {
				
					pocketAttackSpr.Add( potionCnt[i].GetComponentInChildren<UISprite> () );
					pocketAttackThrow.Add( potionCnt[i].GetComponent<PocketBallThrow>() );
					++pIdx;
				}

			}

			NGUITools.SetActive (pocketeCntffect, false);

		}
		obj_Optimization.Add (ETC_GAMEOBJECT[15]);
		//end


		GameObject temp3 = Instantiate (GameDatabase.LoadPrefab ("object_Mon_Basic_Die")) as GameObject;

		temp3.transform.parent = gamebox.transform;

		PrefabCreatePRSDefalt (temp3);
		obj_Optimization.Add( temp3 );
		int mnCnt = 0;
		Transform[] mnList = temp3.GetComponentsInChildren<Transform> ();
		for (int idx = 0; idx < mnList.Length; ++idx) {

			StringBuilderRemove ();

			if (mnList [idx].name.Contains (sb.Append("Monster_g_").Append(mnCnt).ToString() )) {

				pocketdefalt_List.Add (mnList [idx].gameObject);
				NGUITools.SetActive (pocketdefalt_List [mnCnt], false);

				++mnCnt;
			}

		}


		//head
		GameObject temp4 = Instantiate (GameDatabase.LoadPrefab ("object_Mon_Boss_Die")) as GameObject;

		temp4.transform.parent = gamebox.transform;
		PrefabCreatePRSDefalt (temp4);
		obj_Optimization.Add( temp4 );
		obj_Optimization.Add (ETC_GAMEOBJECT[14]);

		int mbCnt = 0;
		Transform[] mbList = temp4.GetComponentsInChildren<Transform> ();
		for (int idx = 0; idx < mbList.Length; ++idx) {

			StringBuilderRemove ();

			if (mbList [idx].name.Contains ( sb.Append("Monster_g_").Append(mbCnt).ToString() )) {

				pocketboss_List.Add (mbList [idx].gameObject);
				NGUITools.SetActive (pocketboss_List [mbCnt], false);

				++mbCnt;
			}

		}




		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_ads_list")) as GameObject;


		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);

		object_PopUpAds = temp;


		Transform[] adsList = temp.GetComponentsInChildren<Transform> ();


		for (int idx = 0; idx < adsList.Length; ++idx) {
		
			if (adsList [idx].name == "ScrollView-Panel_Video") {

				aInit = adsList [idx].GetComponent<ADSInit> ();

			}

			if (adsList [idx].name == "ScrollView-Panel_InApp") {

				aInit_cash = adsList [idx].GetComponent<ADSInit> ();

			}

			if (adsList [idx].name == "ScrollView-Panel_Material_box") {

				material_boxInit = adsList [idx].GetComponent<MaterialBoxInit> ();

			}


			if (adsList [idx].name == "ScrollView-Panel_expendables") {

				expendInit = adsList [idx].GetComponent<ExpendablesShopInit> ();

			}

		}



		NGUITools.SetActive (temp, false);




		//drop item field touch

		for (int i = 0; i < 3; ++i) {

			temp = Instantiate (GameDatabase.LoadPrefab ("object_drop_psg")) as GameObject;

			temp.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt (temp);

			object_field_touch_drop [i] = temp.transform;

			UILabel[] flist = temp.GetComponentsInChildren<UILabel> ();

			for (int j = 0; j < flist.Length; ++j) {

				if (flist [j].name == "Label_pCnt") {
					lab_drop_rwd_p [i] = flist [j];
				}

				if (flist [j].name == "Label_sCnt") {
					lab_drop_rwd_s [i] = flist [j];
				}

				if (flist [j].name == "Label_gCnt") {
					lab_drop_rwd_g [i] = flist [j];
				}

			}


			NGUITools.SetActive (object_field_touch_drop[i].gameObject, false);

		}





		//drop item field touch video reward box

		//video_level_reward



		temp = Instantiate (GameDatabase.LoadPrefab ("object_psg_video_reward")) as GameObject;


		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);



		Transform[] vfVList = temp.GetComponentsInChildren<Transform> ();



		for (int idx = 0; idx < vfVList.Length; ++idx) {

			if (vfVList [idx].name == "Label_v_rwd_pCnt") {
				video_level_reward [0] = vfVList [idx].GetComponent<UILabel> ();
			}

			if (vfVList [idx].name == "Label_v_rwd_sCnt") {
				video_level_reward [1] = vfVList [idx].GetComponent<UILabel> ();
			}

			if (vfVList [idx].name == "Label_v_rwd_gCnt") {
				video_level_reward [2] = vfVList [idx].GetComponent<UILabel> ();
			}


		}



		obj_video_level = temp;

		NGUITools.SetActive (obj_video_level, false);




		//------------------ 
		// 04. 23 mail_tap

		temp = GameObject.Instantiate(GameDatabase.LoadPrefab("tap_mail")) as GameObject;
		mail_tapList = temp.GetComponentsInChildren<Transform>();

		for(int idx = 0; idx < mail_tapList.Length; ++idx)
		{
			if(mail_tapList[idx].name == "Mail-ScrollView-Panel")
			{
				mailInit = mail_tapList[idx].GetComponent<MailInit>();
			}
		}

		temp.transform.parent = swordUiBoxPnt.transform;
		temp.transform.localPosition = Vector3.zero;
		temp.transform.localScale = Vector3.one;
		temp.transform.localEulerAngles = Vector3.zero;

		mail_tap = temp;

		NGUITools.SetActive(mail_tap, false);


		//04. 23 mail_end




		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_diabox_choice")) as GameObject;


		temp.transform.parent = swordUIBoxPopUpParent.transform;

		PrefabCreatePRSDefalt (temp);



		video_level_diabox = temp.GetComponent<DiamondRewardPopUp> ();


		Transform[] dabCum = temp.GetComponentsInChildren<Transform> ();

		for (int idx = 0; idx < dabCum.Length; ++idx) {

			if (dabCum [idx].name == "effect_explosion") {
				obj_Optimization.Add (dabCum [idx].gameObject);
			}
		}

		NGUITools.SetActive (video_level_diabox.gameObject, false);



		//Dugeon Window2

		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_City")) as GameObject;

		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);



		CityMng = temp.GetComponent<CityManager> ();



		NGUITools.SetActive (CityMng.gameObject, false);

		//---------------------------------------

		//jewelry_set
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_jewelry_select_wearing") as GameObject );

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		Jry_Sword_Wearing = temp;


		Transform[] wear_list = temp.GetComponentsInChildren<Transform> ();

		for (int idx = 0; idx < wear_list.Length; ++idx) {

			if (wear_list [idx].name == "ScrollView-Panel") {
				Jry_Sword_Init = wear_list [idx].GetComponent<JewelrySwordInit> ();
			}

		}
		NGUITools.SetActive (Jry_Sword_Wearing.gameObject, false);



		//jewelry _ vacate
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_jewelry_sword_vacate") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);



		Jry_Sword_Vacate = temp.GetComponent<SwordJewelryVacate> ();

		NGUITools.SetActive (Jry_Sword_Vacate.gameObject,false);


		//hole
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_jewelry_sword_zero_hole")) as GameObject;


		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);



		Sword_HoleAdd = temp.GetComponent<SwordHoleAddTap> ();



		NGUITools.SetActive (Sword_HoleAdd.gameObject,false);



		//day dungeon appear
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_day_dungeon_choice") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		tap_dg_choice = temp;



		NGUITools.SetActive (tap_dg_choice, false);


		//list enter tap
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("tap_day_dungeon_list") as GameObject);

		temp.transform.parent = swordUiBoxPnt.transform;
		PrefabCreatePRSDefalt (temp);

		tap_dg_list = temp;

		Transform[] dg_listTap = temp.GetComponentsInChildren<Transform>();
		for(int idx = 0; idx < dg_listTap.Length; ++idx)
		{
			if(dg_listTap[idx].name == "ScrollView-Panel")
			{
				day_DglevelInit = dg_listTap[idx].GetComponent<DayDungeonLevelInit>();
				break;
			}
		}
		NGUITools.SetActive(tap_dg_list, false);

		//day dungeon reward
		temp = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_day_dungeon_reward") as GameObject);

		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt (temp);

		pu_day_clear_reward = temp;

		#region pu_day_dungeon_rewar instance
		Transform[] dayrewardTap = temp.GetComponentsInChildren<Transform>();
		for(int idx=0; idx<dayrewardTap.Length; ++idx)
		{
			if(dayrewardTap[idx].name == "spr_day_clear_title")
			{
				spr_day_clear_title_bg = dayrewardTap[idx].GetComponent<UISprite>();
				
			}
			
			if(dayrewardTap[idx].name == "lab_day_clear_title_txt")
			{
				lab_day_clear_title_txt = dayrewardTap[idx].GetComponent<UILabel>();
				
			}
			
			if(dayrewardTap[idx].name == "spr_day_clear_rJry")	
			{
				spr_day_clear_rJry = dayrewardTap[idx].GetComponent<UISprite>();
				
			}
			
			if(dayrewardTap[idx].name == "spr_day_clear_rItem")
			{
				spr_day_clear_rItem = dayrewardTap[idx].GetComponent<UISprite>();
				
			}
			
			
			if(dayrewardTap[idx].name == "lab_day_clear_rJry")
			{
				lab_day_clear_rJry = dayrewardTap[idx].GetComponent<UILabel>();
				
			}
			
			if(dayrewardTap[idx].name == "lab_day_clear_rItem")
			{
				lab_day_clear_rItem = dayrewardTap[idx].GetComponent<UILabel>();
				
			}
			
			if(dayrewardTap[idx].name == "Button-close")
			{
				bm_DayDgItemReward = dayrewardTap[idx].GetComponent<ButtonMng>();
				
			}
			
		}
		#endregion

		bm_DayDgItemReward.enabled = false;

		NGUITools.SetActive(pu_day_clear_reward, false);

	}
}
