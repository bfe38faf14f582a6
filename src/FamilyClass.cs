/*
 * Holds the static state for family members: json_sv_data_family is the per-member server list of
 * JSON objects with string fields f_idx, f_level, f_p_level, f_count and f_use, and f_field_slot
 * holds six equip slots. SetEverLevelExp must run once, after ele_exp_ever_1/2 are filled, because
 * it builds ever_up_count, rfl_prc and moneyUpPrice, which aNowCountState, Raffle1_prc and
 * mUpPrice read. Level changes are written into the JSON and also to EncryptedPlayerPrefs keys
 * made of "aFamily_money_lv" plus f_idx. Slot toggles are sent through NetworkManager. Raffles
 * roll a rating for each draw, then pick a member of that rating whose f_p_level is below 10.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;
using ScottGarland;
using System.Linq;

public static class FamilyClass 
{
	#region  lv up static json data;
	public static JSONArray json_sv_data_family = new JSONArray ();
	/// <summary>
	/// Maps slot keys 1..6 to int[4] {slot key, f_idx, f_level, f_p_level}. An entry whose first
	/// element is 0 is an empty slot.
	/// </summary>
	public static Dictionary<int, int[]> f_field_slot = new Dictionary<int, int[]> ();  
	/// <summary>
	/// Loops index this array with i &lt; f_field_slot.Count, so the dictionary must never hold
	/// more than six entries.
	/// </summary>
	public static int[] slot_fKey = new int[]{1, 2, 3, 4, 5, 6};
	/// <summary>
	/// Indexed [rating, f_p_level - 1], giving the count needed to finish each level for ratings
	/// 0..4.
	/// </summary>
	public static int[,] ever_up_count = new int[5, 10];
	public static string[] ele_exp_ever_1 = new string[5];
	public static string[] ele_exp_ever_2 = new string[5];

	/// <summary>
	/// Filled by RafflePricePS with 401 values. Each value is round(exp(x)), with x starting at
	/// rfl_p_exp_1 and growing by rfl_p_exp_2, so the first value is round(e^3) = 20.
	/// </summary>
	public static List<int> rfl_prc = new List<int> ();
	public static float rfl_p_exp_1 = 3f;
	public static float rfl_p_exp_2 = 0.0262f;

	/// <summary>
	/// Indexed by f_level - 1 through mUpPrice, so it covers levels 1..201.
	/// </summary>
	public static BigInteger[] moneyUpPrice = new BigInteger[201];
	#endregion

	#region  ...

	#region  stat change value;

	/// <summary>
	/// rf1_max caps the raffle count used for pricing. Reaching rfl_chng_hs_1 switches the stone
	/// type and the discount formula. rfl_chng_hs_2 is the divisor in that second formula.
	/// </summary>
	public static int rf1_max = 4000;
	public static int rfl_chng_hs_1 = 1500;
	public static int rfl_chng_hs_2 = 15;
	#endregion
	public static JSONArray json_family_set = new JSONArray ();
	public static JSONArray json_family_info = new JSONArray ();

	/// <summary>
	/// Fixed f_idx lists for ratings 0..4 (C to SS), used by NewFamilyRaffle as the candidates for
	/// each rating.
	/// </summary>
	private static int[] f_idx_ratingC = new int[]{0,1,2,3,4,5,6,7,8,9,10,11};
	private static int[] f_idx_ratingB = new int[]{12,13,14,15,16,17,18,19,20,21};
	private static int[] f_idx_ratingA = new int[]{22,23,24,25,26,27,28};
	private static int[] f_idx_ratingS = new int[]{29,30,31,32,33};
	private static int[] f_idx_ratingSS = new int[]{34,35,36};
	#endregion


	#region new 
	/// <summary>
	/// Linear search that parses each f_idx string; returns null when no member matches.
	/// </summary>
	public static JSONObject GetFamilyData(int gf_idx) {
		for (int i = 0; i < json_sv_data_family.Length; i++) {
			int sv_idx = int.Parse (json_sv_data_family[i].Obj["f_idx"].Str);
			if (sv_idx == gf_idx) {
				return json_sv_data_family [i].Obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search as GetFamilyData, but returns the list position, which UpMoneyLevel and
	/// BoolSetField take as their index.
	/// </summary>
	public static int GetFIDX_ResutnIdx(int getf_idx) {
		for (int i = 0; i < json_sv_data_family.Length; i++) {
			int sv_idx = int.Parse (json_sv_data_family[i].Obj["f_idx"].Str);
			if (sv_idx == getf_idx) {
				return i;
			}
		}
		return -1; //f_idx의 값이 잘못되었을때
	}


	/// <summary>
	/// indx is a position in json_sv_data_family, not an f_idx. Only uType "one" charges money,
	/// writes the prefs key and recomputes damage. Other modes just raise the level in the JSON
	/// until MoneyLevelCla_SaveAll writes every key.
	/// </summary>
	public static void UpMoneyLevel(int indx, int fIdx, string uType = "one") {

		JSONObject sv_data = json_sv_data_family [indx].Obj;
		int f_level = int.Parse(sv_data["f_level"].Str);

		if (uType == "one") {
			// The price is read at the level before the increment, so going from level 1 to 2
			// costs moneyUpPrice[0].
			BigInteger temp_price = mUpPrice (f_level);
			GameManager.gm.CalculationMoneySave (temp_price.ToString (), -1, false, false);
		}


		f_level++;
		// Level is capped at 200, but the "one" path still charges at level 200.
		if(f_level >= 200) {
			f_level = 200;
		}
		json_sv_data_family[indx].Obj["f_level"] = f_level.ToString();

		if (uType == "one") {
			int changeFIdx = int.Parse (sv_data ["f_idx"].Str);
			GameManager.StringBuilderRemove ();
			string pp_str = GameManager.sb.Append("aFamily_money_lv").Append(changeFIdx).ToString();
			EncryptedPlayerPrefs.SetInt (pp_str, f_level);
			GameDatabase.GetInstance ().gInfoValue.SettingFamilyDamage ();
		}
	}

	/// <summary>
	/// Writes each member's current f_level to its prefs key.
	/// </summary>
	public static void MoneyLevelCla_SaveAll () {
		int fAmount = json_sv_data_family.Length;
		for (int i = 0; i < fAmount; i++) {
			int serverF_idx = int.Parse (json_sv_data_family [i].Obj ["f_idx"].Str);
			int serverF_level = int.Parse( json_sv_data_family[i].Obj["f_level"].Str );
			GameManager.StringBuilderRemove ();
			string pp_str = GameManager.sb.Append("aFamily_money_lv").Append(serverF_idx).ToString();
			EncryptedPlayerPrefs.SetInt (pp_str, serverF_level);
		}
	}

	/// <summary>
	/// Only f_level is reset, in both the JSON and the prefs; f_p_level and slots are left as they
	/// are. Abilities and damage are then recomputed from the new levels.
	/// </summary>
	public static void Rebirth_F_levelReset() {
		for (int i = 0; i < json_sv_data_family.Length; i++) {
			json_sv_data_family [i].Obj ["f_level"] = "1";

			int serverF_idx = int.Parse (json_sv_data_family [i].Obj ["f_idx"].Str);
			GameManager.StringBuilderRemove ();
			string pp_str = GameManager.sb.Append("aFamily_money_lv").Append(serverF_idx).ToString();
			EncryptedPlayerPrefs.SetInt (pp_str, 1);
		}
		aFamilyDatabase.AbilitySetting ();
		GameDatabase.GetInstance ().gInfoValue.SettingFamilyDamage ();
	}

	/// <summary>
	/// Example: rating 2, level 100, relic level 3 gives v1 = 2.6 and v2 = 30. The result is v3 =
	/// 2.6 - (0.5 + 0.15) = 1.95. There is no lower bound.
	/// </summary>
	public static float FmyAttackSpeed(int f_rating, int f_level) {
		float v1 = 2.8f - (float)(f_rating * 0.1f);
		int v2 = GameDatabase.GetInstance ().rDataReturn.mRelicsLevel [0] * 10;
		float v3 =  v1 - ((float)(f_level  * 0.005f) + (float)(v2 * 0.005f));
		return v3;
	}

	/// <summary>
	/// Returns the occupied slots in key order 1..6. The arrays are the ones stored in
	/// f_field_slot, not copies.
	/// </summary>
	public static List<int[]> SetList() {
		List<int[]> temp_list = new List<int[]> ();
		for(int i = 0; i < f_field_slot.Count; i++) {
			int key = slot_fKey [i];
			int[] rArray = f_field_slot [key];
			if (rArray [0] != 0) {
				temp_list.Add (rArray);
			}
		}
		return temp_list;
	}

	public static void SettingSlot() {
		// The six empty slots are created only on the first call. Later calls overwrite only the
		// slots named by some member's f_use and leave other slots as they were.
		if (f_field_slot.Count == 0) {
			for(int i = 1; i <= 6; i++) {
				f_field_slot.Add (i, new int[4]);
			}
		}

		for (int i = 0; i < json_sv_data_family.Length; i++) {
			if (json_sv_data_family [i].Obj.ContainsKey ("f_use")) {
				int fUse = int.Parse (json_sv_data_family [i].Obj ["f_use"].Str);
				if (fUse != 0) {
					int f_index = int.Parse(json_sv_data_family[i].Obj["f_idx"].Str);
					int f_nlevel = int.Parse (json_sv_data_family[i].Obj["f_level"].Str);
					int f_elevel = int.Parse (json_sv_data_family[i].Obj ["f_p_level"].Str);
					int[] temp_key = new int[4] { fUse, f_index, f_nlevel, f_elevel };
					// f_use values outside 1..6 are ignored.
					if (f_field_slot.ContainsKey (fUse)) {
						f_field_slot [fUse] = temp_key;
					}
				}
			}
		}
	}

	//슬롯설정
	public static bool[] BoolSetField(int idx) {//res에 0 = 뺄수있음, 1 = 들어갈수있음
		// Toggles equip for the member at position idx. If any slot holds its f_idx, that slot is
		// emptied and res[0] is set. Otherwise the first free slot in key order takes it and
		// res[1] is set. When all six slots are taken both stay false, and nothing changes or is
		// sent.
		int[] key = slot_fKey;
		bool[] res = new bool[2];
		for (int i = 0; i < f_field_slot.Count; i++) {  //0번쨰 일치할시 //제거 작업
			int slot_key = key [i];
			int[] data = f_field_slot [slot_key];
			int uc = data [0];
			if (uc != 0) {
				int usingf_idx = data [1];
				int f_idx = int.Parse (json_sv_data_family [idx].Obj ["f_idx"].Str);
				if (usingf_idx == f_idx) {
					f_field_slot [slot_key] = new int[4];
					res [0] = true;
					break;
				}
			}
		}

		if (res [0]) {
			json_sv_data_family [idx].Obj ["f_use"] = "0";
		} else {  //장착 작업
			for (int i = 0; i < f_field_slot.Count; i++) {
				int s_key = key [i];
				int[] s_data = f_field_slot [s_key];
				int uc = s_data [0];
				int usingf_idx = s_data [1];
				if (usingf_idx == 0 && uc == 0) {
					int s_f_idx = int.Parse( json_sv_data_family[idx].Obj["f_idx"].Str );
					int s_f_level = int.Parse( json_sv_data_family[idx].Obj["f_level"].Str );
					int s_f_elevel = int.Parse (json_sv_data_family[idx].Obj["f_p_level"].Str);
					int[] temp_data = new int[4] { s_key, s_f_idx, s_f_level, s_f_elevel };
					f_field_slot [s_key] = temp_data;
					json_sv_data_family [idx].Obj ["f_use"] = s_key.ToString ();  //front값 변경
					res [1] = true;
					break;
				}
			}
		}

		// Only one branch above can succeed. The server receives the updated f_use: 0 when
		// removed, or the slot key when equipped.
		if (res [0] || res [1]) {
			int svf_idx = int.Parse (json_sv_data_family [idx].Obj ["f_idx"].Str);  //server save;
			int svf_elv = int.Parse( json_sv_data_family[idx].Obj["f_p_level"].Str);
			int svf_count = int.Parse (json_sv_data_family [idx].Obj ["f_count"].Str);
			int svf_use = int.Parse (json_sv_data_family [idx].Obj ["f_use"].Str);
			NetworkManager.Instance.aFamilyUpdateSender (svf_idx, svf_elv, svf_count, svf_use);
		}

		return res;
	}

	/// <summary>
	/// Sets ever_up_count[i, j] = trunc(exp(a + j*b)), using each rating's start a and step b.
	/// ele_exp_ever_1 is overwritten and ends at a + 10b, and rfl_prc is appended to, so a second
	/// call would give different tables.
	/// </summary>
	public static void SetEverLevelExp() {
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 10; j++) {
				ever_up_count [i, j] = (int)Math.Truncate(Mathf.Exp (float.Parse (ele_exp_ever_1 [i])));
				ele_exp_ever_1 [i] = (float.Parse (ele_exp_ever_1 [i]) + float.Parse (ele_exp_ever_2 [i])).ToString ();
			}
		}
		RafflePricePS ();
		LevelUpPriceExp ();
	}

	private static void RafflePricePS() { 
		// Because rfl_p_exp_1 keeps its advanced value, every call appends 401 more entries
		// continuing from where the last call stopped.
		for (int i = 0; i <= 400; i++) {
			int rounding_value = (int)Mathf.Round (Mathf.Exp (rfl_p_exp_1));
			rfl_prc.Add (rounding_value);
			rfl_p_exp_1 += rfl_p_exp_2;
		}
	}

	/// <summary>
	/// f_level must be 1..201; 0 indexes -1.
	/// </summary>
	public static BigInteger mUpPrice( int f_level ) {
		return moneyUpPrice[f_level - 1];
	}

	private static void LevelUpPriceExp() {
		// Reads the "f_prc" resource, decodes its field and splits it on commas, turning each
		// piece into a BigInteger. The list must have no more than 201 values to fit moneyUpPrice.
		TextAsset textAssetLAlgorithm =  Resources.Load<TextAsset> ("f_prc");
		JSONObject jsonObjectLAlgorithm = JSONObject.Parse (textAssetLAlgorithm.text);
		string[] pcs = GameDatabase.DecodeString (jsonObjectLAlgorithm ["f_prc"].Str).Split (new char[]{ ',' });
		for (int i = 0; i < pcs.Length; i++) {
			moneyUpPrice [i] = GameDatabase.GameDatabaseConvertBigIntegerMoney (pcs [i]);
		}
	}

	public static string Raffle_StonType() {
		int temp_count = NetworkManager.Instance.mi_f_raffle1;
		if (temp_count >= rfl_chng_hs_1) {
			return "h1_ston";
		}
		return "ston";
	}

	/// <summary>
	/// Finds the smallest i &gt;= 1 with count &lt;= i*10 and uses rfl_prc[i-1]. For example, count
	/// 25 gives i = 3 and price rfl_prc[2]. The cap of 4000 needs i = 400, which 401 entries cover,
	/// so null comes only when rfl_prc is empty.
	/// </summary>
	public static int[] Raffle1_prc() {//가격, 할인금액
		int[] prc_result = new int[2];
		int temp_count = NetworkManager.Instance.mi_f_raffle1;
		if (temp_count >= rf1_max) {
			temp_count = rf1_max;
		}
		for (int i = 1; i < rfl_prc.Count; i++) {
			int ri = i - 1;
			if (temp_count <= i * 10) {
				prc_result [0] = rfl_prc [ri];
				if (temp_count < rfl_chng_hs_1) {
					// The division is integer division before rounding, so a price of 21 gives 10.
					prc_result [1] = (int)Mathf.Round ((float)(rfl_prc [ri] / 2));
				} else if (temp_count >= rfl_chng_hs_1) {
					// Both divisions are integer: a price of 1000 gives 1000/15 = 66, then 66/2 =
					// 33.
					prc_result [1] = ((int)Mathf.Round ((float)(rfl_prc [ri] / rfl_chng_hs_2)))/2;
				}
				return prc_result;
			}
		}
		return null;
	}

	public static int Raffle2_prc() {
		return int.Parse(GameDatabase.DecodeShakeString ("=ATN"));
	}

	/// <summary>
	/// Returns {progress inside the current f_p_level, count needed for that level}, or null at
	/// level 10 or above. For example, level 3, count 50 and a row starting 5, 10, 20 give 50-5-10
	/// = 35 and a maximum of 20. sf_level must be at least 1.
	/// </summary>
	public static int[] aNowCountState(JSONObject sv_data_obj, JSONObject cl_data_obj) {
		int[] ret_data = new int[2];
		int sf_level = int.Parse (sv_data_obj ["f_p_level"].Str);
		int sf_count = int.Parse (sv_data_obj ["f_count"].Str);
		int sf_rating = int.Parse (cl_data_obj ["f_rating"].Str);


		if (sf_level >= 10) {
			return null;
		}
		for (int i = 1; i < 10; i++) {
			if (i < sf_level) {
				sf_count = sf_count - ever_up_count [sf_rating, i - 1];
			} else {
				break;
			}
		}
		ret_data [0] = sf_count; //nowCount
		ret_data [1] = ever_up_count [sf_rating, sf_level - 1]; //maxCount
		return ret_data;
	}

	/// <summary>
	/// Clamps f_p_level to 10 and writes the clamp back into the JSON; returns -1 for an unknown
	/// f_idx.
	/// </summary>
	public static int GetEverLevel(int f_idx) {
		for (int i = 0; i < json_sv_data_family.Length; i++) {
			int sv_idx = int.Parse (json_sv_data_family [i].Obj ["f_idx"].Str);
			if (sv_idx == f_idx) {
				int ever_level = int.Parse (json_sv_data_family [i].Obj ["f_p_level"].Str);
				int max = 10;
				if (ever_level >= max) {
					json_sv_data_family [i].Obj ["f_p_level"] =  max.ToString();
					return max;
				}
				return ever_level;
			}
		}
		return -1;
	}

	/// <summary>
	/// Same as GetEverLevel for f_level, with a cap of 200.
	/// </summary>
	public static int GetMoneyLevel(int f_idx) {
		for (int i = 0; i < json_sv_data_family.Length; i++) {
			int sv_idx = int.Parse (json_sv_data_family [i].Obj ["f_idx"].Str);
			if (sv_idx == f_idx) {
				int money_level = int.Parse (json_sv_data_family [i].Obj ["f_level"].Str);
				int max = 200;
				if (money_level >= max) {
					json_sv_data_family [i].Obj ["f_level"] = max.ToString();
					return max;
				}
				return money_level;
			}
		}
		return -1;
	}

	public static JSONObject FamilyInfo(int f_idx) {
		for (int i = 0; i < json_family_info.Length; i++) {
			int temp = int.Parse (json_family_info [i].Obj ["info_f_idx"].Str);
			if (temp == f_idx) {
				return json_family_info [i].Obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Ratings 0..4 map to C, B, A, S, SS, and any other value maps to C.
	/// </summary>
	public static string FamilyRatingAbphabet(int number) {
		string ret = "C";
		switch (number) {
		case 0:
			ret = "C";
			break;
		case 1:
			ret = "B";
			break;
		case 2:
			ret = "A";
			break;
		case 3:
			ret = "S";
			break;
		case 4:
			ret = "SS";
			break;
		default:
			ret = "C";
			break;	
		}
		return ret;
	}

	/// <summary>
	/// Makes four draws. Each draw rolls an int and compares it to three decoded thresholds to
	/// choose an offset of 0..3 from raff_startRating. If that rating has no eligible member, the
	/// other three ratings are tried in ascending order.
	/// </summary>
	public static List<int> RaffleResultList(int raff_startRating) {
		List<int> res = new List<int> ();

		//=UTN, =UDO, =UTO
		for (int i = 0; i < 4; i++) {

			int raffMin_ = int.Parse (GameDatabase.DecodeShakeString ("==AM"));
			int raffMax_ = int.Parse (GameDatabase.DecodeShakeString ("wATM"));
			int randRes = UnityEngine.Random.Range (raffMin_, raffMax_);
			List<int> temp_list = new List<int> ();
			// Start ratings above 1 reach ratings beyond 4, for which NewFamilyRaffle returns
			// null, so those draws give -100.
			for (int j = raff_startRating; j < (raff_startRating + 4); j++) {
				temp_list.Add (j);
			}
			int catchType = temp_list[0];
			if (randRes < int.Parse (GameDatabase.DecodeShakeString ("=UTN"))) { //기본 c
				catchType = temp_list[0];
			} else if (randRes < int.Parse (GameDatabase.DecodeShakeString ("=UDO"))) {//b
				catchType = temp_list[1];
			} else if (randRes < int.Parse (GameDatabase.DecodeShakeString ("=UTO"))) {   //a
				catchType = temp_list[2];
			} else {   //s ss 시작입니다.
				catchType = temp_list[3];
			}

			int raff_res = RaffleResult (catchType);

			if (raff_res == -100) {
				List<int> tTtemp = new List<int> ();
				for (int t = raff_startRating; t < (raff_startRating + 4); t++) {
					if (catchType != t) { 
						tTtemp.Add (t);
					}
				}
				while (tTtemp.Count > 0) {
					int rettT = tTtemp [0];
					raff_res = RaffleResult (rettT);
					tTtemp.RemoveAt (0);
					if (raff_res != -100) {
						break;
					}
				}
			}
			res.Add (raff_res);
		}

		bool[] tCheck = new bool[4]{ true, true, true, true };
		for (int v = 0; v < res.Count; v++) {
			if (res [v] == -100) {
				tCheck [v] = false;
			}
		}

		// Single -100 entries stay in the list. Only when all four draws fail is the list emptied,
		// so callers see an empty list.
		if (!tCheck [0] && !tCheck [1] && !tCheck [2] && !tCheck [3]) {
			res.Clear ();
		}

		return res;
	}


	/// <summary>
	/// Picks uniformly among the eligible f_idx values of one rating, or returns -100 when there
	/// are none.
	/// </summary>
	private static int RaffleResult(int rating) {
		List<int[]> temp_rating_getF_result = RaffleRatingResult (rating); //0번째 f_ixd, 1번째 = f_passive_level, 10을 넘어선 것들은 error;
		List<int> getRating_value_C = NewFamilyRaffle(temp_rating_getF_result, rating);  //격변화의 분기

		List<int> new_get_res = new List<int> ();
		if (getRating_value_C != null) {
			for (int i = 0; i < getRating_value_C.Count; i++) {
				new_get_res.Add (getRating_value_C [i]);
			}
		}

		if (new_get_res.Count > 0) {
			int rand_res_arri = UnityEngine.Random.Range (0, new_get_res.Count);
			return new_get_res [rand_res_arri];
		} else {
			return -100;
		}
	}

	/// <summary>
	/// Keeps the fixed f_idx list of the rating and drops members whose server f_p_level is 10 or
	/// more. Members missing from the server data stay eligible. Returns null for ratings outside
	/// 0..4.
	/// </summary>
	private static List<int> NewFamilyRaffle(List<int[]> temp_c_list, int rating ) {
		List<int> f_rating = new List<int> ();
		int[] temp_normal_f_idx = null;
		switch (rating) {
		case 0:
			temp_normal_f_idx = f_idx_ratingC;
			break;	
		case 1:
			temp_normal_f_idx = f_idx_ratingB;
			break;
		case 2:
			temp_normal_f_idx = f_idx_ratingA;
			break;	
		case 3:
			temp_normal_f_idx = f_idx_ratingS;
			break;
		case 4:
			temp_normal_f_idx = f_idx_ratingSS;
			break;
		}

		if (temp_normal_f_idx != null) {
			for (int i = 0; i < temp_normal_f_idx.Length; i++) {
				int temp_idx = temp_normal_f_idx [i];
				bool isSave = true;
				for (int j = 0; j < temp_c_list.Count; j++) {
					int temp_server_idx = temp_c_list [j] [0];
					if (temp_idx == temp_server_idx) {
						int temp_level = temp_c_list [j] [1];
						if (temp_level >= 10) {
							isSave = false;
						}
						break;
					}
				}

				if (isSave) {
					f_rating.Add (temp_idx);
				}
			}
			return f_rating; 
		}
		return null;
	}


	private static List<int[]> RaffleRatingResult(int rating) { //object 0번째 f_,idx,  1번째 = f_passive_level
		List<int[]> size_1 = new List<int[]> ();

		for (int i = 0; i < json_sv_data_family.Length; i++) {
			int f_idx = int.Parse (json_sv_data_family [i].Obj ["f_idx"].Str);
			// Every server f_idx needs an entry in json_family_info, because FamilyInfo's result
			// is indexed directly.
			int f_rate = int.Parse (FamilyInfo (f_idx) ["f_rating"].Str);

			if (f_rate == rating) { //해당 rating값이 일치할시
				int[] temp_f_idx_level = new int[2];
				int level = int.Parse (json_sv_data_family [i].Obj ["f_p_level"].Str);
				temp_f_idx_level [0] = f_idx;
				temp_f_idx_level [1] = level;
				size_1.Add (temp_f_idx_level);
			}
		}
		return size_1;
	}
	#endregion
}
