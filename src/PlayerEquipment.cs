/*
 * Dresses a player character built from UISprite parts to match saved progress, then starts its
 * animation. On the first enable it finds the right-hand and sword sprites by child name. Each
 * later enable of a "pop" object calls SetEquipmentWear once per slot (hat, armor, gloves, shoes),
 * and every call also refreshes the sword sprite, sword atlas, sword scale and head sprite from
 * GameDatabase. Awake must run before those calls, because it records the transform that the sword
 * sizing rescales. Sprite names are assembled in the shared pe_sb builder, which is emptied before
 * each name.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class PlayerEquipment : MonoBehaviour 
{
    /// <summary>
    /// Only the value "pop" makes OnEnable dress the four equipment slots; any other value leaves
    /// the sprites as they are, and only the animation step runs.
    /// </summary>
    public string objectType = "pop";
    /// <summary>
    /// Name of the clip OnEnable plays; an empty value falls back to the "P_run" clip.
    /// </summary>
    public string aniStr;
    /// <summary>
    /// When true, OnEnable starts no clip and SetEquipmentWear leaves the sword sprite and all
    /// atlases untouched.
    /// </summary>
    public bool AniPlay;

    public UISprite pHead;
    /// <summary>
    /// Slot 0 receives the "ra3" sprite and slot 1 the "Sprite_gloves_1_0" sprite, both found by
    /// name in the first OnEnable. Outside dungeons they get the same sword atlas as equip_sword.
    /// </summary>
    public UISprite[] hand_r = new UISprite[2];
    /// <summary>
    /// Assigned in the inspector. SetEquipmentWear writes index 0 of the hat array, indices 0 to 2
    /// of armor and indices 0 to 3 of gloves and shoes, so each array needs at least that many
    /// entries.
    /// </summary>
    public UISprite[] equip_hat;
    public UISprite[] equip_armor;
    public UISprite[] equip_gloves;
    public UISprite[] equip_shoes;
    /// <summary>
    /// Replaced by the child named "sword" in the first OnEnable if one is found; when it is null,
    /// the sword sprite and atlas update is skipped.
    /// </summary>
    public UISprite equip_sword;
    public Animation chrt_ani;

    /// <summary>
    /// Parent of the "player_hand_sword" child, set in Awake. SetEquipmentWear rescales it on every
    /// call, so that child must exist under this object.
    /// </summary>
    private Transform swordParent;
    /// <summary>
    /// Set after the first OnEnable so the name search for hand and sword sprites runs only once,
    /// however often the object is re-enabled.
    /// </summary>
    private bool first = false;

    /// <summary>
    /// One builder reused for every sprite name; each use first empties it with Remove(0, Length)
    /// so no text from the previous name remains.
    /// </summary>
    private StringBuilder pe_sb = new StringBuilder();
    /// <summary>
    /// Playback speed and wrap mode written onto whichever clip OnEnable starts.
    /// </summary>
    public float speed = 2f;
    public WrapMode arMod = WrapMode.Loop;
    /// <summary>
    /// Runs before the first OnEnable, so swordParent is ready when OnEnable calls
    /// SetEquipmentWear. The search stops at the first transform named "player_hand_sword" and
    /// keeps its parent. The parameterless GetComponentsInChildren skips inactive objects, so that
    /// child must be active at this point.
    /// </summary>
    private void Awake()
    {
        Transform[] trans = GetComponentsInChildren<Transform>();
        for(int i = 0; i < trans.Length; i++)
        {
            if(trans[i].name == "player_hand_sword")
            {
                swordParent = trans[i].parent;
                break;
            }
        }
    }
    /// <summary>
    /// Looks up sprite references once, dresses the character when objectType is "pop", then starts
    /// a clip unless AniPlay is set.
    /// </summary>
    private void OnEnable()
    {
        if(!first)
        {
            Transform[] trans = GetComponentsInChildren<Transform>(); //자식 컴포넌트 statetable
            for(int i = 0; i < trans.Length; i++)
            {
                if(trans[i].gameObject.name == "ra3")
                {
                    hand_r[0] = trans[i].GetComponent<UISprite>();
                }
                if(trans[i].gameObject.name == "Sprite_gloves_1_0")
                {
                    hand_r[1] = trans[i].GetComponent<UISprite>();
                }

                if(trans[i].gameObject.name == "sword")
                {
                    equip_sword = trans[i].GetComponent<UISprite>();
                }
            }
            // Set only after the loop, so later enables skip the search even if some of the names
            // were not found.
            first = true;
        }

        // Each of these four calls also repeats the sword and head update, so those are recomputed
        // four times per enable.
        if(objectType == "pop")
        {
            SetEquipmentWear("hat");
            SetEquipmentWear("armor");
            SetEquipmentWear("gloves");
            SetEquipmentWear("shoes");
        }

        if(AniPlay == false)
        {
            if(chrt_ani != null)
            {
                // Example: with an empty aniStr and the field defaults, "P_run" plays at speed 2
                // with Loop. Any other name must be a clip on chrt_ani, because its state is
                // indexed right after Play.
                if(aniStr == string.Empty)
                {
                    chrt_ani.Play("P_run");
                    chrt_ani["P_run"].speed = speed;
                    chrt_ani["P_run"].wrapMode = arMod;
                }
                else
                {
                    chrt_ani.Play(aniStr);
                    chrt_ani[aniStr].speed = speed;
                    chrt_ani[aniStr].wrapMode = arMod;
                }
            }
        }
    }

    private void ReviveEndFram()
    {
    }

    /// <summary>
    /// Applies the sprites for the one slot named by type ("hat", "armor", "gloves" or "shoes").
    /// Any other string matches no case, and only the shared sword and head update runs. Values
    /// come from GameDatabase entries parsed with int.Parse, which throws on text that is not a
    /// whole number.
    /// </summary>
    public void SetEquipmentWear(string type)
    {
        // Entry 0 of userData0 decides the sword scale and, outside the DayDungeon mode, the sword
        // sprite as well.
        int sLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        // Above 130 the sword parent keeps full size; at 130 or below it shrinks to 0.6. For
        // example, level 131 gives scale 1 and level 130 gives 0.6. The scale is chosen before the
        // dungeon branch replaces sLevel, so it always follows userData0.
        if (sLevel > 130)
        {
            swordParent.localScale = Vector3.one;
        }
        else
        {
            swordParent.localScale = Vector3.one * 0.6f;
        }

        bool isDungeon = false;

        // In DayDungeon mode the sword sprite follows entry 7 of userData16 instead, and isDungeon
        // switches to the dungeon sprite names and the dungeon atlas.
        if (GameManager.gm.gType == GameType.DayDungeon)
        {
            sLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
            isDungeon = true;
        }

        // Converts the level into the sprite number used in "sword_" names and in the choice
        // between the 1–100 and 101–130 atlases.
        int SwordSpriteCount = GameDatabase.GetInstance().SsSwordLvAtlasLv(sLevel);


        // The sword sprite and the atlases change only when a sword sprite exists and AniPlay is
        // false.
        if (equip_sword != null && AniPlay == false)
        {
            pe_sb.Remove(0, pe_sb.Length);

            if (isDungeon == false)
            {
                equip_sword.spriteName = pe_sb.Append("sword_").Append(SwordSpriteCount).ToString();
            }
            else if (isDungeon == true)
            {
                // Dungeon swords share one sprite per ten numbers, and the index is the count
                // divided by ten, rounded up. Example: 37 gives 3 + 1 = 4; 40 gives 4 + 1 = 5,
                // which the multiple-of-ten check lowers to 4; 41 gives 5.
                int SwordSpriteIndex = (int)System.Math.Truncate((float)SwordSpriteCount * 0.1f) + 1;
                bool isIndex = false;
                if (SwordSpriteCount % 10 == 0)
                {
                    isIndex = true;
                }

                if (isIndex)
                {
                    SwordSpriteIndex -= 1;
                }
                equip_sword.spriteName = pe_sb.Append("dg_sword_").Append(SwordSpriteIndex).ToString();
            }



            // In dungeons only equip_sword switches to the dungeon atlas, and the hand sprites
            // keep whatever atlas they had. Outside dungeons, counts of 100 and below use the
            // 1–100 atlas and 101 and above use the 101–130 atlas, applied to the sword and both
            // hand sprites.
            if (isDungeon)
            {
                equip_sword.atlas = GameManager.gm.atlas_sword_dungeon;
            }
            else if (SwordSpriteCount <= 100)
            {
                if (equip_sword != null)
                    equip_sword.atlas = GameManager.gm.atlas_sword_1_100;
                if (hand_r[0] != null)
                    hand_r[0].atlas = GameManager.gm.atlas_sword_1_100;
                if (hand_r[1] != null)
                    hand_r[1].atlas = GameManager.gm.atlas_sword_1_100;
            }
            else if (SwordSpriteCount >= 101)
            {
                if (equip_sword != null)
                    equip_sword.atlas = GameManager.gm.atlas_sword_101_130;
                if (hand_r[0] != null)
                    hand_r[0].atlas = GameManager.gm.atlas_sword_101_130;
                if (hand_r[1] != null)
                    hand_r[1].atlas = GameManager.gm.atlas_sword_101_130;
            }
        }
        // The head sprite is rebuilt on every call, whatever the slot, and GameManager.PlayerHead
        // runs after it is set.
        int headSpriteID = GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt();
        pe_sb.Remove(0, pe_sb.Length);
        pHead.spriteName = pe_sb.Append("head_").Append(headSpriteID).ToString();

        if(GameManager.gm != null)
        {
            GameManager.gm.PlayerHead();
        }

        // eqSprmake stays -1 unless a branch computes a rating. userData is the slot's flag and
        // wearData the worn-item number read from the database.
        int eqSprmake = -1;
        int userData = 0;
        int wearData = 0;

        switch(type)
        {
            case "hat":
                // The slot's flag in userData0 (entries 31 to 34 for hat, armor, gloves and shoes)
                // equal to 1 allows a worn item from userData17 to userData20. Any other value
                // goes straight to the level-based sprite.
                userData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",31));
                wearData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 0));
                if(userData == 1)
                {
                    // Worn hats are numbered from 1 but their sprite names from 0, hence wearData
                    // - 1: wearData 3 shows "cost_head_2". Zero or less falls back to the
                    // level-based hat.
                    if(wearData > 0)
                    {
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_hat[0].spriteName = pe_sb.Append("cost_head_").Append(wearData - 1).ToString();
                    }
                    else //1단계 착용
                    {
                        if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[0] > 0)
                        {
                            // Hat sprites use the rating as it is, without the + 1 the other slots
                            // add: level 25 gives rating 2 and sprite "hat_2".
                            eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[0]);
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_hat[0].spriteName = pe_sb.Append("hat_").Append(eqSprmake).ToString();
                        }
                        else
                        {
                            // Level 0 means no hat, and the sprite name "No" is set for that case.
                            equip_hat[0].spriteName = "No";
                        }
                    }
                }
                else //기본아이템
                {
                    if(GameDatabase.GetInstance().gInfoValue.mEquipLevel[0] > 0)
                    {
                        eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[0]);
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_hat[0].spriteName = pe_sb.Append("hat_").Append(eqSprmake).ToString();
                    }
                    else
                    {
                        equip_hat[0].spriteName = "No";
                    }
                }
                break;
            case "armor":
                userData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",32));
                wearData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData18", 0));
                if (userData == 1)
                {
                    // Any non-zero worn number applies. The body sprite uses wearData - 1 while
                    // the left and right pieces use wearData itself, so wearData 2 gives
                    // "cost_armor_1", "cost_armor_l_2" and "cost_armor_r_2".
                    if (wearData != 0)
                    {
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[0].spriteName = pe_sb.Append("cost_armor_").Append(wearData- 1).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[1].spriteName = pe_sb.Append("cost_armor_l_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[2].spriteName = pe_sb.Append("cost_armor_r_").Append(wearData).ToString();
                    }
                    else //1단계 착용
                    {
                        if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[1] > 0)
                        {
                            // Armor, gloves and shoes sprite numbers are the rating plus one:
                            // level 25 gives rating 2, so the pieces become "b_3", "bl_3" and
                            // "br_3".
                            eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[1])+1;
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_armor[0].spriteName = pe_sb.Append("b_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_armor[1].spriteName = pe_sb.Append("bl_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_armor[2].spriteName = pe_sb.Append("br_").Append(eqSprmake).ToString();
                        }
                        else
                        {
                            // At level 0, every entry of the armor array gets "No", however many
                            // entries it has.
                            for (int i = 0; i < equip_armor.Length; i++)
                            {
                                equip_armor[i].spriteName = "No";
                            }
                        }
                    }
                }
                else //기본아이템
                {
                    if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[1] > 0)
                    {
                        eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[1])+1;
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[0].spriteName = pe_sb.Append("b_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[1].spriteName = pe_sb.Append("bl_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_armor[2].spriteName = pe_sb.Append("br_").Append(eqSprmake).ToString();
                    }
                    else
                    {
                        for (int i = 0; i < equip_armor.Length; i++)
                        {
                            equip_armor[i].spriteName = "No";
                        }
                    }
                }
                break;
            case "gloves":
                userData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",33));
                wearData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData19", 0));
                if (userData == 1)
                {
                    if (wearData != 0)
                    {
                        // Worn gloves use wearData unchanged on all four pieces, unlike the hat
                        // and the armor body.
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[0].spriteName = pe_sb.Append("cost_gloves_hl_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[1].spriteName = pe_sb.Append("cost_gloves_uhl_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[2].spriteName = pe_sb.Append("cost_gloves_hr_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[3].spriteName = pe_sb.Append("cost_gloves_uhr_").Append(wearData).ToString();
                    }
                    else //1단계 착용
                    {
                        if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[2] > 0)
                        {
                            eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[2])+1;
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_gloves[0].spriteName = pe_sb.Append("hl_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_gloves[1].spriteName = pe_sb.Append("uhl_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_gloves[2].spriteName = pe_sb.Append("hr_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_gloves[3].spriteName = pe_sb.Append("uhr_").Append(eqSprmake).ToString();
                        }
                        else
                        {
                            equip_gloves[0].spriteName = "No";
                            equip_gloves[1].spriteName = "No";
                            equip_gloves[2].spriteName = "No";
                            equip_gloves[3].spriteName = "No";
                        }
                    }
                }
                else //기본아이템
                {
                    if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[2] > 0)
                    {
                        eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[2])+1;
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[0].spriteName = pe_sb.Append("hl_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[1].spriteName = pe_sb.Append("uhl_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[2].spriteName = pe_sb.Append("hr_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_gloves[3].spriteName = pe_sb.Append("uhr_").Append(eqSprmake).ToString();
                    }
                    else
                    {
                        equip_gloves[0].spriteName = "No";
                        equip_gloves[1].spriteName = "No";
                        equip_gloves[2].spriteName = "No";
                        equip_gloves[3].spriteName = "No";
                    }
                }
                break;
            case "shoes":
                userData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",34));
                wearData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData20", 0));
                if (userData == 1)
                {
                    if (wearData != 0)
                    {
                        // Worn shoes also use wearData unchanged; entries 0 and 2 both get a
                        // "cost_shoes_f_" name.
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[0].spriteName = pe_sb.Append("cost_shoes_f_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[1].spriteName = pe_sb.Append("cost_shoes_ufl_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[2].spriteName = pe_sb.Append("cost_shoes_f_").Append(wearData).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[3].spriteName = pe_sb.Append("cost_shoes_ufr_").Append(wearData).ToString();
                    }
                    else //1단계 착용
                    {
                        if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[3] > 0)
                        {
                            eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[3])+1;
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_shoes[0].spriteName = pe_sb.Append("f_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_shoes[1].spriteName = pe_sb.Append("ufl_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_shoes[2].spriteName = pe_sb.Append("f_").Append(eqSprmake).ToString();
                            pe_sb.Remove(0, pe_sb.Length);
                            equip_shoes[3].spriteName = pe_sb.Append("ufr_").Append(eqSprmake).ToString();
                        }
                        else
                        {
                            // Shoes at level 0 get fixed default sprite names instead of "No".
                            equip_shoes[0].spriteName = "f";
                            equip_shoes[1].spriteName = "r_l_1";
                            equip_shoes[2].spriteName = "f";
                            equip_shoes[3].spriteName = "l_l_1";
                        }
                    }
                }
                else //기본아이템
                {
                    if (GameDatabase.GetInstance().gInfoValue.mEquipLevel[3] > 0)
                    {
                        eqSprmake = EquipmentRating(GameDatabase.GetInstance().gInfoValue.mEquipLevel[3])+1;
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[0].spriteName = pe_sb.Append("f_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[1].spriteName = pe_sb.Append("ufl_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[2].spriteName = pe_sb.Append("f_").Append(eqSprmake).ToString();
                        pe_sb.Remove(0, pe_sb.Length);
                        equip_shoes[3].spriteName = pe_sb.Append("ufr_").Append(eqSprmake).ToString();
                    }
                    else
                    {
                        equip_shoes[0].spriteName = "f";
                        equip_shoes[1].spriteName = "r_l_1";
                        equip_shoes[2].spriteName = "f";
                        equip_shoes[3].spriteName = "l_l_1";
                    }
                }
                break;
        }
    }


    /// <summary>
    /// Maps an equipment level to a tier in steps of ten, where each multiple of ten closes the
    /// tier below it. Levels under 10 give 0, levels 10 to 99 take the first digit, 100 gives 10,
    /// and levels above 100 take the first two digits. The switch then lowers exact multiples of
    /// ten up to 150 by one. Examples: 9 → 0, 10 → 1 − 1 = 0, 37 → 3, 100 → 9, 101 → 10, 125 → 12.
    /// For levels 1 to 159 this equals (lv - 1) / 10 in integer division.
    /// </summary>
    int EquipmentRating(int lv)
    {
        int eqlevel = 0;
        if (lv >= 10)
        {
            if (lv <= 99)
            {
                eqlevel = int.Parse(lv.ToString().Substring(0, 1));
            }
            else if (lv == 100)
            {
                eqlevel = 10;
            }
            else if (lv > 100)
            {
                eqlevel = int.Parse(lv.ToString().Substring(0, 2));
            }
        }
        else { eqlevel = 0; }
        switch (lv)
        {
            case 10:
            case 20:
            case 30:
            case 40:
            case 50:
            case 60:
            case 70:
            case 80:
            case 90:
            case 100:
            case 110:
            case 120:
            case 130:
            case 140:
            case 150:
                eqlevel--;
                break;
        }
        return eqlevel;
    }
}
