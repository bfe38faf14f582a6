/*
 * Shows and performs upgrades of a level-based dungeon sword. SetInfo reads the level, shows the
 * sword's tier, name and damage range, and fills up to seven requirement slots from the
 * requirement table row for that level. While filling them it clears upBool if any owned count
 * falls short. LevelUpNoti checks that flag before UpMaterialDeduction spends the requirements
 * held in matDic. UpSuccess then raises the level and calls SetInfo again. MaterialInfo builds its
 * tooltip from the per-slot arrays that SetInfo fills.
 */
using UnityEngine;

public class DungeonSwordMng : MonoBehaviour
{
	[SerializeField]
	private Vector2[] sorite_swordV2;

	[SerializeField]
	private Transform trn_sword;

	[SerializeField]
	private UISprite sprite_swordIcon;

	[SerializeField]
	private UILabel label_swordLevel;

	[SerializeField]
	private UILabel lab_swordLvName;

	[SerializeField]
	private UILabel Label_dmg_Before_min;

	[SerializeField]
	private UILabel Label_dmg_After_max;

	[SerializeField]
	private UILabel Label_dmg_Before_buf;

	[SerializeField]
	private UILabel Label_dmg_After_buf;

	[SerializeField]
	private UILabel Label_prog_lv;

	[SerializeField]
	private UIProgressBar progress_lv;

	[SerializeField]
	private UISprite[] sprite_material;

	[SerializeField]
	private UILabel[] label_material;

	[SerializeField]
	private UILabel[] label_material_minus;

	[SerializeField]
	private UISprite upbg;

	[SerializeField]
	private GameObject up_Explo;

	/// <summary>
	/// True only when every requirement checked by the last SetInfo is covered by the owned count;
	/// LevelUpNoti refuses the upgrade otherwise.
	/// </summary>
	private bool upBool;

	// material info
	[SerializeField]
	private UIPanelAlpha materialInfoTap;

	[SerializeField]
	private UISprite materialIcon;

	[SerializeField]
	private UILabel materialText1;

	[SerializeField]
	private UILabel materialText2;

	[SerializeField]
	private UILabel materialText3;

	public ButtonMng[] DgSwordUpMaterial;

	[SerializeField]
	private GameObject obj_tutoNoti;

	/// <summary>
	/// Requirements for the current level. Keys 0–24 are day-dungeon item ids, 100 is the balance
	/// kept in userData0 slot 28, and 101 or 102 is an extra currency; values are needed counts.
	/// SetInfo fills it and UpMaterialDeduction spends it.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, long> matDic = new System.Collections.Generic.Dictionary<int, long>();
	
	/// <summary>
	/// Which requirement id each UI slot shows: slots 0–4 hold items, slot 5 holds 100 and slot 6
	/// holds 101 or 102; -1 marks an empty slot that MaterialInfo ignores.
	/// </summary>
	private int[] SlotItemNumber = new int[7];

	// 해당 테이블에서 참조하여 해당칼레벨의 재료들의 현재보유값을 저장.
	private long[] allMaterialCount = new long[7];

	/// <summary>
	/// Needed count per slot, paired with allMaterialCount for the tooltip's need/owned text.
	/// </summary>
	private long[] nowMaterialCount = new long[7];

	/// <summary>
	/// Tooltip position per slot, 30 units apart on x, indexed by the slot number passed to
	/// MaterialInfo.
	/// </summary>
	private Vector3[] pPos = new Vector3[7] {
		new Vector3 (-60, -140, 50),
		new Vector3 (-30, -140, 50),
		new Vector3 (0, -140, 50),
		new Vector3 (30, -140, 50),
		new Vector3 (60, -140, 50),
		new Vector3 (90, -140, 50),
		new Vector3 (120, -140, 50)
	};

	void OnEnable ()
	{
		// Rebuilds the panel every time it is shown, so counts and upBool match the current data.
		SetInfo ();
	}

