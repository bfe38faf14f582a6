using UnityEngine;

public class ItemDrop
{
    static ItemDrop _itemDrop;
	
	public ItemDrop()
	{
		
	}
	
	public static ItemDrop getInstance()
	{
		if(_itemDrop == null)
		{
			_itemDrop = new ItemDrop();	
		}
		
		return _itemDrop;
	}
	
	/// <summary>
	/// Returns null for any index not listed. Otherwise slot [0] is true and slot [1] is the
	/// BOSS_ITEM value.
	/// </summary>
	public object[] ItemTypeBoss(int i_Idx)
	{
		object[] ret = new object[2];
		bool check = false;
		
		switch (i_Idx)
		{
			case 18: //1.Hp 마법약 600
			case 19: //3.Gold 만병의 약	1분버리즘	
			case 20: //4.공격력 상승약
			case 21: //5.Mp 상승 증가	
			case 25: //2.Gold 전투의 증폭장치: (킬카운트 
			case 26: 	//10.Hp 마법약 1800		
								
			check = true;
			break;
			
			default:
			return null;
		}
		
		
		if (check)
		{
			ret[0] = true;
			switch (i_Idx)
			{
				case 18: //1.Hp 마법약 600
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_HP_MAGIC_1;
				break;
				
				case 19: //3.Gold 만병의 약	1분버리즘	
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_GOLD_VITA;
				break;
				
				case 20: //4.공격력 상승약
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_ATT_POWER;
				break;
				
				case 21: //5.Mp 상승 증가	
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_MP;
				break;
				
				case 25: //2.Gold 전투의 증폭장치: (킬카운트
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_MP_DOWN;
				break;				
				
				case 26: 	//10.Hp 마법약 1800		
				// Indices 18 and 26 map to the same boss item.
				ret[1] = (int)BOSS_ITEM.BOSS_ITEM_HP_MAGIC_1;
				break;
			}
			
			return ret;
		}			
							
		return null;
		
	}
	
	/// <summary>
	/// Base count per boss minus building 10's effective level. Boss 2 with building 10 at level 5
	/// gives 55.
	/// </summary>
	public int BossKillItemDropLevel(int b_Idx, int mat_idx = 0) //킬카운트로 보스아이템의 드롭률이 1, 10% 증가 
	{			
		int city10 = CityAbility.getInstance().CityActive10();
		switch(b_Idx)
		{
			case 0: //1층 
				if (mat_idx == 18)
				{
					return 30 - city10; //1통까면 27, 10% 증가한 개수
				}
				else
				if (mat_idx == 26)
				{
					return 180 - city10;
				}
			// For boss 0, only materials 18 and 26 have a count. Any other material ends up
			// returning 0.
			break;
			
			case 1:
			return 150 - city10;			
			
			case 2:
			return 60 - city10;
			
			case 3:
			return 90 - city10;
			
			case 4:
			return 120 - city10;
			
			default:
			return 0;				
		}
		
		return 0;
	}
}
