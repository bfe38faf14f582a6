/*
 * Drives one monster in a row of on-screen slots, picked by moveposNum. When
 * GameManager.gm.MapMove is set, LateUpdate tweens the monster to its slot. On arrival, slot 0
 * refreshes HP, returns the player to idle, fires an auto skill and starts a boss attack loop. For
 * the boss (enemy_num 20) it chooses a head-costume sprite based on the game type and collection
 * progress. BossAttack and BossDungeonAttack are coroutines that restart themselves: each pass
 * swaps to an attack sprite, applies damage through GameManager and restores the costume.
 * moveState keeps a move from starting again until the previous one has ended, and stun and poison
 * overlays change the look.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class MonsterObjectMng : MonoBehaviour
{
	[SerializeField]
	UIAtlas atlas_monster;
	[SerializeField]
	UIAtlas atlas_day_monster;


	/// <summary>
	/// Slot index into idlePos and object_monMovePos that also sets draw depth; slot 0 is the front
	/// monster that shows its info, uses skills and attacks.
	/// </summary>
	public int moveposNum    = 0;                            

	public  Transform enemy_aniTran;
	public  Transform enemy_sprRoot;
	public  Animation enemy_ani;
	public  UISprite enemy_spr;
	public  Transform sprTrn;

	public  AnimatedAlpha enemy_aAlpha;

	public  int map_rotateCnt    = 0;
	public  int enemy_num        = 0;
	public  ScottGarland.BigInteger defalt_hp;
	/// <summary>
	/// Passed with defalt_hp to SetMonsterHp; a negative value ends the attack loops.
	/// </summary>
	public  ScottGarland.BigInteger enemy_hp;

	[SerializeField]
	string dHp     = "";
	[SerializeField]
	string nHp     = "";

	public bool fiverMonster = false;

	public int treasure_type = 0;

	public int mapNum    = 0;

	public TweenScale tScl_monster;
	public TweenColor tCor_monster;

	public  iTween.LoopType loopYype = iTween.LoopType.none;

	public Vector3 startPos;
	Transform Target = null;
	Transform ThisTrans;

	private Hashtable tweenParam = new Hashtable();
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public float duration = 1f; // 객체가 이동하는데 걸리는 시간

	public Vector3[] idlePos;

	//보스 몬스터 머리 특성
	[SerializeField]
	private Transform bHeadCosTrans;
	[SerializeField]
	private Vector3[] bHeadCosScl;
	[SerializeField]
	private Vector3[] bHeadCosPos;
	/// <summary>
	/// Sprite offsets: index 0 is used for ordinary monsters and index 1 for the boss.
	/// </summary>
	private Vector3[] monTypePosX = {new Vector3(-34,0,0), new Vector3(-44,0,0)};

	[SerializeField]
	private Vector2[] nHeadCosPos_day_dg_scl;
	[SerializeField]
	private Vector2[] nHeadCosPos_day_dg_pos;

	public  bool bossKillCollectionUpdate = false;
	public  UISprite bHeadCostume;
	string bHeadCosName = string.Empty;

	[SerializeField]
	private Color[] color_bAtck;

	/// <summary>
	/// Chosen costume number; 0 means none, which makes BossHeadCostume roll a new one.
	/// </summary>
	public int  bheadCost = 0;
	[SerializeField]
	private Color[] color_basic;
	[SerializeField]
	private Color[] color_State_Posion;

	public bool OoraStatePosion    = false;                           ///독중독상태
	public bool moveState = false;
	public bool bossSprCng;

	public bool b_stun    = false;              //기절

	[SerializeField]
	private GameObject gStun;

	public void BossHeadCostumeReset()
	{
		bHeadCostume.alpha = 0;
		bHeadCostume.spriteName = "No"; 
		bHeadCostume.alpha = 0;     

	}
	public void MonsterListRefresh()
	{
		mapNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1",1));

		GameManager.StringBuilderRemove ();
		// Builds the scale duration as the text "0." plus a digit from Random.Range(2, 7), which
		// is 2 to 6, giving 0.2 to 0.6 seconds.
		tScl_monster.duration = float.Parse(GameManager.sb.Append("0.").Append(Random.Range(2, 7)).ToString());         //임시 애니메이션 지연
		tCor_monster.ResetToBeginning();
		tCor_monster.from = Color.black;
		tCor_monster.to = Color.white;
		tCor_monster.enabled = true;
		// Non-boss monsters lose any costume; the boss keeps its current one.
		if(enemy_num != 20)
		{
			bHeadCostume.spriteName = "No";
			bHeadCostume.alpha = 0;
		}
		else if(enemy_num == 20)
		{

		}



	}



	void Awake () 
	{
		// ThisTrans is cached here because IdlePos relies on it.
		ThisTrans = this.transform;
		bHeadCostume.alpha = 0;
	}

	void IdlePos () 
	{
		ThisTrans.localPosition = idlePos[moveposNum];
	}

	void LateUpdate()
	{
		// LateUpdate runs every frame while MapMove is true. StartITween sets moveState and
		// MoveEnd2 clears it, so each move starts only one tween, and any stun is cleared when
		// moving begins.
		if(!moveState && GameManager.gm.MapMove)
		{
			StartITween();
			SpecialAur3Stop ();
		}
	}

	public void SpriteColorAurasPosion()
	{
		OoraStatePosion = true;
		// Loops between the two poison colours in PingPong until SpriteColorAurasPosionDefalt
		// disables the tweener and sets the sprite back to white.
		tCor_monster.ResetToBeginning();
		tCor_monster.duration = 0.5f;
		tCor_monster.style = UITweener.Style.PingPong;
		tCor_monster.from = color_State_Posion[0];
		tCor_monster.to = color_State_Posion[1];
		tCor_monster.enabled = true;

	}


	public void SpriteColorAurasPosionDefalt()
	{
		tCor_monster.enabled = false;
		tCor_monster.ResetToBeginning();
		tCor_monster.duration = 0.1f;
		tCor_monster.style = UITweener.Style.Once;
		tCor_monster.from = color_basic[0];
		tCor_monster.to = color_basic[1];
		enemy_spr.color = Color.white;

		OoraStatePosion = false;
	}
	
	public int returnBossHeadCosNum()
	{
		return bheadCost;
	}

	void ClearCollectionRandom(int map_rtCnt,int mapNum)
	{
		bossKillCollectionUpdate = false;
		 // Picks a random entry from the list returned by MonsterClass, since Random.Range with
		 // ints excludes Count; an empty list gives costume 0.
		 List<int> map_clearNotStrar_m = MonsterClass.ClearCollectionRandom(map_rtCnt,mapNum);

		if(map_clearNotStrar_m.Count > 0)
		{
			int temp_cnt =  map_clearNotStrar_m[Random.Range(0,map_clearNotStrar_m.Count)];
			bheadCost = temp_cnt;
		}
		else
		{
			bheadCost = 0;
		}
	}

	public void BossHeadCostume()
	{

		if(GameManager.gm.gType == GameType.BasicGame)
		{
			// A costume already shown is kept, so repeated calls during one visit do not re-roll
			// it.
			if(bHeadCostume.alpha > 0)
				return;

			// Slot 0 of userData1 is read as the rotation count, which both gates the costume and
			// scales boss damage.
			int rotCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1",0));

			bool temp_bossCollectionState = MonsterClass.BossCollectionState(rotCnt,mapNum);
			if(rotCnt >= 1 && enemy_num == 20)
			{
				bHeadCosTrans.localPosition = bHeadCosPos[mapNum];
				bHeadCosTrans.localScale = bHeadCosScl[mapNum];

				if(bheadCost == 0)
				{
					if(!temp_bossCollectionState)
					{
						int[] temp_starNum = MonsterClass.BossCollectionStar_Percent(rotCnt,mapNum);
						if(temp_starNum != null)
						{
							// temp_starNum[0] is a costume id and temp_starNum[1] a percent. rt is
							// 0 to 99, so a value of 30 wins on 0 to 29, a 30% chance that also
							// flags a collection update; otherwise a random cleared costume is
							// used.
							int rt = Random.Range(0,100);
							if(temp_starNum[1] > rt)
							{
								bheadCost = temp_starNum[0];
								bossKillCollectionUpdate = true;
							}
							else
							{
								ClearCollectionRandom(rotCnt,mapNum);
							}
							
						}
						else if(temp_starNum == null)
						{
							ClearCollectionRandom(rotCnt,mapNum);
						}
						

					}
					else
					{
						ClearCollectionRandom(rotCnt,mapNum);
					}

					GameManager.StringBuilderRemove();
					// Sprite name is costume then map: bheadCost 3 on mapNum 0 gives "3_1". A
					// costume kept from before reuses the cached name.
					bHeadCosName = GameManager.sb.Append(bheadCost).Append("_").Append((mapNum+1)).ToString();
					bHeadCostume.spriteName = bHeadCosName;
					bHeadCostume.MakePixelPerfect ();
				}
				else
				{
					bHeadCostume.spriteName = bHeadCosName;
				}
				bHeadCostume.alpha = 1;
				
				StartCoroutine(BossAttack());
			}
			else
			{
				// With rotation 0, or for a non-boss, no costume is shown; a boss still flags a
				// collection update when its collection state is false.
				if(!temp_bossCollectionState && enemy_num == 20)
				{
					bossKillCollectionUpdate = true;
				}
				bheadCost = 0;
				bHeadCostume.alpha = 0;
			}

		}
		else if(GameManager.gm.gType == GameType.BossDungeon || GameManager.gm.gType == GameType.GamePause)
		{

			bHeadCosTrans.localPosition = bHeadCosPos[mapNum];
			bHeadCosTrans.localScale = bHeadCosScl[mapNum];

			// Boss dungeon and pause pick a costume from 1 to 10 on every call: 7 on mapNum 2
			// gives "7_3".
			int temp_rtNum_bossDn = Random.Range(1,11);
			GameManager.StringBuilderRemove();
			bHeadCosName = GameManager.sb.Append(temp_rtNum_bossDn).Append("_").Append((mapNum+1)).ToString();

			bHeadCostume.spriteName = bHeadCosName;
			bHeadCostume.MakePixelPerfect ();
			bHeadCostume.alpha = 1;
		}
		else if(GameManager.gm.gType == GameType.DayDungeon)
		{
			if(enemy_num == 20)
			{
				int day_type = GameManager.day_DglevelInit.DayDg_Type;
				
				// Costume cycles every ten levels: level 13 gives (13-1)%10 = 2, so sprite
				// "dayType-2". The day type indexes the position and scale arrays.
				int lv_type = (GameManager.day_DglevelInit.DayDg_LvNumber-1)%10;
				
                bHeadCosTrans.localPosition = nHeadCosPos_day_dg_pos[day_type];
                bHeadCosTrans.localScale = nHeadCosPos_day_dg_scl[day_type];

				GameManager.StringBuilderRemove();
				
				bHeadCostume.spriteName = GameManager.sb.Append(day_type).Append("-").Append(lv_type).ToString();
				bHeadCostume.MakePixelPerfect ();
				bHeadCostume.alpha = 1;
			}
			else
			{
				bHeadCostume.alpha = 0;
			}
		}
		else
		{

		}
	} 

	public void MonsterXpos()
	{
		// Other game types leave the sprite offset and costume untouched.
		if(GameManager.gm.gType == GameType.BasicGame || GameManager.gm.gType == GameType.DayDungeon)
		{
			if(enemy_num != 20)
			{
				sprTrn.localPosition = monTypePosX[0];
				bHeadCostume.spriteName = "No"; 
				bHeadCostume.alpha = 0;
				bHeadCosName = string.Empty;
				bHeadCostume.alpha = 0;              
			}
			else if(enemy_num == 20)
			{
				sprTrn.localPosition = monTypePosX[1];
				BossHeadCostume(); 
			}
		}
	}



	void StartITween() 
	{
		if(enemy_spr.color == Color.black)
		{
			enemy_spr.color = Color.white;
		}
		enemy_aniTran.localEulerAngles = Vector3.zero;
		enemy_sprRoot.localScale = Vector3.one;
		// Slot 0 gets depth 70 and costume 71, and slot 2 gets 64 and 65, so front monsters draw
		// over back ones and a costume over its own monster.
		int temp_dep = 70-(3*moveposNum);

		enemy_spr.depth = temp_dep; 

		int temp_bHeadCosDep = 71-(3*moveposNum);

		bHeadCostume.depth = temp_bHeadCosDep;
		MonsterXpos();

		Vector3 ccope = GameManager.gm.object_monMovePos[moveposNum].position;

		// Tween time follows the road background's UV animation rate, scaled by 1.1.
		duration = GameManager.sMapping.uvAnimationRate_roadBg.x*1.1f;

		tweenParam = new Hashtable();
		tweenParam.Clear();
		tweenParam.Add("easetype", easeType);
		tweenParam.Add("time", duration); 
		tweenParam.Add("position", ccope);
		// iTween calls MoveEnd by name when the tween ends, and MoveEnd resets the map state to
		// STOP.
		tweenParam.Add("oncomplete", "MoveEnd");
		
		iTween.MoveTo(gameObject, tweenParam);
		moveState = true;
		GameManager.sMapping.moveState = MoveState.MOVE;

		if(moveposNum == 0)
		{
			// Only the front slot updates the name and HP display, slightly after the move starts;
			// the delay scales with Time.timeScale, so timeScale 2 gives 0.3.
			Invoke("MonInfoView",Time.timeScale*0.15f);
		}
	}

	void MonInfoView()
	{
		GameManager.gm.SetMonsterName();
		GameManager.gm.SetMonsterHp(enemy_hp,defalt_hp);
	}

	void MoveEnd() 
	{
		enemy_sprRoot.localScale = Vector3.one;
		IdlePos();
		if(moveposNum == 0)
		{
			// Only the front slot's arrival checks for zero HP, restores the player's idle
			// animation and halts the poketball roll.
			GameManager.gm.MonsterListHpZeroCheck();

			if (!GameManager.gm.animation_Player.IsPlaying ("P_idle")) {
				GameManager.gm.animation_Player.Play ("P_idle");
			}
			
			if(GameManager.gm.ETC_ANIMATION[4]["poketball_roll"].speed != 0)
			{
				GameManager.gm.ETC_ANIMATION[4]["poketball_roll"].speed = 0;
			}
		}

		GameManager.sMapping.moveState = MoveState.STOP;

		// MoveEnd2 clears moveState, which lets LateUpdate start the next move when MapMove is set
		// again.
		MoveEnd2 ();

		GameManager.gm.TouchAttack (1.5f,0);

	}

	void MoveEnd2()
	{
		
		if(moveposNum == 0)
		{
			GameManager.gm.SetMonsterName();

			GameManager.gm.attacktime = 0f;
			GameManager.gm.MapMove = false;
			GameManager.gm.updateActionPause = false;

			// A coin flip decides which skill is tried first; if it is not ready (timer above 0)
			// the other is tried, and if neither is ready none fires.
			int temp_rt1 =UnityEngine.Random.Range(0,2);
			if(temp_rt1 == 0)
			{
				if(GameManager.gm.timeSkillOne <= 0)
				{
					GameManager.gm.SkillOneAutoAction();
				}
				else if(GameManager.gm.timeSkillTwoo <= 0)
				{
					GameManager.gm.SkillTwooAutoAction();
				}

			}
			else
			{
				if(GameManager.gm.timeSkillTwoo <= 0)
				{
					GameManager.gm.SkillTwooAutoAction();
				}
				else if(GameManager.gm.timeSkillOne <= 0)
				{
					GameManager.gm.SkillOneAutoAction();
				}

				
			}

			if(GameManager.gm.gType == GameType.BossDungeon)
			{
				// Requires at least four entries in now_MonsterObjList; all four boss-dungeon
				// monsters are shown with their animations stopped.
				for(int i = 0; i < 4;i++)
				{
					GameManager.gm.now_MonsterObjList[i].bHeadCostume.alpha = 1;
					GameManager.gm.now_MonsterObjList[i].enemy_aAlpha.alpha = 1;	
					GameManager.gm.now_MonsterObjList[i].enemy_ani.Stop ();
				}

				StartCoroutine(BossDungeonAttack());
			}
			else if (GameManager.gm.gType == GameType.BasicGame)
			{
				if(enemy_num == 20)
				{
					StartCoroutine(BossAttack());
				}
			}
			else if (GameManager.gm.gType == GameType.DayDungeon)
			{
				if(enemy_num == 20)
				{
					StartCoroutine(BossAttack());
				}
			}
		}

		moveState = false;
	}

	public void DelayBossAttackStart() 
	{
		// Restarts the boss loop only in the basic game.
		if(GameManager.gm.gType != GameType.BasicGame) return;
		StartCoroutine(BossAttack());
	}


	public void EnemySprite(string spName)
	{


		char[] spnNameSave_f = spName.ToCharArray();

		// A name starting with 'd', such as "day_monster_2", uses the day atlas and anything else
		// uses the regular one; spName must be non-empty.
		if(spnNameSave_f[0].ToString () == "d")
		{
			enemy_spr.atlas = atlas_day_monster;

		}
		else
		{
			enemy_spr.atlas = atlas_monster;
		}

		enemy_spr.spriteName = spName;
		enemy_spr.MakePixelPerfect ();
	}

	IEnumerator BossAttack()
	{
		// Each pass ends by starting a new BossAttack, so the loop stops only through a yield
		// break.
		if(GameManager.gm.gType == GameType.BossDungeon) yield break;

		sprTrn.localPosition = monTypePosX[1];
		
		// The shared StringBuilder is cleared before a case appends a sprite name to it.
		GameManager.StringBuilderRemove ();
		
		enemy_ani.transform.eulerAngles = Vector3.zero;
		// 0~100 의 랜덤 숫자를 구해서 공격할때 멈출지 안 멈출지를 결정 합니다
		float wfTime = 1.7f;
		float atk_perc = 50f;
		switch(GameManager.gm.gType)
		{
		case GameType.BasicGame:
			// In the basic game only the front, stopped boss attacks.
			if(moveposNum != 0 || GameManager.gm.MapMove || enemy_num != 20 )
			{
				yield break;
			}


			EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20").ToString());
			break;

		case GameType.DayDungeon:
			int aa = GameManager.day_DglevelInit.DayDg_Type;
			EnemySprite(GameManager.sb.Append("day_monster_").Append(aa).ToString());
			// Day dungeon bosses attack 80% of the time, against 50% otherwise, after a 0.5 to 1.5
			// second wait.
			atk_perc = 80f;
			wfTime = 1.5f - Random.value ;
			if(wfTime <= 0.3f) wfTime = 0.3f;
			break;
		}


		enemy_aAlpha.alpha = 1;
		bHeadCostume.alpha = 1;
		yield return new WaitForSeconds(wfTime);
		bossSprCng = false;

		// The loop ends once the slot no longer holds the boss or its HP has gone negative.
		if(enemy_num != 20 || enemy_hp < 0)
		{
			yield break;
		}
		else
		{
			if(!GameManager.gm.ActionPauseCheck())
			{
				if(Random.Range(0,100) < atk_perc)
				{
					bossSprCng = true;
				}

				#region 지역변수
				float bTime = 0;
				#endregion 지역변수
				switch(GameManager.gm.gType)
				{
				case GameType.BasicGame:
					bTime = GameManager.gm.GetBossRemainderTime();
					break;
				case GameType.DayDungeon:
					bTime = GameManager.gm.GetBossRemainderTime();
					break;
				}

				// An attack needs a winning roll, more than one second of boss time left and no
				// stun.
				if(bossSprCng && bTime > 1.0f && !b_stun)
				{
					bHeadCostume.alpha = 0;
					enemy_aAlpha.alpha = 1;
					int xCnt    = 10;

					enemy_ani.Stop ();
					enemy_ani.transform.eulerAngles = Vector3.zero;


					GameManager.StringBuilderRemove ();
					switch(GameManager.gm.gType)
					{
					case GameType.BasicGame:						
						EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20_a").ToString());					
						enemy_ani.Play ("bossattacks");
						enemy_ani["bossattacks"].wrapMode = WrapMode.Once;
						enemy_ani["bossattacks"].speed = 1.5f;
						xCnt = 10;
						break;
					case GameType.DayDungeon:
						int aa = GameManager.day_DglevelInit.DayDg_Type;
						int bb = GameManager.day_DglevelInit.DayDg_LvNumber;
						EnemySprite(GameManager.sb.Append("day_monster_attack_").Append(aa).ToString());
						enemy_ani.Play ("bossattacks_day");
						enemy_ani["bossattacks_day"].wrapMode = WrapMode.Once;
						enemy_ani["bossattacks_day"].speed = 1.5f;
						// Day dungeon damage scale grows with level: level 3 gives xCnt 13.
						xCnt = 10 + bb;
						break;
					}


					GameManager.gm.animation_Player.Play ("bossA");
					GameManager.gm.animation_Player ["bossA"].speed = 1.5f;
					GameManager.gm.etc_sprEffect [4].enabled = true;


					// Damage lands after half the clip length and the loop continues after the
					// other half.
					float atime = enemy_ani["bossattacks"].length;

					if(enemy_num != 20 || enemy_hp < 0)
					{
						yield break;
					}
					else
					{
						yield return new WaitForSeconds(atime*0.5f);
						bossSprCng = false;

						#region 지역변수
						int gob    = 1;
						long sDmg   = 0;
						#endregion 지역변수

						switch(GameManager.gm.gType)
				{
					case GameType.BasicGame:
						// Trace: rotation 2 with xCnt 10 gives gob 20, so the base damage (max
						// sword damage plus damage points) is multiplied by 30.
						gob    = int.Parse(GameDatabase.GetInstance ().DictionaryGetData ("userData1", 0)) * xCnt;
						sDmg   = (GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(0) + GameDatabase.GetInstance().gInfoValue.mDamagePoint) * (xCnt+ gob);
						
						// ACTIVE1 passes the damage on unchanged, ACTIVE2 replaces it with the
						// returned value, and ACTIVE3 leaves it as is.
						switch(GameManager.gm.making_InDt.spAuroraActive)
						{
						case SpecialAuroraActive.ACTIVE1:
							GameManager.gm.making_InDt.SpecialAur_Ability1(sDmg);
							break;
						case SpecialAuroraActive.ACTIVE2:
							sDmg = GameManager.gm.making_InDt.SpecialAur_Ability2(sDmg);
							break;
						case SpecialAuroraActive.ACTIVE3:
							break;
						}
						
						GameManager.gm.CalculationMoneySave(sDmg.ToString(),-1,false,false);       //손에 넣은 돈 계산식
						break;
					case GameType.DayDungeon:
					int day_level = GameManager.day_DglevelInit.DayDg_LvNumber -1;
					
					// Day damage comes from row level-1 of the dayDg_DmgLv table, so level 1 reads
					// index 0.
					sDmg   = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dayDg_DmgLv")[day_level]);
					switch(GameManager.gm.making_InDt.spAuroraActive)
					{
					case SpecialAuroraActive.ACTIVE1:
						GameManager.gm.making_InDt.SpecialAur_Ability1(sDmg);
						break;
					case SpecialAuroraActive.ACTIVE2:
						sDmg = GameManager.gm.making_InDt.SpecialAur_Ability2(sDmg);
						break;
					case SpecialAuroraActive.ACTIVE3:
						break;
					}
					GameManager.gm.DayDungeonKhcHp(sDmg);

					break;
					   
				}

						// The damage label is filled only while ETC_GAMEOBJECT[25] is active,
						// though its animation plays either way.
						if(GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
						{
							GameManager.StringBuilderRemove ();
							
							GameManager.gm.label_etc[2].text = GameManager.sb.Append("-").Append(GameManager.ConvertMoneyToString(sDmg.ToString())).ToString();
							
							GameManager.gm.label_etc[2].color = color_bAtck[0];
							GameManager.gm.label_etc[2].effectColor = color_bAtck[1];
						}
						GameManager.gm.ETC_ANIMATION[3].Play ("label_bossPlayerAttack");



						if(enemy_num != 20 || enemy_hp < 0)
						{
							yield break;
						}
						else
						{
							yield return new WaitForSeconds(atime*0.5f);

							// In pause with day_dg_khcHp at or below 0, the normal day sprite and
							// costume are restored and the loop stops without restarting.
							if(GameManager.gm.gType == GameType.GamePause)
							{
								Debug.Log("END :"+GameManager.gm.day_dg_khcHp);
								if(GameManager.gm.day_dg_khcHp <= 0)
								{
									int aa = GameManager.day_DglevelInit.DayDg_Type;
									GameManager.StringBuilderRemove ();
									EnemySprite(GameManager.sb.Append("day_monster_").Append(aa).ToString());
									sprTrn.localPosition = monTypePosX[1];
									enemy_aAlpha.alpha = 1;
									bHeadCostume.alpha = 1;
									yield break;
								}
							}
						}  

					}
				}
				
			}
		}

		// Puts the costume sprite back after the attack hid it, then the loop restarts.
		switch(GameManager.gm.gType)
		{
			case GameType.BasicGame:
				GameManager.StringBuilderRemove ();
				bHeadCosName = GameManager.sb.Append(bheadCost).Append("_").Append((mapNum+1)).ToString();

				bHeadCostume.spriteName = bHeadCosName;
				bHeadCostume.MakePixelPerfect ();
				break;
			case GameType.DayDungeon:
				int aa = GameManager.day_DglevelInit.DayDg_Type;
				int lv_type = (GameManager.day_DglevelInit.DayDg_LvNumber-1)%10;
				bHeadCosTrans.localPosition = nHeadCosPos_day_dg_pos[aa];
				bHeadCosTrans.localScale = nHeadCosPos_day_dg_scl[aa];
				GameManager.StringBuilderRemove ();
				bHeadCostume.spriteName = GameManager.sb.Append(aa).Append("-").Append(lv_type).ToString();
				bHeadCostume.MakePixelPerfect ();
				break;
		}
		


		StartCoroutine(BossAttack());

	}

	IEnumerator BossDungeonAttack()
	{
		// Boss dungeon loop runs only for the front slot, while not moving and with HP not
		// negative; otherwise it just keeps the monster and costume visible.
		if(moveposNum != 0 || GameManager.gm.MapMove || enemy_hp < 0 )
		{
			enemy_aAlpha.alpha = 1;
			bHeadCostume.alpha = 1;
			yield break;
		}
		sprTrn.localPosition = monTypePosX[1];

		GameManager.StringBuilderRemove ();
		EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20").ToString());



		enemy_aAlpha.alpha = 1;
		bHeadCostume.alpha = 1;

		yield return new WaitForSeconds(1f);

		if(moveposNum != 0 || GameManager.gm.MapMove || enemy_hp < 0)
		{
			GameManager.StringBuilderRemove ();
			EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20").ToString());
			enemy_aAlpha.alpha = 1;
			bHeadCostume.alpha = 1;


			yield break;
		}

		// Saved so the costume hidden during the attack can be restored unchanged.
		string temp_costName = bHeadCostume.spriteName;

		if(GameManager.gm.gType == GameType.BossDungeon && !GameManager.gm.nowPopup && moveposNum == 0 && !b_stun)
		{
			bHeadCostume.alpha = 0;
			GameManager.StringBuilderRemove ();
			EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20_a").ToString());
			
			enemy_ani.Stop ();
			enemy_ani.transform.eulerAngles = Vector3.zero;
			
			enemy_ani.Play ("bossattacks");
			enemy_ani["bossattacks"].wrapMode = WrapMode.Once;
			enemy_ani["bossattacks"].speed = 1.5f;
			
			GameManager.gm.animation_Player.Play ("bossA");
			GameManager.gm.animation_Player ["bossA"].speed = 1.5f;
			GameManager.gm.etc_sprEffect [4].enabled = true;
			
			
			
			float atime = enemy_ani["bossattacks"].length;
			
			
			
			yield return new WaitForSeconds(atime*0.5f);

			// Boss dungeon damage multiplier is 10 plus rotation times 100: rotation 1 gives 110.
			int map_RotateCnt    = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1",0))*100;
			
			long sDmg   = (GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(0) + GameDatabase.GetInstance().gInfoValue.mDamagePoint) * (10 + map_RotateCnt);
			
			
			switch(GameManager.gm.making_InDt.spAuroraActive)
			{
			case SpecialAuroraActive.ACTIVE1:
				GameManager.gm.making_InDt.SpecialAur_Ability1(sDmg);
				break;
			case SpecialAuroraActive.ACTIVE2:
				sDmg = GameManager.gm.making_InDt.SpecialAur_Ability2(sDmg);
				break;
			case SpecialAuroraActive.ACTIVE3:
				break;
			}
			
			GameManager.gm.CalculationMoneySave(sDmg.ToString(),-1,false,false);       //손에 넣은 돈 계산식
			
			
			if(GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
			{
				GameManager.StringBuilderRemove ();
				
				GameManager.gm.label_etc[2].text = GameManager.sb.Append("-").Append(GameManager.ConvertMoneyToString(sDmg.ToString())).ToString();
				
				GameManager.gm.label_etc[2].color = color_bAtck[0];
				GameManager.gm.label_etc[2].effectColor = color_bAtck[1];
			}
			GameManager.gm.ETC_ANIMATION[3].Play ("label_bossPlayerAttack");
			
			
			
			if(moveposNum != 0 || GameManager.gm.MapMove || enemy_hp < 0)
			{
				GameManager.StringBuilderRemove ();
				EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20").ToString());
				enemy_aAlpha.alpha = 1;
				yield break;
			}
			yield return new WaitForSeconds(atime*0.5f);
		}

		if(moveposNum != 0 || GameManager.gm.MapMove || enemy_hp < 0)
		{
			
			GameManager.StringBuilderRemove ();
			EnemySprite(GameManager.sb.Append("monster_").Append(mapNum).Append("_20").ToString());
			enemy_aAlpha.alpha = 1;
			yield break;
		}

		GameManager.StringBuilderRemove ();
		bHeadCostume.spriteName = temp_costName;
		bHeadCostume.MakePixelPerfect ();
		bHeadCostume.alpha = 1;
		// Starts the next pass; only the early exits above end the loop.
		StartCoroutine(BossDungeonAttack());


	}


	public void SpecialAur3()
	{
		Debug.Log("SpecialAur3");
		b_stun = true;
		
		if(GameManager.gm.gType == GameType.DayDungeon)
		{
			Debug.Log("GameManager.day_DglevelInit.DayDg_Type : " + GameManager.day_DglevelInit.DayDg_Type);
			// Stun icon position depends on mapNum in the day dungeon; a mapNum outside 0 to 4
			// keeps the previous position.
			switch(mapNum)
			{
			case 0:
				gStun.transform.localPosition = new Vector3(7,117 , 0);
				break;
			case 1: 
				
				gStun.transform.localPosition = new Vector3(95,125 , 0);
				
				break;
				
				
			case 2:
				gStun.transform.localPosition = new Vector3(66,160 , 0);
				break;
			case 3:
				gStun.transform.localPosition = new Vector3(12,160 , 0);
				break;
				
				
			case 4:
				
				gStun.transform.localPosition = new Vector3(50,160 , 0);			
				
				break;
				
			}
			
		}
		else
		{
			// Elsewhere the stun icon sits at the sprite's height above the monster.
			gStun.transform.localPosition = new Vector3(9,enemy_spr.height , 0);
		}
		NGUITools.SetActive(gStun,true);
	}

	public  void SpecialAur3Stop()
	{
		// Clearing b_stun lets the boss loops attack again; LateUpdate calls this whenever a move
		// starts.
		b_stun = false;
		NGUITools.SetActive(gStun,false);
	}
}
