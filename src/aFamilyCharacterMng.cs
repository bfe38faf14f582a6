/*
 * Sets up the family characters shown in the field slots, spins the six wheel transforms while the
 * map moves, and turns per-slot active and passive effect objects on and off. FieldFamilySetting
 * reads the slot table from FamilyClass and copies each used slot's level, speed, sprite names and
 * damage into the matching attack manager. IDX5_Start and IDX19_Start start timed boosts that
 * share one countdown, and Update ends both together when it runs out. Both the start and the end
 * of a boost call SettingFamilyDamage so that family damage is worked out again.
 */
using UnityEngine;
using NGUIExtension;
using ScottGarland;
using Boomlagoon.JSON;
using System.Collections.Generic;

//======================================================
public class aFamilyCharacterMng : MonoBehaviour
//======================================================
{
    /// <summary>
    /// Attack managers are indexed by the slot key fKey, while character sprites and effect objects
    /// are indexed by f_use - 1, the 1-based value stored in the slot.
    /// </summary>
    [SerializeField]
    private aFamilyAttackMng[] aFmy_atk_mng;
    [SerializeField]
    private UISprite[] aFmyChrt;
    [SerializeField]
    private Transform[ ] f_whell;
    [SerializeField]
    private GameObject[] Active_Effect;
    [SerializeField]
    private GameObject[] Passive_Effect;

    //==============================
    //IDX = 5
    public bool bAtv_IDX_5_bool = false;
    /// <summary>
    /// One countdown is shared by the IDX 5 and IDX 19 boosts, so starting either boost resets the
    /// time left for both.
    /// </summary>
    public float bAtv_IDX_power_time = 0;
    public float bAtv_IDX_5_xp = 0;
    //IDX = 19
    public bool bAtv_IDX_19_bool = false;
    public float bAtv_IDX_19_xp = 0;

    //=================================================
    public void FieldFamilySetting( )
    //=================================================
    {
        // SettingSlot refreshes f_field_slot and slot_fKey before they are read, and slot_fKey[i]
        // must hold a key for every index up to the dictionary's count.
        FamilyClass.SettingSlot( );
        Dictionary<int, int[ ]> f_field_slot = FamilyClass.f_field_slot;
        int[ ] slot_fKey = FamilyClass.slot_fKey;

        for (int i = 0; i < f_field_slot.Count; i++)
        {
            int fKey = slot_fKey[ i ];
            int[ ] f_slot = f_field_slot[ fKey ];
            // Slot array layout: [0] is the 1-based use position (0 means the slot is empty), [1]
            // is f_idx, [2] is the level and [3] is the p level.
            int f_use = f_slot[ 0 ];
            if (f_use != 0)
            {
                int f_idx = f_slot[ 1 ];
                int f_level = f_slot[ 2 ];
                int f_p_lv = f_slot[ 3 ];

                GameManager.StringBuilderRemove( );
                // The shared builder is cleared before each use, otherwise the new text would be
                // added to the previous string; for example, f_idx 12 gives the sprite name "12".
                aFmyChrt[ f_use - 1 ].spriteName = GameManager.sb.Append( f_idx ).ToString( );

                aFmy_atk_mng[ fKey ].f_atk_f_use = f_use;
                aFmy_atk_mng[ fKey ].f_atk_f_idx = f_idx;
                aFmy_atk_mng[ fKey ].f_atk_f_level = f_level;
                aFmy_atk_mng[ fKey ].f_atk_f_p_level = f_p_lv;

                // Below level 100 the slot's passive effect is hidden; at 100 or above its current
                // state is left as it is.
                if (f_level < 100)
                    NGUITools.SetActive( Passive_Effect[ f_use - 1 ], false );
                //===================================================

                JSONObject jsonF = FamilyClass.FamilyInfo( f_idx );
                string f_name = jsonF[ "f_name" ].Str;
                int f_rating = int.Parse( jsonF[ "f_rating" ].Str );
                float gg = FamilyClass.FmyAttackSpeed( f_rating, f_level );

                aFmy_atk_mng[ fKey ].f_atk_f_spd = gg;

                GameManager.StringBuilderRemove( );
                // The sprite names are built from f_idx, so f_idx 12 gives "12_a", "12_e_f" and
                // "12_e_c".
                aFmy_atk_mng[ fKey ].atk_string = GameManager.sb.Append( f_idx ).Append( "_a" ).ToString( );

                GameManager.StringBuilderRemove( );
                aFmy_atk_mng[ fKey ].atk_throw_name = GameManager.sb.Append( f_idx ).Append( "_e_f" ).ToString( );

                GameManager.StringBuilderRemove( );
                aFmy_atk_mng[ fKey ].atk_end_name = GameManager.sb.Append( f_idx ).Append( "_e_c" ).ToString( );

                long fmyDmg = GameDatabase.GetInstance( ).gInfoValue.mFamilyDmg[ f_idx ];
                // The base damage for this f_idx is scaled by xSkl_family_x into a BigInteger, and
                // the manager's object is switched on before it receives that damage.
                BigInteger dmg = GameManager.gm.FamilyDamageSkillForBigInteger( fmyDmg, GameDatabase.GetInstance( ).gInfoValue.xSkl_family_x );
                NGUITools.SetActive( aFmy_atk_mng[ fKey ].gameObject, true );
                aFmy_atk_mng[ fKey ].ThrowAttackDamage( dmg );
            }
            else
                NGUITools.SetActive(aFmy_atk_mng[ fKey ].gameObject, false );
        }
    }

    //==============================
    private void LateUpdate( )
    //==============================
    {
        if (GameManager.gm.MapMove)
        {
            // Each wheel turns -20 degrees around Z every frame, so the spin speed follows the
            // frame rate; f_whell needs at least six entries.
            f_whell[ 0 ].Rotate( 0, 0, -20f );
            f_whell[ 1 ].Rotate( 0, 0, -20f );
            f_whell[ 2 ].Rotate( 0, 0, -20f );
            f_whell[ 3 ].Rotate( 0, 0, -20f );
            f_whell[ 4 ].Rotate( 0, 0, -20f );
            f_whell[ 5 ].Rotate( 0, 0, -20f );
        }
    }

    //======================================
    public void ActiveEffect(int slot_idx, string act_pas )
    //======================================
    {
        // slot_idx is 1-based and is checked only against the length of aFmy_atk_mng, not against
        // the effect arrays.
        if (slot_idx <= 0 || aFmy_atk_mng.Length < slot_idx)
            return;

        // "active" only ever turns its effect on; any string other than the three handled values
        // does nothing.
        if (act_pas == "active")
        {
            if( !Active_Effect[ slot_idx - 1 ].activeSelf )
                NGUITools.SetActive( Active_Effect[ slot_idx - 1 ], true );
        }
        else
        {
            switch (act_pas)
            {
                case "passive_on":
                    NGUITools.SetActive( Passive_Effect[ slot_idx - 1 ], true );
                    break;
                case "passive_off":
                    NGUITools.SetActive( Passive_Effect[ slot_idx - 1 ], false );
                    break;
            }
        }
    }








    //=======================================
    public void IDX5_Start( float xPrc, float tm = 10f )
    //=======================================
    {
        // The default duration is 10 seconds; the flag, timer and percentage are set first, and
        // then family damage is worked out again.
        bAtv_IDX_5_bool = true;
        bAtv_IDX_power_time = tm;
        bAtv_IDX_5_xp = xPrc;
        GameDatabase.GetInstance( ).gInfoValue.SettingFamilyDamage( );
    }

    //========================================
    public void IDX19_Start( float xPrc, float tm = 10f )
    //========================================
    {
        bAtv_IDX_19_bool = true;
        // This overwrites the shared timer, which also extends or shortens a running IDX 5 boost.
        bAtv_IDX_power_time = tm;
        bAtv_IDX_19_xp = xPrc;
        GameDatabase.GetInstance( ).gInfoValue.SettingFamilyDamage( );
    }

    //============================================
    private void Update( )   //이펙트 해제시간이 체크되는 함수(유지시간 종료!)
    //============================================
    {
        // The countdown is paused while a popup is open.
        if(GameManager.gm.nowPopup)
            return;

        if(bAtv_IDX_5_bool || bAtv_IDX_19_bool)
        {
            // For example, with tm 10 and a step of 0.02 each frame, the boosts end after 500
            // frames.
            bAtv_IDX_power_time -= Time.deltaTime * Time.timeScale;

            // On expiry both boosts are cleared together and their percentages set to zero, and
            // damage is worked out again only once.
            if(bAtv_IDX_power_time <= 0)
            {
                bAtv_IDX_5_bool = false;
                bAtv_IDX_19_bool = false;
                bAtv_IDX_power_time = 0;
                bAtv_IDX_5_xp = 0;
                bAtv_IDX_19_xp = 0;
                GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
            }
        }
    }

    //=======================================
    public void PassiveSlot( )   //패시브 스킬을 초기화 시켜주는 함수
    //=======================================
    {
        // Every passive effect is hidden before AbilitySetting runs.
        for (int i = 0; i < Passive_Effect.Length; i++)
        {
            NGUITools.SetActive( Passive_Effect[ i ], false );
        }

        aFamilyDatabase.AbilitySetting( );
    }
}
