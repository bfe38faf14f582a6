using UnityEngine;

/// <summary>
/// Boss collection list screen. It builds the star total and fills the drag panel.
/// </summary>
public class BossCollectionInit : MonoBehaviour
{
    [SerializeField]     private UIDraggablePanel2 uPanel2;       // 드래그패널2 이며 cUIscrollListBase 함수 다 사용 가능.

    public BossCollectionDetail bc_detail;                        // 몬스터 리스트 디테일.
    [SerializeField] private UILabel nowHaveStars;                           // 몬스터 리스트 보유 별 화면.

    private bool first = false;
    /// <summary>
    /// Bosses the collection.
    /// </summary>
    /// <param name="idx">Index.</param>
    public void DetailBossCollection(int idx)
    {
        // mIdx must be assigned before POPUP_OPEN, because the detail popup reads it in OnEnable.
        bc_detail.mIdx = idx;
        GameManager.gm.POPUP_OPEN(bc_detail.gameObject);
    }

    // 몬스터 리스트를 Enable 할 때 적용 되는 데이터
    void OnEnable()
    {
        // first starts false and is only set inside this branch, so the list is rebuilt on every
        // enable.
        if ( first ) {
            first = true;
        }
        else {
            int haveStar = 0;
            int emptyStar = 0;

            int bClrCount = MonsterClass.BossCollectionCount();

            for (int i = 0; i < bClrCount; i++) {
                int map_num  = i % 5;                   // 몬스터 번호
                int map_rot = i / 5;                  // 몬스터 구간 번호
                int mapper_rot = MonsterClass.BossMapRotGet(map_rot);
                int bOnOff = MonsterClass.BossCollectionClearCheck(mapper_rot, map_num);

                // Each entry is worth its section + 1 stars. For example, ten entries total 5×1 +
                // 5×2 = 15, split between have and empty.
                if (bOnOff == 0) { emptyStar += (map_rot + 1); }      // 소유하지 않은 별 카운트.
                else if (bOnOff == 1) { haveStar += (map_rot + 1); }  // 소유하고 있는 별 카운트.
            }

            string str_tmp = GameDatabase.EtcStringLoad("etc_string", 473);
            string[] strSpl = new string[] { haveStar.ToString(), emptyStar.ToString() };

            // The etc_string 473 placeholders take have first, then empty.
            nowHaveStars.text = GameDatabase.GetInstance().StringChangeInput(str_tmp, strSpl);

            ///////////// --- DraggablePanel2 Scripts Call ---
            uPanel2.Init(bClrCount, delegate(UIListItem item, int index) {
                // Each panel item must carry a BossCollectionInfo component.
                BossCollectionInfo elem = item.Target.GetComponent<BossCollectionInfo>();
                elem.SetData(index);
            });
            ///////////// --- DraggablePanel2 Scripts Call ---

            Invoke("Reposition", 0.1f);
        }
    }
    // 몬스터 리스트 케릭터 위치 초기화 
    void Reposition()
    {
        // Called by name through Invoke 0.1 s after Init, so renaming it breaks that call.
        uPanel2.UpdateCurrentPosition();
    }
}
