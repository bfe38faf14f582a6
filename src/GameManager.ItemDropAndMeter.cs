/*
 * Handles loot and progress events on the main game field. It toggles damage-text objects from a
 * saved setting and rolls crafting-material and design drops after a monster dies, placing them in
 * the first free drop slot. Boss kills also queue delayed orichalcone drops and show a single
 * result in the boss-kill panel. It also rolls potion drops and reacts to the current meter:
 * saving a new best, unlocking tabs, opening illustrations and story chapters. Finally it shows
 * the day-dungeon result popup, grants its rewards and coroutines the player back to the normal
 * stage. The shared StringBuilder sb is reset with StringBuilderRemove before every string built
 * from it.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Boomlagoon.JSON;

using ScottGarland;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Shows or hides the damage-text objects, the pocket parent and every obj_Optimization entry
    /// based on the saved "DamateTxt_Auto_On_Off" value; any selfType other than "start" or
    /// "fps20low", including the default empty string, does nothing.
    /// </summary>
    public void DamageText(string selfType = "")
    {
        switch(selfType)
        {
        case "start":
            // On "start", stored values 0 and 1 both show the objects and 2 hides them; any other
            // stored value leaves them as they are.
            switch(EncryptedPlayerPrefs.GetInt("DamateTxt_Auto_On_Off"))
            {
            case 0:
            case 1 :
                //오토
                NGUITools.SetActive(ETC_GAMEOBJECT[25], true);
                NGUITools.SetActive(ETC_GAMEOBJECT[27], true);
                NGUITools.SetActive(pocketParent.gameObject, true);
                for(int i = 0; i < obj_Optimization.Count; i++)
                {
                    NGUITools.SetActive(obj_Optimization[i], true);
                }
                break;
            case 2:
                //수동
                NGUITools.SetActive(ETC_GAMEOBJECT[25], false);
                NGUITools.SetActive(ETC_GAMEOBJECT[27], false);
                NGUITools.SetActive(pocketParent.gameObject, false);
                for(int i = 0; i < obj_Optimization.Count; i++)
                {
                    NGUITools.SetActive(obj_Optimization[i], false);
                }
                break;
            }
            break;
        case "fps20low":
            // On "fps20low", only stored values 0 and 2 react: the objects are hidden, the option
            // tab toggles its damage-text state and the FPS display is turned off, while value 1
            // leaves everything running.
            if(EncryptedPlayerPrefs.GetInt("DamateTxt_Auto_On_Off") == 0 ||
                EncryptedPlayerPrefs.GetInt("DamateTxt_Auto_On_Off") == 2)
            {
                NGUITools.SetActive(ETC_GAMEOBJECT[25], false);
                NGUITools.SetActive(ETC_GAMEOBJECT[27], false);
                NGUITools.SetActive(pocketParent.gameObject, false);
                for(int i = 0; i < obj_Optimization.Count; i++)
                {
                    NGUITools.SetActive(obj_Optimization[i], false);
                }
                optionTap.DamageTextOnOff();
                fpsDisplay.fpsEnable = false;
            }
            break;
        }
    }

    //아이템 드랍
    private List<int> MakingItemRandomDrop(string type, bool bool_mobType, int mapNum)
    {
        // rndDrop is a shared list that is cleared and refilled on each call, so the list returned
        // here is only valid until the next call; on the normal-monster item path it is replaced
        // by the list NormalMonsterMakingItemDrop returns.
        rndDrop.Clear();
        int mapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        // One roll from 0 to 99 picks the band for both paths. For example, on the design path a
        // boss with mk_r 15 gets [2], while a boss with mk_r 10 gets nothing, because 9 to 12 and
        // 19 and up match no band.
        int mk_r = UnityEngine.Random.Range(0, 100);
        
        // The design path runs only when mapNum is -1, which is what MakingItemDrop passes for
        // designs. A normal monster rolling 5 to 8 below meter 270 gets an empty list rather than
        // falling back to the lower band.
        if(type == CommonData.ECC.design.ToString() &&
            mapNum == -1)
        {
            if(mk_r < 5 && bool_mobType == false)
            {//일반 몹
                if(mapMeter >= 120)
                {
                    rndDrop.Add(0);
                }
            }
            else if(mk_r >= 5 && mk_r < 9 && bool_mobType == false)
            {//일반 몹
                if(mapMeter >= 270)
                {
                    rndDrop.Add(0);
                    rndDrop.Add(1);
                }
            }
            else if(mk_r >= 13 && mk_r < 17 && bool_mobType == true)
            {//보스 몹
                rndDrop.Add(2);
            }
            else if(mk_r >= 17 && mk_r < 19 && bool_mobType == true)
            {//보스 몹
                rndDrop.Add(3);
            }
        }
        else if(type == CommonData.ECC.item.ToString())
        {
            // On the item path a normal monster drops with 25% chance from the meter-based list,
            // and a boss rolls 25 to 49 for its map's fixed item or 50 to 69 for a rarer item.
            // Boss rolls of 70 and up, and maps outside 0 to 4, leave the list empty.
            if(mk_r < 25 && bool_mobType == false)
            {//일반 몹
                rndDrop = NormalMonsterMakingItemDrop(mapMeter);
            }
            else if(mk_r >= 25 && mk_r < 50 &&
                bool_mobType == true && mapNum != 4)
            {//광폭화 제외
                switch(mapNum)
                {
                case 0:
                    rndDrop.Add(9);
                    break;
                case 1 :
                    rndDrop.Add(10);
                    break;
                case 2:
                    rndDrop.Add(11);
                    break;
                case 3:
                    rndDrop.Add(12);
                    break;
                }
            }
            else if(mk_r >= 50 && mk_r < 70 && bool_mobType == true)
            {
                // hightAttack is parsed from userData0 slot 0 and compared against per-map level
                // requirements below; int.Parse throws if that stored value is not numeric.
                int hightAttack = int.Parse(GameDatabase.GetInstance().DictionaryGetData(CommonData.ECC.userData0.ToString(), 0));
                // A second, independent roll gives the rare band only a 17% chance, so a boss
                // reaches it with roughly 20% × 17%, about 3.4%, of kills on this path.
                bool kangTaGoldenGauge = UnityEngine.Random.Range(0, 100) < 17 ? true : false;
                if(kangTaGoldenGauge)
                {
                    int active10 = CityAbility.getInstance().CityActive10();
                    // need_level is the requirement looked up with index 0 and is used by maps 1
                    // to 4. Map 0 looks up a separate requirement for each of its two candidate
                    // items instead.
                    int need_level = ItemDrop.getInstance().BossKillItemDropLevel(mapNum, 0);
                    switch(mapNum)
                    {
                    case 0:
                        if(UnityEngine.Random.Range(0, 100) < 50)
                        {//보급용 곡괭이
                            if(hightAttack >= ItemDrop.getInstance().BossKillItemDropLevel(mapNum, 18))
                                rndDrop.Add(18);
                        }
                        else
                        {//카타나
                            if(hightAttack >= ItemDrop.getInstance().BossKillItemDropLevel(mapNum, 26))
                                rndDrop.Add(26);
                        }
                        break;
                    case 1 :
                        // For map 1, half the rolls give item 17 directly; the other half give 25
                        // only when hightAttack meets need_level and otherwise fall back to 17.
                        // Maps 2 and 3 follow the same pattern with their own item pairs.
                        if(UnityEngine.Random.Range(0, 100) < 50)
                        {//랜턴
                            rndDrop.Add(17);
                        }
                        else
                        {//지도
                            if(hightAttack >= need_level)
                                rndDrop.Add(25);
                            else rndDrop.Add(17);
                        }
                        break;
                    case 2:
                        if(UnityEngine.Random.Range(0, 100) < 50)
                        {//잭 해머
                            rndDrop.Add(14);
                        }
                        else
                        {//지원단 모포
                            if(hightAttack >= need_level)
                                rndDrop.Add(19);
                            else rndDrop.Add(14);
                        }
                        break;
                    case 3:
                        if(UnityEngine.Random.Range(0, 100) < 50)
                        {//캠프파이어
                            rndDrop.Add(15);
                        }
                        else
                        {//집모양베개
                            if(hightAttack >= need_level)
                                rndDrop.Add(20);
                            else rndDrop.Add(15);
                        }
                        break;
                    case 4:
                        // Map 4 has no guaranteed item: the level-gated branch gives 21, and both
                        // its fallback and the other half split 50/50 between 13 and 16.
                        if(UnityEngine.Random.Range(0, 100) < 50)
                        {//승리의 깃발
                            if(hightAttack >= need_level)
                                rndDrop.Add(21);
                            else
                            {
                                if(UnityEngine.Random.Range(0, 100) < 50)
                                    rndDrop.Add(13);
                                else rndDrop.Add(16);
                            }
                        }
                        else
                        {//젠들맨 카드
                            if(UnityEngine.Random.Range(0, 100) < 50)
                                rndDrop.Add(13);
                            else rndDrop.Add(16);
                        }
                        break;
                    }
                }
            }
        }
        return rndDrop;
    }
    
    /// <summary>
    /// Builds the candidate list 1 .. end-1 from the meter band; for example meter 200 falls in
    /// 180–209, so end is 7 and the list is [1,2,3,4,5,6]. Both 90–119 and 120–149 give [1..4], as
    /// do 180–209 and 210–239 with [1..6].
    /// </summary>
    private List<int> NormalMonsterMakingItemDrop(int meter)
    {
        // meter_mk_item is a shared field returned by reference, so callers holding the result see
        // it emptied and refilled on the next call.
        meter_mk_item.Clear();
        int start = 1;
        int end = 2;
        // The default start 1 and end 2 apply below 30 meters, including negative input, which
        // yields the single candidate [1].
        if(meter < 30)
        {
            start = 1;
            end = 2;
        }
        else if(meter >= 30 && meter < 60)
        {
            start = 1;
            end = 3;
        }
        else if(meter >= 60 && meter < 90)
        {
            start = 1;
            end = 4;
        }
        else if(meter >= 90 && meter < 120)
        {
            start = 1;
            end = 5;
        }
        else if(meter >= 120 && meter < 150)
        {
            start = 1;
            end = 5;
        }
        else if(meter >= 150 && meter < 180)
        {
            start = 1;
            end = 6;
        }
        else if(meter >= 180 && meter < 210)
        {
            start = 1;
            end = 7;
        }
        else if(meter >= 210 && meter < 240)
        {
            start = 1;
            end = 7;
        }
        else if(meter >= 240 && meter < 270)
        {
            start = 1;
            end = 8;
        }
        else if(meter >= 270)
        {
            start = 1;
            end = 9;
        }
        
        for(int i = start; i < end; i++)
        {
            meter_mk_item.Add(i);
        }
        return meter_mk_item;
    }

    /// <summary>
    /// Updates the boss-kill result panel: when boo is true it shows the sprite named mk_num with
    /// an "x&lt;count&gt;" label, otherwise it shows the "No" sprite with an empty label. The panel
    /// object ETC_GAMEOBJECT[9] is shown exactly when boo is true.
    /// </summary>
    private void BossKillMakingItemDrop(string mk_num, int getCnt, bool boo)
    {
        if(boo)
        {
            ETC_SPRITE[4].spriteName = mk_num;
            ETC_SPRITE[4].MakePixelPerfect();
            StringBuilderRemove();
            label_SwordView[8].text = sb.Append("x").Append(getCnt).ToString();
        }
        else
        {
            ETC_SPRITE[4].spriteName = "No";
            label_SwordView[8].text = string.Empty;
        }
        NGUITools.SetActive(ETC_GAMEOBJECT[9], boo);
    }

    /// <summary>
    /// Rolls and places one crafting drop into the first inactive drop slot. Boss kills
    /// additionally schedule the three orichalcone drops, which look for their own free slots when
    /// they fire.
    /// </summary>
    public void MakingItemDrop(bool bool_mobType, int mapNum)
    {
        if(bool_mobType == true)
        {//광폭화 보스 데드 체크
          //출현 확률 따로 체크
            Invoke("OrichalconeDrop_0", Time.timeScale * 0.2f);
            Invoke("OrichalconeDrop_1", Time.timeScale * 0.4f);
            Invoke("OrichalconeDrop_2", Time.timeScale * 0.6f);
        }

        GameObject dropItemObj = null;
        int makingListNum = -1;
        // The first slot whose GameObject is inactive is reused; if all slots are active, no drop
        // is rolled or stored at all.
        for(int s = 0; s < gObj_Making_DropItem.Length; s++)
        {
            if(gObj_Making_DropItem[s].activeSelf == false)
            {
                dropItemObj = gObj_Making_DropItem[s];
                makingListNum = s;
                break;
            }
        }

        if(dropItemObj != null)
        {
            rndMakingItem.Clear();

            string result_spr_name = string.Empty;
            int mk_r = UnityEngine.Random.Range(0, 100);
            int result = -1;
            int drop_count = 1;
            // mk_r 95 to 99, a 5% chance, takes the design path, so a boss design [2] comes out at
            // about 5% × 4% = 0.2% of kills; every other roll takes the item path.
            if(mk_r >= 95)
            {
                //디자인 도안
                rndMakingItem = MakingItemRandomDrop(CommonData.ECC.design.ToString(), bool_mobType, -1);
                if(rndMakingItem.Count > 0)
                    result = rndMakingItem[UnityEngine.Random.Range(0, rndMakingItem.Count)];
                else
                {
                    // An empty list hides the boss-kill panel through BossKillMakingItemDrop even
                    // after a normal-monster kill, then returns without activating the slot.
                    BossKillMakingItemDrop(string.Empty, -1, false);
                    return;
                }

                if(result != -1)
                {
                    StringBuilderRemove();
                    // The design sprite name is the design enum name, an underscore and the rolled
                    // index, and the design path always stores and displays a count of 1.
                    result_spr_name = sb.Append(CommonData.ECC.design.ToString()).Append("_").Append(result).ToString();
                    making_InDt.MakingDesignDropIn(result, 1);
                    if(bool_mobType == true)
                    {
                        BossKillMakingItemDrop(result_spr_name, 1, true);
                    }
                }
                else if(result == -1)
                {
                    if(bool_mobType == true)
                    {
                        BossKillMakingItemDrop(string.Empty, -1, false);
                    }
                    return;
                }
            }
            else
            {
                //아이템
                rndMakingItem = MakingItemRandomDrop(CommonData.ECC.item.ToString(), bool_mobType, mapNum);
                if(rndMakingItem.Count > 0)
                    result = rndMakingItem[UnityEngine.Random.Range(0, rndMakingItem.Count)];
                else
                {
                    BossKillMakingItemDrop(string.Empty, -1, false);
                    return;
                }

                if(result != -1)
                {
                    // MakingItemArrNumber maps the rolled item to two numbers that form the sprite
                    // name "ms_<first>_<second>".
                    int[] mk_setting = GameDatabase.GetInstance().MakingItemArrNumber(result);
                    StringBuilderRemove();
                    result_spr_name = 
                        sb.Append(CommonData.ECC.ms_.ToString())
                        .Append(mk_setting[0]).Append("_").Append(mk_setting[1]).ToString();
                    
                    // Only normal monsters get a meter-scaled count, and items 1 to 4 get one
                    // extra; boss drops start at 1 before the relic bonus.
                    if(!bool_mobType)
                    {
                        drop_count = MakingDropItemCnt();
                        if(result >= 1 && result <= 4)
                        {
                            drop_count = drop_count + 1;
                        }
                    }
                    float reliceMakingDropCnt = GameDatabase.GetInstance().gInfoValue.ReliceMakingDropCount();
                    // The relic bonus adds the rounded product to the count: with drop_count 2 and
                    // a bonus of 0.3, Mathf.Round(0.6) is 1, so 3 items are stored and shown.
                    drop_count += (int)Mathf.Round(drop_count * reliceMakingDropCnt);
                    making_InDt.MakingItemDropIn(result, drop_count, 1);
                    if(bool_mobType == true)
                    {
                        BossKillMakingItemDrop(result_spr_name, drop_count, true);
                    }
                }
                else if(result == -1)
                {
                    if(bool_mobType == true)
                    {
                        BossKillMakingItemDrop(string.Empty, -1, false);
                    }
                    return;
                }
            }

            // The slot's icon, count label and effect sprite all get the same name before the slot
            // object is activated, so it appears already populated.
            uSpr_Making_DropItem1[makingListNum].spriteName = result_spr_name;
            
            StringBuilderRemove();
            label_Making_Drop_Cnt[makingListNum].text = sb.Append("x").Append(drop_count).ToString();
            ase_Making_DropItem[makingListNum].sprite_etc.spriteName = result_spr_name;
            NGUITools.SetActive(dropItemObj, true);
        }
    }

    /// <summary>
    /// 오리하르콘 드랍 0
    /// </summary>
    private void OrichalconeDrop_0()
    {
        // Claims the first inactive drop slot; if none is free this orichalcone drop is skipped.
        GameObject dropItemObj = null;
        int makingListNum = -1;
        for(int s = 0; s < gObj_Making_DropItem.Length; s++)
        {
            if(gObj_Making_DropItem[s].activeSelf == false)
            {
                dropItemObj = gObj_Making_DropItem[s];
                makingListNum = s;
                break;
            }
        }
        if(dropItemObj != null)
        {
            int mapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
            // The drop happens only when MeterDropOrihalcon returns this method's own index 0 for
            // the current meter; any other return skips it.
            int bossNumber = CostumeData.MeterDropOrihalcon(mapMeter, 0);
            if(bossNumber == 0)
            {
                int r_cnt = 1;
                // Count by meter: under 3000 gives 2, 3000–3999 gives 3, and 4000 and up gives 5,
                // so the default of 1 is always overwritten here.
                if(mapMeter < 3000)
                    r_cnt = 2;
                else if(mapMeter >= 3000 && mapMeter < 4000)
                    r_cnt = 3;
                else if(mapMeter >= 4000)
                    r_cnt = 5;
                // The rating lookup is shifted by one to form the item id passed to
                // MakingItemDropIn, while the sprite uses the unshifted index in
                // "orichalcone_<n>".
                int ori_idx = CostumeData.OrichalconRatingDataNumber(bossNumber);
                ori_idx++;
                
                StringBuilderRemove();
                uSpr_Making_DropItem1[makingListNum].spriteName = sb.Append(CommonData.ECC.orichalcone_.ToString()).Append(bossNumber).ToString();
                StringBuilderRemove();
                label_Making_Drop_Cnt[makingListNum].text = sb.Append("x").Append(r_cnt).ToString();
                making_InDt.MakingItemDropIn(ori_idx, r_cnt, 1);
                NGUITools.SetActive(dropItemObj, true);
            }
        }
    }
    /// <summary>
    /// 오리하르콘 드랍 1
    /// </summary>
    private void OrichalconeDrop_1()
    {
        // Same slot search as OrichalconeDrop_0, for orichalcone index 1.
        GameObject dropItemObj = null;
        int makingListNum = -1;
        for(int s = 0; s < gObj_Making_DropItem.Length; s++)
        {
            if(gObj_Making_DropItem[s].activeSelf == false)
            {
                dropItemObj = gObj_Making_DropItem[s];
                makingListNum = s;
                break;
            }
        }
        if(dropItemObj != null)
        {
            int mapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
            // Proceeds only when MeterDropOrihalcon returns 1 for this meter and index.
            int bossNumber = CostumeData.MeterDropOrihalcon(mapMeter, 1);
            if(bossNumber == 1)
            {
                int r_cnt = 1;
                // Counts 1 under 5000, 2 for 5000–5999 and 3 from 6000; for example meter 5500
                // stores 2.
                if(mapMeter < 5000)
                    r_cnt = 1;
                else if(mapMeter >= 5000 && mapMeter < 6000)
                    r_cnt = 2;
                else if(mapMeter >= 6000)
                    r_cnt = 3;

                int ori_idx = CostumeData.OrichalconRatingDataNumber(bossNumber);
                ori_idx++;

                StringBuilderRemove();
                uSpr_Making_DropItem1[makingListNum].spriteName = sb.Append(CommonData.ECC.orichalcone_.ToString()).Append(bossNumber).ToString();
                StringBuilderRemove();
                label_Making_Drop_Cnt[makingListNum].text = sb.Append("x").Append(r_cnt).ToString();
                making_InDt.MakingItemDropIn(ori_idx, r_cnt, 1);
                NGUITools.SetActive(dropItemObj, true);
            }
        }
    }
    /// <summary>
    /// 오리하르콘 드랍 2
    /// </summary>
    private void OrichalconeDrop_2()
    {
        // Same slot search as the other orichalcone drops, for index 2.
        GameObject dropItemObj = null;
        int makingListNum = -1;
        for(int s = 0; s < gObj_Making_DropItem.Length; s++)
        {
            if(gObj_Making_DropItem[s].activeSelf == false)
            {
                dropItemObj = gObj_Making_DropItem[s];
                makingListNum = s;
                break;
            }
        }
        if(dropItemObj != null)
        {
            int mapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
            // Proceeds only when MeterDropOrihalcon returns 2 for this meter and index.
            int bossNumber = CostumeData.MeterDropOrihalcon(mapMeter, 2);
            if(bossNumber == 2)
            {
                int r_cnt = 1;
                // Counts 1 under 7000, 2 for 7000–7999 and 3 from 8000, then stores
                // rating-plus-one as the item id like the other two.
                if(mapMeter < 7000)
                    r_cnt = 1;
                else if(mapMeter >= 7000 && mapMeter < 8000)
                    r_cnt = 2;
                else if(mapMeter >= 8000)
                    r_cnt = 3;

                int ori_idx = CostumeData.OrichalconRatingDataNumber(bossNumber);
                ori_idx++;
                StringBuilderRemove();
                uSpr_Making_DropItem1[makingListNum].spriteName = sb.Append(CommonData.ECC.orichalcone_.ToString()).Append(bossNumber).ToString();
                StringBuilderRemove();
                label_Making_Drop_Cnt[makingListNum].text = sb.Append("x").Append(r_cnt).ToString();
                making_InDt.MakingItemDropIn(ori_idx, r_cnt, 1);
                NGUITools.SetActive(dropItemObj, true);
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so 91–180 meters give 1 or 2,
    /// 181–270 give 1 to 3 and above 270 give 1 to 4. The boundaries are inclusive at the top here,
    /// unlike NormalMonsterMakingItemDrop: meter 90 gives 1 here but falls in the 90–119 band
    /// there.
    /// </summary>
    private int MakingDropItemCnt()
    {
        int cnt = 0;
        int mapMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        // Meter 90 and below, including zero or negative values, always gives exactly 1.
        if(mapMeter <= 90)
        {
            cnt = 1;
        }
        else if(mapMeter > 90 && mapMeter <= 180)
        {
            cnt = UnityEngine.Random.Range(1, 3);
        }
        else if(mapMeter > 180 && mapMeter <= 270)
        {
            cnt = UnityEngine.Random.Range(1, 4);
        }
        else if(mapMeter > 270)
        {
            cnt = UnityEngine.Random.Range(1, 5);
        }
        return cnt;
    }

    /// <summary>
    /// Enables the drop-effect component of the given slot index; the index must be within
    /// ase_Making_DropItem or this throws.
    /// </summary>
    public void ITweenEndEffect(int num)
    {
        ase_Making_DropItem[num].enabled = true;
    }

    /// <summary>
    /// 제작 드랍
    /// </summary>
    /// <param name="type"></param>
    private void HighStonMakingItemDropItem(string type)
    {
        // Returns while the drop popup is still showing, so a second call neither adds to the
        // stored count nor overwrites the popup.
        if(HighStonMakingItemDrop.gameObject.activeSelf == true)
        {
            return;
        }

        // The current stored total is read from userData0 slot 36 before the switch and written
        // back with the new amount added.
        int d_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        int result_d_cnt = 0;
        switch(type)
        {
        // Only "h1ston" produces a count; any other type leaves 0 and returns before the stored
        // total or popup change.
        case "h1ston":
            result_d_cnt = (GameDatabase.GetInstance().gInfoValue.HighStonMakingDropItemCnt())[0];
            
            HighStonMakingItemDrop.etcSpr.spriteName = CommonData.ECC.ancient_big_size.ToString();
            break;
        default:
            result_d_cnt = 0;
            break;
        }
        if(result_d_cnt <= 0)
        {
            return;
        }
        HighStonMakingItemDrop.etcSpr.MakePixelPerfect();
        StringBuilderRemove();
        HighStonMakingItemDrop.etcLab.text = sb.Append("x").Append(result_d_cnt).ToString();

        // For example a stored total of 40 and a drop of 3 saves "43"; int.Parse throws if the
        // stored value is not numeric.
        int result_1 = d_cnt + result_d_cnt;
        GameDatabase.GetInstance().DictionarySetData(CommonData.ECC.userData0.ToString(), 36, result_1.ToString());

        NGUITools.SetActive(HighStonMakingItemDrop.gameObject, true);
    }

    /// <summary>
    /// 고대 주화
    /// </summary>
    /// <param name="sprName"></param>
    public void ITweenEndEffectAncentCoin(string sprName)
    {
        // Enables the first disabled drop effect and gives it sprName; if every effect is already
        // enabled, nothing is changed.
        for(int i = 0; i < ase_Making_DropItem.Length; i++)
        {
            if(!ase_Making_DropItem[i].enabled)
            {
                ase_Making_DropItem[i].enabled = true;
                ase_Making_DropItem[i].sprite_etc.spriteName = sprName;
                break;
            }
        }

        // When the crafting list is open on panel 3, the ancient effect is turned on and the list
        // data is reloaded before the ancient and basic stone views are refreshed below.
        if(making_list.activeSelf && making_popup.panel_making[3].gameObject.activeSelf)
        {
            making_popup.mhs_init.ase_setEffect_ancient.enabled = true;
            making_popup.mhs_init.ListSetData();
        }
        MakingTapOpenHighTapRef();
    }

    /// <summary>
    /// Refreshes the ancient and basic stone views only while the crafting list is open and panel 3
    /// is active.
    /// </summary>
    private void MakingTapOpenHighTapRef()
    {
        if(!making_list.activeSelf)
            return;
        if(making_popup.panel_making[3].gameObject.activeSelf)
        {
            making_popup.mhs_init.AncientRef();
            making_popup.mhs_init.BasicStonRef();
        }
    }

    /// <summary>
    /// Checks panels 0, 1 and 2 in that order and acts on the first active one; panel 1 needs no
    /// refresh, and if none is active nothing happens.
    /// </summary>
    public void MakingListTapRefresh()
    {
        if(!making_list.activeSelf)
            return;

        if(making_popup.panel_making[0].gameObject.activeSelf)
            making_popup.m_init.MakingListStart();
        else if(making_popup.panel_making[1].gameObject.activeSelf)
            return;
        else if(making_popup.panel_making[2].gameObject.activeSelf)
            making_popup.ms_init.MakingListStart();
    }

    /// <summary>
    /// Runs the meter-driven events for the current meter; most branches fire only on exact values,
    /// so a meter that is skipped does not trigger them.
    /// </summary>
    private void MeterCheck()
    {
        int temp_map_m = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        int meter_data = NetworkManager.Instance.mi_meter;
        // The best meter rises only when the current one is higher, and it is copied to both the
        // network manager and the "myHighMeter" player pref.
        if(meter_data < temp_map_m)
        {
            NetworkManager.Instance.mi_meter = temp_map_m;
            PlayerPrefs.SetInt("myHighMeter", temp_map_m);
        }

        // Tab unlocks are checked only up to 700 meters and until tapLockEndMeter is set.
        // TapUnLockButton runs once for every unLockMeter entry equal to the meter, so a
        // duplicated entry calls it twice.
        if(!tapLockEndMeter &&
            temp_map_m <= 700)
        {
            for(int i = 0; i < unLockMeter.Length; i++)
            {
                if(temp_map_m == unLockMeter[i])
                {
                    TapUnLockButton(string.Empty);
                }
            }
        }
        //메터 정보 저장
        GameDatabase.GetInstance().DictionarySetData(
            CommonData.ECC.userData11.ToString(), 20, temp_map_m.ToString());

        //로그라이크 일러스트
        switch(temp_map_m)
        {
        // Only these exact meters open an illustration, with the code "meter<value>", for example
        // "meter500".
        case 100:
        case 200:
        case 500:
        case 1000:
        case 2000:
            StringBuilderRemove();
            string temp_illCode = sb.Append(CommonData.ECC.meter.ToString()).Append(temp_map_m).ToString();
            IllustType(temp_illCode, true);
            break;
        }

        //보석함 추가
        if(temp_map_m % 300 == 0)
        {
            GameDatabase.GetInstance().gInfoValue.Relics293031Check();
            GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
            aFmy_chrt_mng.PassiveSlot();
        }
        //본편 스토리
        MeterStoryOpen(temp_map_m, false);

        //리뷰
        if(temp_map_m == 80 || temp_map_m == 180 || temp_map_m == 300)
            ReviewMeterReward(temp_map_m);
    }
    /// <summary>
    /// 스토리 옵션창 출력
    /// </summary>
    /// <param name="_meter"></param>
    public void OptionMeterStoryChoiceView(int _meter)
    {
        // Meter -1 means no story and returns at once, as does a chapter lookup returning -1.
        if(_meter == -1)
            return;

        int chapterNumber = StoryToonData.GetInstance().OptionStoryOpenChapter(_meter);
        if(chapterNumber == -1)
            return;

        // The story popup is instantiated once under swordUIBoxPopUpParent and reused;
        // MeterStoryOpen shares the same meter_story instance.
        if(meter_story == null)
        {
            meter_story = Instantiate(GameDatabase.LoadResourcesPrefab(CommonData.ECC.popup_story_toon.ToString())) as GameObject;
            meter_story.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(meter_story);
        }

        m_storyToonMng = meter_story.GetComponent<StoryToonMng>();
        // The option flags and the chapter must be set before POPUP_OPEN and StoryChapterStart,
        // which then read them to play this chapter in option mode.
        m_storyToonMng.OptionOpen = true;
        m_storyToonMng.CheckOpen = false;
        m_storyToonMng.OpeionOpenMeter = _meter;
        m_storyToonMng.CheckChapter = chapterNumber;
        this.POPUP_OPEN(meter_story);
        m_storyToonMng.StoryChapterStart();
    }
    /// <summary>
    /// 메터 스토리 오픈
    /// </summary>
    /// <param name="meter"></param>
    public void MeterStoryOpen(int meter, bool b_OptionOpen)
    {
        // In option mode a fresh choice-view popup is instantiated on every call, rather than
        // being cached like meter_story, and the meter is ignored.
        if(true == b_OptionOpen)
        {
            GameObject temp_obj = Instantiate(GameDatabase.LoadResourcesPrefab(CommonData.ECC.popup_story_choice_view.ToString())) as GameObject;
            temp_obj.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(temp_obj);
            this.POPUP_OPEN(temp_obj);
            return;
        }

        StringBuilderRemove();
        // The label uses the meter as passed in, before any jump substitution: meter 150 with an
        // interval of 200 shows "150m/200m", and an interval of -1 shows just "150m".
        int map_cnt = StoryToonData.GetInstance().StoryMeterInterval(meter);
        if(map_cnt != -1)
            label_SwordView[9].text = sb.Append(meter).Append("m/").Append(map_cnt).Append("m").ToString();
        else
            label_SwordView[9].text = sb.Append(meter).Append("m").ToString();

        bool play_way_m = false;
        //귀환 체크
        int jump_meter = StoryToonData.GetInstance().StoryMeterJumpCheck(meter);
        if(jump_meter != -1)
        {
            play_way_m = true;
            meter = jump_meter;
        }

        int chapterNumber = StoryToonData.GetInstance().StoryOpenChapter(meter);
        if(chapterNumber != -1)
        {
            // Reuses the cached popup, creating it on first need, and sets check mode rather than
            // option mode before starting the chapter.
            if(meter_story == null)
            {
                meter_story = Instantiate(GameDatabase.LoadResourcesPrefab(CommonData.ECC.popup_story_toon.ToString())) as GameObject;
                meter_story.transform.parent = swordUIBoxPopUpParent.transform;
                PrefabCreatePRSDefalt(meter_story);
            }

            m_storyToonMng = meter_story.GetComponent<StoryToonMng>();
            m_storyToonMng.OptionOpen = false;
            m_storyToonMng.CheckOpen = true;
            m_storyToonMng.playOpenMeterJump = play_way_m;
            m_storyToonMng.CheckChapter = chapterNumber;
            this.POPUP_OPEN(meter_story);
            m_storyToonMng.StoryChapterStart();
        }
    }

    //보스 체크
    public float bossFailPSdropMinus
    {
        get {return mBossFailPSdropMinus;}
        set {mBossFailPSdropMinus = value;}
    }
    public int mOneLineMaxDropPs {get{return oneLineMaxDropPs;}set{oneLineMaxDropPs = value;}}
    public int mBossFailPsDropMinus {get{return bossFailPsDropMinus;}set{bossFailPsDropMinus = value;}}
    /// <summary>
    /// Rolls a potion or stone drop after a monster kill, unless mOneLineMaxDropPs has reached 3 or
    /// the drop object is already visible.
    /// </summary>
    private void MonsterKillPotionStonDrop()
    {
        if(mOneLineMaxDropPs >= 3)
            return;
        // userData0 slot 0 indexes the "fild_ps_drop" table, so that stored value must be a valid
        // index into it.
        int st_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        
        float pss_d = float.Parse(GameDatabase.GetInstance()
            .gInfoValue.GetTxtFileData("fild_ps_drop")[st_cnt]);

        // The penalty is subtracted and clamped to the configured minimum: a base of 30 minus 5
        // gives 25, so rolls 0 to 24 drop, a 25% chance.
        pss_d -= bossFailPSdropMinus;
        if(pss_d < GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min)
            pss_d = GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min;

        int check_r = UnityEngine.Random.Range(0, 100);
        if(check_r >= pss_d)
            return;

        if(!obj_mkill_ps.gameObject.activeSelf)
        {
            int[] result_d = GameDatabase.GetInstance().gInfoValue.MonsterKillDropPotion();
            // The +1 makes the configured maximum reachable, since the int overload of
            // Random.Range excludes its upper bound.
            int rnd1 = UnityEngine.Random.Range(result_d[0], result_d[1] + 1);
            
            // The penalty is applied to both counts and the second is halved with truncation: rnd1
            // 10 and penalty 3 give 7 and 3, and both are raised to at least 1.
            int result_1 = rnd1 - mBossFailPsDropMinus;
            int result_2 = (int)System.Math.Truncate((rnd1 - mBossFailPsDropMinus) * 0.5f);
            
            if(result_1 < 1) result_1 = 1;
            if(result_2 < 1) result_2 = 1;

            int result_r = UnityEngine.Random.Range(0, 100);
            // 70% of drops are type 0 with the full count, and the remaining 30% are type 1 with
            // the halved count.
            if(result_r < 70)
            {
                obj_mkill_ps.drop_cnt = result_1;
                obj_mkill_ps.drop_type = 0;
                obj_mkill_ps.drop_icon.spriteName = CommonData.ECC.main3_03.ToString();
            } else {
                obj_mkill_ps.drop_cnt = result_2;
                obj_mkill_ps.drop_type = 1;
                obj_mkill_ps.drop_icon.spriteName = "main-copy_13";
            }
            
            obj_mkill_ps.drop_icon.MakePixelPerfect();
            NGUITools.SetActive(obj_mkill_ps.gameObject, true);
        }
    }
    
    /// <summary>
    /// 일일던전 넘어갔을 때 팝업으로 띄우기
    /// </summary>
    /// <param name="b">해금 여부</param>
    private void DayDungeonEndPopUp(bool b)
    {
        // Builds the day-dungeon result popup; b is kept in DayResult so DayDungeonEndAction
        // grants rewards only when it was true.
        gType = GameType.GamePause;

        DayResult = b;

        uProg_bdInReward.value = 0f;

        /*보상 : 보석함 카운트*/
        int the_type = day_DglevelInit.DayDg_Type;
        // The level number is one-based while the reward tables are indexed from zero, so level 1
        // reads entry 0.
        int the_level = day_DglevelInit.DayDg_LvNumber - 1;
        int[] the_Reward_jewelryCount = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardJewelryCount(the_level);
        StringBuilderRemove();
        // The jewelry sprite name combines the dungeon type and the reward rating, as
        // "jewelry_<type>_<rating>".
        string jr_spr_name = sb.Append(CommonData.ECC.jewelry_.ToString())
            .Append(the_type).Append("_").Append(the_Reward_jewelryCount[0]).ToString();
        spr_day_clear_rJry.spriteName = jr_spr_name;
        spr_day_clear_rJry.MakePixelPerfect();

        /*보상 : 재화*/
        string[] the_Reward_itemCnt = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardItemCount(the_type, the_level);
        StringBuilderRemove();
        spr_day_clear_rItem.spriteName = sb.Append(CommonData.ECC.day_dg_item_.ToString()).Append(the_Reward_itemCnt[0]).ToString();
        spr_day_clear_rItem.MakePixelPerfect();

        // On failure the rewards are shown grayed out as "x0" but keep their icons.
        if(false == b)
        {
            lab_day_clear_title_txt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[86];
            spr_day_clear_title_bg.spriteName = "POP-up-copy_04";

            lab_day_clear_rJry.text = "x0";
            lab_day_clear_rItem.text = "x0";
            spr_day_clear_rJry.color = Color.gray;
            spr_day_clear_rItem.color = Color.gray;
        }
        else
        {
            lab_day_clear_title_txt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[87];
            spr_day_clear_title_bg.spriteName = "POP-up-copy_03";

            StringBuilderRemove();
            // The displayed level is the rating plus one: rating 2 shows "Lv3" followed by the
            // jewelry type name and the count on a new line.
            string temp_jry_name = sb.Append(CommonData.ECC.Lv.ToString()).Append(the_Reward_jewelryCount[0] + 1)
                .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[the_type]).ToString();
            StringBuilderRemove();
            lab_day_clear_rJry.text = sb.Append(temp_jry_name).Append("\nx").Append(the_Reward_jewelryCount[1]).ToString();
            string temp_item_name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_add_item")[int.Parse(the_Reward_itemCnt[0])];
            StringBuilderRemove();
            lab_day_clear_rItem.text = sb.Append(temp_item_name).Append("\nx").Append(the_Reward_itemCnt[1]).ToString();
            
            spr_day_clear_rJry.color = Color.white;
            spr_day_clear_rItem.color = Color.white;

            tempDaySuccIdxLv = the_Reward_jewelryCount[0];
        }

        // The reward button stays disabled until DayDgRewardBtnEnableTrue runs one
        // timescale-scaled second after the popup opens.
        bm_DayDgItemReward.enabled = false;

        // gType is DayDungeon only for the POPUP_OPEN call and is GamePause once it returns.
        gType = GameType.DayDungeon;
        this.POPUP_OPEN(pu_day_clear_reward);
        gType = GameType.GamePause;
        Invoke("DayDgRewardBtnEnableTrue", Time.timeScale * 1.0f);
    }

    private void DayDgRewardBtnEnableTrue()
    {
        bm_DayDgItemReward.enabled = true;
    }

    /// <summary>
    /// Plays the transition, grants the rewards only if DayResult was set by DayDungeonEndPopUp,
    /// then always starts the return to the normal stage and plays the main sound.
    /// </summary>
    public void DayDungeonEndAction()
    {//받기
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
        ETC_ANIMATION[0].Play(CommonData.ECC.rebirth_screen.ToString());

        int the_type = day_DglevelInit.DayDg_Type;
        int the_level = day_DglevelInit.DayDg_LvNumber - 1;
        if(DayResult)
        {
            int[] the_Reward_jewelryCount = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardJewelryCount(the_level);
            // The jewelry reward uses the same level-indexed table as the popup, so the granted
            // rating and count match what was displayed.
            NewJewelryDataBase.DayDungeonGetJewelryAdd(the_type, the_Reward_jewelryCount[0], the_Reward_jewelryCount[1]);
            
            string[] the_Reward_itemCnt = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardItemCount(the_type, the_level);

            /* - 아이템 추가 : 순서 주의*/
            GameDatabase.GetInstance().gInfoValue.DayDungeonItemDrop(int.Parse(the_Reward_itemCnt[0]), long.Parse(the_Reward_itemCnt[1]));

            StringBuilderRemove();
            string str_day = sb.Append(CommonData.ECC.day.ToString()).Append(the_type).ToString();
            JSONObject dayInfo = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent[str_day].Obj;
            int save_type = (int)dayInfo[CommonData.ECC.clear_level.ToString()].Number;
            // The next level number is compared with the saved clear level for this dungeon type:
            // at level 3, compare_type is 4, and a saved clear level of 3 sends an update; a saved
            // 4 or more sends nothing.
            int compare_type = day_DglevelInit.DayDg_LvNumber + 1;
            if(compare_type > save_type)
            {
                // The server call receives the type shifted by one.
                NetworkManager.Instance.DayDungeonUpdateSender(the_type + 1, compare_type, 10800L);
            }

            NetworkManager.Instance.GetMemberData();
        }

        StartCoroutine(DayDungeonEnd());
        SoundMgr.GetInstance.SoundSP(CommonData.ECC.main.ToString());
    }
    
    public int m_FieldSaveTreasureBoxRating{
        get {return FieldSaveTreasureBoxRating;}
        set {FieldSaveTreasureBoxRating = value;}
    }

    /// <summary>
    /// Waits one second, rebuilds the basic stage with fresh monsters and HP while input waits,
    /// closes the other tabs, then waits another second before play resumes.
    /// </summary>
    private IEnumerator DayDungeonEnd()
    {
        yield return new WaitForSeconds(1.0f);

        gType = GameType.GameTypeChangeWait;
		animation_Player.Play(CommonData.ECC.stay.ToString());
		animation_Player[CommonData.ECC.stay.ToString()].wrapMode = WrapMode.PingPong;

        NGUITools.SetActive(ETC_GAMEOBJECT[21], false);//1
        NGUITools.SetActive(ETC_GAMEOBJECT[22], true);//0
        StageMapLoad(CommonData.ECC.basicgame.ToString());
        tempNowFourMonster.Clear();
        temp_monCnt.Clear();
        //몬스터 지우기
        for(int i = 0; i < now_MonsterObjList.Count; i++)
        {
            // Every monster object is destroyed before the list is cleared so none is left in the
            // scene once the list no longer tracks it.
            Destroy(now_MonsterObjList[i].gameObject);
        }
        now_MonsterObjList.Clear();

        //몬스터 생성
        MonsterEnemyInit(CommonData.ECC.basicgame.ToString());

        // The skill button image is reset only when the auto skill change option is 1.
        if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
        {
            MainKangtaGrigiButtonImage(0);
        }

        mBossUpdate = false;	//보스 스테이지 때만 작동하는 루틴 발생
		mBossAttackStart = false;	//보스가 광폭상태 인지 체크
        //보스 공격 이펙트 끄기
        NGUITools.SetActive(ETC_GAMEOBJECT[3], false);

        gType = GameType.GameTypeChangeWait;
        // userData1 slots 0, 1 and 2 hold the rotation, map and monster numbers; they select the
        // HP table "hp_monster_<rotation>_<map>" and the row in it.
        int map_RotateCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData(CommonData.ECC.userData1.ToString(), 0));
        int map_Num = int.Parse(GameDatabase.GetInstance().DictionaryGetData(CommonData.ECC.userData1.ToString(), 1));
        int mon_Num = int.Parse(GameDatabase.GetInstance().DictionaryGetData(CommonData.ECC.userData1.ToString(), 2));

        StringBuilderRemove();
        string mHpName = sb.Append(CommonData.ECC.hp_monster_.ToString()).Append(map_RotateCnt).Append("_").Append(map_Num).ToString();
        BigInteger mHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(mHpName, mon_Num);
        // Current and default HP are both set to the table value, so the monster returns at full
        // health.
        now_MonsterObjMng.enemy_hp = mHp;
        now_MonsterObjMng.defalt_hp = mHp;
        SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);
        
        //나머지 끄기
        for(int u = 0; u < popup_Tap_LIST.Count; u++)
        {
            // Tabs that NoCloseTap reports for their name are left open; every other tab in the
            // list is closed before the dungeon list tab opens.
            if(NoCloseTap(popup_Tap_LIST[u].name) == false)
            {
                POPUP_TapList_CLOSE(popup_Tap_LIST[u]);
            }
        }

        POPUP_TapList_OPEN(tap_dg_list);
        yield return new WaitForSeconds(1.0f);

        // Normal play resumes only after the second wait, once the stage, monster and tabs are
        // reset.
        gType = GameType.BasicGame;

        ViewInfoRefresh();
        SetMonsterName();
        animation_Player.Stop();
        animation_Player.Play(CommonData.ECC.P_idle.ToString());
    }

    /// <summary>
    /// day_dg_nowLv reads and writes mDay_dg_nowType.
    /// </summary>
    public int day_dg_nowLv {get {return mDay_dg_nowType;} set {mDay_dg_nowType = value;}}
    public int day_dg_monster_num {get {return mDay_dg_monster_num;} set {mDay_dg_monster_num = value;}}
    public int day_dungeon_killCount {get{return mDay_dungeon_killCount;}set{mDay_dungeon_killCount = value;}}
}
