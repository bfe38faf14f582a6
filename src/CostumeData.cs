/*
 * Keeps the player's costume list as a static JSON array and derives costume stats, prices and
 * material needs from it. Each entry holds its type and index as strings, three option slots
 * written "abilityId,amount", an active-option flag, a reinforcement level and a count. Entries
 * are located by scanning for a matching type and index. SettingAbility fills the obj_trans_* and
 * obj_cho_abilityPerc lookup tables from exponential curves, and most stat, cost and level lookups
 * read those tables, so they depend on it having run first. Changes are written into the array in
 * place, then reported through NetworkManager and shown through GameManager.gm.mCostumeTapInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;
using System.Collections.Generic;
using Boomlagoon.JSON;
//==============================================
public static class CostumeData
{
	/// <summary>
	/// Holds one JSON object per owned costume. Every lookup walks it linearly and parses c_type
	/// and c_idx from strings, so both must always hold integer text. c_type is stored one-based
	/// (1..4).
	/// </summary>
	public static JSONArray JAry_Costume = new JSONArray();
	/// <summary>
	/// Created lazily by CostumeBuyHeadMakingItem with keys 0..26. Each call stores the shared
	/// temp_mValye instance under the requested costume index, so every filled key points at the
	/// same dictionary, and that dictionary holds only the most recent call's amounts.
	/// </summary>
	public static Dictionary<int, Dictionary<int, long>> cBuy_MkKeyValue;
	/// <summary>
	/// Maps material slot (0..26) to the required amount for the last CostumeBuyHeadMakingItem
	/// call. It is zeroed at the start of every call, so any slot a case does not set reads 0.
	/// </summary>
	public static Dictionary<int, long> temp_mValye;
	//=============================================
	//제작 구매정보 입력하는것
	static object[] costume_BuyTypeCount;

	/// <summary>
	/// Exclusive upper bound for random ability ids, so rerolls pick ids from 1 to 7.
	/// </summary>
	private static int cho_AbiCnt = 8;

	/// <summary>
	/// Number of option slots per costume (c_op1..c_op3). Any lock array passed to
	/// ChoCostumeAbilityRandom needs at least this many elements.
	/// </summary>
	public static int choAbilityCount = 3;
	public static bool CostumeMakingState = false;
	/// <summary>
	/// Stat totals keyed 1..28, rebuilt by ChoCostumeAbility. The stored values are divided by 100
	/// when read through GetChoCostumeAbility.
	/// </summary>
	public static Dictionary<int,float> choCostumeAbility = new Dictionary<int, float>();
	/// <summary>
	/// Indexed by stored c_type minus one. Each named table row is comma separated: field 1 is an
	/// encoded value that gets decoded, and field 2 is the choCostumeAbility key the value is added
	/// to.
	/// </summary>
	public static string[] choAbilityTxt = {
		"cho_ability_head",
		"cho_ability_amor",
		"cho_ability_gloves",
		"cho_ability_shoes"
	};
	/// <summary>
	/// GameDatabase dictionary names for the zero-based types 0..3. A slot value of "1" marks that
	/// costume number as owned, as read by CheckingCostumeBuy and CostumeGetAbility.
	/// </summary>
	private static string[] constDataName = {
		"userData17",
		"userData18",
		"userData19",
		"userData20"
	};

	/// <summary>
	/// Ability table names indexed by zero-based type. Rows are indexed by costume number minus
	/// one.
	/// </summary>
	private static string[] costumeAbility_str = {
		"costume_head_ability",
		"costume_amor_ability",
		"costume_gloves_ability",
		"costume_shoes_ability"
	};

	/// <summary>
	/// Rating table names indexed by zero-based type. Row idx-1 holds the costume's rating as
	/// integer text; ratings 1..7 appear in the switches below.
	/// </summary>
	private static string[] costumeRating = {
		"costume_head_rating",
		"costume_amor_rating",
		"costume_gloves_rating",
		"costume_shoes_rating"
	};
	/// <summary>
	/// Percent chance for a drop at each of the five meter tiers in MeterDropOrihalcon: 13% at tier
	/// 0, up to 17% at tier 4.
	/// </summary>
	private static int[] oriDropPerc = {13,14,15,16,17};

	/// <summary>
	/// Ability multipliers keyed by rating row "1".."6", then by level "0".."9", stored as
	/// two-decimal strings.
	/// </summary>
	public static JSONObject obj_trans_ability = new JSONObject();
	/// <summary>
	/// HP table keyed "1".."6", then by level "0".."9". Row "5" is the base row; every lower row is
	/// half of the row above it, and row "6" is 1.5 times row "5".
	/// </summary>
	public static JSONObject obj_trans_hp = new JSONObject();
	/// <summary>
	/// Material cost table keyed "0".."6", then by level "0".."9", with integer strings.
	/// </summary>
	public static JSONObject obj_trans_ori = new JSONObject();
	/// <summary>
	/// Meter thresholds keyed by grade "0".."2", each with five ascending tiers "0".."4".
	/// </summary>
	public static JSONObject obj_trans_oriMeter = new JSONObject();
	/// <summary>
	/// Attempt counts needed per level, keyed by rating row "1".."6", then by level "0".."9".
	/// </summary>
	public static JSONObject obj_trans_cLvCount = new JSONObject();
	/// <summary>
	/// Flat multipliers keyed "0".."6". They are read through ChoCostumeLevelAbility, which looks
	/// them up by rating minus one.
	/// </summary>
	public static JSONObject obj_cho_abilityPerc = new JSONObject();

	/// <summary>
	/// cType is zero-based and cNum is the raw dictionary slot. The method returns true only when
	/// the stored text parses to 1; text that does not parse as an integer throws.
	/// </summary>
	public static bool CheckingCostumeBuy(int cType,int cNum)
	{
		int rVal = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constDataName[cType],cNum));
		if(rVal == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Each body part returns a price decoded at call time from an encoded literal through
	/// GameDatabase.DecodeShakeString, then parsed as an int. Any n_type other than 0, 1 or 2 takes
	/// the final branch.
	/// </summary>
	public static int ChoAbilityShakePrice(int n_type)
	{
		if(n_type == 0)//머리
		{
			return int.Parse(GameDatabase.DecodeShakeString("=UjM"));
		}else if(n_type == 1)//갑옷
		{
			return int.Parse(GameDatabase.DecodeShakeString("wATM"));
		}else if(n_type == 2)//장갑
		{
			return int.Parse(GameDatabase.DecodeShakeString("wUjM"));
		} else//신발
		{
			return int.Parse(GameDatabase.DecodeShakeString("==AM"));
		}
	}

	//해당 내 코스튬에서 해당 타입과 번호에 맞는 
	public static JSONObject ChoData(int cType,int cIdx)
	{
		// Returns the live JSON object of the first entry whose stored c_type and c_idx both
		// match, so edits to the result change JAry_Costume. It returns null when there is no
		// match; the placeholder object is never returned.
		JSONObject rtnObj = new JSONObject();
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			int chk_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
			if(chk_cType == cType)
			{
				int i_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
				if(i_cIdx == cIdx)
				{
					rtnObj = JAry_Costume[i].Obj;
					return rtnObj;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the c_idx of the first entry of this one-based type whose active flag is 1, or -1
	/// when none of that type is active.
	/// </summary>
	public static int ChoAbilityWearIdx(int cType)
	{
		int outVal = -1;
		JSONObject rtnObj = new JSONObject();
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			int chk_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
			if(chk_cType == cType)
			{
				int A_Use = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
				if(A_Use == 1)
				{
					int i_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
					outVal = i_cIdx;
					break;
				}
			}
		}
		return outVal;
	}

	/// <summary>
	/// Builds the candidate ids 1..7, leaves out the previous id, and picks one at random. For
	/// example, pastKey 3 gives {1,2,4,5,6,7}, and Random.Range(0,6) picks an index from 0 to 5. A
	/// pastKey of 0 or above 7 leaves all seven candidates.
	/// </summary>
	private static int NewAbilityRndKey(int pastKey)
	{
		List<int> aryList = new List<int>();
		for(int i=1;i<cho_AbiCnt;i++)
		{
			if(i != pastKey)
			{
				aryList.Add(i);
			}
		}
		int randomVal = Random.Range(0,aryList.Count);
		return aryList[randomVal];
	}

	//코스튬 새로운 어빌리티 랜덤으로 가져오기
	public static void ChoCostumeAbilityRandom(int cType,int cIdx,bool[] lock_bool,int dCount,int cRating)
	{
		// Records whether any slot was rerolled. Only the first matching entry is changed, and
		// every unlocked slot gets a new id that differs from its old one. If every slot is
		// locked, nothing is sent and nothing is consumed, but the popup below still opens.
		bool optionChange = false;
		for(int e_cnt=0;e_cnt<JAry_Costume.Length;e_cnt++)
		{
			int i_cType = int.Parse(JAry_Costume[e_cnt].Obj["c_type"].Str);
			//타입이 맞는지 확인
			if(i_cType == cType)
			{
				//타입이 맞다면 해당 번호부터 추적한다.
				int i_cIdx = int.Parse(JAry_Costume[e_cnt].Obj["c_idx"].Str);
				if(i_cIdx == cIdx)
				{
					//루프를 돌면서 lock이 되어있는 코스튬인지 아닌지 확인
					for(int i=1;i<=choAbilityCount;i++)
					{
						// lock_bool is zero-based while the slot keys are one-based, which is why
						// i-1 is used both here and for the effect array.
						if(!lock_bool[i-1])
						{
							// Restarts and enables the refresh effect of this slot so the reroll
							// shows even when the same slot is rerolled twice in a row.
							GameManager.gm.mCostumeTapInfo.cbt.choRefreshWhiteEff[i-1].ResetToBeginning();
							GameManager.gm.mCostumeTapInfo.cbt.choRefreshWhiteEff[i-1].enabled = true;
							string changeOpNumber = "c_op" + i;
							// Only the id before the comma is kept, and it is used to exclude that
							// id from the new pick. The old amount is discarded.
							string i_opNum = JAry_Costume[e_cnt].Obj[changeOpNumber].Str.Split(',')[0];
							
							int i_opNumber = int.Parse(i_opNum);
							// The integer Random.Range excludes its upper bound, so the amount
							// falls between 1 and 10.
							int randomValue = Random.Range(1,11);//amount값을 1~10 사이값으로 뽑아낸다.
							int newOpAbilityNumer = NewAbilityRndKey(i_opNumber);//해당 번호가 들어온사항을 제외하고 가져온다.
							int ChoKeyValue = randomValue;
							// GameDatabase.sb is a StringBuilder shared across the program. It
							// must be emptied before each build; otherwise the text from a
							// previous use would be prefixed onto the new value.
							GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
							string changeOpKeyValue = GameDatabase.sb.Append(newOpAbilityNumer).Append(",").Append(ChoKeyValue).ToString();
							JAry_Costume[e_cnt].Obj[changeOpNumber] = changeOpKeyValue;

							if(!optionChange)
								optionChange = true;
						}
					}
					if(optionChange)
						break;
				}
			}
		}
		if(optionChange)
		{
			// These run only after a real change. The server is sent the updated entry, and dCount
			// is passed as the third argument of PSD_Counsume.
			NetworkManager.Instance.ChoCostumeAbilitySelectUpdateSender(cType,cIdx);
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0,0,dCount,0,true);
		}
		GameManager.gm.mCostumeTapInfo.cbt.NewAbilityPopUpTextInfo(cType,cIdx,true,cRating);
	}

	//코스튬 어빌리티 착용하는것 관련
	public static void ChoCostumeAbilityUse(int cType, int cIdx)
	{
		// Without reachability the method returns before touching any flag, so local state and the
		// server stay in step.
		if(!NetworkManager.Instance.InternetReachability())
			return;
		// Callers pass a zero-based type while stored c_type is one-based; the shifted value is
		// also what the server and the UI receive below.
		cType++;
		
		int currentSelectPastValue = -1;
		int newSelectValue = 0;
		// The chosen entry is switched on and every other entry of the same type that was on is
		// switched off, which leaves at most one active entry per type. newSelectValue stays 0
		// when the target was already on. currentSelectPastValue stays -1 when no other entry was
		// on, and keeps only the last index when several were on.
		for(int e_cnt=0;e_cnt<JAry_Costume.Length;e_cnt++)
		{
			int i_cType = int.Parse(JAry_Costume[e_cnt].Obj["c_type"].Str);
			//타입이 맞는지 확인
			if(i_cType == cType)
			{
				//타입이 맞다면 해당 번호부터 추적한다.
				int i_cIdx = int.Parse(JAry_Costume[e_cnt].Obj["c_idx"].Str);
				int i_use = int.Parse(JAry_Costume[e_cnt].Obj["c_use_ability"].Str);
				if(i_cIdx == cIdx)
				{
					if(i_use == 0)
					{
						JAry_Costume[e_cnt].Obj["c_use_ability"] = "1";
						newSelectValue = i_cIdx;
					}
				}else
				{
					if(i_use == 1)
					{
						JAry_Costume[e_cnt].Obj["c_use_ability"] = "0";
						currentSelectPastValue = i_cIdx;
					}
				}
			}
		}
		//서버에 각 상황에 맞게 사용 등록과 해제 등록으로 나누어 서버에 보내고 응답을 받도록 구성하면된다.
		NetworkManager.Instance.ChoCostumeAbilityUseRelease(cType,currentSelectPastValue,newSelectValue);
		// The UI is refreshed after the server call using the same previous index that was sent.
		GameManager.gm.mCostumeTapInfo.SelectInfo();
		GameManager.gm.mCostumeTapInfo.ReleaseInfo(cType,currentSelectPastValue);
	}

	//코스튬 어빌리티 사용하는지 확인
	public static int ChoCostumeUseAbility(int cType,int cIdx)
	{
		// Returns the stored active flag of the matching entry. A costume that is not in the array
		// reads as 0, the same as an inactive one.
		for(int e_cnt=0;e_cnt<JAry_Costume.Length;e_cnt++)
		{
			int i_cType = int.Parse(JAry_Costume[e_cnt].Obj["c_type"].Str);
			//타입이 맞는지 확인
			if(i_cType == cType)
			{
				//타입이 맞다면 해당 번호부터 추적한다.
				int i_cIdx = int.Parse(JAry_Costume[e_cnt].Obj["c_idx"].Str);
				if(i_cIdx == cIdx)
				{
					int i_use = int.Parse(JAry_Costume[e_cnt].Obj["c_use_ability"].Str);
					return i_use;
				}
			}
		}
		return 0;
	}
	//아이템 옵션 정보 획득
	public static string[] ChoCostumeOp(int cType,int cIdx)
	{
		// Returns five strings, of which only the first choAbilityCount are filled. All five stay
		// null when the costume is not found or when its first slot's id is 0, which marks a
		// costume without options.
		string[] cOutRtn = new string[5];
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			int i_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
			if(i_cType == cType)
			{
				int i_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
				if(i_cIdx == cIdx)
				{
					// An empty slot is rewritten as "0,0" in the stored entry before it is parsed,
					// because int.Parse on the empty string throws. This normalisation changes
					// JAry_Costume permanently.
					if(JAry_Costume[i].Obj["c_op1"].Str == string.Empty)
						JAry_Costume[i].Obj["c_op1"] = "0,0";
					int c_op1 = int.Parse(JAry_Costume[i].Obj["c_op1"].Str.Split(',')[0]);
					if(c_op1 > 0)
					{
						for(int j=1;j<=choAbilityCount;j++)
						{
							GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
							string chk_op = GameDatabase.sb.Append("c_op").Append(j).ToString();
							if(JAry_Costume[i].Obj[chk_op].Str == string.Empty)
								JAry_Costume[i].Obj[chk_op] = "0,0";
							cOutRtn[j-1] = JAry_Costume[i].Obj[chk_op].Str;
						}
					}
					break;
				}
			}
		}
		return cOutRtn;
	}

	//해당 n_op 어빌리티를제외한 나머지는 이전 값 보존, 해당 n_op 값만 새로운값 들어가는 식의 수동 변경은 하나 있는 옵션을 다른값으로 변경시킬때 사용된다.
	public static void ChoCostumeRandomAbilityAdd(int cType,int cIdx,int cRating,int addTarget_cOp)
	{
		// Rerolls a single slot, c_op{addTarget_cOp}, keeping the other slots. Unlike
		// ChoCostumeAbilityRandom, the new id is drawn from 1..7 without excluding the old id, so
		// it can repeat. An empty slot is left unchanged and nothing is sent for it.
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			int i_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
			if(i_cType == cType)
			{
				int i_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
				if(i_cIdx == cIdx)
				{
					GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
					string changeOpNumber = GameDatabase.sb.Append("c_op").Append(addTarget_cOp).ToString();
					string preValue = JAry_Costume[i].Obj[changeOpNumber].Str;
					if(preValue != string.Empty)
					{
						int randomVal = Random.Range(1,cho_AbiCnt);
						int randomSaveData = Random.Range(1,11);
						GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
						string changeKeyData = GameDatabase.sb.Append(randomVal).Append(",").Append(randomSaveData).ToString();
						JAry_Costume[i].Obj[changeOpNumber] = changeKeyData;
						// The server update and the UI call both happen only after a change, and
						// the UI receives the exact new "id,amount" string.
						NetworkManager.Instance.ChoCostumeAbilitySelectUpdateSender(cType,cIdx);
						GameManager.gm.mCostumeTapInfo.cbt.ChoCostumeLvUpRandomAbilityAdd(cType,cIdx,cRating,changeKeyData);
						break;
					}
				}
			}
		}
	}

	public static float GetChoCostumeAbility(int aNumber)
	{
		// Converts the stored total into a fraction: for example, 12.5 becomes 0.125. A key
		// missing from 1..28 throws KeyNotFoundException.
		return choCostumeAbility[aNumber] * 0.01f;
	}

	//코스튬 어빌리티 설정
	public static void ChoCostumeAbility(bool start = false)
	{
		// The dictionary is created where it is declared, so the else branch is the one that runs.
		// Assigning through the indexer adds keys 1..28 the first time and zeroes them on later
		// calls, so totals never carry over between rebuilds.
		if(choCostumeAbility == null)
		{
			for(int i=1;i<=28;i++)//어빌리티 수치는 28개이다.
			{
				choCostumeAbility.Add(i,0f);
			}
		}else
		{
			for(int i=1;i<=28;i++)//어빌리티 수치는 28개이다.
			{
				choCostumeAbility[i] = 0f;
			}
		}

		// Every owned costume contributes, not only active ones. Empty or null slots are first
		// normalised to "0,0" so the parses below cannot fail on them.
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			for(int j=1;j<=choAbilityCount;j++)
			{
				GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
				string opNumber = GameDatabase.sb.Append("c_op").Append(j).ToString();
				if(JAry_Costume[i].Obj[opNumber].Str == string.Empty || JAry_Costume[i].Obj[opNumber].Str == null)
					JAry_Costume[i].Obj[opNumber] = "0,0";
			}
			int c_op1 = int.Parse(JAry_Costume[i].Obj["c_op1"].Str.Split(',')[0]);
			// A first-slot id of 0 means the costume has no options, so all three of its slots are
			// skipped.
			if(c_op1 > 0)
			{
				for(int j=1;j<=choAbilityCount;j++)
				{
					GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
					string opNumber = GameDatabase.sb.Append("c_op").Append(j).ToString();
					int ch_choAbility = int.Parse(JAry_Costume[i].Obj[opNumber].Str.Split(',')[0]);
					int ch_choKeyValue = int.Parse(JAry_Costume[i].Obj[opNumber].Str.Split(',')[1]);
					// Stored ids are one-based while the table rows are zero-based. An id of 0
					// becomes -1 and is skipped by the next check.
					ch_choAbility--;
					if(ch_choAbility >= 0)
					{
						int ch_idx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
						int ch_use = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
						int ch_type = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
						string ch_txt = choAbilityTxt[ch_type-1];
						// Decodes field 1 of the ability row and divides it by 10. Multiplied by
						// the slot amount, a decoded value of 20 with amount 5 gives allAbility =
						// 2.0 × 5 = 10.
						float ch_val = float.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(ch_txt)[ch_choAbility].Split(',')[1]))/10;
						int ch_rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[ch_type-1])[ch_idx-1]);
						float allAbility = ch_val * ch_choKeyValue;
						// Non-active costumes add only a fraction of their value. For a rating-1
						// costume the multiplier is 1.55 × 0.01 = 0.0155, so allAbility 10
						// contributes 0.155.
						float ch_clAbility = ChoCostumeLevelAbility(ch_rating) * 0.01f;
						float lvUpAbility = allAbility * ch_clAbility;
						// Field 2 of the row picks the stat key. It must already exist among
						// 1..28, because the read on the next line throws for a missing key.
						int ch_UseFloat = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(ch_txt)[ch_choAbility].Split(',')[2]);
						float ch_getAni = choCostumeAbility[ch_UseFloat];
						// The entry whose active flag is 1 adds its full value, and every other
						// entry adds the scaled value.
						if(ch_use == 1)
						{
							choCostumeAbility[ch_UseFloat] = ch_getAni + allAbility;
						}else
						{
							choCostumeAbility[ch_UseFloat] = ch_getAni + lvUpAbility;
						}
					}
				}
			}
		}
		// Callers pass start = true to rebuild the totals without refreshing the view.
		if(!start)
			GameManager.gm.ViewInfoRefresh();
	}

	//코스튬 착용가능하지 않은 부위에 대한 HP값 불러옴.
	public static long ChoCostumeAllHp()
	{
		// Adds the HP part of CostumeReinforceAbilityAll for each of the four types. Because cnt
		// starts at zero and is only raised, a type whose result is not positive adds nothing.
		long a = 0;
		long[] cnt = new long[4];
		for(int i=0;i<4;i++)
		{
			object[] dValue = CostumeReinforceAbilityAll(i);
			if((long)dValue[0] > cnt[i])
			{
				cnt[i] = (long)dValue[0];
			}
		}
		a += cnt[0] + cnt[1] + cnt[2] + cnt[3];

		return a;
	}
	
	//해당 코스튬을 착용했을시의 HP(내구도)값 획득
	public static object[] ChoCostumeViewHpTolerance(int target_cType,int target_cIdx)
	{
		// Takes a one-based type and index. Level 0, or a costume that is not in the array, leaves
		// choLv at -1, and the method then returns boxed zeros.
		object[] rtnValue = new object[2];
		string c_rating = costumeRating[target_cType - 1];
		string rating = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_rating)[target_cIdx - 1];
		int ratingValue = int.Parse(rating);
		
		int choLv = ChoCostumeLevel(target_cType -1 ,target_cIdx -1);
		choLv--;
		if(choLv >= 0)
		{
			// Ratings are shifted down, and ratings 1 and 2 both map to table row "1". For
			// example, rating 3 at level 2 reads row "2", level key "1": HP 0.75 becomes about 7.5
			// × 10^11 after the float multiply, and the ability value is 2.73.
			ratingValue --;
			if(ratingValue == 0)
				ratingValue = 1;
			float aHp = float.Parse(obj_trans_hp[ratingValue.ToString()].Obj[choLv.ToString()].Str);
			rtnValue[0] = (long)(aHp * 1000000000000f);
			rtnValue[1] = float.Parse(obj_trans_ability[ratingValue.ToString()].Obj[choLv.ToString()].Str);
		}
		// These fallbacks keep the boxed types exactly long and float, because callers unbox with
		// (long) and (float), and unboxing throws on any other type.
		if(rtnValue[0] == null)
			rtnValue[0] = 0L;
		if(rtnValue[1] == null)
			rtnValue[1] = 0f;

		return rtnValue;
	}

	//해당 코스튬을 착용했을시의 HP(내구도)값 획득
	public static object[] ChoCostumeViewBeforeHpTolerance(int target_cType,int target_cIdx)
	{
		// Works like ChoCostumeViewHpTolerance but reads one level lower, giving the stats the
		// costume had before its last reinforcement. At level 1 or below it returns zeros.
		object[] rtnValue = new object[2];
		string c_rating = costumeRating[target_cType - 1];
		string rating = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(c_rating)[target_cIdx - 1];
		int ratingValue = int.Parse(rating);
		
		int choLv = ChoCostumeLevel(target_cType -1 ,target_cIdx -1);
		choLv--;
		choLv--;
		if(choLv >= 0)
		{
			ratingValue --;
			if(ratingValue == 0)
				ratingValue = 1;
			float aHp = float.Parse(obj_trans_hp[ratingValue.ToString()].Obj[choLv.ToString()].Str);
			rtnValue[0] = (long)(aHp * 1000000000000f);
			rtnValue[1] = float.Parse(obj_trans_ability[ratingValue.ToString()].Obj[choLv.ToString()].Str);
		}
		if(rtnValue[0] == null)
			rtnValue[0] = 0L;
		if(rtnValue[1] == null)
			rtnValue[1] = 0f;
		
		return rtnValue;
	}
	//아직 착용하고 있지않는 코스튬의 %값
	public static float ChoCostumeNoWearAbiPercent(int CostType,int CostIdx)
	{
		// Takes a zero-based type and index, and uses the rating minus one to pick the fraction
		// applied to non-best costumes. Ratings 1 and 2 share 0.0155, and ratings above 7 fall
		// back to the top value, 0.0755.
		int rating =( int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[CostType])[CostIdx]) )- 1;
		switch(rating)
		{
		case 0:
		case 1:
			return 0.0155f;
		case 2:
			return 0.0213f;
		case 3:
			return 0.0293f;
		case 4:
			return 0.0403f;
		case 5:
			return 0.0555f;
		case 6:
			return 0.0755f;
		default:
			return 0.0755f;
		}
	}
	//착용하고 있는것과 착용하지않는 부분을 계산하여 해당 부분에 대한 계산식 최종산출
	public static object[] CostumeReinforceAbilityAll(int CostType)
	{
		// Only the element at CostType is used in each array. It stays -1 when no costume of that
		// type has a positive value, and in that case the second pass adds nothing.
		int[] chkCnt = new int[] {-1,-1,-1,-1};
		int[] chkCnt_abi = new int[] {-1,-1,-1,-1};
		
		//해당하는 코스튬 종류의 최대 등급을 먼저 획득
		//첫번째 강화도 최대치를 가진 코스튬을 먼저 얻고
		object[] dValue = new object[] {(long)0,(float)0};
		
		// First pass: finds the single costume with the highest HP and, separately, the one with
		// the highest ability. The strict comparison keeps the first costume when two are tied.
		for(int i=0;i<CosutmeListCnt(CostType);i++)
		{
			object[] vChk = ChoCostumeViewHpTolerance(CostType+1,i+1);
			if(vChk[0] != null && (long)vChk[0] > (long)dValue[0])
			{
				chkCnt[CostType] = i;
				dValue[0] = (long)vChk[0];
			}
			if(vChk[1] != null && (float)vChk[1] > (float)dValue[1])
			{
				chkCnt_abi[CostType] = i;
				dValue[1] = (float)vChk[1];
			}
		}
		
		//강화도가 제일높은 값을 가지고 있지 않은 코스튬 강화도를 %수치로 반영하여 합산
		for(int i=0;i<CosutmeListCnt(CostType);i++)
		{
			object[] vChk = ChoCostumeViewHpTolerance(CostType+1,i+1);
			if(chkCnt[CostType] != -1 && chkCnt[CostType] != i)
			{
				dValue[0] = (long)dValue[0] + (long)((long)vChk[0] * ChoCostumeNoWearAbiPercent(CostType,i));
			}
			if(chkCnt_abi[CostType] != -1 && chkCnt_abi[CostType] != i)
			{
				dValue[1] = (float)dValue[1] + (float)vChk[1] * ChoCostumeNoWearAbiPercent(CostType,i);
			}
		}
		if(dValue[0] == null)
			dValue[0] = (long)0;
		if(dValue[1] == null)
			dValue[1] = (float)0;

		return dValue;
	}

	//강화시도에 필요한 오리하르곤 손패값
	//전면 수정. 오리하르곤 실물에 대한 베이스는 이미 사라지고 없지 추가된 21,22,23 번 아이템을 변경하도록 구성.
	//등급에 맞게 특정 아이템을 찾아갈수 있도록 구성하도록 구성.
	public static int OrichalconRatingDataNumber(int rt)
	{
		// Maps grade 0, 1 and 2 to item slots 21, 22 and 23. Any other grade falls back to 21.
		int getRtnValue = 21;
		if(rt == 0)			//일상적
		{
			getRtnValue = 21;
		}else if(rt == 1)	//정상적
		{
			getRtnValue = 22;
		}else if(rt == 2)	//초월적
		{
			getRtnValue = 23;
		}
		return getRtnValue;
	}

	//요구되는 오리하랄곤 총합을 리턴한다.
	public static long GetAllOrichalcon(int ratingOri)
	{
		// Uses the same grade-to-slot mapping as OrichalconRatingDataNumber and returns the parsed
		// stock held in userData13 for that slot.
		int getRtnValue = 21;
		if(ratingOri == 0)			//일상적
		{
			getRtnValue = 21;
		}else if(ratingOri == 1)	//정상적
		{
			getRtnValue = 22;
		}else if(ratingOri == 2)	//초월적
		{
			getRtnValue = 23;
		}
		return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13",getRtnValue));
	}
	//해당 오리하르곤 만큼 소비한다.
	public static void ConsumOrihalcon(int ratingOri,long consumeOri)
	{
		// Subtracts the amount from the current stock, for example 500 - 120 = 380, stores the
		// result as text and sends it to the server.
		int getRtnValue = 21;
		if(ratingOri == 0)			//일상적
		{
			getRtnValue = 21;
		}else if(ratingOri == 1)	//정상적
		{
			getRtnValue = 22;
		}else if(ratingOri == 2)	//초월적
		{
			getRtnValue = 23;
		}
		long pValue = GetAllOrichalcon(ratingOri);
		long newValue = pValue-consumeOri;
		GameDatabase.GetInstance().DictionarySetData("userData13",getRtnValue,newValue.ToString());
		NetworkManager.Instance.FieldItemUpdateSender(getRtnValue,newValue);
	}

	//레벨에 따른
	public static long MaterialOrichalcon(int cType,int cIdx,int cRating)
	{
		// cType and cIdx are zero-based for ChoCostumeLevel. The table row is rating minus one and
		// the key is the current level; for example, rating 1 at level 0 reads row "0", level "0",
		// which is 50.
		int choLv = ChoCostumeLevel(cType,cIdx);
		cType++;
		cRating--;
		return(long.Parse(obj_trans_ori[cRating.ToString()].Obj[choLv.ToString()].Str));
	}
	public static int CostumeMakingSuccessCount(int cType,int cIdx)
	{
		cType++;
		cIdx++;
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			if(JAry_Costume[i].Obj["c_type"].Str == cType.ToString())
			{
				int iCidx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
				if(iCidx == cIdx)
				{
					int count = int.Parse(JAry_Costume[i].Obj["c_num"].Str);
					return count;
				}
			}
		}
		return 0;
	}
	public static int ChoCostumeLevel(int cType,int cIdx)
	{
		cType++;
		cIdx++;
		for(int i=0;i<JAry_Costume.Length;i++)
		{
			if(JAry_Costume[i].Obj["c_type"].Str == cType.ToString())
			{
				int iCidx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
				if(iCidx == cIdx)
				{
					int count = int.Parse(JAry_Costume[i].Obj["c_tolerance"].Str);
					return count;
				}
			}
		}
		return 0;
	}

	//강화에 필요한 시도 작을용 클래스
	public static int CostumeMakingAttainmentCount(int cType,int cIdx,int cRating,int lvUpAbi_add = 0)
	{
		// Takes one-based arguments. Ratings 1 and 2 both read row "1"; at levels 0 and 1 that row
		// gives floor(e^2.0) = 7 and floor(e^2.25755) = 9 attempts.
		int choLv = ChoCostumeLevel(cType-1,cIdx-1);
		cRating--;
		if(cRating == 0)
			cRating = 1;
		int ratingOriVal = int.Parse(obj_trans_cLvCount[cRating.ToString()].Obj[choLv.ToString()].Str);
		return ratingOriVal;
	}

	//코스튬 제작 구매 비용
	public static BigInteger SRating_BuyGold(int c_type,int c_num,int rating)
	{
		// Base price is row rating-1 of costume_buy_gold. c_type is zero-based and c_num is
		// one-based.
		BigInteger outMoney = GameManager.ConvertBigIntegerMoney(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("costume_buy_gold")[rating - 1]);
		int chk_value = 1;
		string chk_ValueValue = costumeAbility_str[c_type];
		string chk_aatributeStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(chk_ValueValue)[c_num - 1];
		// At rating 6 the attribute text "50".."55" adds half the base price that many times. For
		// example, a base of 1000 with "53" gives 1000 + 3 × 500 = 2500, and any other attribute
		// text keeps a count of 1, giving 1500. Halving uses BigInteger division, so odd bases
		// round down.
		if(rating == 6)
		{
			switch(chk_aatributeStr)
			{
			case "50":
				chk_value = 0;
				break;
			case "51":
				chk_value = 1;
				break;
			case "52":
				chk_value = 2;
				break;
			case "53":
				chk_value = 3;
				break;
			case "54":
				chk_value = 4;
				break;
			case "55":
				chk_value = 5;
				break;
			}
			BigInteger bigAdd = outMoney;
			for(int i=0;i<chk_value;i++)
			{
				bigAdd = bigAdd + (outMoney / 2);
			}
			return bigAdd;
		}else if(rating == 7)
		{
			switch(chk_aatributeStr)
			{
			case "60":
				return outMoney;
			case "61":
				outMoney = outMoney + new BigInteger("20000000000000000000000");
				return outMoney;
			default:
				return outMoney;
			}
		}else
		{
			return outMoney;
		}
	}

	//가격계산을 했을시 int가 들어가지 않기때문에 따로 계산을 담당할 class
	static void TempCostBuyMakingReset()
	{
		// Works only because the keys are exactly 0..Count-1. temp_mValye must already exist,
		// which CostumeBuyHeadMakingItem ensures before calling this.
		for(int i=0;i<temp_mValye.Count;i++)
		{
			temp_mValye[i] = 0;
		}
	}

	//착용 옵션에 들어갈 타입명
	public static string ChoCostumeTypeAbility(int cType)
	{
		// Returns rows 227 to 230 of etc_string, with literal "\n" sequences turned into real line
		// breaks. Any other type returns the four-letter text "null", not a null reference.
		switch(cType)
		{
		case 0:
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[227].Replace("\\n","\n");
		case 1:
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[228].Replace("\\n","\n");
		case 2:
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[229].Replace("\\n","\n");
		case 3:
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[230].Replace("\\n","\n");
		}

		return "null";
	}

	//오리하르곤 메이커에서 수치 드랍 확율을 통해 중심을 잡아주는 class
	public static int MeterDropOrihalcon(int meter, int rt)
	{
		// Each of the five tiers the meter has reached gets its own roll, and the first success
		// returns rt. For grade 0 the first thresholds are 304 and 488, so a meter of 500 gets a
		// 13% roll and then a 14% roll before falling through to -100.
		JSONObject objMeter = obj_trans_oriMeter[rt.ToString()].Obj;
		for(int i=0;i<5;i++)
		{
			int maxDropMeter = int.Parse(objMeter[i.ToString()].Str);
			if(meter >= maxDropMeter)
			{
				// The integer Random.Range gives 0..99, so oriDown > randomVal succeeds with a
				// chance of oriDown/100.
				int randomVal = Random.Range(0,100);
				int oriDown = oriDropPerc[i];
				if(oriDown > randomVal)
				{
					return rt;
				}
			}
		}
		return -100;
	}

	//코스튬 관련 계안등을 뽑아내는 클래스
	public static void SettingAbility()
	{
		/// 코스튬 착용 어빌리티 계산식 생성
		float addAbility = 0.5f;
		// Row "1" holds e^(0.5 + 0.1·level) for levels 0..9, and each later row is 1.5 times the
		// row before it. For example, level 1 is 1.82 in row "1" and 2.73 in row "2". Each row
		// reads the previous row's stored, already-rounded text.
		for(int j=0;j<6;j++)
		{
			JSONObject obj = new JSONObject();
			for(int i=0;i<10;i++)
			{
				if(j == 0)
				{
					// "N2" formats with the current culture and, for larger values, adds group
					// separators. The default style of float.Parse accepts them when reading the
					// text back in the same culture.
					obj.Add(i.ToString(),(Mathf.Exp(addAbility)).ToString("N2"));
					addAbility+=0.1f;
				}else
				{
					string prev = j.ToString();
					float t_float = float.Parse(obj_trans_ability[prev].Obj[i.ToString()].Str) * 1.5f;
					obj.Add(i.ToString(),t_float.ToString("N2"));
				}
			}
			obj_trans_ability.Add((j+1).ToString(),obj);
		}


		/// 코스튬 HP(내구도) 계산식 생성
		int valueG = 5;
		float addHp = 1;
		// Builds row "5" first, as floor(e^(1 + 0.9375·level)), then counts down to row "1",
		// halving the row above each time. At level 1 that gives 6, 3, 1.5, 0.75 and about 0.38.
		for(int j=0;j<5;j++)
		{
			JSONObject obj = new JSONObject();
			for(int i=0;i<10;i++)
			{
				if(j == 0)
				{
					obj.Add(i.ToString(),Mathf.Floor(Mathf.Exp(addHp)).ToString());
					addHp+=0.9375f;
				}else
				{
					string prev = (valueG+1).ToString();
					float t_float = float.Parse(obj_trans_hp[prev].Obj[i.ToString()].Str) * 0.5f;
					obj.Add(i.ToString(),t_float.ToString("N2"));
				}
			}
			obj_trans_hp.Add(valueG.ToString(),obj);
			valueG--;
		}

		// Row "6" can only be built once row "5" exists, so it is added after the loop as 1.5
		// times row "5".
		JSONObject obj_low = new JSONObject();
		for(int i=0;i<10;i++)
		{
			float t_float = float.Parse(obj_trans_hp["5"].Obj[i.ToString()].Str) * 1.5f;
			obj_low.Add(i.ToString(),t_float.ToString());
		}
		obj_trans_hp.Add("6",obj_low);

		/// <summary>
		/// 오리하르곤 손패 재료 계산식 생성
		/// </summary>
		float orihalcon = 3.93f;
		// Row "0" is floor(e^(3.93 + 0.32·level)). Rows 1..6 are row "0" divided by 1, 1, 1.5,
		// 1.5, 3 and 6, then truncated. At level 0 that is 50, 50, 50, 33, 33, 16 and 8.
		for(int i=0;i<7;i++)
		{
			JSONObject obj = new JSONObject();
			for(int j=0;j<10;j++)
			{
				if(i == 0)
				{
					long value_long = (long)Mathf.Floor(Mathf.Exp(orihalcon));
					obj.Add(j.ToString(),value_long.ToString());
					orihalcon+=0.32f;
				}else
				{
					string prev = "0";
					float t_float = 1.5f;
					switch(i)
					{
					case 1:
						t_float = 1f;
						break;
					case 2:
						t_float = 1f;
						break;
					case 3:
						t_float = 1.5f;
						break;
					case 4:
						t_float = 1.5f;
						break;
					case 5:
						t_float = 3f;
						break;
					case 6:
						t_float = 6f;
						break;
					}

					int value_int = (int)(Mathf.Floor(float.Parse(obj_trans_ori[prev].Obj[j.ToString()].Str)) / t_float);
					obj.Add(j.ToString(),value_int.ToString());
				}
			}
			obj_trans_ori.Add(i.ToString(),obj);
		}

		float[] oMaxMeter = {5.72f,7.315f,8.008f};
		float[] oMaxMeterCnt = {0.471f,0.245f,0.173f};
		// Three grades of five thresholds, each floor(e^(start + step·tier)). Every grade keeps
		// its own start and step.
		for(int i=0;i<3;i++)
		{
			JSONObject obj = new JSONObject();
			for(int j=0;j<5;j++)
			{
				int value = (int)Mathf.Floor(Mathf.Exp(oMaxMeter[i]));
				obj.Add(j.ToString(),value.ToString());
				oMaxMeter[i]+=oMaxMeterCnt[i];
			}
			obj_trans_oriMeter.Add(i.ToString(),obj);
		}

		/// <summary>
		/// 레벨에 도달하기 위한 기반 강화도 계산값
		/// </summary>
		float[] oLVRating = {2.0f,1.7f,1.5f,1.0f,0.5f,0.5f};
		float[] oLVUPRating = {0.25755f,0.243f,0.164f,0.023f,0.09f,0.09f};
		// Six rating rows of ten level counts, each floor(e^(start + step·level)), stored under
		// the one-based keys "1".."6".
		for(int i=0;i<oLVRating.Length;i++)
		{
			JSONObject obj = new JSONObject();
			for(int j=0;j<10;j++)
			{
				int value = (int)Mathf.Floor(Mathf.Exp(oLVRating[i]));
				obj.Add(j.ToString(),value.ToString());
				oLVRating[i]+=oLVUPRating[i];
			}
			obj_trans_cLvCount.Add((i+1).ToString(),obj);
		}

		/// <summary>
		/// 모든 강화도에 대한 레벨 수 보강치
		/// </summary>
		float cho_Act = 0.44f;
		// The step is added only after i is above 0, so keys "0" and "1" are both e^0.44 = 1.55;
		// the increase begins at key "2".
		for(int i=0;i<7;i++)
		{
			string a_value = Mathf.Exp(cho_Act).ToString("N2");
			obj_cho_abilityPerc.Add(i.ToString(),a_value);
			if(i > 0)
				cho_Act+=0.3185f;
		}
	}

	//코스튬 강화도에 따른 적용%수치
	public static float ChoCostumeLevelAbility(int cRating)
	{
		// Reads the flat table at rating minus one, so rating 1 gives 1.55. Ratings outside 1..7
		// name a key the table does not have.
		cRating--;
		float value = float.Parse(obj_cho_abilityPerc[cRating.ToString()].Str);
		return value;
	}

	//오리하르곤 강화시 필요한 재료값
	public static int TranscCostumeMakingOri(int cType,int cLevel)
	{
		// Reads the material table directly with no shift: cType is the row key "0".."6" and
		// cLevel is the level "0".."9".
		return int.Parse(obj_trans_ori[cType.ToString()].Obj[cLevel.ToString()].Str);
	}
	//강화도에 따른 코스튬 수치계산
	public static float TranscendenceAbility(int cType,int cLevel)
	{
		// Reads the ability table directly: cType must be the row key "1".."6" and cLevel the
		// level "0".."9".
		return float.Parse(obj_trans_ability[cType.ToString()].Obj[cLevel.ToString()].Str);
	}
	//요청된 부분이 전투용 결투/침공인지 판단
	public static bool BattleCostume(int type,int idx)
	{
		//전투용이라면 트루가 아니라면 폴스
		switch(type)
		{
		// Type 0 is flagged true for indices 54, 55 and 56. Every other type, including unexpected
		// values, is flagged true for 35, 36 and 37.
		case 0:
			if(idx == 54 || idx == 55 || idx == 56)
				return true;
			else
				return false;
		default :
			if(idx == 35 || idx == 36 || idx == 37)
				return true;
			else
				return false;
		}
	}
	//전투용 필요 수량에 대한 재료 인수
	public static int BattleCostumeMaterial(int nowTap,int cIdx)
	{
		// Returns 300, 150 or 75 by position within the same index groups that BattleCostume uses.
		// Any other tab or index returns 0.
		int amount = 0;
		switch(nowTap)
		{
		case 0:
			//머리
			switch(cIdx)
			{
			case 54:
				amount = 300;
				break;
			case 55:
				amount = 150;
				break;
			case 56:
				amount = 75;
				break;
			}
			break;
		case 1:
		case 2:
		case 3:
			switch(cIdx)
			{
			case 35:
				amount = 300;
				break;
			case 36:
				amount = 150;
				break;
			case 37:
				amount = 75;
				break;
			}
			break;
		default:
			break;
		}
		return amount;
	}
	//코스튬 제작 구매 머리에 대한 재료값 찾아오기٠
	public static Dictionary<int, Dictionary<int, long>> CostumeBuyHeadMakingItem(int nowTap ,int cIdx)
	{
		// On first use, both dictionaries are created with keys 0..26 so the reset loop and the
		// material slots below can rely on those keys existing.
		if(cBuy_MkKeyValue == null)
		{
			cBuy_MkKeyValue = new Dictionary<int, Dictionary<int, long>>();
			temp_mValye = new Dictionary<int, long>();
			for(int i=0;i<=26;i++)
			{
				cBuy_MkKeyValue.Add(i,null);
				temp_mValye.Add(i,0);
			}
		}
		// Zeroes every slot first, so each case only has to set the materials it needs. For
		// example, head index 0 leaves slots 0 and 3 at 1250 and every other slot at 0.
		TempCostBuyMakingReset();
		switch(nowTap)
		{
			//머리에 대한 재료 계산식
		case 0:
			// Head costumes, keyed by zero-based index. The values written are temp_mValye
			// material slots and amounts; an index without a case returns null, leaving the slots
			// zeroed.
			switch(cIdx)
			{
			case 0:                                         // 철의머리띠
				temp_mValye[0] = 1250;                      // 철광석
				temp_mValye[3] = 1250;                      // 석탄
				break;                                      
			case 1:                                         // 밀림의 머리띠
				temp_mValye[1] = 1250;                      // 목재
				temp_mValye[0] = 1250;                      // 철광석
				break;
			case 2:                                         // 바닷가의 모자
				temp_mValye[2] = 1250;                      // 산호
				temp_mValye[3] = 1250;                      // 석탄
				break;                                      
			case 3:											// 황소 투구
				temp_mValye[4] = 750;                       // 황소 발톱
				temp_mValye[0] = 2500;                      // 철광석
				break;                                      
			case 4:											// 포식동물 모자
				temp_mValye[5] = 750;                       // 포식동물 이빨
				temp_mValye[1] = 2500;                      // 목재
				break;                                      
			case 5:											// 해일의 왕관
				temp_mValye[2] = 5000;                      // 산호
				temp_mValye[6] = 1500;                      // 부서진 파도 심장
				temp_mValye[8] = 130;                       // 유물 마검
				break;                                      
			case 6:											// 화산의 왕관
				temp_mValye[3] = 5000;                      // 석탄
				temp_mValye[7] = 1500;                      // 불타는 화산석
				temp_mValye[9] = 130;                       // 화염의 유물 마검
				break;
			case 7:											// 수용소 헬멧
				temp_mValye[0] = 5000;                      // 철광석
				temp_mValye[4] = 1500;                      // 황소의 발톱
				temp_mValye[10] = 130;                      // 유물지도 : 분노
				break;                                      
			case 8:											// 풍룡 투구
				temp_mValye[1] = 5000;                      // 목재
				temp_mValye[5] = 1500;                      // 포식동물 이빨
				temp_mValye[11] = 130;                      // 유물지도 : 평화
				break;                                      
			case 9:											// 수호신의 두건
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;										
			case 10:										// 불꽃운석 철가면
				temp_mValye[3] = 10000;  					// 석탄
				temp_mValye[7] = 8000;						// 불타는 화산석
				temp_mValye[9] = 260;						// 화염의 유물 마검
				temp_mValye[13] = 130;						// 유물 화염의 날개
				break;
			case 11:										// 맹수의 투구 갑옷
				temp_mValye[0] = 10000;						// 철광석
				temp_mValye[4] = 8000;						// 황소의 발톱
				temp_mValye[10] = 260;						// 유물지도 : 분노
				temp_mValye[14] = 130;						// 오래된 책
				break;
			case 12:										// 인형 머리
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물의 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 13:										// 철의 장갑
				temp_mValye[0] = 25;						// 철광석
				temp_mValye[3] = 25;						// 석탄
				break;
			case 14:										// 밀림의 장갑
				temp_mValye[1] = 50;						// 목재
				temp_mValye[0] = 50;						// 철광석
				break;										
			case 15:										// 바닷가의 장갑
				temp_mValye[2] = 60;						// 산호
				temp_mValye[1] = 60;						// 목재
				break;
			case 16:										// 수품 손아귀
				temp_mValye[3] = 125;						// 석탄
				temp_mValye[2] = 125;						// 산호
				break;                                      
			case 17:										// 용융로 장갑
				temp_mValye[0] = 225;						// 철광석
				temp_mValye[3] = 225;						// 석탄
				break;
			case 18:										// 화종 갑주
				temp_mValye[1] = 325;						// 목재
				temp_mValye[0] = 325;						// 철광석
				break;
			case 19:										// 옹담의 손
				temp_mValye[2] = 425;						// 산호
				temp_mValye[1] = 425;						// 목재
				break;
			case 20:										// 불바다의 손
				temp_mValye[3] = 425;						// 석탄
				temp_mValye[2] = 425;						// 산호
				break;
			case 21:										// 게수거의 손
				temp_mValye[0] = 425;						// 철광석
				temp_mValye[3] = 425;						// 석탄
				break;
			case 22:										// 천수방어구 팔갑옷
				temp_mValye[1] = 525;						// 목재
				temp_mValye[0] = 525;						// 철광석
				break;
			case 24:
				temp_mValye[0] = 1250;						// 철광석
				temp_mValye[3] = 1250;						// 석탄
				break;
			case 25:										// 황소 장갑
				temp_mValye[4] = 750;						// 황소 발톱
				temp_mValye[1] = 2500;						// 목재
				break;
			case 26:										// 화염석 장갑
				temp_mValye[3] = 5000;						// 석탄
				temp_mValye[7] = 1500;						// 불타는 화산석
				temp_mValye[9] = 260;						// 화염의 유물 마검
				break;
			case 27:										// 화산 건틀렛
				temp_mValye[3] = 10000;						// 석탄
				temp_mValye[7] = 8000;						// 불타는 화산석
				temp_mValye[9] = 260;						// 화염의 유물 마검
				temp_mValye[13] = 130;						// 유물 화염의 날개
				break;
			case 28:										// 검은 황소 건틀렛
				temp_mValye[4] = 16000;						// 황소 발톱
				temp_mValye[10] = 520;						// 유물지도: 분노
				temp_mValye[14] = 260;						// 오랜된 책
				temp_mValye[16] = 120;						// 용 머리
				break;
			case 29:										// 해츨링의 도깨비머리
				temp_mValye[1] = 1250;						// 목재
				temp_mValye[2] = 1250;						// 산호
				break;
			case 30:										// 마녀의 복숭아 머리
				temp_mValye[5] = 750;						// 포식동물 이빨
				temp_mValye[0] = 2500;						// 철광석
				break;
			case 31:										// 용의 알껍질 머리
				temp_mValye[2] = 5000;						// 산호
				temp_mValye[6] = 1500;						// 부서진 파도심장
				temp_mValye[8] = 130;						// 유물 마검
				break;
			case 32:										// 해마 가면
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유산된 아이의 저주인형
				break;
			case 36: // 황금마검사 머리/// 포식자+유물지도<평화>

				temp_mValye[4] = 16000;
				temp_mValye[10] = 600;
				temp_mValye[14] = 300;
				temp_mValye[17] = 150;
				break;
			case 37: // 분홍 깔대기 머리/// 포식자+유물지도<평화>

				temp_mValye[4] = 24000;
				temp_mValye[10] = 680;
				temp_mValye[14] = 340;
				temp_mValye[18] = 180;
				break;
			case 42: // 혼자만의 가면/// 포식자+유물지도<평화>

				temp_mValye[4] = 28000;
				temp_mValye[10] = 760;
				temp_mValye[14] = 380;
				temp_mValye[19] = 210;
				break;
			case 45: // 앤드맨/// 포식자+유물지도<평화>

				temp_mValye[4] = 32000;
				temp_mValye[10] = 840;
				temp_mValye[14] = 420;
				temp_mValye[20] = 240;
				break;
			case 50: // 개의 왕/// 화염+유물지도<분노>

				temp_mValye[10] = 5040;
				temp_mValye[14] = 1680;
				temp_mValye[16] = 480;
				temp_mValye[24] = 300;
				break;
			case 57: // 화신/// 화염+유물지도<분노>

				temp_mValye[10] = 5200;
				temp_mValye[14] = 1760;
				temp_mValye[16] = 540;
				temp_mValye[25] = 360;
				break;
			case 23:
				temp_mValye[0] = 10000;						// 철광석
				temp_mValye[4] = 8000;						// 황소의 발톱
				temp_mValye[10] = 260;						// 유물지도 : 분노
				temp_mValye[14] = 130;						// 오래된 책
				break;
			case 33:										// 밀림의 용 머리
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 34:										// 심해 용 머리
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 38:// 폭룡술사 투구/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 39:// 뼈의 사슬 머리/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 40:// 어둠의 사자/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 41:// 전쟁신/// 포식자+유물지도<분노>

				temp_mValye[0] = 5000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				break;
			case 43:// 회색 문어/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 44:// 마녀의 파랑 머리/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 46:// 검은 고래/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 47:// 베르나르도/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 48:// 갈색 박쥐/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 49:// 화염의 마녀/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 51:// 비룡술사 가면/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 52:// 폭룡술사 모자/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 56:// 용술사 가면/// 해신+유물저주인형<저주> 

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			default:
				return null;
			}
			break;
		//갑옷
		case 1:
			// Armor costumes follow the same pattern: an index without a case returns null.
			switch(cIdx)
			{
			case 0:                                         // 철의 장갑
				temp_mValye[0] = 25;                        // 철광석
				temp_mValye[3] = 25;                        // 석탄
				break;                                      
				                                            
			case 1:                                         // 밀림의 장갑
				temp_mValye[1] = 50;                        // 목재
				temp_mValye[0] = 50;                        // 철광석
				break;                                      
				                                            
			case 2:                                         // 바닷가의 장갑
				temp_mValye[2] = 60;                        // 산호
				temp_mValye[1] = 60;                        // 목재
				break;                                      
				                                            
			case 3:                                         // 수품 손아귀
				temp_mValye[3] = 125;                       // 석탄
				temp_mValye[2] = 125;                       // 산호
				break;                                      
				                                            
			case 4:                                         // 용융로 장갑
				temp_mValye[0] = 225;                       // 철광석
				temp_mValye[3] = 225;                       // 석탄
				break;                                      
				                                            
			case 5:                                         // 화종 갑주
				temp_mValye[1] = 325;                       // 목재
				temp_mValye[0] = 325;                       // 철광석
				break;                                      
				                                            
			case 6:                                         // 옹담의 손
				temp_mValye[2] = 425;                       // 산호
				temp_mValye[1] = 425;                       // 목재
				break;                                      
				                                            
			case 7:                                         // 불바다의 손
				temp_mValye[3] = 425;                       // 석탄
				temp_mValye[2] = 425;                       // 산호
				break;                                      
				                                            
			case 8:                                         // 게수거의 손
				temp_mValye[0] = 425;                       // 철광석
				temp_mValye[3] = 425;                       // 석탄
				break;                                      
                                                            
			case 9:                                         // 천수방어구 팔갑옷
				temp_mValye[1] = 525;                       // 목재
				temp_mValye[0] = 525;                       // 철광석
				break;                                      
			case 10:                                        // 불꽃·이글스
				temp_mValye[3] = 10000;						// 석탄
				temp_mValye[7] = 8000;						// 불타는 화산석
				temp_mValye[9] = 260;						// 화염의 유물 마검
				temp_mValye[10] = 130;						// 바실리스크
				break;                                      
			case 11:                                        // 황소 흉갑
				temp_mValye[4] = 750;                       // 황소 발톱
				temp_mValye[0] = 2500;						// 철광석
				break;                                      
			case 12:                                        // 인형 부적
				temp_mValye[1] = 5000;                      // 목재
				temp_mValye[5] = 1500;                      // 포식동물의 이빨
				temp_mValye[11] = 130;                      // 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 13:                                        // 해마 악어
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 14:
				temp_mValye[5] = 16000;						// 포식동물 이빨
				temp_mValye[11] = 520;						// 유물지도 : 평화
				temp_mValye[15] = 260;						// 유물 피 묻은 장난감
				temp_mValye[16] = 120;						// 용 머리
				break;
			case 17: // 황금마검사 갑옷/// 포식자+유물지도<평화>

				temp_mValye[5] = 20000;
				temp_mValye[11] = 600;
				temp_mValye[15] = 300;
				temp_mValye[17] = 150;
				break;
			case 18: // 바위고리 갑옷/// 포식자+유물지도<평화>

				temp_mValye[5] = 24000;
				temp_mValye[11] = 680;
				temp_mValye[15] = 340;
				temp_mValye[18] = 180;
				break;
			case 23: // 지룡술사 갑옷/// 포식자+유물지도<평화>

				temp_mValye[5] = 28000;
				temp_mValye[11] = 760;
				temp_mValye[15] = 380;
				temp_mValye[19] = 210;
				break;
			case 26: // 흑색의 망망솔/// 포식자+유물지도<평화>

				temp_mValye[5] = 32000;
				temp_mValye[11] = 840;
				temp_mValye[15] = 420;
				temp_mValye[20] = 240;
				break;
			case 31: // 개의 왕/// 포식자+유물지도<평화>

				temp_mValye[11] = 5040;
				temp_mValye[15] = 1680;
				temp_mValye[16] = 480;
				temp_mValye[24] = 300;
				break;
			case 38: // 화신/// 포식자+유물지도<평화>

				temp_mValye[11] = 5200;
				temp_mValye[15] = 1760;
				temp_mValye[16] = 540;
				temp_mValye[25] = 360;
				break;
			case 15:
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물의 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 16:										// 해마 마갑옷
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 19: // 폭룡술사 갑옷/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 20: // 뼈의 사슬 갑옷/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 21: // 어둠의 사자/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 22: // 전쟁신/// 포식자+유물지도<분노>

				temp_mValye[0] = 5000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				break;
			case 24: // 회색 문어/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 25: // 마녀의 파랑 갑옷/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 27: // 검은 고래/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 28: // 베르나르도/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 29: // 갈색 박쥐/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 30: // 화염의 마녀/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 32: // 비룡술사 갑옷/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 33: // 폭룡술사 갑옷/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 37: // 용술사 갑옷/// 해신+유물저주인형<저주> 

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			default:
				return null;
			}
			break;
		//장갑
		case 2:
			// Glove costumes follow the same pattern: an index without a case returns null.
			switch(cIdx)
			{
			case 0:                                         // 철의 장갑
				temp_mValye[0] = 25;                        // 철광석
				temp_mValye[3] = 25;                        // 석탄
				break;                                      
				                                            
			case 1:                                         // 밀림의 장갑
				temp_mValye[1] = 50;                        // 목재
				temp_mValye[0] = 50;                        // 철광석
				break;                                      
				                                            
			case 2:                                         // 바닷가의 장갑
				temp_mValye[6] = 60;                        // 부서진 파도의 심장
				temp_mValye[1] = 60;                        // 목재
				break;                                      
				                                            
			case 3:                                         // 수품 손아귀
				temp_mValye[3] = 125;                       // 석탄
				temp_mValye[6] = 125;                       // 부서진 파도의 심장
				break;                                      
				                                            
			case 4:                                         // 용융로 장갑
				temp_mValye[0] = 225;                       // 철광석
				temp_mValye[3] = 225;                       // 석탄
				break;                                      
				                                            
			case 5:                                         // 화종 갑주
				temp_mValye[1] = 325;                       // 목재
				temp_mValye[0] = 325;                       // 철광석
				break;                                      
				                                            
			case 6:                                         // 옹담의 손
				temp_mValye[2] = 425;                       // 산호
				temp_mValye[1] = 425;                       // 목재
				break;                                      
				                                            
			case 7:                                         // 불바다의 손
				temp_mValye[3] = 425;                       // 석탄
				temp_mValye[2] = 425;                       // 산호
				break;                                      
				                                            
			case 8:                                         // 게수거의 손
				temp_mValye[0] = 425;                       // 철광석
				temp_mValye[3] = 425;                       // 석탄
				break;                                      
                                                            
			case 9:                                         // 천수방어구 팔갑옷
				temp_mValye[1] = 525;                       // 목재
				temp_mValye[0] = 525;                       // 철광석
				break;                                      
			case 10:                                        // 용글러브
				temp_mValye[0] = 10000;						// 철광석
				temp_mValye[4] = 8000;						// 황소의 발톱
				temp_mValye[10] = 260;						// 유물지도 : 분노
				temp_mValye[14] = 130;						// 오래된 책
				break;                                      
			case 11:                                        // 황소 장갑
				temp_mValye[5] = 750;						// 포식동물의 이빨
				temp_mValye[1] = 2500;						// 목재
				break;                                      
			case 12:                                        // 인형갑옷
				temp_mValye[6] = 5000;                      // 부서진 파도의 심장
				temp_mValye[6] = 1500;                      // 부서진 파도의 심장
				temp_mValye[8] = 130;                       // 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 13:                                        // 화염석 장갑
				temp_mValye[3] = 10000;						// 석탄
				temp_mValye[7] = 8000;						// 불타는 화산석
				temp_mValye[9] = 260;						// 화염의 유물 마검
				temp_mValye[13] = 130;						// 유물 화염의 날개
				break;
			case 14:
				temp_mValye[6] = 16000;						// 부서진 파도의 심장
				temp_mValye[8] = 520;						// 유물 마검
				temp_mValye[12] = 260;						// 유물 저주받은 인형
				temp_mValye[16] = 120;						// 용 머리
				break;
			case 17: // 황금마검사 장갑/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[6] = 20000;
				temp_mValye[8] = 600;
				temp_mValye[12] = 300;
				temp_mValye[17] = 150;
				break;
			case 18: // 바위고리 장갑/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[6] = 24000;
				temp_mValye[8] = 680;
				temp_mValye[12] = 340;
				temp_mValye[18] = 180;
				break;
			case 23: // 지룡술사 갑옷/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[6] = 28000;
				temp_mValye[8] = 760;
				temp_mValye[12] = 380;
				temp_mValye[19] = 210;
				break;
			case 26: // 흑색의 망망솔/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[6] = 32000;
				temp_mValye[8] = 840;
				temp_mValye[12] = 420;
				temp_mValye[20] = 240;
				break;
			case 31: // 개의 왕/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[8] = 5040;
				temp_mValye[12] = 1680;
				temp_mValye[16] = 480;
				temp_mValye[24] = 300;
				break;
			case 38: // 화신/// 포식자+유물지도<평화>

				temp_mValye[11] = 5200;
				temp_mValye[15] = 1760;
				temp_mValye[16] = 540;
				temp_mValye[25] = 360;
				break;
			case 15:
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물의 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 16:
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 19: // 폭룡술사 장갑/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 20: // 뼈의 사슬 장갑/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 21: // 어둠의 사자/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 22: // 전쟁신/// 포식자+유물지도<분노>

				temp_mValye[0] = 5000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				break;
			case 24: // 회색 문어/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 25: // 마녀의 파랑 장갑/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 27: // 검은 고래/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 28: // 베르나르도/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 29: // 갈색 박쥐/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 30: // 화염의 마녀/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 32: // 비룡술사 장갑/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 33: // 폭룡술사 장갑/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 37: // 용술사 갑옷/// 해신+유물저주인형<저주> 

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			default:
				return null;
			}
			break;
		//신발
		case 3:
			// Shoe costumes follow the same pattern: an index without a case returns null.
			switch(cIdx)
			{
			case 0:                                         // 철의 장갑
				temp_mValye[0] = 25;                        // 철광석
				temp_mValye[3] = 25;                        // 석탄
				break;                                      
				                                            
			case 1:                                         // 밀림의 장갑
				temp_mValye[1] = 50;                        // 목재
				temp_mValye[0] = 50;                        // 철광석
				break;                                      
				                                            
			case 2:                                         // 바닷가의 장갑
				temp_mValye[6] = 60;                        // 부서진 파도의 심장
				temp_mValye[1] = 60;                        // 목재
				break;                                      
				                                            
			case 3:                                         // 수품 손아귀
				temp_mValye[3] = 125;                       // 석탄
				temp_mValye[6] = 125;                       // 부서진 파도의 심장
				break;                                      
				                                            
			case 4:                                         // 용융로 장갑
				temp_mValye[0] = 225;                       // 철광석
				temp_mValye[3] = 225;                       // 석탄
				break;                                      
				                                            
			case 5:                                         // 화종 갑주
				temp_mValye[1] = 325;                       // 목재
				temp_mValye[0] = 325;                       // 철광석
				break;                                      
				                                            
			case 6:                                         // 옹담의 손
				temp_mValye[2] = 425;                       // 산호
				temp_mValye[1] = 425;                       // 목재
				break;                                      
				                                            
			case 7:                                         // 불바다의 손
				temp_mValye[3] = 425;                       // 석탄
				temp_mValye[2] = 425;                       // 산호
				break;                                      
				                                            
			case 8:                                         // 게수거의 손
				temp_mValye[0] = 425;                       // 철광석
				temp_mValye[3] = 425;                       // 석탄
				break;                                      
                                                            
			case 9:                                         // 천수방어구 팔갑옷
				temp_mValye[1] = 525;                       // 목재
				temp_mValye[0] = 525;                       // 철광석
				break;                                      
			case 10:                                        // 절벽동동동
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물의 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;                                      
			case 11:                                        // 황소 신발
				temp_mValye[4] = 750;						// 황소의 발톱
				temp_mValye[1] = 2500;						// 목재
				break;                                      
			case 12:                                        // 인형 신발
				temp_mValye[0] = 5000;						// 철광석
				temp_mValye[4] = 1500;						// 황소의 발톱
				temp_mValye[10] = 130;						// 유물지도 : 분노
				break;
			case 13:                                        // 화종 장화
				temp_mValye[0] = 10000;						// 철광석
				temp_mValye[4] = 8000;						// 황소의 발톱
				temp_mValye[10] = 260;						// 유물지도 : 분노
				temp_mValye[14] = 130;						// 오래된 책
				break;
			case 14:
				temp_mValye[7] = 16000;						// 불타는 화산석
				temp_mValye[9] = 520;						// 화염의 유물 마검
				temp_mValye[13] = 260;						// 유물 화염의 날개
				temp_mValye[16] = 120;						// 용의 머리
				break;
			case 17: // 황금마검사 부츠/// 화염+유물마검<화염>

				temp_mValye[7] = 20000;
				temp_mValye[9] = 600;
				temp_mValye[13] = 300;
				temp_mValye[17] = 150;
				break;
			case 18: // 황금마검사 부츠/// 화염+유물마검<화염>

				temp_mValye[7] = 24000;
				temp_mValye[9] = 680;
				temp_mValye[13] = 340;
				temp_mValye[18] = 180;
				break;
			case 23: // 지룡술사 갑옷/// 화염+유물마검<화염>

				temp_mValye[7] = 28000;
				temp_mValye[9] = 760;
				temp_mValye[13] = 380;
				temp_mValye[19] = 210;
				break;
			case 26: // 흑색의 망망솔/// 화염+유물마검<화염>

				temp_mValye[7] = 32000;
				temp_mValye[9] = 840;
				temp_mValye[13] = 420;
				temp_mValye[20] = 240;
				break;
			case 31: // 개의 왕/// 화염+유물마검<화염>

				temp_mValye[9] = 5040;
				temp_mValye[13] = 1680;
				temp_mValye[16] = 480;
				temp_mValye[24] = 300;
				break;
			case 38: // 화신/// 포식자+유물지도<평화>

				temp_mValye[11] = 5200;
				temp_mValye[15] = 1760;
				temp_mValye[16] = 540;
				temp_mValye[25] = 360;
				break;
			case 15:
				temp_mValye[1] = 10000;						// 목재
				temp_mValye[5] = 8000;						// 포식동물의 이빨
				temp_mValye[11] = 260;						// 유물지도 : 평화
				temp_mValye[15] = 130;						// 유물 피 묻은 장난감
				break;
			case 16:
				temp_mValye[2] = 10000;						// 산호
				temp_mValye[6] = 8000;						// 부서진 파도의 심장
				temp_mValye[8] = 260;						// 유물 마검
				temp_mValye[12] = 130;						// 유물 저주받은 인형
				break;
			case 19: // 폭룡술사 신발/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 20: // 뼈의 사슬 신발/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 21: // 어둠의 사자/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 22: // 전쟁신/// 포식자+유물지도<분노>

				temp_mValye[0] = 5000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				break;
			case 24: // 회색 문어/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 25: // 마녀의 파랑 갑옷/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 27: // 검은 고래/// 해신+유물저주인형<저주받은 인형>

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;
			case 28: // 베르나르도/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 29: // 갈색 박쥐/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 30: // 화염의 마녀/// 화염+유물마검<화염>

				temp_mValye[3] = 10000;
				temp_mValye[7] = 8000;
				temp_mValye[9] = 260;
				temp_mValye[13] = 130;
				break;
			case 32: // 비룡술사 갑옷/// 포식자+유물지도<분노>

				temp_mValye[0] = 10000;
				temp_mValye[4] = 8000;
				temp_mValye[10] = 260;
				temp_mValye[14] = 130;
				break;
			case 33: // 폭룡술사 갑옷/// 포식자+유물지도<평화>

				temp_mValye[1] = 10000;
				temp_mValye[5] = 8000;
				temp_mValye[11] = 260;
				temp_mValye[15] = 130;
				break;
			case 37: // 용술사 갑옷/// 해신+유물저주인형<저주> 

				temp_mValye[2] = 10000;
				temp_mValye[6] = 8000;
				temp_mValye[8] = 260;
				temp_mValye[12] = 130;
				break;

			default:
				return null;
			}
			break;
		default:
			return null;
		}
		// The dictionary indexer adds the key when cIdx is above 26, as with head index 57. The
		// whole outer dictionary is returned, so callers read the amounts at cIdx.
		cBuy_MkKeyValue[cIdx] = temp_mValye;
		return cBuy_MkKeyValue;
	}

	//코스튬 구매시 비용을 계산하는 class
	public static object[] CostumeBuyTypeCnt(int c_type ,int c_rating,int c_num)
	{
		// Returns [table name, cost]. The rating is shifted to a zero-based row. For each type, a
		// listed set of numbers reads the diamond table and every other number reads the stone
		// table.
		if(costume_BuyTypeCount == null)
			costume_BuyTypeCount = new object[2];
		
		bool battleU = false;
		bool battleP = false;
		float battlePSuccess = 0;
		
		c_rating--;
		string outPutVal = string.Empty;
		switch(c_type)
		{
		case 0:
			switch(c_num)
			{
			case 24:
			case 25:
			case 26:
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 34:
			case 38:
			case 39:
			case 40:
			case 41:
			case 43:
			case 46:
			case 47:
			case 48:
			case 49:
			case 51:
			case 52:
			case 56:
				outPutVal = "costume_buy_diamond";
				// One number per type (43 for head, 24 for the others) divides the cost by 3.35
				// and truncates the result; for example, 1000 becomes 298.
				if(c_num == 43)
				{
					battleP = true;
					battlePSuccess = 3.35f;
				}
				break;
			default:
				outPutVal = "costume_buy_ston";
				break;
			}
			break;
		case 1:
			switch(c_num)
			{
			case 11:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 27:
			case 28:
			case 29:
			case 30:
			case 32:
			case 33:
			case 37:
				outPutVal = "costume_buy_diamond";
				if(c_num == 24)
				{
					battleP = true;
					battlePSuccess = 3.35f;
				}
				break;
			default:
				outPutVal = "costume_buy_ston";
				break;
			}
			break;
		case 2:
			switch(c_num)
			{
			case 11:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 27:
			case 28:
			case 29:
			case 30:
			case 32:
			case 33:
			case 37:
				outPutVal = "costume_buy_diamond";
				if(c_num == 24)
				{
					battleP = true;
					battlePSuccess = 3.35f;
				}
				break;
			default:
				outPutVal = "costume_buy_ston";
				break;
			}
			break;
		case 3:
			switch(c_num)
			{
			case 11:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 27:
			case 28:
			case 29:
			case 30:
			case 32:
			case 33:
			case 37:
				outPutVal = "costume_buy_diamond";
				if(c_num == 24)
				{
					battleP = true;
					battlePSuccess = 3.35f;
				}
				break;
			default:
				outPutVal = "costume_buy_ston";
				break;
			}
			break;
		}
		costume_BuyTypeCount[0] = outPutVal;
		if(!battleU)
		{
			// The table row is decoded through GameDatabase.DecodeString before it is parsed, so
			// the stored text must decode to integer text.
			int ndfg = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(outPutVal)[c_rating]));
			if(battleP && battlePSuccess > 0)
			{
				ndfg = (int)(ndfg/battlePSuccess);
			}
			costume_BuyTypeCount[1] = ndfg;
		}else
		{
			costume_BuyTypeCount[1] = BattleCostumeMaterial(c_type,c_num);
		}
		
		return costume_BuyTypeCount;
	}

	public static int CosutmeListCnt(int typeNum)
	{
		// Returns the number of costumes per zero-based type: 58 for head and 39 for each other
		// type. Any other type returns 0, so loops bounded by the result do nothing.
		int getSetting = 0;
		switch(typeNum)
		{
		case 0:
			getSetting = 58;//58
			break;
		case 1:
			getSetting = 39;
			break;
		case 2:
			getSetting = 39;
			break;
		case 3:
			getSetting = 39;
			break;
		}
		return getSetting;
	}

	static string dName;
	/// <summary>
	/// Holds the per-owned-costume contributions collected during the last CostumeGetAbility call.
	/// It is cleared at the start of each call.
	/// </summary>
	public static List<float> cGetHeadAb;
	static string abilityName;

	/// <summary>
	/// Returned directly by CostumeGetAbility. Every call overwrites this same array, so a caller
	/// that wants to keep earlier values has to copy them.
	/// </summary>
	static float[] retCostAbil;
	static Dictionary<string,int> kq;
	static Dictionary<string,int> kr;

	public static float[] CostumeGetAbility(int nTap)
	{
		// Returns three values: [0] the sum of ability × factor over owned costumes, [1] the
		// largest owned ability × factor × 10, and [2] ability × factor × 10 for the costume
		// selected in the tab. For a tab outside 0..3 the factor stays 0 and the dictionary and
		// table names keep their values from the previous call.
		if(cGetHeadAb == null)
		{
			cGetHeadAb = new List<float>();
		}
		if(retCostAbil == null)
		{
			retCostAbil = new float[3];
		}
		for(int i=0;i<retCostAbil.Length;i++)
		{
			retCostAbil[i] = 0;
		}
		cGetHeadAb.Clear();
		float abilityC = 0;

		switch(nTap)
		{
		case 0:
			abilityC = 0.015f;
			dName = "userData17";
			abilityName = "costume_head_ability";
			break;
		case 1:
			abilityC = 0.015f;
			dName = "userData18";
			abilityName = "costume_amor_ability";
			break;
		case 2:
			abilityC = 0.020f;
			dName = "userData19";
			abilityName = "costume_gloves_ability";
			break;
		case 3:
			abilityC = 0.010f;
			dName = "userData20";
			abilityName = "costume_shoes_ability";
			break;
		}
		int alluseGet = 0;
		if(GameManager.gm.mCostumeTapInfo != null)
		{
			// Only a positive selection counts; 0 leaves alluseGet at 0, which the one-based loop
			// never reaches.
			if(GameManager.gm.mCostumeTapInfo.nowSelectNumber > 0)
			{
				alluseGet = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
			}
		}

		int gCostRel = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dName,0));
		int gCostRelV = CosutmeListCnt(nTap);
		// Dictionary slots run from 1 to the list count, while table rows are zero-based, hence
		// i-1. For example, a head costume with ability 20 adds 20 × 0.015 = 0.3 to the sum and
		// offers 3.0 as a maximum.
		for(int i=1;i<=gCostRelV;i++)
		{
			if(GameDatabase.GetInstance().DictionaryGetData(dName,i) == "1")
			{
				int ddd = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[i-1]);
				float costAbility = ddd * abilityC * 10f * 0.1f;
				cGetHeadAb.Add(costAbility);
				
				int gfds = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[i-1]);
				float costAbilityR = gfds * abilityC * 10f;
				if(costAbilityR > retCostAbil[1])
				{
					retCostAbil[1] = costAbilityR;
				}
			}
			// The selected costume's value is taken whether or not it is owned, so the tab can
			// show a costume before it is bought.
			if(i == alluseGet)
			{
				int ddr = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[i-1]);
				retCostAbil[2] = ddr * abilityC * 10f;
			}
		}
		{
			// Sums the collected contributions into slot 0 after the scan, which was zeroed at the
			// start of the call.
			for(int i=0;i<cGetHeadAb.Count;i++)
			{
				retCostAbil[0] += cGetHeadAb[i];
			}
		}

		return retCostAbil;
	}
}
