/*
 * Tracks boss clears per map group. jry_mnsBosClc holds one JSON object per group, with map_idx
 * (the group's start value) and flags map_num0..map_num4 set to "1" or "0". BossCollectionExp must
 * run first: it builds bc_expMapRot, the sorted group starts 0,1,2,4,7,12,21,36,60,101,169,284.
 * BossCollectionKey maps a map rotation to its group start through that table.
 * BossCollectionUpdate sets a flag or inserts a group, sends it to the server and recomputes sword
 * damage.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;

public static class MonsterClass {

	public static JSONArray jry_mnsBosClc = new JSONArray();
	public static int getNmbsClctn = 0;
	public static int getDgNmbsClctn = 0;
	public static List<int> bc_expMapRot = new List<int>();
	

	/// <summary>
	/// map_idx is compared directly with mp_rot, so mp_rot must already be a group start.
	/// </summary>
	public static bool BossCollection(int mp_rot, int mp_num){
		for(int i = 0; i < jry_mnsBosClc.Length; i++){
			int bcKey = int.Parse(jry_mnsBosClc[i].Obj["map_idx"].Str);
			if( bcKey == mp_rot ){
				int mKey = int.Parse(jry_mnsBosClc[i].Obj["map_num"+mp_num].Str);
				if( mKey == 1 ){
					return true;
				}
			}
		}
		return false;
	}

	public static void BossCollectionUpdate(int mp_rot, int mp_num){
		// Does nothing when the flag is already set or mp_rot has no group.
		bool stateBo = BossCollectionState(mp_rot, mp_num);
		if( stateBo ){
			return;
		} else {
			int mpRotKey = BossCollectionKey(mp_rot);
			if( mpRotKey == -1 ){
				return;
			}
			bool isInsert = false;
			// isInsert ends true only when no object has this group's map_idx; a match updates the
			// flag and sends that object.
			if(jry_mnsBosClc.Length == 0){
				isInsert = true;
			}else{
				for(int i = 0; i < jry_mnsBosClc.Length; i++){
					int bKey = int.Parse(jry_mnsBosClc[i].Obj["map_idx"].Str);
					if(bKey == mpRotKey ){
						GameDatabase.sb.Remove(0,GameDatabase.sb.Length); //지워지고
						string mKey = GameDatabase.sb.Append("map_num").Append(mp_num).ToString();
						jry_mnsBosClc[i].Obj[mKey] = "1";
						NetworkManager.Instance.BossCollectionUpdate(jry_mnsBosClc[i].Obj); 
						isInsert = false;
						break;
					}else{
						isInsert = true;
					}
				}
			}
			if(isInsert){
				// A new group gets all five flags, with only map_num{mp_num} set to "1".
				JSONObject InsertObj = new JSONObject();
				InsertObj.Add("map_idx", mpRotKey.ToString());
				for(int i = 0; i < 5; i++){	
					GameDatabase.sb.Remove(0,GameDatabase.sb.Length); //지워지고
					string getMsN = GameDatabase.sb.Append("map_num").Append(i).ToString();
					if( mp_num == i ){
						InsertObj.Add(getMsN, "1");
					}else{
						InsertObj.Add(getMsN, "0");
					}			
				} 
				jry_mnsBosClc.Add(InsertObj);

				// Rebuilds the array in bc_expMapRot order. Objects whose map_idx is not in the
				// table are dropped, and a repeated map_idx would make Dictionary.Add throw.
				Dictionary <string, JSONObject>  bClc_jso = new Dictionary<string, JSONObject>() ;
				for( int i = 0; i < jry_mnsBosClc.Length; i++ ){
					int bset = int.Parse(jry_mnsBosClc[i].Obj["map_idx"].Str);
					bClc_jso.Add(bset.ToString(), jry_mnsBosClc[i].Obj);
				}
				JSONArray bClc_jry = new JSONArray();
				for( int j = 0; j < bc_expMapRot.Count; j++ ){
					int ridc = bc_expMapRot[j];
					if( bClc_jso.ContainsKey(ridc.ToString()) ){
						string getbsrtClc = bClc_jso[ridc.ToString()]["map_idx"].Str;
						if( ridc.ToString() == getbsrtClc){
							bClc_jry.Add(bClc_jso[getbsrtClc]);
							bClc_jso.Remove(ridc.ToString());
						}
					}
				}
				jry_mnsBosClc = bClc_jry;
				NetworkManager.Instance.BossCollectionInsert(InsertObj);
			}
			// Runs after both the update and the insert.
			GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
		}
	}

	/// <summary>
	/// Converts mp_rot to its group first. Any mp_num outside 0..4 returns false, and if several
	/// objects match, the last one decides.
	/// </summary>
	public static bool BossCollectionState(int mp_rot, int mp_num){  //mp_rot = map_rotation, mp_num = map_num
		int key = BossCollectionKey(mp_rot);
		if( key == -1 ){
			return false;
		}
		bool returnBO = false;
		for(int i = 0; i < jry_mnsBosClc.Length; i++){
			JSONObject jso = jry_mnsBosClc[i].Obj;
			int index = int.Parse(jso["map_idx"].Str);
			if(index == key){
				for(int j = 0; j < 5; j++){
					if( j == mp_num){
						int res = int.Parse( jso[ "map_num"+j].Str);
						if( res == 1 ){
							returnBO = true;
							break;
						} else {
							returnBO = false;
							break;
						}
					} 
				} 
			} 
		}
		return returnBO; 
	}

	public static int BossCollectionCount(){
		// After BossCollectionExp this gives (12-1)*5 = 55, leaving out the leading 0 entry.
		return (bc_expMapRot.Count-1) * 5;
	}

	public static int BossMapRotGet(int idx) {
		return bc_expMapRot [idx];
	}

	public static void BossCollectionExp(){
		float bc_exp_fv = 0.5f;
		for(int i = 0; i < 12; i++){
			// Values are trunc(exp(0.5 + 0.515*(i-1))) for i >= 1. For example, i=3 gives
			// exp(1.53) = 4.6, so 4, and i=11 gives exp(5.65), so 284. Each call appends another
			// 12 entries.
			int convert_exp = (int)Mathf.Exp(bc_exp_fv);
			if (i == 0) {
				convert_exp = 0;
			}
			if( i > 0 ){  //0은 없는 값임
				bc_expMapRot.Add(convert_exp);
				bc_exp_fv = bc_exp_fv +0.515f;
			} else {
				bc_expMapRot.Add(0);
			}
		}
	}

	/// <summary>
	/// Returns the entry just below the first entry greater than mp_rot, that is, the largest start
	/// not above it; mp_rot 5 finds 7 and returns 4. Values of 284 and above return -1, and mp_rot
	/// must not be negative, or i-1 is -1.
	/// </summary>
	public static int BossCollectionKey( int mp_rot ){ //만약 return -1, 일 경우 오류
		for(int i = 0; i < bc_expMapRot.Count; i++){
			int value = bc_expMapRot[i];
			if( mp_rot < value){
				return bc_expMapRot[i-1];
			}
		}
		return -1; //없다.
	}

	/// <summary>
	/// Returns bc_expMapRot positions of groups whose map_num{mp_num} flag is "1", in jry_mnsBosClc
	/// order. Every object must have that key.
	/// </summary>
	public static List<int> ClearCollectionRandom( int mp_rot, int mp_num ) {  //mp_num = dif(난이도)
		List<int> randRes = new List<int> ();
		List<int> getIdx = new List<int> ();
		for (int i = 0; i < jry_mnsBosClc.Length; i++) {
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length); //지워지고
			string ccKey = GameDatabase.sb.Append("map_num").Append(mp_num).ToString();
			int ccVal = int.Parse (jry_mnsBosClc [i].Obj [ccKey].Str);
			if (ccVal == 1) {
				int idx = int.Parse (jry_mnsBosClc [i].Obj ["map_idx"].Str);
				getIdx.Add (idx);
			} 
		}

		for (int i = 0; i < getIdx.Count; i++) {
			for (int j = 0; j < bc_expMapRot.Count; j++) {
				if (getIdx [i] == bc_expMapRot [j]) {
					randRes.Add (j);
				}
			}
		}
		return randRes;
	}

	/// <summary>
	/// Maps each group start from 0 to 169 to its position 0..10 in bc_expMapRot; any other value
	/// gives -1.
	/// </summary>
	public static int BossClrtCostIdx (int bKey_rot) {
		switch (bKey_rot) {
		case 0: //초원
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 4:
			return 3;
		case 7:
			return 4;
		case 12:
			return 5;
		case 21:
			return 6;
		case 36:
			return 7;
		case 60:
			return 8;
		case 101:
			return 9;
		case 169:
			return 10;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Returns {group position, percent} for the group containing mp_rot, with the percent falling
	/// from 100 down to 1 for later groups. Returns null when mp_rot has no group.
	/// </summary>
	public static int[] BossCollectionStar_Percent(int mp_rot, int mp_num) {
		int[] rov = new int[2];
		int bKey = BossCollectionKey (mp_rot);
		if (bKey == -1) {
			return null;
		}

		switch (bKey) {
		case 0: //초원
			rov [0] = 0;
			rov [1] = 100;
			break;
		case 1:
			rov [0] = 1;
			rov [1] = 80;
			break;
		case 2:
			rov [0] = 2;
			rov [1] = 65;
			break;
		case 4:
			rov [0] = 3;
			rov [1] = 50;
			break;
		case 7:
			rov [0] = 4;
			rov [1] = 35;
			break;
		case 12:
			rov [0] = 5;
			rov [1] = 25;
			break;
		case 21:
			rov [0] = 6;
			rov [1] = 15;
			break;
		case 36:
			rov [0] = 7;
			rov [1] = 9;
			break;
		case 60:
			rov [0] = 8;
			rov [1] = 4;
			break;
		case 101:
			rov [0] = 9;
			rov [1] = 2;
			break;
		case 169:
			rov [0] = 10;
			rov [1] = 1;
			break;
		default:
			rov [0] = 0;
			rov [1] = 0;
			break;
		}
		return rov;
	}

	/// <summary>
	/// Like BossCollection, this matches map_idx directly. It returns the flag as 0 or 1, and 0
	/// when the group is absent.
	/// </summary>
	public static int BossCollectionClearCheck(int mp_rot, int mp_num) {
		for (int i = 0; i < jry_mnsBosClc.Length; i++) {
			int idx = int.Parse (jry_mnsBosClc [i].Obj ["map_idx"].Str);
			if (idx == mp_rot) {
				GameDatabase.sb.Remove(0,GameDatabase.sb.Length); //지워지고
				string ss = GameDatabase.sb.Append("map_num").Append(mp_num).ToString();
				return int.Parse (jry_mnsBosClc [i].Obj [ss].Str);
			}
		}
		return 0;
	}

}
