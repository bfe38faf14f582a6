/*
 * Fills the detail panel for one owned family entry, chosen by its position in
 * FamilyClass.json_sv_data_family. The server record supplies the level, p level and field-use
 * state, and FamilyInfo supplies the name, rating and ability text. From these the panel shows
 * damage, attack speed, rating, collection progress and the ability. It then looks for a set that
 * contains this family, shows its three members with worn, reached or locked status, and points
 * each member button at that member's f_idx.
 */
using UnityEngine;
using NGUIExtension;
using Boomlagoon.JSON;
using System;
using System.Collections.Generic;

//==========================
public class aFamilyDetail : MonoBehaviour
//==========================
{
    //f_null / locked_f / f_idx 상세정보 확인

    [SerializeField]
    private UILabel l_f_lv_name;
    [SerializeField]
    private UILabel l_f_sub_name;
    [SerializeField]
    private UISprite s_f_icon;
    [SerializeField]
    private UILabel l_f_rating;
    [SerializeField]
    private UILabel l_f_ever_lv;
    [SerializeField]
    private UIProgressBar pBar_f;
    [SerializeField]
    private UILabel l_f_count;

    [SerializeField]
    private UILabel l_f_dmg;
    [SerializeField]
    private UILabel l_f_spd;
    [SerializeField]
    private UILabel l_f_ability;
    [SerializeField]
    private ButtonMng b_f_field_setting;
    [SerializeField]
    private Color[ ] c_rating_color;


    [SerializeField]
    private UILabel l_set_get_field;
    [SerializeField]
    private UISprite s_set_get_field_icon;
    [SerializeField]
    private UISprite s_set_get_field_bg;

    [SerializeField]
    private UISprite[ ] s_f_set_icon;
    [SerializeField]
    private UILabel[ ] l_f_set_lv_name;
    [SerializeField]
    private UILabel[ ] l_f_set_wear;
    [SerializeField]
    private UILabel l_f_set_ability;




    [SerializeField]
    private UISprite s_atk_bg_icon;
    [SerializeField]
    private ButtonMng[ ] bt_detail_slot;
    [SerializeField]
    private UISprite s_rating_txt_bg;
    [SerializeField]
    private UISprite s_rating_icon_bg;

    //==========================
    public void SetData( int idx )      //aImageFamily 클래스에서 클릭시 주입함
    //==========================
    {
        // The button carries the record's position in json_sv_data_family, not f_idx.
        b_f_field_setting.etcNumber = idx;      //aFamilyCreate에 주입을 시켜주기 위한 변수
        // Server values are stored as strings and parsed with int.Parse, which throws on text that
        // is not a number.
        JSONObject object_sv = FamilyClass.json_sv_data_family[ idx ].Obj;  //자신의 가족 정보
        int f_idx = int.Parse( object_sv[ "f_idx" ].Str );                  //그곳에서 f_idx
        int f_level = int.Parse( object_sv[ "f_level" ].Str );              //그곳에서 변경된 level
        int f_level_max = 200;                                              //max 레벨 => 200
        int f_change_level = int.Parse( object_sv[ "f_p_level" ].Str );;    //그곳에서 변경된 환생 레벨
        int f_change_max = 10;                                              //max 환생 레벨 => 10


        JSONObject object_js = FamilyClass.FamilyInfo( f_idx );             //json에 있는 가족 정보
        string f_name = object_js[ "f_name" ].Str;                          //그곳에서 name
        string f_sub_name = object_js[ "f_sub_name" ].Str;                  //그곳에서 sub_name
        int f_rating = int.Parse( object_js[ "f_rating" ].Str );            //그곳에서 f_rating
        float f_def_power = ( float )object_js[ "f_def_ability" ].Number;   //그곳에서 f_def_ability

        // f_use is optional; when it is absent, the field button's text, icon and color keep
        // whatever an earlier call set. Value 0 shows string 492 on white, and any other value
        // shows 493 on red.
        if (object_sv.ContainsKey( "f_use" ))
        {
            int f_use = int.Parse( object_sv[ "f_use" ].Str );
            if (f_use == 0)
            {
                l_set_get_field.text = GameDatabase.EtcStringLoad( "etc_string", 492 );
                s_set_get_field_icon.spriteName = "f_raffel_bat_1";
                s_set_get_field_bg.color = Color.white;
            }
            else
            {
                l_set_get_field.text = GameDatabase.EtcStringLoad( "etc_string", 493 );
                s_set_get_field_icon.spriteName = "f_raffel_bat_2";
                s_set_get_field_bg.color = Color.red;
            }
        }

        GameManager.StringBuilderRemove( );
        // For example, level 15 and name "Ari" give "Lv15, Ari".
        l_f_lv_name.text = GameManager.sb.Append( "Lv" ).Append( f_level ).Append( ", " ).Append( f_name ).ToString( );
        GameManager.StringBuilderRemove( );
        l_f_sub_name.text = f_sub_name;
        GameManager.StringBuilderRemove( );
        s_f_icon.spriteName = GameManager.sb.Append( f_idx ).ToString( );
        s_f_icon.MakePixelPerfect();

        GameManager.StringBuilderRemove( );
        // This uses the same "_e_c" sprite that aFamilyCharacterMng assigns as atk_end_name.
        s_atk_bg_icon.spriteName = GameManager.sb.Append( f_idx ).Append( "_e_c" ).ToString( );
        s_atk_bg_icon.MakePixelPerfect( );

        long fmyDmg = GameDatabase.GetInstance( ).gInfoValue.mFamilyDmg[ f_idx ];
        string etcs = GameDatabase.EtcStringLoad( "etc_string", 359 );
        GameManager.StringBuilderRemove( );
        // Shows the base damage from mFamilyDmg[f_idx], formatted by ConvertMoneyToString and
        // placed after string 359.
        l_f_dmg.text = GameManager.sb.Append( etcs ).Append( GameManager.ConvertMoneyToString( fmyDmg.ToString( ) ) ).ToString( );

        //===f_speed==========================
        //기종별 f_rating(0~4) 랭크와 f_level(1~200)으로 나타내는 공격시간
            float f_speed = FamilyClass.FmyAttackSpeed( f_rating, f_level );
            // FmyAttackSpeed is the same value stored as f_atk_f_spd in the field; it is inverted
            // here for display, so 0.5 becomes "2.000" with N3, followed by "h/s".
            f_speed = 1f / f_speed;

        string etcs2 = GameDatabase.GetInstance( ).gInfoValue.GetTxtFileData( "etc_string" )[ 382 ];// 382 attack_speed = 공격 속도:
        GameManager.StringBuilderRemove( );
        l_f_spd.text = GameManager.sb.Append( etcs2 ).Append( f_speed.ToString( "N3" ) ).Append( "h/s" ).ToString( );
        //===========================================

        string f_Alpha = FamilyClass.FamilyRatingAbphabet( f_rating );
        string rating_s = GameDatabase.EtcStringLoad( "etc_string", 489 );          //489	f1_detail_rating_txt	등급: {v1}
        string[ ] f_rating_s = new string[ ] { f_Alpha };
        // StringChangeInput fills the {v1} placeholder with the rating letter.
        string f_rating_S = GameDatabase.GetInstance( ).StringChangeInput( rating_s, f_rating_s );
        l_f_rating.text = f_rating_S;
        // c_rating_color is indexed by the rating number, so it needs an entry for every rating
        // that can occur.
        l_f_rating.color = c_rating_color[ f_rating ];
        s_rating_txt_bg.color = c_rating_color[ f_rating ];

        GameManager.StringBuilderRemove( );
        // The sprite name is "rating_" followed by the letter returned by FamilyRatingAbphabet.
        s_rating_icon_bg.spriteName = GameManager.sb.Append( "rating_" ).Append( f_Alpha ).ToString( );
        s_rating_icon_bg.MakePixelPerfect( );

        string ever_lv_s = GameDatabase.EtcStringLoad( "etc_string", 490 );    //490	f1_detail_ever_txt	누적 환생: {v1}
        string[ ] ever_lv_s2 = new string[ ] { f_change_level.ToString( ) };
        string ever_lv_S2 = GameDatabase.GetInstance( ).StringChangeInput( ever_lv_s, ever_lv_s2 );
        l_f_ever_lv.text = ever_lv_S2;

        string f_ability_txt = object_js[ "f_ability_txt" ].Str; //<== json의 최초 어빌리티 정보  <<------
        // The ability text comes from the static family data and is not adjusted for level.
        l_f_ability.text = f_ability_txt;
        //==========================================


        //이미지 count 가족 카운트
        int[ ] nowFindFamily = FamilyClass.aNowCountState( object_sv, object_js );     //ImageFamily
        // aNowCountState gives [current, required], or null when the count is at its maximum. For
        // example, [3, 10] shows "3/10" with the bar at 0.3; the float casts keep integer division
        // from turning that into 0.
        if (nowFindFamily != null)
        {
            GameManager.StringBuilderRemove( );
            l_f_count.text = GameManager.sb.Append( nowFindFamily[ 0 ] ).Append( "/" ).Append( nowFindFamily[ 1 ] ).ToString( );
            pBar_f.value = ( float )nowFindFamily[ 0 ] / ( float )nowFindFamily[ 1 ];
        }
        else
        {
            l_f_count.text = "MAX";
            pBar_f.value = 1;
        }


        //screen s_f_set_icon[ ]
        JSONObject json_set_ext = null;
        // Finds a set whose comma list contains f_idx; break leaves only the inner loop, so if
        // several sets match, the last one wins.
        for (int ix = 0; ix < FamilyClass.json_family_set.Length; ix++)
        {
            string[ ] sl_f_idx = FamilyClass.json_family_set[ ix ].Obj[ "set_f_idx" ].Str.Split( ',' );
            for (int jx = 0; jx < sl_f_idx.Length; jx++)
            {
                int sl_f = int.Parse( sl_f_idx[ jx ] );
                if (f_idx == sl_f)
                {
                    json_set_ext = FamilyClass.json_family_set[ ix ].Obj;
                    break;
                }
            }
        }
        if (json_set_ext != null)
        {
            l_f_set_ability.text = json_set_ext[ "set_ability_text" ].Str;
            List<int[ ]> set_kk = FamilyClass.SetList( );
            string[ ] set_f_idx = json_set_ext[ "set_f_idx" ].Str.Split( ',' );
            // Swaps this family into position 0 so it shows first; for example, "4,7,9" with f_idx
            // 9 becomes "9,7,4".
            for (int j = 0; j < set_f_idx.Length; j++)
            {
                if (f_idx.ToString( ) == set_f_idx[ j ])
                {
                    string sw = set_f_idx[ 0 ];
                    set_f_idx[ 0 ] = f_idx.ToString( );
                    set_f_idx[ j ] = sw.ToString( );
                    break;
                }
            }
            // setWear, s_f_set_icon, bt_detail_slot and the label arrays are filled by list
            // position, so a set list longer than three entries runs past them.
            bool[ ] setWear = new bool[ 3 ];
            for (int i = 0; i < set_f_idx.Length; i++)
            {
                int set_f_Idx = int.Parse( set_f_idx[ i ] );
                s_f_set_icon[ i ].spriteName = set_f_Idx.ToString( );
                s_f_set_icon[ i ].MakePixelPerfect( );
                // Each member button is tagged FamilyDetailChangeInfo and given that member's
                // f_idx.
                bt_detail_slot[ i ].bt = ButtonTag.FamilyDetailChangeInfo;
                bt_detail_slot[ i ].etcNumber = set_f_Idx;
                JSONObject set_js = FamilyClass.FamilyInfo( set_f_Idx );
                string set_f_name = set_js[ "f_name" ].Str;
                for (int j = 0; j < set_kk.Count; j++)
                {
                    // In SetList entries, [1] is f_idx and [3] is the level; a match marks the
                    // member as worn and shows "Lv{level}, name" with string 496.
                    int[ ] l = set_kk[ j ];
                    int f_SetIdx = l[ 1 ];
                    if (set_f_Idx == f_SetIdx)
                    {
                        int set_f_level = l[ 3 ];
                        setWear[ i ] = true;
                        GameManager.StringBuilderRemove( );
                        l_f_set_lv_name[ i ].text = GameManager.sb.Append( "Lv" ).Append( set_f_level ).Append( ", " ).Append( set_f_name ).ToString( );
                        string weara = GameDatabase.EtcStringLoad( "etc_string", 496 );   //496	f4_back_slot_wear	장착
                        l_f_set_wear[ i ].text = weara.ToString( );
                    }
                }
                if (setWear[ i ])
                    continue;
                // A member that is not worn is looked up with GetEverLevel. A value of -1 shows
                // only its name with string 498, and any other value shows that level with string
                // 497.
                int everlevel = FamilyClass.GetEverLevel( set_f_Idx );
                if (everlevel != -1)
                {
                    GameManager.StringBuilderRemove( );
                    l_f_set_lv_name[ i ].text = GameManager.sb.Append( "Lv" ).Append( everlevel ).Append( ", " ).Append( set_f_name ).ToString( );
                    string reara = GameDatabase.EtcStringLoad( "etc_string", 497 );   //497	f4_back_slot_lock	해제
                    l_f_set_wear[ i ].text = reara.ToString( );
                }
                else
                {
                    string cleara = GameDatabase.EtcStringLoad( "etc_string", 498 );
                    GameManager.StringBuilderRemove( );
                    l_f_set_lv_name[ i ].text = GameManager.sb.Append( set_f_name ).ToString( );
                    l_f_set_wear[ i ].text = cleara.ToString( );  //498	f4_back_slot_clear	해제됨
                }
            }
            // The set ability text turns yellow only when all three members are worn; otherwise it
            // is white.
            if (setWear[ 0 ] && setWear[ 1 ] && setWear[ 2 ])    //전체 원하는것은 false 가 있는지 확인!
            {
                l_f_set_ability.color = Color.yellow;
            }
            else
            {
                l_f_set_ability.color = Color.white;
            }
        }
        else
        {
            // With no set, the three buttons get ButtonTag.None, the member labels are emptied,
            // the icons get "No", and the ability shows string 495.
            bt_detail_slot[ 0 ].bt = ButtonTag.None;
            bt_detail_slot[ 1 ].bt = ButtonTag.None;
            bt_detail_slot[ 2 ].bt = ButtonTag.None;
            for (int i = 0; i < l_f_set_lv_name.Length; i++)
            {
                l_f_set_lv_name[ i ].text = string.Empty;
                l_f_set_wear[ i ].text = string.Empty;
                s_f_set_icon[ i ].spriteName = "No";
            }
            l_f_set_ability.text = GameDatabase.EtcStringLoad( "etc_string", 495 );  //495 f4_normal_ability	일반 조건
        }
    }
}
