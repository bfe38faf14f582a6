/*
 * Builds the four on-screen enemy slots for each game mode, runs the timed boss fight, and turns
 * taps into damage, money and saved progress. MonsterEnemyInit reads progress from the
 * GameDatabase dictionaries and fills now_MonsterObjList; in basic game it also makes slot 0 the
 * now_MonsterObjMng that TouchAttack and MonsterAttackDamage take HP from. CreateMonsterList
 * writes a shuffled order of 1 to 18 into userData2, whose entry count MonsterEnemyInit later
 * reads. ScreenAttack limits tap rate with ClickState and a delayed Invoke, then calls
 * TouchAttack, which rolls damage, scales it with the m_xInt factor from AttackData through
 * IntFloat and BigIntBigDamage, and hands it to MonsterAttackDamage. Touching enemy number 20 in
 * Base mode starts the boss countdown through AttackFirstBossMonster, and BossTime runs it down.
 * Effects, coin tweens, damage labels and sounds each reuse a fixed pool through a wrapping index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ScottGarland;


public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// gt selects the mode: "daydungeon", "bossdungeon" and "basicgame" each fill the slots
    /// differently, and any other value only reaches SetMonsterName at the end.
    /// </summary>
    void MonsterEnemyInit(string gt)
    {
        // bossCreateBackMnum must start at 0, because the basic-game branches only place a boss
        // while it is still 0 and raise it for each empty slot.
        this.bossCreateBackMnum = 0;
        GameObject newMonster = null;
        int posX = 0;
        // These three userData1 entries are parsed with int.Parse, so an empty or non-numeric
        // entry throws a FormatException before any slot is touched.
        int mapRotate = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
        int mapNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
        int monsterNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));
        // monsterCount stays 0 in every mode except "basicgame", where it becomes the number of
        // entries in userData2 when that key exists.
        int monsterCount = 0;
        string typeName;
        if ((typeName = gt) != null)
        {
            if (!(typeName == "basicgame"))
            {
                if (typeName != "bossdungeon")
                {
                    if (typeName == "daydungeon")
                    {
                    }
                }
            }
            else
            {
                if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
                {
                    monsterCount = GameDatabase.GetInstance().UserDicCount("userData2");
                }
                else
                {
                    monsterCount = 0;
                }
            }
        }
        bool bossCreated = false;
        // The current monster number is appended without clearing the list first; the basic-game
        // branch later appends one more per slot 1 to 3 and overwrites entries through the slot
        // index.
        this.tempNowFourMonster.Add(monsterNum);
        if (gt == "daydungeon")
        {
            // Each day-dungeon slot starts at full HP from DayMonsterHp and gets a sprite
            // "monster_<type>_<n>" where n keeps counting across calls, e.g. type 2 with
            // day_dg_monster_num 5 gives monster_2_5 to monster_2_8 and leaves the counter at 9.
            int dayDg_Type = day_DglevelInit.DayDg_Type;
            int dayDg_LvNumber = day_DglevelInit.DayDg_LvNumber;
            for (int i = 0; i < 4; i++)
            {
                this.now_MonsterObjList[i].defalt_hp = this.DayMonsterHp[i];
                this.now_MonsterObjList[i].enemy_hp = this.DayMonsterHp[i];
                this.now_MonsterObjList[i].treasure_type = -1;
                this.now_MonsterObjList[i].mapNum = day_DglevelInit.DayDg_Type;
                this.now_MonsterObjList[i].map_rotateCnt = day_DglevelInit.DayDg_LvNumber;
                this.now_MonsterObjList[i].enemy_num = i;
                this.now_MonsterObjList[i].BossHeadCostume();
                StringBuilderRemove();
                this.now_MonsterObjList[i].EnemySprite(sb.Append("monster_").Append(dayDg_Type).Append("_").Append(this.day_dg_monster_num).ToString());
                this.day_dg_monster_num++;
            }
        }
        else if (gt == "bossdungeon")
        {
            // The boss dungeon resumes from userData0 entries 40 to 43; the reward bar shows the
            // counter times 0.2, so a counter of 3 fills it to 0.6.
            this.bd_nowPointKip[0] = 0L;
            this.bd_nowPointKip[1] = 0L;
            this.bd_StartMapRotate = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 40));
            this.bd_killCntEnd4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 41));
            BigInteger savedHp = new BigInteger(GameDatabase.GetInstance().DictionaryGetData("userData0", 42));
            this.bd_inMeter = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 43));
            this.uProg_bdInReward.value = (float)this.bd_killCntEnd4 * 0.2f;
            for (int j = 0; j < 4; j++)
            {
                StringBuilderRemove();
                string key = sb.Append("hp_monster_").Append(this.bd_StartMapRotate).Append("_").Append(this.bd_killCntEnd4).ToString();
                // Both keys are built the same way, so each slot's current HP equals its default
                // HP, except slot 0, which takes the HP saved in userData0 entry 42 so a partly
                // damaged front enemy carries over.
                BigInteger monsterHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key, 20);
                StringBuilderRemove();
                string key2 = sb.Append("hp_monster_").Append(this.bd_StartMapRotate).Append("_").Append(this.bd_killCntEnd4).ToString();
                BigInteger currentHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key2, 20);
                if (j == 0)
                {
                    currentHp = savedHp;
                }
                this.now_MonsterObjList[j].mapNum = this.bd_killCntEnd4;
                this.now_MonsterObjList[j].map_rotateCnt = this.bd_StartMapRotate;
                this.now_MonsterObjList[j].moveposNum = j;
                // Slots sit 75 units apart on x, at 0, 75, 150 and 225.
                this.now_MonsterObjList[j].transform.localPosition = new Vector3((float)posX, 0f);
                this.now_MonsterObjList[j].defalt_hp = monsterHp;
                this.now_MonsterObjList[j].enemy_hp = currentHp;
                this.now_MonsterObjList[j].enemy_num = 20;
                this.now_MonsterObjList[j].treasure_type = -1;
                this.now_MonsterObjList[j].bHeadCostume.alpha = 0f;
                StringBuilderRemove();
                this.now_MonsterObjList[j].EnemySprite(sb.Append("monster_").Append(this.bd_killCntEnd4).Append("_").Append(20).ToString());
                posX += 75;
                // The counter wraps after 4, so starting at 3 the slots use 3, 4, 0 and 1 in both
                // the HP key and the sprite name, and the field is left at 2.
                this.bd_killCntEnd4++;
                if (this.bd_killCntEnd4 >= 5)
                {
                    this.bd_killCntEnd4 = 0;
                }
            }
            StringBuilderRemove();
            // The name always comes from entry 20 of the map-0 name table, whatever the counter
            // holds.
            this.label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(0).ToString())[20];
            StringBuilderRemove();
            this.label_SwordView[9].text = sb.Append(this.bd_inMeter).Append("m").ToString();
            for (int k = 0; k < 4; k++)
            {
                this.now_MonsterObjList[k].bHeadCostume.alpha = 0f;
            }
        }
        else if (gt == "basicgame")
        {
            // count is read once before the loop, so an empty list gets all four prefabs created
            // and parented here, while later calls reuse the existing slots.
            this.bd_StartMapRotate = 0;
            int count = this.now_MonsterObjList.Count;
            for (int l = 0; l < 4; l++)
            {
                if (count == 0)
                {
                    newMonster = UnityEngine.Object.Instantiate<GameObject>(GameDatabase.LoadMonsterEnemy());
                    StringBuilderRemove();
                    newMonster.name = sb.Append("Monster_Enemy(").Append(l).Append(")").ToString();
                    newMonster.transform.parent = this.gameMosterParent.transform;
                    newMonster.transform.localEulerAngles = Vector3.zero;
                    newMonster.transform.localScale = Vector3.one;
                    this.now_MonsterObjList.Add(newMonster.GetComponent<MonsterObjectMng>());
                }
                this.now_MonsterObjList[l].MonsterListRefresh();
                this.now_MonsterObjList[l].moveposNum = l;
                this.now_MonsterObjList[l].transform.localPosition = new Vector3((float)posX, 0f);
                MonsterObjectMng monsterObjectMng = this.now_MonsterObjList[l];
                BigInteger hp = 0;
                monsterObjectMng.map_rotateCnt = mapRotate;
                // Slot 0 becomes the attack target; with monsterCount 0 the boss branch runs,
                // because bossCreateBackMnum was reset above and bossCreated is still false.
                if (l == 0)
                {
                    if (monsterCount > 0)
                    {
                        // The saved HP in userData1 entry 3 falls back to "1585" when empty so
                        // BigInteger parsing gets a number.
                        string savedHpText = GameDatabase.GetInstance().DictionaryGetData("userData1", 3);
                        if (savedHpText == string.Empty)
                        {
                            savedHpText = "1585";
                        }
                        hp = new BigInteger(savedHpText);
                        StringBuilderRemove();
                        this.label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(mapNum).ToString())[monsterNum];
                        StringBuilderRemove();
                        monsterObjectMng.EnemySprite(sb.Append("monster_").Append(mapNum).Append("_").Append(monsterNum).ToString());
                        // The treasure slot number in userData1 entry 4 falls back to "5" when
                        // empty or "0"; a saved monster number of 0 is bumped to 1 before the
                        // comparison.
                        string treasureNumText = GameDatabase.GetInstance().DictionaryGetData("userData1", 4);
                        if (treasureNumText == string.Empty || treasureNumText == "0")
                        {
                            treasureNumText = "5";
                        }
                        if (monsterNum == 0)
                        {
                            monsterNum = 1;
                        }
                        monsterObjectMng.enemy_num = monsterNum;
                        this.now_MonsterObjMng = monsterObjectMng;
                        // When the front monster number matches the treasure slot, a treasure box
                        // is shown instead: the rating from TreasureRating becomes 0 if
                        // VideoAdsCheck fails, or is replaced by m_FieldSaveTreasureBoxRating when
                        // that is nonzero; treasure_type keeps the rating, and -1 marks an
                        // ordinary monster.
                        if (int.Parse(treasureNumText) == monsterNum)
                        {
                            int treasureRating = GameDatabase.GetInstance().gInfoValue.TreasureRating(mapRotate, 0);
                            if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
                            {
                                treasureRating = 0;
                            }
                            else if (this.m_FieldSaveTreasureBoxRating != 0)
                            {
                                treasureRating = this.m_FieldSaveTreasureBoxRating;
                            }
                            StringBuilderRemove();
                            monsterObjectMng.EnemySprite(sb.Append("TreasureBox_").Append(treasureRating).ToString());
                            monsterObjectMng.treasure_type = treasureRating;
                        }
                        else
                        {
                            StringBuilderRemove();
                            monsterObjectMng.EnemySprite(sb.Append("monster_").Append(mapNum).Append("_").Append(monsterNum).ToString());
                            monsterObjectMng.treasure_type = -1;
                        }
                        // This second read sets the slot HP, and it also maps "0" to "1585", so a
                        // front enemy saved at 0 HP comes back with that value.
                        string hpText = GameDatabase.GetInstance().DictionaryGetData("userData1", 3);
                        if (hpText == string.Empty || hpText == "0")
                        {
                            hpText = "1585";
                        }
                        hp = new BigInteger(hpText);
                    }
                    else if (monsterCount == 0 && this.bossCreateBackMnum == 0 && !bossCreated)
                    {
                        // The boss takes HP from entry 20 of its map's HP table and enemy number
                        // 20, the number TouchAttack checks to start the boss timer.
                        this.now_MonsterObjMng = monsterObjectMng;
                        if (this.bossCreateBackMnum == 0)
                        {
                            StringBuilderRemove();
                            string key3 = sb.Append("hp_monster_").Append(mapRotate).Append("_").Append(mapNum).ToString();
                            hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key3, 20);
                            monsterCount = 20;
                            this.tempNowFourMonster[l] = 20;
                            bossCreated = true;
                        }
                        else
                        {
                            hp = 0;
                            monsterCount = 0;
                            monsterObjectMng.treasure_type = -1;
                            this.tempNowFourMonster[l] = this.bossCreateBackMnum;
                            this.bossCreateBackMnum++;
                        }
                        monsterObjectMng.enemy_num = monsterCount;
                        StringBuilderRemove();
                        monsterObjectMng.EnemySprite(sb.Append("monster_").Append(mapNum).Append("_").Append(monsterCount).ToString());
                        // Resetting monsterCount to 0 sends slots 1 to 3 to the branch that blanks
                        // them with the "No" sprite and 0 HP, so a boss in front stands alone.
                        monsterCount = 0;
                    }
                    // Default and current HP are set equal, so the front enemy starts with a full
                    // bar.
                    monsterObjectMng.enemy_hp = hp;
                    monsterObjectMng.defalt_hp = hp;
                    this.SetMonsterHp(hp, hp);
                }
                else
                {
                    // Slots 1 to 3 are filled only while the list count is neither 0 nor 20; each
                    // asks returnMonsterNumber for a number based on the same monsterNum.
                    if (monsterCount != 20 && monsterCount != 0)
                    {
                        int nextMonsterNum = this.returnMonsterNumber(monsterNum, "init");
                        this.tempNowFourMonster.Add(nextMonsterNum);
                        // A returned 0 before any boss was placed turns this slot into the boss,
                        // with number 20 and HP from entry 20.
                        if (nextMonsterNum == 0 && this.bossCreateBackMnum == 0 && !bossCreated)
                        {
                            if (this.bossCreateBackMnum == 0)
                            {
                                StringBuilderRemove();
                                string key4 = sb.Append("hp_monster_").Append(mapRotate).Append("_").Append(mapNum).ToString();
                                hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key4, 20);
                                nextMonsterNum = 20;
                                this.tempNowFourMonster[l] = 20;
                                bossCreated = true;
                            }
                            else
                            {
                                hp = 0;
                                nextMonsterNum = 0;
                                monsterObjectMng.treasure_type = -1;
                                this.tempNowFourMonster[l] = this.bossCreateBackMnum;
                                this.bossCreateBackMnum++;
                            }
                            monsterObjectMng.enemy_num = nextMonsterNum;
                            StringBuilderRemove();
                            monsterObjectMng.EnemySprite(sb.Append("monster_").Append(mapNum).Append("_").Append(nextMonsterNum).ToString());
                        }
                        else
                        {
                            // A nonzero number takes HP from its own entry in the map's HP table,
                            // while 0 leaves the slot at 0 HP and counts it in bossCreateBackMnum.
                            if (nextMonsterNum != 0)
                            {
                                monsterObjectMng.enemy_num = nextMonsterNum;
                                StringBuilderRemove();
                                string key5 = sb.Append("hp_monster_").Append(mapRotate).Append("_").Append(mapNum).ToString();
                                hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key5, nextMonsterNum);
                            }
                            else if (nextMonsterNum == 0)
                            {
                                this.tempNowFourMonster[l] = this.bossCreateBackMnum;
                                this.bossCreateBackMnum++;
                                monsterObjectMng.enemy_num = 0;
                                hp = 0;
                            }
                            // Unlike the front slot, only an empty entry falls back to "5" here,
                            // so a stored "0" matches a slot whose number is 0.
                            string treasureNumText2 = GameDatabase.GetInstance().DictionaryGetData("userData1", 4);
                            if (treasureNumText2 == string.Empty)
                            {
                                treasureNumText2 = "5";
                            }
                            if (int.Parse(treasureNumText2) == nextMonsterNum)
                            {
                                // The box rating here becomes 0 unless the ads check passes and a
                                // saved rating exists; the box's HP comes from entry 19 of the
                                // table.
                                int boxRating = GameDatabase.GetInstance().gInfoValue.TreasureRating(mapRotate, 0);
                                if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
                                {
                                    boxRating = 0;
                                }
                                else if (this.m_FieldSaveTreasureBoxRating != 0)
                                {
                                    boxRating = this.m_FieldSaveTreasureBoxRating;
                                }
                                else
                                {
                                    boxRating = 0;
                                }
                                StringBuilderRemove();
                                monsterObjectMng.EnemySprite(sb.Append("TreasureBox_").Append(boxRating).ToString());
                                monsterObjectMng.treasure_type = boxRating;
                                StringBuilderRemove();
                                string key6 = sb.Append("hp_monster_").Append(mapRotate).Append("_").Append(mapNum).ToString();
                                hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key6, 19);
                            }
                            else
                            {
                                StringBuilderRemove();
                                monsterObjectMng.EnemySprite(sb.Append("monster_").Append(mapNum).Append("_").Append(nextMonsterNum).ToString());
                                monsterObjectMng.treasure_type = -1;
                            }
                        }
                    }
                    else if (monsterCount == 0)
                    {
                        monsterObjectMng.enemy_spr.spriteName = "No";
                    }
                    // Default and current HP stay equal, so slots that got no HP from any branch
                    // hold 0.
                    monsterObjectMng.defalt_hp = hp;
                    monsterObjectMng.enemy_hp = hp;
                }
                posX += 75;
            }
            // MeterCheck runs only after all four basic-game slots are placed.
            this.MeterCheck();
        }
        this.SetMonsterName();
    }
	
	/// <summary>
	/// Writes a random permutation of 1 to 18 into userData2 under keys 0 to 17; the old entries
	/// are cleared first so no stale key survives.
	/// </summary>
	void CreateMonsterList()
	{
		this.monRanShake.Clear ();
		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2")) {
			GameDatabase.GetInstance ().userDicData ["userData2"].Clear ();
		} else {
			GameDatabase.GetInstance ().userDicData.Add ("userData2", new Dictionary<int, string> ());
		}

		for (int i = 1; i <= 18; i++) {
			this.monRanShake.Add (i);
		}
		if (this.monRanShake.Count > 0) {
			
			int j = 0;
			while (this.monRanShake.Count > 0) {
				// The int overload of Random.Range excludes its upper bound, so index is always
				// valid; e.g. picking index 4 from the full list writes "5" at key 0 and leaves 17
				// numbers.
				int index = UnityEngine.Random.Range (0, this.monRanShake.Count);
				int monsterNum = this.monRanShake [index];
				GameDatabase.GetInstance ().DictionarySetData ("userData2", j, monsterNum.ToString ());
				this.monRanShake.RemoveAt (index);
				j++;
			}
		}
	}

    /// <summary>
    /// Only in Base mode does this show the boss-direct object, with its label fixed to "-3".
    /// </summary>
    public void BossDirectButtonOn()
    {
        if (this.gType == GameType.Base)
        {
            int value = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
            this.label_boss_direct.text = "-3";
            NGUITools.SetActive(this.object_boss_direct, true);
        }
    }

    /// <summary>
    /// Reads -1 after the timer has expired, since BossTime sets that value when time runs out.
    /// </summary>
    public float GetBossRemainderTime()
    {
        return this.bossAttackTime;
    }

    /// <summary>
    /// Each call does nothing while a popup is open or before AttackFirstBossMonster has started
    /// the fight, and otherwise removes deltaTime times timeScale from the remaining time.
    /// </summary>
    void BossTime()
    {
        if (this.nowPopup)
        {
            return;
        }
        if (!this.mBossAttackStart)
        {
            return;
        }
        this.bossAttackTime -= UnityEngine.Time.deltaTime * UnityEngine.Time.timeScale;
        // Without relic 1 the "(+n)" bonus suffix is dropped from the time label.
        if (!GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(1))
        {
            this.tempBossRebTimeStr = string.Empty;
        }
        // The bar shows the fraction left, e.g. 15 of 30 seconds gives 0.5, and the label shows
        // one decimal plus any suffix, such as "15.0(+10)".
        this.prog_BossTreasureHp.value = this.bossAttackTime / this.tempBossTime;
        StringBuilderRemove();
        this.label_BossTreasureTime.text = sb.Append(this.bossAttackTime.ToString("N1")).Append(this.tempBossRebTimeStr).ToString();
        // On expiry the timer stops at -1; if the boss still has HP above 0, mBossUpdate is
        // cleared so a later touch can start a new fight, and Base mode shows the failure popup
        // while DayDungeon calls DayDungeonFail.
        if (this.bossAttackTime <= 0f)
        {
            NGUITools.SetActive(this.ETC_GAMEOBJECT[3], false);
            this.mBossAttackStart = false;
            this.bossAttackTime = -1f;
            if (this.now_MonsterObjMng.enemy_hp > 0)
            {
                this.mBossUpdate = false;
                this.animation_Player.Play("bossfailed");
                if (this.gType == GameType.Base)
                {
                    // The stored text holds a literal backslash-n, which is turned into a real
                    // line break for the label.
                    this.label_SwordView[18].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[110].Replace("\\n", "\n");
                    this.POPUP_OPEN(this.ETC_GAMEOBJECT[5]);
                }
                else if (this.gType == GameType.DayDungeon)
                {
                    this.DayDungeonFail(111);
                }
            }
            this.prog_BossTreasureHp.value = 0f;
            this.label_BossTreasureTime.text = "0";
            this.ETC_SPRITE[2].spriteName = "main-copy2_04";
        }
    }

    /// <summary>
    /// With ia_expend3 ON a tap only plays the touch effect and re-arms ClickState; no damage is
    /// dealt on this path.
    /// </summary>
    public void ScreenAttack()
    {
        if (this.ia_expend3 == InAppExpendState_3.ON)
        {
            this.TouchPositionEffect();
            base.Invoke("TouchClickState", UnityEngine.Time.timeScale * 0.05f);
        }
        else
        {
            // Taps are ignored while ClickState is OFF or while five or more fingers touch the
            // screen.
            if (this.C_s == ClickState.OFF || UnityEngine.Input.touchCount >= 5)
            {
                return;
            }
            // tch_type 1 keeps TouchAttack from calling AttackTimeReset; 1.5 is the player attack
            // animation speed.
            this.TouchAttack(1.5f, 1);
            this.sa_Cnt++;
            // The running tap total in userData11 entry 0 is saved on every tap.
            long touchTotal = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", 0));
            GameDatabase.GetInstance().DictionarySetData("userData11", 0, (touchTotal + 1L).ToString());
            // Taps are batched: once sa_Cnt exceeds a random limit from 100 to 109, the batch is
            // added to userData0 entry 25 and a quest count, e.g. a limit of 104 flushes 105 taps.
            if (this.sa_Cnt > this.nextTchAddCnt)
            {
                GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(0);
                long savedTouches = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 25));
                GameDatabase.GetInstance().DictionarySetData("userData0", 25, (savedTouches + this.sa_Cnt).ToString());
                this.sa_Cnt = 0;
                this.nextTchAddCnt = UnityEngine.Random.Range(100, 110);
            }
            GameDatabase.GetInstance ().gInfoValue.myTouchCount += 1;
            this.TouchCount_google_Achievement ();
            // Switching to OFF and re-enabling through TouchClickState after 0.05 times timeScale
            // seconds limits how often taps show an effect.
            if (this.C_s == ClickState.ON)
            {
                this.TouchPositionEffect();
                this.C_s = ClickState.OFF;
                base.Invoke("TouchClickState", UnityEngine.Time.timeScale * 0.05f);
            }
        }
    }

    void TouchClickState()
    {
        this.C_s = ClickState.ON;
    }

    /// <summary>
    /// Only "sword" and "finger_sword" (white) and "aurora4" (magenta) show a floating number; any
    /// other type still deals damage and money.
    /// </summary>
    public void MonsterAttackDamage(BigInteger atk_damage, string dmg_type, bool _cri = false)
    {
        if (dmg_type == "sword" || dmg_type == "finger_sword")
        {
            this.DamageAttackText(atk_damage.ToString(), _cri, Color.white);
        }
        else if (dmg_type == "aurora4")
        {
            this.DamageAttackText(atk_damage.ToString(), _cri, Color.magenta);
        }
        this.now_MonsterObjMng.enemy_hp = this.now_MonsterObjMng.enemy_hp - atk_damage;
        // HP can go below zero; the bar and label are zeroed for that case before SetMonsterHp
        // runs with the negative value.
        if (this.now_MonsterObjMng.enemy_hp < 0)
        {
            this.prog_MonsterHp.value = 0f;
            this.label_MonsterHp.text = "0";
        }
        if (dmg_type == "sword" || dmg_type == "finger_sword")
        {
            // The hit animation runs only for sword types and only when the monster is not already
            // animating, at double speed.
            if (!this.now_MonsterObjMng.enemy_ani.isPlaying)
            {
                this.now_MonsterObjMng.enemy_ani.Play("monsterattack");
                this.now_MonsterObjMng.enemy_ani["monsterattack"].speed = 2f;
            }
        }
        this.SetMonsterHp(this.now_MonsterObjMng.enemy_hp, this.now_MonsterObjMng.defalt_hp);
        // Money is damage times 1 plus the truncated sum of two bonuses, e.g. damage 100 with a
        // sum of 1.5 gives 100 + 100 × 1 = 200, while a sum of 0.8 adds nothing.
        BigInteger temp_returnValue = atk_damage + atk_damage * (BigInteger)(int)(CityAbility.getInstance().mCityAbility9 + aFamilySetDatabase.LoadSetAbility(3));
        this.CalculationMoneySave(temp_returnValue.ToString(), 1, false, false);
    }

    /// <summary>
    /// Starts the boss fight only when neither the start nor the update flag is set, and returns
    /// true so TouchAttack skips damage on the tap that opened it.
    /// </summary>
    bool AttackFirstBossMonster()
    {
        if (!this.mBossAttackStart && !this.mBossUpdate)
        {
            this.bossStartPsuse = true;
            if (GameDatabase.GetInstance ().gInfoValue.Option_AutoSkillChange == 1) {
                this.MainKangtaGrigiButtonImage (1);
            }
            int mapNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
            StringBuilderRemove();
            float baseTime = 20f;
            // The base 20-second limit grows with relic 1, e.g. rebrithValue[1] of 0.5 adds 10
            // seconds for 30 in total and the suffix "(+10)".
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(1))
            {
                float bonusTime = baseTime * GameDatabase.GetInstance().rDataReturn.rebrithValue[1];
                this.tempBossTime = baseTime + bonusTime;
                StringBuilderRemove();
                this.tempBossRebTimeStr = sb.Append("(+").Append(bonusTime).Append(")").ToString();
            }
            else
            {
                this.tempBossRebTimeStr = string.Empty;
                this.tempBossTime = baseTime;
            }
            this.bossAttackTime = this.tempBossTime;
            this.prog_BossTreasureHp.value = 1f;
            this.label_etc[8].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[129];
            NGUITools.SetActive(this.ETC_GAMEOBJECT[3], true);
            NGUITools.SetActive(this.object_boss_direct, false);
            this.mBossAttackStart = true;
            this.mBossUpdate = true;
            StringBuilderRemove();
            this.ETC_SPRITE[1].spriteName = sb.Append("monster_").Append(mapNum).Append("_20").ToString();
            this.ETC_SPRITE[1].MakePixelPerfect();
            StringBuilderRemove();
            this.label_bosspopText[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(mapNum).ToString())[20];
            StringBuilderRemove();
            this.label_bosspopText[1].text = sb.Append("HP : ").Append(ConvertMoneyToString(this.now_MonsterObjMng.enemy_hp.ToString())).ToString();
            StringBuilderRemove();
            // The kill count indexes the rebirth point table; counts above 200 are replaced by
            // BossKillRebPointMaxCnt.
            int bossKillCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 21));
            if (bossKillCount > 200)
            {
                bossKillCount = GameDatabase.GetInstance().gInfoValue.BossKillRebPointMaxCnt;
            }
            int rebirthPoint = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[bossKillCount]);
            string pointText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[393];
            StringBuilderRemove();
            this.label_bosspopText[2].text = sb.Append(pointText).Append(rebirthPoint).ToString();
            StringBuilderRemove();
            int bossSeconds = 20;
            string timeText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[394];
            StringBuilderRemove();
            this.label_bosspopText[3].text = sb.Append(timeText).Append(bossSeconds).ToString();
            this.ETC_SPRITE[2].spriteName = "main-copy2_05";
            this.IllustType("frist_boss", true);
            // bossStartPsuse stays true until BossStartBool runs 0.3 times timeScale seconds
            // later.
            base.Invoke("BossStartBool", UnityEngine.Time.timeScale * 0.3f);
            return true;
        }
        return false;
    }

    void BossStartBool()
    {
        this.bossStartPsuse = false;
    }

    public float m_xInt
    {
        get
        {
            return this.xInt;
        }
        set
        {
            this.xInt = value;
        }
    }

    /// <summary>
    /// Rebuilds m_xInt, the damage factor that the other damage methods read, from the active X2
    /// and X5 items.
    /// </summary>
    public void AttackData()
    {
        float skillPercent = 0f;
        float jewelryPercent = 0f;
        this.m_xInt = 0f;
        if (sDM.ItemAttackPowerUpX2)
        {
            skillPercent = GameDatabase.GetInstance().gInfoValue.mSkillPercent[1];
            jewelryPercent = GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
            // X2 gives 2 below level 100 and 4 from 100 to 200; at any other level it adds
            // nothing, while its skill and jewel shares are still added.
            int x2Level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));
            if (x2Level < 100)
            {
                this.m_xInt = 2f;
            }
            else if (x2Level >= 100 && x2Level <= 200)
            {
                this.m_xInt = 4f;
            }
        }
        if (sDM.ItemAttackPowerUpX5)
        {
            skillPercent += GameDatabase.GetInstance().gInfoValue.mSkillPercent[3];
            jewelryPercent += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
            int x5Level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));
            if (x5Level < 100)
            {
                this.m_xInt += 5f;
            }
            else if (x5Level >= 100 && x5Level <= 200)
            {
                this.m_xInt += 10f;
            }
        }
        // With no item bonus the factor is 1, then the shares are added; e.g. both items at levels
        // 50 and 150 with skill shares 0.3 and 0.2 and jewel 0.1 each give 2 + 10 + 0.5 + 0.2 =
        // 12.7.
        if (this.m_xInt <= 0f)
        {
            this.m_xInt = 1f;
        }
        this.m_xInt = this.m_xInt + skillPercent + jewelryPercent;
        // Pet and family damage are refreshed after m_xInt is set.
        GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		aFmy_chrt_mng.FieldFamilySetting ();
    }

    /// <summary>
    /// Without an X2 or X5 item the damage is returned unchanged; otherwise it is scaled by
    /// gm.m_xInt times xPrc.
    /// </summary>
    public BigInteger FamilyDamageSkillForBigInteger(BigInteger def_damage, float xPrc)
    {
        if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5)
        {
            object[] parts = this.IntFloat(gm.m_xInt * xPrc);
            int intPart = (int)parts[0];
            // The whole part multiplies the damage, and a fraction f adds damage divided by the
            // truncated 1/f, e.g. 3.25 gives 3 × d plus d / 4; f of 0.6 gives a divisor of 1, so
            // the divisor never reaches 0.
            BigInteger result = (intPart >= 1) ? (def_damage * intPart) : def_damage;
            if ((float)parts[1] > 0f)
            {
                float percent = 100f * (float)parts[1];
                int denominationBase = (int)(100f / percent);
                result += def_damage / denominationBase;
            }
            return result;
        }
        return def_damage;
    }

    /// <summary>
    /// Multiplies by the whole part, then adds (damage / (int)(100 / fraction)) × 100, e.g. [2,
    /// 0.5] on 1000 gives 2000 + (1000 / 200) × 100 = 2500.
    /// </summary>
    public BigInteger BigIntBigDamage(BigInteger def_damage, object[] ix_obj)
    {
        BigInteger result = 0;
        int intPart = (int)ix_obj[0];
        if(intPart >= 1)
        {
            result = def_damage * intPart;
        }
        else
        {
            result = def_damage;
        }

        if ((float)ix_obj[1] > 0f)
        {
            float fraction = (float)ix_obj[1];
            int denominationBase = (int)(100f / fraction);
            if(denominationBase > 0)
            {
                // Dividing before multiplying drops remainders, so damage smaller than the divisor
                // adds nothing, and a divisor that truncates to 0 is skipped.
                BigInteger reBigInt = def_damage / denominationBase * 100;
                result += reBigInt;
            }
        }
        return result;
    }

    /// <summary>
    /// Splits a float into its truncated whole part and its digits after the decimal point as a
    /// float, e.g. 12.7 gives [12, 0.7]; a value whose text has no '.' gets a fraction of 0.
    /// </summary>
    public object[] IntFloat(float fValue)
    {
        object[] result = new object[2];
        object[] pieces = fValue.ToString().Split(new char[]
        {
            '.'
        });
        result[0] = (int)Math.Truncate((double)fValue);
        if (pieces.Length == 1)
        {
            result[1] = 0f;
        }
        else if (pieces.Length == 2)
        {
            result[1] = float.Parse("0." + fValue.ToString().Split(new char[]
            {
                '.'
            })[1]);
        }
        return result;
    }

    /// <summary>
    /// The multiplier is truncated to a whole number, e.g. m_xInt 12.7 with xSkl_prc 0.5 gives 6,
    /// so the result is 7 times defDamage.
    /// </summary>
    public long PowerSkillDamageUpX(long defDamage, float xSkl_prc)
    {
        long result = defDamage;
        if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5)
        {
            float multiplier = (float)((int)(gm.m_xInt * xSkl_prc));
            long baseDamage = defDamage;
            result = baseDamage + (long)(baseDamage * multiplier);
        }
        return result;
    }

    public long attack_minDmg
    {
        get
        {
            return this.m_attack_minDmg;
        }
        set
        {
            this.m_attack_minDmg = value;
        }
    }

    public long attack_maxDmg
    {
        get
        {
            return this.m_attack_maxDmg;
        }
        set
        {
            this.m_attack_maxDmg = value;
        }
    }

    /// <summary>
    /// Keeps the last critical damage computed by TouchAttack.
    /// </summary>
    public BigInteger attack_cri_Dmg
    {
        get
        {
            return this.m_attack_cri_Dmg;
        }
        set
        {
            this.m_attack_cri_Dmg = value;
        }
    }

    public void TouchAttack(float sp, int tch_type)
    {
        // Stops when the action is paused or the target HP is below zero; HP of exactly 0 still
        // continues.
        if (this.ActionPauseCheck() != false)
        {
            return;
        }
        if (this.now_MonsterObjMng.enemy_hp < 0)
        {
            return;
        }
        float baseBonus = 0f;
        float dayBossBonus = 0f;
        float dayMonsterBonus = 0f;
        if (this.gType == GameType.Base)
        {
            // In Base mode touching enemy 20 first tries to open the boss fight, so damage lands
            // only once both mBossAttackStart and mBossUpdate are set.
            if (this.now_MonsterObjMng.enemy_num == 20)
            {
                if (this.AttackFirstBossMonster())
                {
                    return;
                }
                if (!this.mBossAttackStart || !this.mBossUpdate)
                {
                    if (this.AttackFirstBossMonster())
                    {
                        return;
                    }
                    return;
                }
                // Costume, family and set bonuses are chosen per mode and per boss or normal
                // enemy; only one of the three bonus values is nonzero for a given touch.
                baseBonus = CostumeData.GetChoCostumeAbility(11) + aFamilyDatabase.ability_idx_33 + aFamilySetDatabase.LoadSetAbility(7);
            }
            else if (this.now_MonsterObjMng.enemy_num != 20)
            {
                baseBonus = CostumeData.GetChoCostumeAbility(3) + aFamilyDatabase.ability_idx_31 + aFamilySetDatabase.LoadSetAbility(5);
            }
        }
        else if (this.gType == GameType.DayDungeon)
        {
            if (this.now_MonsterObjMng.enemy_num == 20)
            {
                dayBossBonus = CostumeData.GetChoCostumeAbility(17) + aFamilyDatabase.ability_idx_34 + aFamilySetDatabase.LoadSetAbility(8);
            }
            else
            {
                dayMonsterBonus = CostumeData.GetChoCostumeAbility(24) + aFamilyDatabase.ability_idx_32 + aFamilySetDatabase.LoadSetAbility(6);
            }
        }
        if (!this.animation_Player.isPlaying)
        {
            this.animation_Player.Play("P_attack1");
            this.animation_Player["P_attack1"].speed = sp;
        }
        int gd = 0;
        // gd selects the sword damage table, 1 for the day dungeon and 0 otherwise.
        if (this.gType == GameType.DayDungeon)
        {
            gd = 1;
        }
        this.attack_minDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(gd) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
        this.attack_maxDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(gd) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
        if (this.gType == GameType.Base)
        {
            // Bonuses raise only the maximum, e.g. max 1000 with 0.25 becomes 1250 while the
            // minimum stays.
            if (baseBonus > 0f)
            {
                this.attack_maxDmg += (long)(this.attack_maxDmg * baseBonus);
            }
        }
        else if (this.gType == GameType.DayDungeon)
        {
            if (dayBossBonus > 0f)
            {
                this.attack_maxDmg += (long)(this.attack_maxDmg * dayBossBonus);
            }
            else if (dayMonsterBonus > 0f)
            {
                this.attack_maxDmg += (long)(this.attack_maxDmg * dayMonsterBonus);
            }
        }

        // The float roll between min and max is truncated to a whole number before the item factor
        // is applied.
        BigInteger atkDamage = (BigInteger)((long)UnityEngine.Random.Range((float)this.attack_minDmg, (float)this.attack_maxDmg));
        if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5)
        {
            atkDamage = this.BigIntBigDamage(atkDamage, this.IntFloat(gm.m_xInt));
        }
        // The int overload returns 0 to 99, so mCritical 25 gives a critical on 25 of 100 values.
        float criticalRoll = UnityEngine.Random.Range(0, 100);
        bool _cri = false;
        if (criticalRoll < GameDatabase.GetInstance().gInfoValue.mCritical)
        {
            // A critical doubles the damage, then adds the critical and jewel bonuses, each
            // computed on the already-raised value.
            atkDamage *= 2;
            atkDamage += this.BigIntBigDamage(atkDamage, this.IntFloat(GameDatabase.GetInstance().gInfoValue.mCriticalDmg));
            atkDamage += this.BigIntBigDamage(atkDamage, this.IntFloat(GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability()));
            this.attack_cri_Dmg = atkDamage;
            _cri = true;
            // Each sound pool holds 20 clips used in turn; clips play only when Option_Sound is 0,
            // but the index advances either way.
            if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
            {
                SoundMgr.GetInstance.attackCritical[this.atk_snd_Crinum].Play();
            }
            this.atk_snd_Crinum++;
            if (this.atk_snd_Crinum >= 20)
            {
                this.atk_snd_Crinum = 0;
            }
        }
        else
        {
            if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
            {
                SoundMgr.GetInstance.attack[this.atk_snd_num].Play();
            }
            this.atk_snd_num++;
            if (this.atk_snd_num >= 20)
            {
                this.atk_snd_num = 0;
            }
        }
        // When gType is the enum's zero value, the target number is saved to userData1 entry 2
        // whenever it differs from the stored one.
        if (this.gType == 0 && this.now_MonsterObjMng.enemy_num != int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2)))
        {
            GameDatabase.GetInstance().DictionarySetData("userData1", 2, this.now_MonsterObjMng.enemy_num.ToString());
        }
        // The remaining HP is saved to userData1 entry 3 right after each hit, so MonsterEnemyInit
        // can restore it.
        if (this.now_MonsterObjMng.enemy_hp >= 0)
        {
            this.SwordAttackEffect();
            this.MonsterAttackDamage(atkDamage, "sword", _cri);
            GameDatabase.GetInstance().DictionarySetData("userData1", 3, this.now_MonsterObjMng.enemy_hp.ToString());
        }
        // Only tch_type 0 resets the attack timer.
        if (tch_type == 0)
        {
            this.AttackTimeReset();
        }
    }

    /// <summary>
    /// Uses the pool slot only if its sprite is disabled; a busy slot skips the effect and coin and
    /// keeps the index, so the pool waits until that sprite is disabled.
    /// </summary>
    void SwordAttackEffect()
    {
        if (!this.spr_AttackEffect[this.attack_eff_num].enabled)
        {
            this.trn_AttackEffect[this.attack_eff_num].localPosition = this.attackEffPos[UnityEngine.Random.Range(0, this.attackEffPos.Length)];
            this.AttackCoin((Vector2)this.trn_AttackEffect[this.attack_eff_num].localPosition);
            this.spr_AttackEffect[this.attack_eff_num].enabled = true;
            this.attack_eff_num++;
            if (this.attack_eff_num >= this.trn_AttackEffect.Length)
            {
                this.attack_eff_num = 0;
            }
        }
    }

    /// <summary>
    /// Coin tweens launch from the effect position only while ETC_GAMEOBJECT[27] is active and
    /// outside the day dungeon, using a pool that also waits on a busy slot.
    /// </summary>
    void AttackCoin(Vector2 v2temp)
    {
        if (this.ETC_GAMEOBJECT[27].activeSelf)
        {
            if (this.gType != GameType.DayDungeon)
            {
                if (!this.objITween[this.day_dg_tweenNum].gameObject.activeSelf)
                {
                    this.objITween[this.day_dg_tweenNum].startPos = v2temp;
                    NGUITools.SetActive(this.objITween[this.day_dg_tweenNum].gameObject, true);
                    this.day_dg_tweenNum++;
                    if (this.day_dg_tweenNum >= this.objITween.Length)
                    {
                        this.day_dg_tweenNum = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows nothing while ETC_GAMEOBJECT[25] is inactive; otherwise it overwrites the next label
    /// in the pool without checking whether it is still moving.
    /// </summary>
    public void DamageAttackText(string attack_damage, bool crital_bool, Color c_color)
    {
        if (this.ETC_GAMEOBJECT[25].activeSelf)
        {
            if (crital_bool)
            {
                // A white critical turns red at depth 100, and other colors keep their color at
                // depth 110; normal hits use depth 101 for white and 102 for others, with half the
                // critical scale.
                this.damage_tween_label[this.dmg_tweenNum].depth = ((c_color == Color.white) ? 0x64 : 0x6E);
                this.damage_tween_label[this.dmg_tweenNum].color = ((c_color == Color.white) ? Color.red : c_color);
                this.damage_tween_label[this.dmg_tweenNum].text = ConvertMoneyToString(attack_damage.ToString());
                this.attacoDamageAction[this.dmg_tweenNum].DamageTweenScale(2);
            }
            else
            {
                this.damage_tween_label[this.dmg_tweenNum].depth = ((c_color == Color.white) ? 0x65 : 0x66);
                this.damage_tween_label[this.dmg_tweenNum].color = ((c_color == Color.white) ? Color.white : c_color);
                this.damage_tween_label[this.dmg_tweenNum].text = ConvertMoneyToString(attack_damage.ToString());
                this.attacoDamageAction[this.dmg_tweenNum].DamageTweenScale(1);
            }
            this.dmg_tweenNum++;
            if (this.dmg_tweenNum >= this.damage_tween_label.Length)
            {
                this.dmg_tweenNum = 0;
            }
        }
    }
}
