/*
 * Shows raffle results, one slot per entry in rfl_result. Each entry is an object array: [0] is
 * the int f_idx, [1] is "New" or "Old", [2] is "ever_up_ok" or another marker, and [3] is the new
 * ever level as an int when [2] is "ever_up_ok". For each entry it sets the icon, the NEW badge,
 * the ever-up text, the rating background and effect sprites, and the name. It also prepares the
 * detail button's etcNumber and etcString. Every UI array is indexed by result position, so each
 * needs at least as many elements as there are results.
 */
using UnityEngine;
using NGUIExtension;
using Boomlagoon.JSON;
using System.Security.Cryptography;
using System.Collections.Generic;

//============================
public class aFamilyRaffleResult : MonoBehaviour
//============================
{
    [SerializeField]
    private UILabel[ ] l_f_name;                    //모든 label process
    [SerializeField]
    private Color[ ] rating_color;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private UISprite[ ] rating_eff;                 //등급에 따른 원본 spriteName
    [SerializeField]
    private GameObject[ ] NewFamilyRaffle;          // NEW display disable
    [SerializeField]
    private UILabel[ ] EverUp;                      // 환생 달라진 숫자
    [SerializeField]
    private UISprite[ ] rating_bg;                  //등급에 따른 원본 spriteName
    [SerializeField]
    private ButtonMng[ ] raffle_detail;
    [SerializeField]
    private Transform[ ] f_icon_root = new Transform[ 4 ];
    private Vector2[ ] f_vtr2 = new Vector2[ ]
    {
        new Vector2(0,0)
    };
    [SerializeField]
    private List<UISprite> fIcon = new List<UISprite>( );

    //===================================================
    public void SetData( List<object[ ]> rfl_result )
    //===================================================
    {
        // The shared effect object is switched on once before the results are filled in.
        NGUITools.SetActive( effect, true );


        for (int i = 0; i < rfl_result.Count; i++)
        {
            //common
            JSONObject js = FamilyClass.FamilyInfo((int) rfl_result[i][0]);
            string f_sub_name = js["f_sub_name"].Str;
            int f_rating = int.Parse(js["f_rating"].Str);
            float f_def_ability = float.Parse(js["f_def_ability"].Str);
            //--------

            int a = ( int )rfl_result[ i ][ 0 ];
            // The detail button receives the index that GetFIDX_ResutnIdx returns for this f_idx,
            // not f_idx itself.
            raffle_detail[ i ].etcNumber = FamilyClass.GetFIDX_ResutnIdx( a );      //cpu를 덜 소진  json_detail[ i ]  <= f-idx

            GameManager.StringBuilderRemove( );
            fIcon[ i ].spriteName = GameManager.sb.Append( a ).ToString( );
            fIcon[ i ].MakePixelPerfect( );

            // A value other than "New" or "Old" leaves the badge in its previous state.
            if (( string )rfl_result[ i ][ 1 ] == "New")
            {
                NGUITools.SetActive( NewFamilyRaffle[ i ], true );
            }
            else if (( string )rfl_result[ i ][ 1 ] == "Old")
            {
                NGUITools.SetActive( NewFamilyRaffle[ i ], false );
            }

            if (( string )rfl_result[ i ][ 2 ] == "ever_up_ok")
            {
                int xorg = ( int )rfl_result[ i ][ 3 ];
                // The old and new levels fill string 530; for example, xorg 3 puts "2" and "3"
                // into the text.
                string[ ] fmity_raffl_s = new string[ ] { ( xorg - 1 ).ToString( ), xorg.ToString( ) };
                string etcs = GameDatabase.EtcStringLoad( "etc_string", 530 );
                EverUp[ i ].text = GameDatabase.GetInstance( ).StringChangeInput( etcs, fmity_raffl_s );

                // Reaching level 5 is marked "ever_up_5ok"; any other level is marked
                // "ever_up_5no".
                if (xorg == 5)
                {
                    raffle_detail[ i ].etcString = "ever_up_5ok";
                }
                else
                {
                    raffle_detail[ i ].etcString = "ever_up_5no";
                }
            }
            else
            {
                // Without an ever-up the marker is "ever_up_no" and the label is cleared, so text
                // from a previous result does not stay.
                raffle_detail[ i ].etcString = "ever_up_no";
                EverUp[ i ].text = string.Empty;
            }

            string f_Apha = FamilyClass.FamilyRatingAbphabet( f_rating );
            GameManager.StringBuilderRemove( );
            // The background uses the same "rating_" plus letter sprite name as the detail panel.
            rating_bg[ i ].spriteName = GameManager.sb.Append( "rating_" ).Append( f_Apha ).ToString( );

            GameManager.StringBuilderRemove( );
            // The effect sprite uses the "_e_c" name built from f_idx, the same one used for the
            // field and detail attack sprites.
            rating_eff[ i ].spriteName = GameManager.sb.Append( a ).Append( "_e_c" ).ToString( );
            rating_eff[ i ].MakePixelPerfect( );

            l_f_name[ i ].text = f_sub_name.ToString( );
        }
    }//SetData end
}//e class
