using UnityEngine;

// 드레그 패널2 함수 사용.
public class BossCollectionInfo : cUIScrollListBase
{
    // 스프라이트
    [SerializeField]     private UISprite sprite_iCon_Boss;                      // 보스 스프라이트.

    // 주사위
    [SerializeField]     private UISprite sprite_BossCost;                       // 보스 코스트 스프라이트.
    [SerializeField]     private Transform head_cost_trn;                        // 코스트 스프라이트 트랜스폼.
    [SerializeField]     private Vector3[] head_cost_scl;                        // 코스트 스프라이트 로컬 크기.
    [SerializeField]     private Vector3[] head_cost_pos;                        // 코스트 스프라이트 로컬 위치.
    [SerializeField]     private UILabel uilabel_StarCount;                      // 코스트 스프라이트 라벨.
    [SerializeField]     private UILabel uilabel_qstnMark;                       // 코스트 ? 표시 라벨.

    [SerializeField]  private int map_num, map_num2; // 몬스터 번호와 몬스터 구간 번호.

    [SerializeField]  private int     mp_rot;                                   // 스프라이트 클리어 유무 2, Get : 1, Empty : 0.
    [SerializeField]  private int     bClrList_idx;                             // 빈 칸 넘버.
    [SerializeField]  private int     onOff;                                    // 그림판 온오프 체크.
    [SerializeField]  private int     t_bKey_rot;
    /// <summary>
    /// Called by the drag panel with the list index. Every visible element is rewritten here except
    /// colours and the "?" label, which change only when the clear check returns 0 or 1.
    /// </summary>
    public void SetData(int idx)                     // 드레그 스크롤뷰 패널 관련 함수.
    {
        bClrList_idx = idx;                                      // 몬스터 리스트 빈 칸 인덱스 저장.
        // Five entries per section: idx 7 gives map_num 2, map_num2 1 and "x2".
        map_num      = idx % 5;                                                 // 몬스터 번호
        map_num2     = idx / 5;                                                 // 몬스터 구간 번호

        // 몬스터 이미지.
        GameManager.StringBuilderRemove();
        sprite_iCon_Boss.spriteName = GameManager.sb.Append("monster_").Append(map_num).Append("_20").ToString();
        sprite_iCon_Boss.MakePixelPerfect();                                      // 스프라이트 사이즈 최신화.

        int starCollect = idx / 5 + 1;                                             // 몬스터 구간에 따른 획득 별 갯수. (보스리스트는 0부터 시작)
        GameManager.StringBuilderRemove();
        uilabel_StarCount.text = GameManager.sb.Append("x").Append(starCollect).ToString();  // 몬스터 구간에 따른 획득 별 갯수.

        GameManager.StringBuilderRemove();                                                   // StringBuilder 비우기.
        string spCost = GameManager.sb.Append(map_num2).Append("_").Append(map_num + 1).ToString();        // 인덱스_몬스터젠 구간 번호 7개 순차대로.
        sprite_BossCost.spriteName = spCost;                                                 // 보스 코스트 스프라이트 이름으로 스프라이트 교체.
        sprite_BossCost.MakePixelPerfect();                                                  // 스프라이트 사이즈 조정.
        // map_num is 0–4, so both arrays need five entries.
        head_cost_trn.localScale    = this.head_cost_scl[map_num];                          // Cost SpriteHead 크기.
        head_cost_trn.localPosition = this.head_cost_pos[map_num];                          // Cost SpriteHead 위치.

        // The section number is mapped through BossMapRotGet before the clear check.
        int mapper_rot = MonsterClass.BossMapRotGet(map_num2);    // 스프라이트 클리어 유무 2, Get : 1, Empty : 0.
        mp_rot         = mapper_rot;                              // 구간 킵.

        // A result of 1 shows the entry in white and makes it clickable. A result of 0 blacks it
        // out with "?". Any other value leaves colours and the label as the previous call set
        // them.
        int bOnOff = MonsterClass.BossCollectionClearCheck(mapper_rot, map_num);
        onOff      = bOnOff;
        if (bOnOff == 1) {
            sprite_iCon_Boss.color = Color.white;         // 몬스터 스프라이트 백지화
            sprite_BossCost.color  = Color.white;         // 몬스터 코스트 스프라이트 백지화
            uilabel_qstnMark.text = string.Empty;
        }
        else if (bOnOff == 0) {
            sprite_iCon_Boss.color = Color.black;         // 몬스터 스프라이트 묵지화.
            sprite_BossCost.color  = Color.black;         // 몬스터 코스트 스프라이트 묵지화.
            uilabel_qstnMark.text = "?";
        }
    }

    // 스프라이트 위에 BoxCollider 있어서 그걸로 OnClick 사용.
    void OnClick()
    {
        // Passes the same index SetData received. The detail popup redoes the %5 and /5 split, so
        // both must use the same layout.
        if (onOff == 1) {
            GameManager.gm.bClr_init.DetailBossCollection(bClrList_idx);      // 상세 팝업 열기.
        }
    }
}
