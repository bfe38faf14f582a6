using UnityEngine;

/// <summary>
/// Popup for an obtained boss piece. map_rot and map_num must be set before the object is enabled.
/// </summary>
public class BossCollectionFieldSuccess : MonoBehaviour
{
    /// <param name="map_num">   -> 몬스터 넘버 <param>
    /// <param name="map_rot">   -> 몬스터 구간 <param>

    // 몬스터 리스트 인덱스
    public int map_rot;
    public int map_num;

    [SerializeField]     private int bc_key;                   // 몬스터 리스트 키값.
    [SerializeField]     private int cost_key;                 // 주사위 스프라이트 키값.

    // 몬스터 리스트 보스 스프라이트
    [SerializeField]     private UISprite sprite_iCon_Boss;                      // 보스 스프라이트.

    // 몬스터 리스트 보스 주사위 스프라이트
    [SerializeField]     private UISprite sprite_BossCost;                       // 코스트 스프라이트.
    [SerializeField]     private Transform head_cost_trn;                        // 코스트 스프라이트 트랜스폼.
    [SerializeField]     private Vector3[] head_cost_scl;                        // 코스트 스프라이트 로컬 크기.
    [SerializeField]     private Vector3[] head_cost_pos;                        // 코스트 스프라이트 로컬 위치.
    [SerializeField]     private UILabel uilabel_StarCount;                      // 몬스터 별 표기 위한 라벨.
    [SerializeField]     private UILabel label_MonsterName;                      // 몬스터 이름 출력하기 위한 라벨.

    // 몬스터 리스트 Enable 할 때 적용 되는 데이터
    void OnEnable()
    {
        // A value of -1 in either field skips every update, so the popup keeps whatever it showed
        // last.
        if (map_rot == -1 || map_num == -1) { return; }

        // Order matters because cost_key is derived from bc_key.
        bc_key   = MonsterClass.BossCollectionKey(map_rot);       // 몬스터 데이터 베이스의 보스 그림맞추기 키값.
        cost_key = MonsterClass.BossClrtCostIdx(bc_key);          // 몬스터 데이터 베이스의 보스 그림맞추기 주사위 해상도 키값.

        // 몬스터 이미지.
        GameManager.StringBuilderRemove();
        sprite_iCon_Boss.spriteName = GameManager.sb.Append("monster_").Append(map_num).Append("_20").ToString();
        sprite_iCon_Boss.MakePixelPerfect();                                      // 스프라이트 사이즈 최신화.

        // When this returns null, only the cost sprite changes (to "No"). The boss icon is already
        // updated above, and the star label and name keep their old text.
        int[] abcd = MonsterClass.BossCollectionStar_Percent(map_rot, map_num);   // abcd[0] : 몬스터 넘버 빼기1 값.
                                                                                  // abcd[1] : 해당 몬스터 zone에 몬스터 퍼센트.
        if (abcd != null) {
            // The same starCollect also indexes boss_collection_name below, so that list needs
            // abcd[0] + 2 entries.
            int starCollect = abcd[0] + 1;                                            // 몬스터 구간에 따른 획득 별 갯수. (보스리스트는 0부터 시작)
            GameManager.StringBuilderRemove();
            uilabel_StarCount.text = GameManager.sb.Append("x").Append(starCollect).ToString();  // 몬스터 구간에 따른 획득 별 갯수.

            // 몬스터 보스 코스트.
            GameManager.StringBuilderRemove();                                                   // StringBuilder 비우기.
			// This prefix is cost_key, whereas the list and detail views use idx / 5.
			string spCost = GameManager.sb.Append(cost_key).Append("_").Append(map_num + 1).ToString();        // 인덱스_몬스터젠 구간 번호 7개 순차대로.
            sprite_BossCost.spriteName = spCost;                                                 // 보스 코스트 스프라이트 이름으로 스프라이트 교체.
            sprite_BossCost.MakePixelPerfect();                                                  // 스프라이트 사이즈 조정.
            // map_num indexes both arrays, so each needs at least map_num + 1 entries.
            head_cost_trn.localScale    = this.head_cost_scl[map_num];                          // Cost SpriteHead 크기.
            head_cost_trn.localPosition = this.head_cost_pos[map_num];                          // Cost SpriteHead 위치.

            // 몬스터 이름
            GameManager.StringBuilderRemove();                                                                      // StringBuilder 비우기.
            // Entry 20 of the monster name file must exist.
            string getMonName  = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("monster_name_map_").Append(map_num).ToString())[20];
            string[] str_split = new string[] { getMonName };                                                       // 몬스터 이름 설정.

            string starNum = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_collection_name")[starCollect]; // 몬스터 이름 리스트 Str,
            string stnNum = GameDatabase.GetInstance().StringChangeInput(starNum, str_split); // 스트링 변경 후 저장.

			// The text is the formatted boss name, then tap_text entry 183, then "!".
			string str_tmp = GameDatabase.EtcStringLoad("tap_text", 183);
			string stnMonNum;

			GameManager.StringBuilderRemove ();
			stnMonNum = GameManager.sb.Append (stnNum).Append (str_tmp).Append ("!").ToString ();

            label_MonsterName.text = stnMonNum;
        }
        else {
            sprite_BossCost.spriteName = "No";
        }
    }
    // 스프라이트 위에 BoxCollider 있어서 그걸로 OnClick 사용.
    void OnClick()
    {
        GameManager.gm.POPUP_CLOSE(this.gameObject);       // Popup Manager로 팝업 닫기.
    }
}