	/// <summary>
	/// Upgrade entry point. It needs connectivity, a level below 130 and upBool set by the last
	/// SetInfo; otherwise it shows popup 162 or 142 and changes nothing.
	/// </summary>
	public void LevelUpNoti ()
	{
		if(!NetworkManager.Instance.InternetReachability())
			return;

		var tmpLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		if(tmpLv >= 130)
		{
			GameManager.gm.NotiTextPopUp(162,null,ButtonTag.DgSwordMaxClose,true,false);
			return;
		}
		if(!this.upBool)
		{
			GameManager.gm.NotiTextPopUp(142,null,ButtonTag.DgSwordMateNo,false,false);
			return;
		}

			// Relies on matDic still holding the requirements that SetInfo loaded for the current
			// level.
			UpMaterialDeduction();

	}

	/// <summary>
	/// For each item id 0–24 in matDic, the new count (owned minus needed) is written to the local
	/// item JSON and sent to the server. A result at or below zero is sent as a delete. Example:
	/// owning 7 and needing 5 sends an update of 2, while owning 5 and needing 5 sends a delete.
	/// </summary>
	public void UpMaterialDeduction()
	{
		for(int i = 0;i<25;++i)
		{
			if(matDic.ContainsKey(i))
			{
				var beMaterial = DayDgItemCnt(i);
				var afMaterial = matDic[i];
				var calcMaterial = beMaterial - afMaterial;
				ClaDgItemSender(i,calcMaterial.ToString());
				if(calcMaterial <= 0)
				{
					NetworkManager.Instance.DayItemDeleteSender(i);
				}
				else if(calcMaterial > 0)
				{
					NetworkManager.Instance.DayItemUpdateSender(i,calcMaterial.ToString());
				}
			}
		}

		var mybalance = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
		// Key 100 is read without a check, so every requirement row is expected to contain it; the
		// remaining balance is floored at 0 below.
		var needbalance = matDic[100];
		var remainbalance = mybalance - needbalance;

		if(remainbalance <= 0) remainbalance=0;

		GameDatabase.GetInstance().DictionarySetData("userData0", 28,remainbalance.ToString());

		var tmpLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));

		// The level has not risen yet, so this reloads the same row that was just spent, and the
		// currency consumption below uses its 101/102 amount.
		matDic = GameDatabase.GetInstance().gInfoValue.DgSwordUpMaterial[tmpLv-1];

		// Key 102 wins over 101 when both exist, matching the slot 6 choice in SetInfo; each
		// currency's amount goes in a different PSD_Counsume argument.
		if(matDic.ContainsKey(102)) GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0,0,(int)matDic[102],0,true);

		else if(matDic.ContainsKey(101)) GameDatabase.GetInstance().gInfoValue.PSD_Counsume((int)matDic[101],0,0,0,true);

		UpSuccess ();
	}

	/// <summary>
	/// Stores the new count as a string in the first Item entry whose i_idx matches getIdx; nothing
	/// changes if none matches.
	/// </summary>
	void ClaDgItemSender(int getIdx,string i_Cnt_rewult )
	{
		long i_cnt = 0;
		int listjsonarrayCnt = GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length;

		for (int i = 0; i < listjsonarrayCnt; i++)
		{
			if((int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_idx"].Number == getIdx)
			{
				GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_cnt"]= i_Cnt_rewult.ToString();
				break;
			}
		}
	}

	/// <summary>
	/// Shows the effect object, raises the level in userData16 slot 7 by one, sends stats, saves
	/// the day-dungeon items, then refreshes the panel for the new level.
	/// </summary>
	public void UpSuccess ()
	{
		NGUITools.SetActive(this.up_Explo, true);

		var tmpLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));

        GameDatabase.GetInstance().DictionarySetData("userData16", 7, (tmpLv+1).ToString());

		NetworkManager.Instance.StatUpdateSender ();

		GPGServiceDataManager.DayDungeonItemClaSave();
		SetInfo ();


	}

	public void SetInfo ()
	{
		// 디비에서..
		upBool = true;
		var tmpLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));

		bool isMax = false;
		// gMax
		if(tmpLv >= 260)
		{
			isMax = true;
			tmpLv = 260;
		}

		// The tier is the tens digit plus one, but exact multiples of ten stay in the lower tier.
		// Level 25 gives 2+1 = 3; level 30 gives 3+1-1 = 3; level 1 gives 1.
		bool tmpDegree = false;
		if(tmpLv % 10 == 0) tmpDegree = true;
		int setLvSword = (int)System.Math.Truncate(tmpLv * 0.1f) + 1;

		if(tmpDegree) setLvSword--;

		GameManager.StringBuilderRemove();
		sprite_swordIcon.spriteName = GameManager.sb.Append("dg_sword_").Append(setLvSword).ToString();
		sprite_swordIcon.MakePixelPerfect ();

		trn_sword.localPosition = sorite_swordV2[setLvSword];

		GameManager.StringBuilderRemove();
		label_swordLevel.text = GameManager.sb.Append("LEVEL ").Append(tmpLv).ToString();

		// 칼 이름
		var swordLvName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("dg_sword")[setLvSword];

		GameManager.StringBuilderRemove();
		lab_swordLvName.text = GameManager.sb.Append("LV ").Append(tmpLv).Append(", ").Append(swordLvName).ToString();

		GameManager.gm.ViewInfoRefresh ();

        // The first range is read as-is; the second is read after SettingSwordDamage(1) and shown
        // as the after value. SettingSwordDamage(0) runs afterwards, so later reads use mode 0
        // again.
        var minDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
		var maxDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;

        string tmpMin = GameManager.ConvertMoneyToString(minDmg.ToString());
        string tmpMax = GameManager.ConvertMoneyToString(maxDmg.ToString());

		// Formatted values longer than 9 characters are cut to their first 9 plus "..." so they
		// fit the label.
		if(tmpMin.Length > 9)
		{
			GameManager.StringBuilderRemove();
			tmpMin = GameManager.sb.Append(tmpMin.Substring(0,9)).Append("...").ToString();
		}
		if(tmpMax.Length > 9)
		{
			GameManager.StringBuilderRemove();
			tmpMax = GameManager.sb.Append(tmpMax.Substring(0,9)).Append("...").ToString();
		}

		GameManager.StringBuilderRemove();
        // NGUI color tags color the min and max; Replace also turns any literal backslash-n into a
        // real line break.
        Label_dmg_Before_min.text = GameManager.sb.Append("[FFAE29FF]").Append(tmpMin).Append("[-]\n~")
            .Append("[FF4800FF]").Append(tmpMax).Append("[-]").ToString().Replace("\\n","\n");

		GameDatabase.GetInstance ().gInfoValue.SettingSwordDamage(1);

		minDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
		maxDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
		tmpMin = GameManager.ConvertMoneyToString (minDmg.ToString());
		tmpMax = GameManager.ConvertMoneyToString (maxDmg.ToString());

		if(tmpMin.Length > 9)
		{
			GameManager.StringBuilderRemove();
			tmpMin = GameManager.sb.Append(tmpMin.Substring(0,9)).Append("...").ToString();
		}
		if(tmpMax.Length > 9)
		{
			GameManager.StringBuilderRemove();
			tmpMax = GameManager.sb.Append(tmpMax.Substring(0,9)).Append("...").ToString();

		}

		GameManager.StringBuilderRemove();
        Label_dmg_After_max.text = GameManager.sb.Append("[FFAE29FF]").Append(tmpMin).Append("[-]\n~")
            .Append("[FF4800FF]").Append(tmpMax).Append("[-]").ToString().Replace("\\n","\n");


		GameDatabase.GetInstance ().gInfoValue.SettingSwordDamage(0);

		GameManager.gm.ViewInfoRefresh ();

		var swordPercentValue = GameDatabase.EtcStringLoad("etc_string",478);
		// The dg_sword_buf table is indexed by level and the next read uses level+1, so at the 260
		// clamp the table needs an entry at 261.
		var dgSwordProgress =float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("dg_sword_buf")[tmpLv]).ToString("N2");
		GameManager.StringBuilderRemove();
		Label_dmg_Before_buf.text = GameManager.sb.Append(swordPercentValue).Append(dgSwordProgress).Append("%").ToString();

		var dgSwordProgressNext = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("dg_sword_buf")[tmpLv+1]);
		GameManager.StringBuilderRemove();
		Label_dmg_After_buf.text = GameManager.sb.Append(swordPercentValue).Append(dgSwordProgressNext).Append("%").ToString();

		if(!isMax)
		{
			// Progress inside a tier is the level's last digit out of 10. Level 47 gives a 0.7 bar
			// and "7/10"; level 50 gives 0 and "0/10".
			var tmpLvReCount = tmpLv+"";

			int pickNum = tmpLvReCount.Length;

			var yosuNum = int.Parse(tmpLvReCount.Substring(pickNum-1));

			var leftSupplyYosu = (yosuNum+0.0f)*0.1f;

			var maxSupplyYosu = (0 + 1.0f);

			progress_lv.value = (leftSupplyYosu)/maxSupplyYosu;

			GameManager.StringBuilderRemove();
			Label_prog_lv.text = GameManager.sb.Append(yosuNum).Append("/").Append("10").ToString();
		}
		else
		{
			Label_prog_lv.text = "max";
			progress_lv.value = 1.0f;
		}
		// Rows are indexed by level minus one, so level 1 uses row 0.
		matDic = GameDatabase.GetInstance().gInfoValue.DgSwordUpMaterial[tmpLv-1];

		int spriteLoc = 0;
		// Item ids found in matDic fill slots from 0 in ascending id order. A shortfall shows the
		// negative difference and clears upBool; owning 3 and needing 5 shows "-2".
		for(int i = 0;i<25;++i)
		{
			if(matDic.ContainsKey(i))
			{
				var getMaterialNum = DayDgItemCnt(i);
				GameManager.StringBuilderRemove();
				sprite_material[spriteLoc].spriteName = GameManager.sb.Append("day_dg_item_").Append(i).ToString();
				var needMaterialNum = matDic[i];
				GameManager.StringBuilderRemove();
				label_material[spriteLoc].text = GameManager.sb.Append("x").Append(string.Format("{0:n0}",needMaterialNum)).ToString();
				allMaterialCount[spriteLoc] = getMaterialNum;
				nowMaterialCount[spriteLoc] = needMaterialNum;
				SlotItemNumber[spriteLoc] = i;
				if(needMaterialNum > getMaterialNum)
				{
					label_material_minus[spriteLoc].alpha = 1.0f;
					label_material_minus[spriteLoc].text = string.Format("{0:n0}",(getMaterialNum-needMaterialNum));
					if(upBool)
					{
						upBool = false;
					}
				}
				else
				{
					label_material_minus[spriteLoc].alpha = 0.0f;
				}
				++spriteLoc;
			}
		}

		// Slots left over after the items, up to slot 4, are blanked and marked -1, so
		// MaterialInfo shows nothing for them.
		for(int i = spriteLoc; i<5; ++i)
		{
			sprite_material[i].spriteName = "No";
			label_material[i].text = string.Empty;
			label_material_minus[i].alpha = 0.0f;
			allMaterialCount[5] = -1;
			nowMaterialCount[5] = -1;
			SlotItemNumber[i] = -1;
		}

		// Slot 5 is always the balance compared against key 100.
		var getBalance = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
		var needBalance = matDic[100];

		GameManager.StringBuilderRemove();
		label_material[5].text = GameManager.sb.Append("x").Append(string.Format("{0:n0}",needBalance)).ToString();
		allMaterialCount[5] = getBalance;
		nowMaterialCount[5] = needBalance;
		SlotItemNumber[5] = 100;

		if(needBalance > getBalance)
		{
			label_material_minus[5].alpha = 1.0f;
			label_material_minus[5].text = string.Format("{0:n0}",(getBalance-needBalance));
			if(upBool)
			{
				upBool = false;
			}
		}
		else
		{
			label_material_minus[5].alpha = 0.0f;
		}
		var getStadium = (long)0;
		var needStadium = (long)0;

		// Slot 6 shows key 102 against userData0 slot 44, or else key 101 against slot 3. With
		// neither key, both counts stay 0 and slot 6 keeps its previous sprite and label.
		if(matDic.ContainsKey(102))
		{
			getStadium = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
			needStadium = matDic[102];
			allMaterialCount[6] = getStadium;
			nowMaterialCount[6] = matDic[102];
			SlotItemNumber[6] = 102;
			GameManager.StringBuilderRemove();
			label_material[6].text = GameManager.sb.Append("x").Append(string.Format("{0:n0}",needStadium)).ToString();
			sprite_material[6].spriteName = "diamond_bigsize";
			sprite_material[6].MakePixelPerfect();
		}
		else if(matDic.ContainsKey(101))
		{
			SlotItemNumber[6] = 101;
			getStadium = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
			allMaterialCount[6] = getStadium;
			nowMaterialCount[6] = matDic[101];
			needStadium = matDic[101];

			GameManager.StringBuilderRemove();
			label_material[6].text = GameManager.sb.Append("x").Append(string.Format("{0:n0}",needStadium)).ToString();
			sprite_material[6].spriteName = "main3_04";
			sprite_material[6].MakePixelPerfect();
		}

		if(needStadium > getStadium)
		{
			label_material_minus[6].alpha = 1.0f;
			label_material_minus[6].text = string.Format("{0:n0}",(getStadium-needStadium));
			if(upBool) upBool = false;
		}
		else
		{
			label_material_minus[6].alpha = 0.0f;
		}

		// The background sprite signals whether the upgrade can currently be paid for.
		if(upBool) upbg.spriteName = "dg_sword_up_bg";
		else upbg.spriteName = "main-copy2_05";
	}

	/// <summary>
	/// Owned count of a day-dungeon item: i_cnt parsed from the first Item entry whose i_idx
	/// matches, or 0 when none matches.
	/// </summary>
	long DayDgItemCnt(int getIdx)
	{
		long i_cnt = 0;
		int listjsonarrayCnt = GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length;

		for (int i = 0; i < listjsonarrayCnt; i++)
		{
			if((int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_idx"].Number == getIdx)
			{
				i_cnt = long.Parse (GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_cnt"].Str);
				break;
			}
		}
		return i_cnt;
	}

	/// <summary>
	/// Item ids take their title and text from the item text tables by id, while 100, 101 and 102
	/// use fixed etc_string rows. The panel then shows need/owned for the slot and moves to that
	/// slot's pPos entry.
	/// </summary>
	public void MaterialInfo(int slotNum)
	{
		int materialIndex = SlotItemNumber[slotNum];

		if(materialIndex == -1) return;

		if(materialIndex != 100 && materialIndex != 102 && materialIndex != 101)
		{
			if(materialIndex != -1)
			{
				GameManager.StringBuilderRemove();
				materialIcon.spriteName = GameManager.sb.Append("day_dg_item_").Append(materialIndex).ToString();
				materialText1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("hole_add_item")[materialIndex];
				materialText2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("holl_add_item_info")[materialIndex].Replace("\\n","\n");
			}
			else
			{
				return;
			}
		}
		else
		{
			switch(materialIndex)
			{
			case -1:
				return;
			case 100:
				{
					materialIcon.spriteName = "decoration_120";
					materialText1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[165];
					materialText2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[475].Replace("\\n","\n");
				}
				break;
			case 102:
				{
					materialIcon.spriteName = "diamond_bigsize";
					materialText1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[62];
					materialText2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[477].Replace("\\n","\n");
				}
				break;
			case 101:
				{
					materialIcon.spriteName = "main3_04";
					materialText1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[14];
					materialText2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string")[476].Replace("\\n","\n");
				}
				break;
			}
		}

		materialIcon.MakePixelPerfect ();

		GameManager.StringBuilderRemove();
		// Need first, then owned; needing 1500 while owning 300 shows "1,500/300".
		materialText3.text = GameManager.sb.Append(string.Format("{0:n0}",nowMaterialCount[slotNum])).Append("/")
														.Append (string.Format("{0:n0}",allMaterialCount[slotNum])).ToString();

		materialInfoTap.transform.localPosition = pPos[slotNum];
		materialInfoTap.InitOn ();
		NGUITools.SetActive(materialInfoTap.gameObject, true);
	}

	public void TutoNoti()
	{
		GameManager.gm.POPUP_OPEN(obj_tutoNoti);
	}
	/// <summary>
	/// On close, stats are sent again and damage mode 0 is set before the shared info view
	/// refreshes.
	/// </summary>
	void OnDisable()
	{
		NetworkManager.Instance.StatUpdateSender();
		GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);

		GameManager.gm.ViewInfoRefresh ();
	}
}
