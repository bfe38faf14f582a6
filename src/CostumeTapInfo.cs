/*
 * Drives the costume tab screen for the four tabs (head, armor, gloves, shoes, indexes 0 to 3).
 * Each tab's owned and worn costumes live under one stored data key, where slot 0 holds the worn
 * number and slot i holds "1" or "0" for costume i. OnStart builds getCostOX, the display order of
 * costume numbers, and then calls SelectInfo. SelectInfo fills the list slots, the icon, the
 * ability texts and the buttons by way of AllAbilityAllCount, NowCostumeWearButton and
 * CostumeHide. The wear, release and buy methods send the changes through NetworkManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ScottGarland;

public class CostumeTapInfo : MonoBehaviour
{
	/// <summary>
	/// Informed through CostumeButtonLeftRight at the end of NowCostumeWearButton, after the
	/// buttons are laid out.
	/// </summary>
	public CostumeButtonTap cbt = null;
	/// <summary>
	/// Tab index 0 to 3 into constDataName, the string tables, the atlases and the tab backgrounds;
	/// CostumeData calls that take a 1-based type get it plus one.
	/// </summary>
	public int nowSelectTap;
	/// <summary>
	/// 1-based costume number within the tab, where 0 means none; the table and position lookups
	/// subtract one before indexing.
	/// </summary>
	public int nowSelectNumber;
	/// <summary>
	/// Rewritten from the rating table by NowCostumeWearButton and CostumeBuyButton whenever a
	/// costume is shown.
	/// </summary>
	public int nowSelectRating;

	public CostumeButton[] costButton;
	public UISprite[] spr_costButtonBg;
	public GameObject cho_up_stateBox;
	public UIDraggablePanel2 ud_panel2 = null;
	public Color[] nameColor;

	[SerializeField]
	private UISprite spr_selectIcon = null;
	[SerializeField]
	private GameObject choCostumeUseBg = null;
	[SerializeField]
	private Transform tr_icon = null;
	/// <summary>
	/// Outline widths for ratings 1 to 7, read with rat - 1, so a rating outside 1 to 7 throws.
	/// </summary>
	private int[] cRatingSizeX = new int[7] { 244, 240, 254, 254, 258, 258, 258 };

	/// <summary>
	/// The four per-tab icon position arrays are indexed by nowSelectNumber - 1, so each needs an
	/// entry for every costume in its tab.
	/// </summary>
	[SerializeField]
	private Vector2[] c_head_pos;
	[SerializeField]
	private Vector2[] c_armor_pos;
	[SerializeField]
	private Vector2[] c_gloves_pos;
	[SerializeField]
	private Vector2[] c_shoes_pos;

	public Vector2[] c_head_listPos;
	public Vector2[] c_armor_listPos;
	public Vector2[] c_gloves_listPos;
	public Vector2[] c_shoes_listPos;

	[SerializeField]
	private CostumeButton cost_release_Button;
	[SerializeField]
	private CostumeButton cost_hide_Button;
	[SerializeField]
	private CostumeButton cost_wear_Button;
	[SerializeField]
	private CostumeButton cost_buy1_button;
	[SerializeField]
	private UILabel cost_buy1_label1;
	[SerializeField]
	private UISprite[] Making_itemSpr = null;
	[SerializeField]
	private UILabel[] Making_itemCnt = null;
	[SerializeField]
	private UILabel[] Making_itemLackCnt = null;
	[SerializeField]
	private UILabel mk_money_buyErr = null;
	[SerializeField]
	private UILabel ston_buyErr = null;
	[SerializeField]
	private UILabel battle_buyErr = null;
	[SerializeField]
	private CostumeButton cost_buy2_button;
	[SerializeField]
	private UISprite cost_buy2_icon;
	[SerializeField]
	private UILabel cost_buy2_label;
	[SerializeField]
	private CostumeButton cost_buy3_button;
	[SerializeField]
	private UILabel cost_buy3_label;

	public GameObject costumeBuyPopUp = null;
	public CostumeButton costumeOkBtn = null;
	public UILabel costumeBuyText = null;

	[SerializeField]
	private UISprite costBuy1_spr = null;
	[SerializeField]
	private UISprite costBuy2_spr = null;
	[SerializeField]
	private UISprite costBuy3_spr = null;
	[SerializeField]
	private UISprite costHide_spr = null;

	/// <summary>
	/// Fixed pool of list slots: SelectInfo fills the first getCostOX.Count slots and hides the
	/// rest, so costumes past the pool size are not shown.
	/// </summary>
	[SerializeField]
	private List<CostumeListInfo> cost_object_info = new List<CostumeListInfo>();

	[SerializeField]
	private UILabel costGetAllCnt;
	[SerializeField]
	private UILabel costAllAbility;
	[SerializeField]
	private UILabel costName;
	public UILabel costInfo = null;
	[SerializeField]
	private UILabel costAllInfoText;
	[SerializeField]
	private UISprite costRating;
	[SerializeField]
	private Transform BuyButtonParent = null;
	/// <summary>
	/// The list slot whose number matches nowSelectNumber, picked during SelectInfo.
	/// </summary>
	public CostumeListInfo costListSelectInfo = null;

	/// <summary>
	/// Marker that SelectInfo reparents onto the slot of the costume whose ability is worn.
	/// </summary>
	public Transform choUseTransEff;

	/// <summary>
	/// Per-tab storage key: slot 0 is the worn costume number and slot i is "1" when costume i is
	/// owned.
	/// </summary>
	public string[] constDataName = { "userData17","userData18","userData19","userData20" };

	/// <summary>
	/// Display order of costume numbers for the current tab, rebuilt by OnStart and read slot by
	/// slot in SelectInfo.
	/// </summary>
	public List<int> getCostOX = new List<int>();

	/// <summary>
	/// Sprite prefixes per tab; the icon name is the prefix plus the zero-based index, so head
	/// number 5 gives "cost_head_4".
	/// </summary>
	public string[] frontName_str = 
	{
		"cost_head_",
		"cost_armor_",
		"cost_gloves_",
		"cost_shoes_"
	};

	/// <summary>
	/// Names of text tables, one entry per costume, read at nowSelectNumber - 1.
	/// </summary>
	public string[] costumeName_str =
	{
		"costume_head_name",
		"costume_amor_name",
		"costume_gloves_name",
		"costume_shoes_name"
	};

	public string[] costumeAbility_str =
	{
		"costume_head_ability",
		"costume_amor_ability",
		"costume_gloves_ability",
		"costume_shoes_ability"
	};

	public string[] costumeRating = 
	{ 
		"costume_head_rating",
		"costume_amor_rating",
		"costume_gloves_rating",
		"costume_shoes_rating"
	};

	[HideInInspector]
	public UIAtlas[] resCostumeAtlasPref = new UIAtlas[4];

	/// <summary>
	/// Outer key is the zero-based costume index and inner key is a material index 0 to 25 whose
	/// value is the required count.
	/// </summary>
	public Dictionary<int, Dictionary<int, long>> getMkKeyValue = new
		Dictionary<int, Dictionary<int, long>>();

	[SerializeField]
	private GameObject objCbtObjectParent = null;


	public void ChoCostumeUpStateLockBoxOn()
	{
		// Shows the lock box that covers the screen.
		NGUITools.SetActive(this.cho_up_stateBox, true);
	}

	public void ChoCostumeUpStateLockBoxOff()
	{
		NGUITools.SetActive(this.cho_up_stateBox, false);
	}

	// 장비 시작 시..
	public void OnStart()
	{
		// The tab's key is read before the tutorial block, so the grant below writes to the head
		// key no matter which tab is open.
		string constName = this.constDataName[nowSelectTap];

		bool tutorialBool = false;

		// First visit: when head costume 30 is not owned and CostumeData holds no costumes, it
		// grants that costume, sets the head hide flag (userData0 slot 31) to 0, opens the
		// tutorial popup and sends the insert.
		int firstHat = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 30));
		if(firstHat == 0)
		{
			if(CostumeData.JAry_Costume.Length == 0)
			{
				this.nowSelectNumber = 30;
				this.nowSelectRating = 2;

				GameDatabase.GetInstance().DictionarySetData("userData17", 30, "1");
				GameDatabase.GetInstance().DictionarySetData("userData0", 31, "0");

				GameManager.gm.pEquipment.SetEquipmentWear("hat");

				GameObject go = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_costume"));
				go.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
				GameManager.PrefabCreatePRSDefalt(go);
				GameManager.gm.POPUP_OPEN(go);

				NetworkManager.Instance.CostumeInsertSender(1, 30, 1);

				tutorialBool = true;
			}
		}

		// Resets the list panel to its start position before it is refilled.
		this.ud_panel2.ResetPosition();

		// The stored worn number becomes the selection, replacing any value set in the tutorial
		// block.
		this.nowSelectNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constName, 0));
		this.getCostOX.Clear();
		int tapListCnt = CostumeData.CosutmeListCnt(this.nowSelectTap);
		int nowNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constName,0));

		// Puts the worn costume first, but only when it is owned. For example, with costume 12
		// worn and owned, getCostOX starts as [12].
		for(int i = 1; i <= tapListCnt; i++)
		{
			int ownNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constName,i));

			if(ownNumber == 1)
			{
				if(i == nowNumber)
				{
					this.getCostOX.Add(nowNumber);
					break;
				}
			}
		}

		// Two passes over ratings 7 down to 1 add the owned costumes other than the worn one, then
		// the unowned ones, with rating highest first and number lowest first within a rating.
		// With ratings [2,7,2], only costume 1 owned and none worn, the list becomes [1,2,3].
		// Costumes with a rating outside 1 to 7, or with a stored value other than "1" or "0",
		// never appear.
		int until = 7;

		int ratingNumber = 7;
		for (int r_x = until; r_x > 0; r_x--)
		{
			for (int j = 1; j <= tapListCnt; j++)
			{
				int cIdx = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.nowSelectTap])[j - 1]);

				if (cIdx == ratingNumber)
				{
					if (GameDatabase.GetInstance().DictionaryGetData(constName, j) == "1")
					{
						if(j != nowNumber)
							this.getCostOX.Add(j);
					}
				}
			}

			if (ratingNumber > 0)
				ratingNumber--;
		}

		ratingNumber = 7;
		for (int r_x = until; r_x > 0; r_x--)
		{
			for (int j = 1; j <= tapListCnt; j++)
			{
				int cIdx = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.nowSelectTap])[j - 1]);

				if (cIdx == ratingNumber)
				{
					if (GameDatabase.GetInstance().DictionaryGetData(constName, j) == "0")
					{
						this.getCostOX.Add(j);
					}
				}
			}

			if (ratingNumber > 0)
				ratingNumber--;
		}

		// After the tutorial grant, the first number 30 found scanning from the last entry down to
		// index 1 is removed from the list; index 0 is not checked.
		if(tutorialBool)
		{
			for (int s = this.getCostOX.Count - 1; s > 0; s--)
			{
				if (this.getCostOX[s] == 30)
				{
					this.getCostOX.RemoveAt(s);
					break;
				}
			}
		}

		// Head costume 36 stays out of the head list until slot 36 of the head key is "1"; only
		// its first occurrence is removed.
		bool hatDatas = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 36)) == 1 ? true : false;
		if(!hatDatas && this.nowSelectTap == (int)CostumeSelectTapType.Head)
		{
			for(int h = 0; h < this.getCostOX.Count; h++)
			{
				if(this.getCostOX[h] == 36)
				{
					this.getCostOX.RemoveAt(h);
					break;
				}
			}
		}

		this.SelectInfo();
	}

	private void SKill_AttackData()
	{
		// Refreshes the skill data first and then the attack data.
		GameDatabase.GetInstance().gInfoValue.SkillData();
		GameManager.gm.AttackData();
	}

	/// <summary>
	/// Only type 4 with costume index 15 does anything here; it schedules SKill_AttackData one
	/// second later. Invoke finds the method by its name string, so renaming that method breaks the
	/// call without any compile error.
	/// </summary>
	private void SetChoAbility(int cTypeIdx, int cIdx)
	{
		switch (cTypeIdx)
		{
			case 4:
				switch (cIdx)
				{
					case 15:
						this.Invoke("SKill_AttackData", 1.0f);
					break;
				}
			break;
		}
	}


	public void ReleaseInfo(int cTypeIdx, int cIdx)
	{
		// Runs the same ability hook used at the end of SelectInfo, for a costume being released.
		this.SetChoAbility(cTypeIdx, cIdx);
	}

	// 정보 선택 업데이트..
	public void SelectInfo()
	{
		// cIdx is the costume whose ability is worn for this tab, and it decides which slot gets
		// choUseTransEff.
		int cIdx = CostumeData.ChoAbilityWearIdx(this.nowSelectTap + 1);
		bool hereSame = false;
		// The chosen tab background turns white and the other three turn black.
		for(int i = 0; i < 4; i++)
		{
			if(i == (int)this.nowSelectTap)
				this.spr_costButtonBg[i].color = Color.white;
			else
				this.spr_costButtonBg[i].color = Color.black;
		}

		this.spr_selectIcon.atlas = this.resCostumeAtlasPref[(int)this.nowSelectTap];

		// With no selection, the icon shows "No" and the parent of the button objects is hidden.
		if (this.nowSelectNumber == 0)
		{
			this.spr_selectIcon.spriteName = "No";
			NGUITools.SetActive(this.objCbtObjectParent, false);
		}
		else
		{
			NGUITools.SetActive(this.objCbtObjectParent, true);
			switch (this.nowSelectTap)
			{
				case (int)CostumeSelectTapType.Head:
					this.tr_icon.localPosition = (Vector3)this.c_head_pos[this.nowSelectNumber - 1];
					break;
				case (int)CostumeSelectTapType.Armor:
					this.tr_icon.localPosition = (Vector3)this.c_armor_pos[this.nowSelectNumber - 1];
					break;
				case (int)CostumeSelectTapType.Gloves:
					this.tr_icon.localPosition = (Vector3)this.c_gloves_pos[this.nowSelectNumber - 1];
					break;
				case (int)CostumeSelectTapType.Shoes:
					this.tr_icon.localPosition = (Vector3)this.c_shoes_pos[this.nowSelectNumber - 1];
					break;
			}

			GameManager.StringBuilderRemove();
			// Builds the icon name as the prefix plus number - 1, so head number 5 gives
			// "cost_head_4".
			this.spr_selectIcon.spriteName = GameManager.sb.Append(GameManager.gm.mCostumeTapInfo.frontName_str[this.nowSelectTap]).Append(this.nowSelectNumber - 1).ToString();
			this.spr_selectIcon.MakePixelPerfect();
		}

		this.ChoCostumeBg();

		string constName = this.constDataName[this.nowSelectTap];
		// A slot at index i shows getCostOX[i]; slots past the list get number -1 and are hidden.
		for (int i = 0; i < this.cost_object_info.Count; i++)
		{
			int maxCnt = CostumeData.CosutmeListCnt(this.nowSelectTap);
			if (i < this.getCostOX.Count)
			{
				this.cost_object_info[i].number = this.getCostOX[i];

				// Once hereSame turns true it stays true, so the match slot and every slot after
				// it receive true in SetData.
				if(cIdx == this.getCostOX[i])
				{
					hereSame = true;

					this.choUseTransEff.parent = this.cost_object_info[i].transform;
					this.choUseTransEff.localPosition = Vector3.zero;
					NGUITools.SetActive(this.choUseTransEff.gameObject, true);
				}

				// The selected slot gets SetData with a null atlas here and then again with the
				// tab atlas at the end of the same pass.
				if(this.cost_object_info[i].number == this.nowSelectNumber)
				{
					this.costListSelectInfo = this.cost_object_info[i];
					this.costListSelectInfo.SetData(hereSame, null);
				}

				// The owned flag mirrors the stored "0" or "1" for that costume number.
				if (int.Parse(GameDatabase.GetInstance().DictionaryGetData(constName, this.getCostOX[i])) == 0)
				{
					this.cost_object_info[i].costumeDataOX = false;
				}
				else
				{
					this.cost_object_info[i].costumeDataOX = true;
				}
				NGUITools.SetActive(this.cost_object_info[i].gameObject, true);
			}
			else
			{
				this.cost_object_info[i].number = -1;
				this.cost_object_info[i].costumeDataOX = false;
				NGUITools.SetActive(this.cost_object_info[i].gameObject, false);
			}
			this.cost_object_info[i].maxCnt = maxCnt;
			this.cost_object_info[i].SetData(hereSame, this.resCostumeAtlasPref[(int)this.nowSelectTap]);
		}

		// The buy state is computed for the selected number before the counts and buttons are
		// refreshed.
		bool buyState = CostumeData.CheckingCostumeBuy((int)this.nowSelectTap, this.nowSelectNumber);

		this.AllAbilityAllCount();
		// Buttons are laid out only when a costume is selected, because NowCostumeWearButton
		// indexes its tables with nowSelectNumber - 1.
		if (this.nowSelectNumber != 0)
			this.NowCostumeWearButton(buyState);

		// When no listed slot holds the ability-worn costume, the marker is hidden.
		if(!hereSame)
			NGUITools.SetActive(this.choUseTransEff.gameObject, false);

		// 장착하고있는 능력치 있는것 끝에서 실행하도록..
		this.SetChoAbility(this.nowSelectTap + 1, cIdx);
	}

	// 장착 배경..
	public void ChoCostumeBg()
	{
		// The use background is shown only when CostumeData reports the Use state for this tab
		// (1-based) and number.
		int cIdx = CostumeData.ChoCostumeUseAbility(this.nowSelectTap + 1, this.nowSelectNumber);

		if(cIdx == (int)CostumeUsePopUpIndex.Use)
		{
			NGUITools.SetActive(this.choCostumeUseBg, true);
		}
		else
		{
			NGUITools.SetActive(this.choCostumeUseBg, false);
		}
	}

	// 전체 능력치 및 모든 카운트..
	public void AllAbilityAllCount()
	{
		// Counts owned costumes over slots 1 to 58 whatever the tab's list size, then shows the
		// count over CosutmeListCnt, as in "12/39".
		int dataAllCnt = 0;
		for (int i = 1; i <= 58; i++) 
		{
			if(GameDatabase.GetInstance().DictionaryGetData(this.constDataName[this.nowSelectTap], i) == "1")
			{
				dataAllCnt++;
			}
		}

		string etcStr_MyGet = GameDatabase.EtcStringLoad("tap_text", 41);
		string etcStr_cAbility = GameDatabase.EtcStringLoad("tap_text", 42);

		int cnt = CostumeData.CosutmeListCnt(this.nowSelectTap);

		GameManager.StringBuilderRemove();
		string cntTxt = GameManager.sb.Append(dataAllCnt).Append("/").Append(cnt).ToString();

		int nowWearNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData(this.constDataName[this.nowSelectTap], 0));

		string addStr = string.Empty;

		switch(this.nowSelectTap)
		{
			case (int)CostumeSelectTapType.Head:
				addStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
				break;
			case (int)CostumeSelectTapType.Armor:
				addStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[339];
				break;
			case (int)CostumeSelectTapType.Gloves:
				addStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[340];
				break;
			case (int)CostumeSelectTapType.Shoes:
				addStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[341];
				break;

		}

		// hg[0] + hg[1] is the tab total shown with two decimals, so 1.5 and 2.25 show as "3.75%";
		// hg[2] is the figure for the selected costume. The [FFAE00FF] and [-] markers are NGUI
		// color tags.
		float[] hg = CostumeData.CostumeGetAbility(this.nowSelectTap);


		GameManager.StringBuilderRemove();
		string hgTxt = GameManager.sb.Append(addStr).Append((hg[0] + hg[1]).ToString("N2")).Append("%").ToString();

		GameManager.StringBuilderRemove();
		this.costAllAbility.text = GameManager.sb.Append(etcStr_MyGet).Append(" : [FFAE00FF]").Append(cntTxt).Append("[-]  ").Append(etcStr_cAbility).Append(" : [FFAE00FF]").Append(hgTxt).Append("[-]").ToString();

		if (this.nowSelectNumber > 0)
		{
			GameManager.StringBuilderRemove();
			// The selected costume's rating (1 to 7) picks the outline sprite, its width and the
			// name color.
			int rat = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.nowSelectTap])[this.nowSelectNumber - 1]);
			this.costRating.spriteName = GameManager.sb.Append("illust_outline"+rat).ToString();
			this.costRating.width = this.cRatingSizeX[rat-1];

			this.CostumeName();
			this.costName.color = this.nameColor[rat - 1];

			int cIdx = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeAbility_str[this.nowSelectTap])[this.nowSelectNumber - 1]);
				
			GameManager.StringBuilderRemove();
			this.costInfo.text = GameManager.sb.Append(addStr).Append(hg[2].ToString("N2")).Append("%").ToString();
		}
		else
		{
			// With no selection, the name label is cleared while the totals above stay filled.
			this.costName.text = string.Empty;
		}

		// The two-part breakdown is refreshed every time, whether or not a costume is selected.
		this.NoWearCostumeHihg2Text();
	}

	public void CostumeName()
	{
		// Stored names carry a literal backslash-n, which is turned into a real line break.
		string cName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeName_str[this.nowSelectTap])[this.nowSelectNumber - 1].Replace("\\n", "\n");

		int tapType = this.nowSelectTap;
		int costNumber = this.nowSelectNumber;
		int ratingNumber = this.nowSelectRating;

		// CostumeData takes a zero-based costume index here, so the number is lowered by one.
		costNumber--;

		int makingSuccessCnt = CostumeData.CostumeMakingSuccessCount(tapType, costNumber);
		int costumeLevel = CostumeData.ChoCostumeLevel(tapType, costNumber);

		// A level prefix is added when the costume has a level of at least 1 or at least one
		// making success, giving "Lv3, " followed by the name.
		if(costumeLevel >= 1 || makingSuccessCnt > 0)
		{
			GameManager.StringBuilderRemove();
			string myCostName = GameManager.sb.Append("Lv").Append(costumeLevel).Append(", ").Append(cName).ToString();
			this.costName.text = myCostName;
		}
		else
		{
			this.costName.text = cName;
		}
	}

	// 착용하지 않았을시 약S 업제 카운트..
	private void NoWearCostumeHihg2Text()
	{
		// Shows hg[0] and hg[1] separately, each after its own label from etc_string, as
		// "label1.50% + label2.25%".
		float[] hg = CostumeData.CostumeGetAbility(this.nowSelectTap);

		string sStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[342];
		string axStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[343];

		GameManager.StringBuilderRemove();
		this.costAllInfoText.text = GameManager.sb.Append(sStr).Append(hg[0].ToString("N2")).Append("% + ").Append(axStr).Append(hg[1].ToString("N2")).Append("%").ToString();
	}

	// 장착 구매 정보에 따른 버튼 퀵슬롯 결정..
	public bool buy1Bool = false;
	/// <summary>
	/// buy1Bool means every required material is on hand, buy2Bool means the currency balance
	/// covers the price, and buy3Bool means the battle coins cover the cost; all three are cleared
	/// on each call.
	/// </summary>
	private bool buy2Bool = false;
	private bool buy3Bool = false;
	public void NowCostumeWearButton(bool buyState)
	{
		int bCnt = 0;
		this.buy1Bool = false;
		this.buy2Bool = false;
		this.buy3Bool = false;
		int cNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData(this.constDataName[this.nowSelectTap], 0));

		int cNumRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.nowSelectTap])[this.nowSelectNumber - 1]);
		this.nowSelectRating = cNumRating;
		// buyTypeAry[0] is the currency key string and buyTypeAry[1] is the price, which is later
		// cast to int.
		object[] buyTypeAry = CostumeData.CostumeBuyTypeCnt(this.nowSelectTap, cNumRating, this.nowSelectNumber - 1);

		bool battleBool = CostumeData.BattleCostume(this.nowSelectTap, this.nowSelectNumber);

		// Three layouts: the worn costume shows release, hide and wear enabled; an unowned one
		// hides those and prepares the buy options; an owned, unworn one shows them with only wear
		// enabled.
		if (cNum == this.nowSelectNumber)
		{
			this.cost_release_Button.ButtonOn();
			this.cost_hide_Button.ButtonOn();
			this.cost_wear_Button.ButtonOn();

			NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
			NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
			NGUITools.SetActive(this.cost_buy3_button.gameObject, false);

			NGUITools.SetActive(this.cost_release_Button.gameObject, true);
			NGUITools.SetActive(this.cost_hide_Button.gameObject, true);
			NGUITools.SetActive(this.cost_wear_Button.gameObject, true);
		}
		else if (!buyState)
		{
			NGUITools.SetActive(this.cost_release_Button.gameObject, false);
			NGUITools.SetActive(this.cost_hide_Button.gameObject, false);
			NGUITools.SetActive(this.cost_wear_Button.gameObject, false);

			if (!battleBool)
			{
				BigInteger tgoldPartCommunity = CostumeData.SRating_BuyGold(this.nowSelectTap, this.nowSelectNumber, cNumRating);
				this.cost_buy1_label1.text = GameManager.ConvertMoneyToString(tgoldPartCommunity.ToString()); ;
				this.cost_buy2_label.text = buyTypeAry[1].ToString();

				this.getMkKeyValue = CostumeData.CostumeBuyHeadMakingItem(this.nowSelectTap, this.nowSelectNumber - 1);

				// cnt counts the materials needed and bCnt counts those the player has enough of;
				// buy1Bool is true when they match, which includes needing no materials at all.
				int cnt = 0;
				if(this.getMkKeyValue != null)
				{
					if(this.getMkKeyValue[this.nowSelectNumber - 1] != null)
					{
						// Scans all 26 material kinds and fills the next UI slot for each needed
						// one, comparing against the inventory in userData13. Needing 5 with 3
						// held shows "-2". The UI arrays must have as many entries as a costume
						// can need.
						for (int s = 0; s < 26; s++)
						{
							if (this.getMkKeyValue[this.nowSelectNumber - 1][s] != 0)
							{
								string ivS = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mkSpr_list")[s];
								this.Making_itemSpr[cnt].spriteName = ivS;
								this.Making_itemSpr[cnt].MakePixelPerfect();

								long cCount = this.getMkKeyValue[this.nowSelectNumber - 1][s];

								GameManager.StringBuilderRemove();
								this.Making_itemCnt[cnt].text = GameManager.sb.Append("x").Append(cCount).ToString();

								long saveS_iv = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", s));

								if (cCount <= saveS_iv)
								{
									NGUITools.SetActive(this.Making_itemLackCnt[cnt].gameObject, false);

									bCnt++;
								}
								else
								{
									long lackCnt = cCount - saveS_iv;

									GameManager.StringBuilderRemove();
									this.Making_itemLackCnt[cnt].text = GameManager.sb.Append("-").Append(lackCnt).ToString();

									NGUITools.SetActive(this.Making_itemLackCnt[cnt].gameObject, true);
								}

								cnt++;
							}
						}
					}
				}

				if (cnt == bCnt)
				{
					this.buy1Bool = true;
					this.mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[345];
				}
				else
				{
					this.mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[346];
				}

				// When fewer than four slots were used, every slot from cnt to the end of
				// Making_itemSpr is blanked, so the count and lack arrays must be at least that
				// long.
				if (cnt < 4)
				{
					for (int i = cnt; i < this.Making_itemSpr.Length; i++)
					{
						this.Making_itemSpr[i].spriteName = "No";
						this.Making_itemCnt[i].text = string.Empty;
						NGUITools.SetActive(this.Making_itemLackCnt[i].gameObject, false);
					}
				}
				// Sets the label and sprite of the material and gold button using the flag just
				// computed.
				this.CostumeBuyButton(0, this.buy1Bool);


				// The balance comes from userData0 slot 4, 44 or 3 depending on the currency key;
				// any other key leaves it at 0.
				long gold2 = 0L;
				if (((string)buyTypeAry[0]) == "costume_buy_ston")
				{
					this.cost_buy2_icon.spriteName = "Quest_3";
					gold2 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				}
				else if (((string)buyTypeAry[0]) == "costume_buy_diamond")
				{
					this.cost_buy2_icon.spriteName = "diamond";
					gold2 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				}
				else if (((string)buyTypeAry[0]) == "costume_buy_potion")
				{
					this.cost_buy2_icon.spriteName = "main-copy_06";
					gold2 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				}

				this.cost_buy2_icon.MakePixelPerfect();

				int ss = (int)buyTypeAry[1];
				if (gold2 >= ss)
				{
					this.buy2Bool = true;
				}
			}
			else
			{
				this.cost_buy3_label.text = CostumeData.BattleCostumeMaterial(this.nowSelectTap, this.nowSelectNumber).ToString();

				// Battle costumes are priced in the battle coins held by NetworkManager instead of
				// materials or currency.
				int mindle_cost = CostumeData.BattleCostumeMaterial(this.nowSelectTap, this.nowSelectNumber);
				int my_costIcon = NetworkManager.Instance.mi_battle_coin;
				if(my_costIcon >= mindle_cost)
				{
					this.buy3Bool = true;
				}
			}

			// This may still change which buy buttons are visible and where their parent sits.
			this.CostumeBuyTypeButton();
		}
		else if (buyState)
		{
			if (this.nowSelectNumber == 0)
			{
				NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);

				this.cost_release_Button.ButtonOff();
				this.cost_hide_Button.ButtonOff();
				this.cost_wear_Button.ButtonOff();
			}
			else
			{
				NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);

				this.cost_release_Button.ButtonOff();
				this.cost_hide_Button.ButtonOff();
				this.cost_wear_Button.ButtonOn();

				NGUITools.SetActive(this.cost_release_Button.gameObject, true);
				NGUITools.SetActive(this.cost_hide_Button.gameObject, true);
				NGUITools.SetActive(this.cost_wear_Button.gameObject, true);
			}
		}

		// After the layout, the label and sprite of the currency button (non-battle) or the battle
		// button are updated; the material button's status is set only in the unowned branch.
		this.cbt.CostumeButtonLeftRight(this.nowSelectTap, this.nowSelectNumber, buyState, cNumRating);
		if (!battleBool)
			this.CostumeBuyButton(1, this.buy2Bool);
		else
			this.CostumeBuyButton(2, this.buy3Bool);

		this.CostumeHide();
	}

	// 구매 버튼들..
	private void CostumeBuyButton(int b_type, bool buyBool)
	{
		// Type 0 shows the buyable text only when the materials are on hand and the total money
		// covers the gold price; types 1 and 2 only switch between the buyable and the grey look.
		switch (b_type)
		{
			case 0:
				ScottGarland.BigInteger allGold = GameManager.GetAllMoney();
				int cNumRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.nowSelectTap])[this.nowSelectNumber - 1]);
				this.nowSelectRating = cNumRating;

				ScottGarland.BigInteger myGold = CostumeData.SRating_BuyGold(this.nowSelectTap, this.nowSelectNumber, cNumRating);

				long tutoClear_64 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));

				if (buyBool)
				{
					if (allGold >= myGold)
					{
						this.mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[345];
						this.costBuy1_spr.spriteName = "main-copy2_04";
					}
					else
					{
						this.mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[347];
						this.costBuy1_spr.spriteName = "main-copy2_05";
					}
				}
				else
				{
					this.mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[346];
					this.costBuy1_spr.spriteName = "main-copy2_05";
				}
				break;

			case 1:
				if (buyBool)
				{
					this.ston_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[348]; // 구매 가능..
					this.costBuy2_spr.spriteName = "costume_buy2";
				}
				else
				{
					this.ston_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[349]; // 구매 불가능..
					this.costBuy2_spr.spriteName = "costume_buy2_gray";
				}
				break;

			case 2:
				if (buyBool)
				{
					this.battle_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[348]; // 구매 가능..
					this.costBuy3_spr.spriteName = "costume_buy2";
				}
				else
				{
					this.battle_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[349]; // 구매 불가능..
					this.costBuy3_spr.spriteName = "costume_buy2_gray";
				}
				break;
		}
	}

	// 코스튬 숨기기 정보..
	[SerializeField]
	private UILabel text_costumeHide = null;
	/// <summary>
	/// The hide flags for the four tabs are in userData0 slots 31 to 34. Only the worn costume gets
	/// a hide toggle: 0 gives HideOn and 1 gives HideOff. Any other flag value leaves the earlier
	/// tag and sprite.
	/// </summary>
	private void CostumeHide()
	{
		int tapNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData(this.constDataName[this.nowSelectTap], 0));
		int hideNumber = 0;

		switch (this.nowSelectTap)
		{
			case 0:
				hideNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 31));
				break;
			case 1:
				hideNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 32));
				break;
			case 2:
				hideNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 33));
				break;
			case 3:
				hideNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 34));
				break;
		}

		if (tapNumber == this.nowSelectNumber)
		{
			if (hideNumber == 0)
			{
				this.cost_hide_Button.costumTag = CostumeTag.HideOn;
				this.costHide_spr.spriteName = "costume_hide_0";
				this.text_costumeHide.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[288];
			}
			else if (hideNumber == 1)
			{
				this.cost_hide_Button.costumTag = CostumeTag.HideOff;
				this.costHide_spr.spriteName = "costume_hide_1";
				this.text_costumeHide.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[287];
			}
		}
		else
		{
			this.cost_hide_Button.costumTag = CostumeTag.None;
		}
	}

	// 업데이트..
	public void CostumeBuyInfoRef(int nowWearNum, int buyOk_nowType, int buyOk_number)
	{
		// Opens the loading screen and resets InsertCount before sending. It then marks the
		// previously worn costume NoUse, inserts the bought one as Use, and asks for user info, in
		// that order.
		GameManager.gm.LoadingOpen("null");
		
		NetworkManager.Instance.InsertCount = 0;

		NetworkManager.Instance.CostumeUpdateSender(buyOk_nowType, nowWearNum, (int)CostumeMethodType.NoUse);
		NetworkManager.Instance.CostumeInsertSender(buyOk_nowType, buyOk_number, (int)CostumeMethodType.Use);
		NetworkManager.Instance.UserInfoSender();
		
	}

	// 착용 정보..
	public void CostumeWearUpdate(int cType, int cIdx, int now_cIdx)
	{
		// When a different costume is already worn, it is marked NoUse before the new one is sent
		// as worn. Wearing 8 while 5 is worn sends NoUse for 5 and then 1 for 8.
		if (now_cIdx != 0 && cIdx != now_cIdx)
		{
			NetworkManager.Instance.CostumeUpdateSender(cType, now_cIdx, (int)CostumeMethodType.NoUse);
			NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, 1);
		}
		else
		{
			NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, 1);
		}
	}

	// 착용해제 정보..
	public void CostumeReleaseInfoUpdate(int cType, int cIdx)
	{
		// Sends only the NoUse state for this costume; this method updates no local data or UI.
		NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, (int)CostumeMethodType.NoUse);
	}


	// 팁 구매여부에 따른 버튼 세팅..
	private void CostumeBuyTypeButton()
	{
		// Maps the tab and zero-based index to a button type. The head tab has its own index
		// lists, while armor, gloves and shoes share one. Armor number 19 (index 18) gives type 1,
		// so only the first buy button shows, with its parent at x 42. Head number 36 (index 35)
		// gives type 0, which hides every buy button.
		int b_type = 0;

		// 판매 코드.. 0/ Only Ability..
		// 1번 타입.. 평바, 잠수함.. 1 / Only Gold..
		// 2번 타입.. 무제한 / Big + Ability..
		// 3번 타입.. 배틀 코스튬 / Only CostCoin..

		switch (this.nowSelectTap)
		{
			// 머리..
			case 0:
				switch (this.nowSelectNumber - 1)
				{
			        // 배틀 코스튬..
					case 53:
					case 54:
					case 55:
						// 3,x = 배틀 코스튬..
							b_type = 3;
						break;

					case 36:
					case 37:
					case 42:
					case 45:
					case 50:
					case 57:
						b_type = 1;
						break;

					// 챔피언 코스튬..
					case 35:
						// 챔피언 코스튬은 만들 수 없음..
						b_type = 0;
						break;
					case 23:
					case 33:
					case 34:
					case 38:
					case 39:
					case 40:
					case 41:
					case 43:
					case 44:
					case 46:
					case 47:
					case 48:
					case 49:
					case 51:
					case 52:
					case 56:
						// These entries show the combined ability option only when costumeAllOpen
						// is Ok; otherwise no buy buttons appear.
						if(GameDatabase.GetInstance().costumeAllOpen == OX.Ok)
						{
							// 모든 코스튬이 다 열버이나 간소화 버젼 보기..
							b_type = 2;
						}
						else
						{
							b_type = 0;
						}
						break;
					default:
						b_type = -1;
						break;
				}
			break;

			// 갑옷..
			case 1:
				switch (this.nowSelectNumber - 1)
				{

					case 34:
					case 35:
					case 36:
						// 배틀 코스튬..
							b_type = 3;
						break;

					case 17:
					case 18:
					case 23:
					case 26:
					case 31:
					case 38:
						// 골드만 있는 제조환..
						b_type = 1;
						break;

					case 15:
					case 16:
					case 19:
					case 20:
					case 21:
					case 22:
					case 24:
					case 25:
					case 27:
					case 28:
					case 29:
					case 30:
					case 32:
					case 33:
					case 37:
						if(GameDatabase.GetInstance().costumeAllOpen == OX.Ok)
						{
							// 모든 코스튬이 다 열버이나 간소화 버젼 보기..
							b_type = 2;
						}
						else
						{
							b_type = 0;
						}
						break;
					default:
						b_type = -1;
						break;
				}
			break;

			// 장갑..
			case 2:
				switch (this.nowSelectNumber - 1)
				{

					case 34:
					case 35:
					case 36:
						// 배틀 코스튬..
						b_type = 3;
						break;

					case 17:
					case 18:
					case 23:
					case 26:
					case 31:
					case 38:
						// 골드만 있는 제조환..
						b_type = 1;
						break;

					case 15:
					case 16:
					case 19:
					case 20:
					case 21:
					case 22:
					case 24:
					case 25:
					case 27:
					case 28:
					case 29:
					case 30:
					case 32:
					case 33:
					case 37:
						if(GameDatabase.GetInstance().costumeAllOpen == OX.Ok)
						{
							// 모든 코스튬이 다 열버이나 간소화 버젼 보기..
							b_type = 2;
						}
						else
						{
							b_type = 0;
						}
						break;
					default:
						b_type = -1;
						break;
				}
				break;

			// 신발..
			case 3:
				switch (this.nowSelectNumber - 1)
				{

					case 34:
					case 35:
					case 36:
						// 배틀 코스튬..
						b_type = 3;
						break;

					case 17:
					case 18:
					case 23:
					case 26:
					case 31:
					case 38:
						// 골드만 있는 제조환..
						b_type = 1;
						break;

					case 15:
					case 16:
					case 19:
					case 20:
					case 21:
					case 22:
					case 24:
					case 25:
					case 27:
					case 28:
					case 29:
					case 30:
					case 32:
					case 33:
					case 37:
						if(GameDatabase.GetInstance().costumeAllOpen == OX.Ok)
						{
							// 모든 코스튬이 다 열버이나 간소화 버젼 보기..
							b_type = 2;
						}
						else
						{
							b_type = 0;
						}
						break;
					default:
						b_type = -1;
						break;
				}
				break;
		}

		// Indexes that are not listed fall back to the battle check; if that fails, both the
		// material and currency buttons show with the parent at zero offset.
		if (b_type == -1)
		{
			bool battle = CostumeData.BattleCostume(this.nowSelectTap, this.nowSelectNumber);
			if(battle)
				b_type = 3;
			else
				b_type = -1;
		}

		switch (b_type)
		{
			case 0:
				NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);
				break;

			case 1:
				this.BuyButtonParent.transform.localPosition = new Vector3(42f, 0f, 0f);

				NGUITools.SetActive(this.cost_buy1_button.gameObject, true);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);
				break;
			case 2:
				this.BuyButtonParent.transform.localPosition = new Vector3(-65f, 0f, 0f);

				NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, true);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);
				break;

			case 3:
				this.BuyButtonParent.transform.localPosition = new Vector3(-65f, 0f, 0f);

				NGUITools.SetActive(this.cost_buy1_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, false);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, true);
				break;

			case -1:
			default:
				this.BuyButtonParent.transform.localPosition = Vector3.zero;

				NGUITools.SetActive(this.cost_buy1_button.gameObject, true);
				NGUITools.SetActive(this.cost_buy2_button.gameObject, true);
				NGUITools.SetActive(this.cost_buy3_button.gameObject, false);
			break;
		}
	}
}
