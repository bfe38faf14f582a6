/*
 * Reads per-building rows from the city JSON array and turns each building's level into a gameplay
 * effect. Most ability methods follow the same steps. They call CityBuildingExistence to find the
 * first row with a given building code. They lower the level by one while that building is still
 * under construction. Then they read entry level-1 of the text table named "city_ability_" plus
 * (code-1). Results are returned, stored in mCityAbility9, or passed to NetworkManager. CityData
 * must be assigned before these calls, and the one shared instance holds both the data and a
 * reused result array.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class CityAbility
{
	/// <summary>
	/// Shared instance, created by the first getInstance call and returned on every later call.
	/// </summary>
	static CityAbility _cityAbility;
	JSONArray mCityData;	

	
	/// <summary>
	/// Result buffer for CityActive1, indexed by the CITY_ABILITY1 values; the same array is
	/// returned each time, so an earlier result changes when CityActive1 runs again.
	/// </summary>
	int[] city_ability = new int[3];	
	
	
	public CityAbility()
	{
		
	}
	
	public static CityAbility getInstance()
	{
		if(_cityAbility == null)
		{
			_cityAbility = new CityAbility();
		}
		
		return _cityAbility;
	}	
	
	public JSONArray CityData
	{
		get
		{
			return mCityData;
		}
		set
		{
			mCityData = value;
		}
	}	
	
	/// <summary>
	/// Counts rows whose c_city parses to a non-zero code; a null CityData throws, and a
	/// non-numeric c_city makes int.Parse throw.
	/// </summary>
	public int BuildingCount()
	{
		int cnt = 0;
		for (int i=0; i<CityData.Length; i++)
		{						
			if (int.Parse(CityData[i].Obj["c_city"].Str.ToString()) != 0) // //건물이 없으면 0 아니면 1~9 child idx의 죽 건물권역 idx
			{
				cnt++;
			}
		}	
		
		return cnt;
	}
	
	/// <summary>
	/// Only levels 4 and 8 have an upgrade price, decoded from stored strings; every other level
	/// returns -1.
	/// </summary>
	public int CityUpgradeDia(int cLevel)
	{
		switch (cLevel)
		{
		case 4: //4
			return int.Parse(GameDatabase.DecodeShakeString("wATM"));

		case 8: //8
			return int.Parse(GameDatabase.DecodeShakeString("wAjM"));

		default:			
			return -1;
		}
	}
	
	/// <summary>
	/// Buildings 5, 6 and 7 read entries 4, 5 and 6 of userData21 (code minus one); any other code
	/// returns -1.
	/// </summary>
	public int FreeProgucedCount(int cCity)
	{
		switch (cCity)
		{
		case 5: //5					
			return int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 4));
			
		case 6: //6					
			return int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 5));
			
		case 7: //7		
			return int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 6));
			
		default:			
			return -1;
		}
	}
	
	/// <summary>
	/// Buildings 5 to 7 map to entries 1 to 3 of shop_expend_name (code minus four); other codes
	/// return the literal text "null", not a null reference.
	/// </summary>
	public string FreeProducedName(int cCity)
	{
		switch (cCity)
		{
		case 5: //5					
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[1];
				
		case 6: //6					
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[2];
				
		case 7: //7		
			return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[3];
				
		default:			
			return "null";
		}
	}

	/// <summary>
	/// Buildings 5 and 6 share one cap table (50 at level 1 up to 500 at level 10), and building 7
	/// uses one about a fifth as large (10 up to 100); a code outside 5–7 or a level outside 1–10
	/// falls through to -1.
	/// </summary>
	public int FreeProducedMaxCount(int cCity, int cLevel)
	{
		if (cCity == 5)
		{			
			switch(cLevel) //5번곤련
			{
				case 1:	return 50;
				case 2:	return 65;
				case 3:	return 84;
				case 4:	return 109;
				case 5:	return 140;
				case 6:	return 181;
				case 7:	return 233;
				case 8:	return 301;
				case 9:	return 388;
				case 10:	return 500;
			}
		}
		else
		if (cCity == 6)
		{			
			switch(cLevel) //6번연구소
			{
				case 1:	return 50;
				case 2:	return 65;
				case 3:	return 84;
				case 4:	return 109;
				case 5:	return 140;
				case 6:	return 181;
				case 7:	return 233;
				case 8:	return 301;
				case 9:	return 388;
				case 10:	return 500;
			}
		}
		else
		if (cCity == 7)
		{			
			switch(cLevel)
			{
				case 1:	return 10;
				case 2:	return 13;
				case 3:	return 17;
				case 4:	return 22;
				case 5:	return 28;
				case 6:	return 36;
				case 7:	return 47;
				case 8:	return 60;
				case 9:	return 78;
				case 10:	return 100;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Accepts the same three codes as the free-production count, name and cap methods above.
	/// </summary>
	public bool FreeProducedCity(int cCity)
	{
		if (cCity == 5 || cCity == 6 || cCity == 7)
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Re-applies one building's effect; codes with no case, such as 4 and 10 to 12, do nothing
	/// here, and their effects are computed only when their CityActive method is called.
	/// </summary>
	public void DataRefresh(int cCity, int cIdx = -1) //cCity 도시건물코드,  cIdx - 비우스
	{
		switch (cCity)
		{
			case 1: //기초연구실			
				// Building 1 acts only when a city slot index is passed; the stored off flag is
				// cleared before City1_AbilityOnOff runs on that slot.
				if (cIdx != -1)
				{
					EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 0);
					GameManager.CityMng.city_state[cIdx].City1_AbilityOnOff();
				}
			break;
			
			case 2: //던전조사단
			City2DataUpdate();
			break;
			
			case 3: //보급처
			City3DataUpdate();			
			break;			
			
			case 8:
				GameManager.gm.RecoveryLevelLock();				
			break;
			
			
			case 9:
				CityActive9();
			break;			
		}
	}	
	
	/// <summary>
	/// Linear scan that returns the first row whose c_city equals the requested code. It returns
	/// null when CityData is null or no row matches, so any returned array has true in slot 0.
	/// Layout: [1] row index, [2] c_idx, [3] c_city, [4] c_level as boxed ints; [5] c_build_time
	/// and [6] c_time as boxed longs. Callers must unbox with these exact types or a cast exception
	/// follows.
	/// </summary>
	public object[] CityBuildingExistence(int get_cCity)
	{
		object[] ret = new object[7];
												
		if (CityData != null)
		{
			for (int i=0; i<CityData.Length; i++)
			{
				int cCity = int.Parse(CityData[i].Obj["c_city"].Str.ToString()); //도시건물코드
				
				
				if (cCity == get_cCity)
				{
					//건물이 존재하면 버프가 있는지 체크한다.					
					int cIdx = int.Parse(CityData[i].Obj["c_idx"].Str.ToString()); //도시번호
					int cLevel = int.Parse(CityData[i].Obj["c_level"].Str.ToString()); //건물레벨
					long cBuildTime = long.Parse(CityData[i].Obj["c_build_time"].Str.ToString()); //건설중 체크
					
					long cTime = long.Parse(CityData[i].Obj["c_time"].Str.ToString()); //타임어택 체크
										
					ret[0] = true;
					ret[1] = i;
					ret[2] = cIdx;
					ret[3] = cCity;
					ret[4] = cLevel;
					ret[5] = cBuildTime;
					ret[6] = cTime;
					
					return ret;
				}
			}
		}
		
		return null;		
	}
	
	/// <summary>
	/// Returns null when building 1 is absent or is level 1 under construction; otherwise fills and
	/// returns the shared buffer.
	/// </summary>
	public int[] CityActive1()
	{
		object[] obj = CityBuildingExistence(1);
		
		if (obj == null)
		{
			return null;
		}		
		
		if ((bool)obj[0])
		{
			//기초 연구실											
			int c1_abilityOfOff = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff"); //부패현상 체크
			// A stored flag of 1 overrides the level: both counts become 0 and sprite index 1 is
			// used.
			if (c1_abilityOfOff == 1)
			{
				city_ability[(int)CITY_ABILITY1.CITY1_CIRCLE_COUNT] = 0;
				city_ability[(int)CITY_ABILITY1.CITY1_ITEM_COUNT] = 0;
				city_ability[(int)CITY_ABILITY1.CITY1_SPRITE_IDX] = 1; //냠냠 빨간색 갉아먹는 모양 표시
				
				return city_ability;
			}
			
			//체크해서 데이터 리턴
			int cCity = (int)obj[3];
			int cLevel = (int)obj[4];
			
			long cBuildTime = (long)obj[5];
			// A positive build time means an upgrade is in progress, so the previous level
			// applies; a level-1 building under construction has no effect yet.
			if (cBuildTime > 0)
			{
				cLevel --;
				
				if (cLevel <= 0)
				{
					return null;
				}
			}
			
			// The shared StringBuilder is cleared first, or the key would be appended to leftover
			// text. Building 1 at effective level 3 reads key city_ability_0, entry 2.
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(cCity-1).ToString();
			string cityAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1];
						
			int mMapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter(); //기초연구실은 맵 끝에서 몇까지 파는가?			
			// The table entry is a percentage of the map length: with 200 meters and an entry of
			// 10, val is 20.
			float f_val = float.Parse(cityAbility) * 0.01f;
			int val = Mathf.RoundToInt(mMapMeter * f_val);	//맵의 끝의 몇미터 발판까지 밟을것인가?			
												
			int i_cnt = 1; //총건수
			int i_val = 0;  //줌건수
			int i_ext = 0;	// 여분
			
			int mCnt = 1;
			
			// Walks val-1 steps in cycles of 17. When i_cnt reaches 18, a cycle completes and
			// i_cnt and mCnt restart at 1; every fifth completed cycle resets i_ext to 0 and adds
			// one to i_val. mCnt always equals i_cnt. For val 20: steps 1–17 raise i_cnt to 18,
			// step 18 completes a cycle (i_ext 1, i_cnt 1), and step 19 gives 2, so the results
			// are 0, 1 and sprite 4.
			for (int i=1; i<val;i++)
			{	
				if (i_cnt == 18)
				{
					i_ext ++;
					if (i_ext == 5)
					{
						i_val ++;
						i_ext = 0;
					}

					i_cnt = 0;
					mCnt = 0;
				}
								
				mCnt ++;
				i_cnt ++;
			}					
						
			// A val of 1 or less skips the loop and yields 0, 0 and sprite 3; the sprite index
			// ranges from 3 to 20.
			city_ability[(int)CITY_ABILITY1.CITY1_CIRCLE_COUNT] = i_val;
			city_ability[(int)CITY_ABILITY1.CITY1_ITEM_COUNT] = i_ext;
			city_ability[(int)CITY_ABILITY1.CITY1_SPRITE_IDX] = mCnt + 2;
			
			
			
			return city_ability;
		}
	
		return null;
	}
	
	/// <summary>
	/// Passes building 2's table entry plus one to NetworkManager.City2AbilityUpdate, so an entry
	/// of 2 sends 3; nothing is sent when the building is absent or level 1 under construction.
	/// </summary>
	public void City2DataUpdate()
	{		
		object[] obj = CityBuildingExistence(2); //건물이 있는지 체크		
		if (obj == null)
		{
			return;
		}

		if ((bool)obj[0])
		{				
			int cCity = (int)obj[3];
			int cLevel = (int)obj[4];
			
			long cBuildTime = (long)obj[5];
			if (cBuildTime > 0) //건설중일 경우 레벨을 하나 낮춤
			{
				cLevel --;					
				if (cLevel <= 0)
				{
					return;
				}
			}	
			
			int n_cnt = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"].Number;
			int max_cnt = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_max_cnt"].Number;
			
			
		
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(cCity-1).ToString();
			string cityAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1];
						
			int mbuffer = int.Parse(cityAbility) +1;			
						
			NetworkManager.Instance.City2AbilityUpdate(mbuffer, string.Empty);		
			
		}
	}
	
	public void City3DataUpdate()
	{		
		object[] obj = CityBuildingExistence(3); //건물이 있는지 체크		
		if (obj == null)
		{
			return;
		}

		if ((bool)obj[0])
		{				
			int cCity = (int)obj[3];
			int cLevel = (int)obj[4];
			
			long cBuildTime = (long)obj[5];
			if (cBuildTime > 0) //건설중일 경우 레벨을 하나 낮춤
			{
				cLevel --;					
				if (cLevel <= 0)
				{
					return;
				}
			}	
		
				
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(cCity-1).ToString();
			string cityAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1];
				
			// Starts from 1800 seconds and subtracts one minute per table point: an entry of 5
			// gives 1500, and entries above 30 give a negative value.
			int mbuffer = 1800 - (int.Parse(cityAbility) * 60); //몇초
						
			NetworkManager.Instance.City3AbilityUpdate(mbuffer);		
			
		}
	}
	
	/// <summary>
	/// Returns building 8's raw table entry, or 0 when it is absent or level 1 under construction.
	/// </summary>
	public int CityActive8()
	{
		object[] obj = CityBuildingExistence(8); //건물이 있는지 체크		
		if (obj == null)
		{
			return 0;
		}

		if ((bool)obj[0])
		{				
			int cCity = (int)obj[3];
			int cLevel = (int)obj[4];
			
			long cBuildTime = (long)obj[5];
			if (cBuildTime > 0) //건설중일 경우 레벨을 하나 낮춤
			{
				cLevel --;					
				if (cLevel <= 0)
				{
					return 0;
				}
			}	
		
				
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(cCity-1).ToString();
			string cityAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1];
			
			return int.Parse(cityAbility);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Last fraction computed by CityActive9; it keeps that value until CityActive9 runs again, for
	/// example through DataRefresh(9).
	/// </summary>
	[SerializeField]
	float cityAbility9;
	public float mCityAbility9
	{
		get
		{
			return cityAbility9;
		}
		set
		{
			cityAbility9 = value;
		}
	}	
	
	/// <summary>
	/// Every path that finds no usable building resets the value to 0, so a missing building leaves
	/// no earlier bonus behind.
	/// </summary>
	public void CityActive9()
	{
		object[] obj = CityBuildingExistence(9); //건물이 있는지 체크		
		if (obj == null)
		{
			mCityAbility9 = 0f;
			return;
		}

		if ((bool)obj[0])
		{				
			int cCity = (int)obj[3];
			int cLevel = (int)obj[4];
			
			long cBuildTime = (long)obj[5];
			if (cBuildTime > 0) //건설중일 경우 레벨을 하나 낮춤
			{
				cLevel --;					
				if (cLevel <= 0)
				{
					mCityAbility9 = 0f;
					return;
				}
			}	
		
				
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(cCity-1).ToString();
			string cityAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1];
						
			// The percentage becomes a fraction, so an entry of 15 stores 0.15; the entry must be
			// an integer because it goes through int.Parse.
			mCityAbility9 = int.Parse(cityAbility) * 0.01f;
			return;
		}
		
		mCityAbility9 = 0f;
	}	
	
	/// <summary>
	/// Treats building 4's table entry as a percent chance: with 12.5, a roll below 12.5 returns
	/// true. Fields are re-read from the row at obj[1] rather than taken from the returned array.
	/// </summary>
	public bool CityActive4()
	{
		object[] obj = CityBuildingExistence(4);
		
		if (obj == null)
		{
			return false;
		}
		
		if ((bool)obj[0])
		{
			string cCity = CityData[(int)obj[1]].Obj["c_city"].Str.ToString(); //cIdx
			
			// The roll is drawn before the construction check, so a random value is consumed even
			// when the method returns false.
			float r_val = Random.Range(0f, 100f);			
			int cLevel = int.Parse(CityData[(int)obj[1]].Obj["c_level"].Str.ToString());
			long cBuildTime = long.Parse(CityData[(int)obj[1]].Obj["c_build_time"].Str.ToString()); //건설중 체크
			if (cBuildTime > 0)
			{
				cLevel --;
				
				if (cLevel <= 0)
				{
					return false;
				}
			}
			
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(cCity)-1).ToString();
			float drop_rt = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1]);

			if (r_val < drop_rt)
			{
				return true;
			}
			return false;

		}
		
		
		return false;
	}
	
	/// <summary>
	/// Returns building 10's effective level itself, with no table lookup;
	/// ItemDrop.BossKillItemDropLevel subtracts it from its kill thresholds.
	/// </summary>
	public int CityActive10()
	{
		object[] obj = CityBuildingExistence(10);
		
		if (obj == null)
		{
			return 0;
		}
		
		if ((bool)obj[0])
		{
			string cCity = CityData[(int)obj[1]].Obj["c_city"].Str.ToString(); //cIdx			
			int cLevel = int.Parse(CityData[(int)obj[1]].Obj["c_level"].Str.ToString());
			long cBuildTime = long.Parse(CityData[(int)obj[1]].Obj["c_build_time"].Str.ToString()); //건설중 체크
			if (cBuildTime > 0)
			{
				cLevel --;
				
				if (cLevel <= 0)
				{
					return 0;
				}
				
				return cLevel;
			}
			
			return cLevel;
		}
		return 0;
	}
	
	/// <summary>
	/// Converts building 11's percentage entry to a fraction (an entry of 20 becomes 0.2), or
	/// returns 0 when it is absent or level 1 under construction.
	/// </summary>
	public float CityActive11()
	{
		object[] obj = CityBuildingExistence(11);
		
		if (obj == null)
		{
			return 0;
		}
		
		if ((bool)obj[0])
		{
			string cCity = CityData[(int)obj[1]].Obj["c_city"].Str.ToString(); //cIdx
			
		
			int cLevel = int.Parse(CityData[(int)obj[1]].Obj["c_level"].Str.ToString());
			long cBuildTime = long.Parse(CityData[(int)obj[1]].Obj["c_build_time"].Str.ToString()); //건설중 체크
			if (cBuildTime > 0)
			{
				cLevel --;
				
				if (cLevel <= 0)
				{
					return 0;
				}
			}
			
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(cCity)-1).ToString();
			float time_rt = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1]) * 0.01f;

			return time_rt;
		}

		return 0;
	}
	
	public int CityActive12()
	{
		object[] obj = CityBuildingExistence(12);
		
		if (obj == null)
		{
			return 0;
		}
		
		if ((bool)obj[0])
		{
			string cCity = CityData[(int)obj[1]].Obj["c_city"].Str.ToString(); //cIdx
			
		
			int cLevel = int.Parse(CityData[(int)obj[1]].Obj["c_level"].Str.ToString());
			long cBuildTime = long.Parse(CityData[(int)obj[1]].Obj["c_build_time"].Str.ToString()); //건설중 체크
			if (cBuildTime > 0)
			{
				cLevel --;
				
				if (cLevel <= 0)
				{
					return 0;
				}
			}
			
			GameDatabase.sb.Remove(0,GameDatabase.sb.Length);					
			string pname = GameDatabase.sb.Append("city_ability_").Append(int.Parse(cCity)-1).ToString();
			float time_rt = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(pname)[cLevel-1]) * 0.01f;

			// Scales the fraction by 60 and truncates toward zero: an entry of 25 returns 15, and
			// an entry of 7 returns 4.
			return (int)(60.0f * time_rt);
		}

		return 0;
	}
	
	
}
