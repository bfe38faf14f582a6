using UnityEngine;

/// <summary>
/// Costume level-up result popup. cType and cIdx must be set before SetData.
/// </summary>
public class ChoCostumeLevelUpInfo : MonoBehaviour
{
    [SerializeField] private UISprite iCon;                                      // 코스튬 스프라이트.
    [SerializeField] private UILabel bef_hp;                                    // 코스튬 레벨업 전 체력 표기.
    [SerializeField] private UILabel aft_hp;                                    // 코스튬 레벨업 후 체력 표기.
    [SerializeField] private UILabel bef_abi;                                   // 코스튬 레벨업 전 능력 표기.
    [SerializeField] private UILabel aft_abi;                                   // 코스튬 레벨업 후 능력 표기.
    [SerializeField] private UILabel level;                                     // 코스튬 레벨업 정도 표기.
    [SerializeField] private GameObject eff;                                    // 코스튬 레벨업 후 사라지는 연기.
    [SerializeField] private GameObject close;                                  // 코스튬 팝업창 닫기 버튼.

    /// <summary>
    /// cType indexes resCostumeAtlasPref and frontName_str, so both need an entry for each type.
    /// </summary>
    public int cType;                                                          // 코스튬 타입. (0~2)
    public int cIdx;                                                          // 코스튬 인덱스.

    // 코스튬 정보 설정하기.
    public void SetData()
    {
        iCon.atlas = GameManager.gm.mCostumeTapInfo.resCostumeAtlasPref[cType];   // 코스튬 아틀라스 설정.

        // 충돌방지 StringBuilder 비우기.
        GameManager.StringBuilderRemove();
        // The sprite name is the type prefix followed by cIdx, e.g. prefix + "3".
        string spName = GameManager.sb.Append(GameManager.gm.mCostumeTapInfo.frontName_str[cType]).Append(cIdx).ToString();   // 코스튬 스프라이트 이름 설정.
        iCon.spriteName = spName;                                                // 코스튬 스프라이트 설정 이미지 변경.
        iCon.MakePixelPerfect();
        
        int cLvNum = CostumeData.ChoCostumeLevel(cType, cIdx);                    // 코스튬 실제 레벨정보 가져오기.

        // 충돌방지 StringBuilder 비우기.
        GameManager.StringBuilderRemove();
        level.text = GameManager.sb.Append("LEVEL ").Append(cLvNum).ToString();                         // 코스튬 레벨업 정도표기.

        // 레벨업 된 코스튬.
        object[] charObj = CostumeData.ChoCostumeViewHpTolerance(cType + 1, cIdx + 1);  // UI에 표기할 체력 강화 정보 가져오기. (Obj[0] => Hp, Obj[1] => Ability)
        string stnHp     = GameManager.ConvertMoneyToString(charObj[0].ToString());     // 체력 정보 표기용 문자열 변환.
        GameManager.StringBuilderRemove();
        aft_hp.text = GameManager.sb.Append("HP +").Append(stnHp).ToString();           // 코스튬 강화된 체력 표시.

        // N2 gives two decimals with group separators under the current culture, e.g. 1234.5
        // becomes "1,234.50".
        string nStr = ((float)charObj[1]).ToString("N2");                               // 업데이트 된 능력치 표기.
		string nCost = CostumeData.ChoCostumeTypeAbility(cType);                        // Ability의 쿨타임, 전투력, 체력 설정.
        string[] spStr = new string[] { nStr };                                         // Ability 스트링 사유 설정.
        aft_abi.text = GameDatabase.GetInstance().StringChangeInput(nCost, spStr);      // 해당 코스튬 돋보기 Ability 최신화 화면 표시.

        // At level 1 or below there is no earlier level, so the before values show as zero.
        if ( cLvNum > 1 ) {           // 해당 코스튬이 초기화 상태라면 패스.
            // 강화전 코스튬.
            object[] charObj2 = CostumeData.ChoCostumeViewBeforeHpTolerance(cType + 1, cIdx + 1);  // UI에 표기할 체력 강화 정보 가져오기. (Obj[0] => Hp, Obj[1] => Ability)
            string stnHp_pof = GameManager.ConvertMoneyToString(charObj2[0].ToString());     // 체력 정보 표기용 문자열 변환.
            GameManager.StringBuilderRemove();                                                // StringBuilder 비우기.
            bef_hp.text = GameManager.sb.Append("HP +").Append(stnHp_pof).ToString();           // 코스튬 강화된 체력 표시.

            string nStr_pof = ((float)charObj2[1]).ToString("N2");                               // 업데이트 된 능력치 표기.
			string nCost_pof = CostumeData.ChoCostumeTypeAbility(cType);                        // Ability의 쿨타임, 전투력, 체력 설정.
            string[] spStr_pof = new string[] { nStr_pof };                                         // Ability 스트링 사유 설정.
            bef_abi.text = GameDatabase.GetInstance().StringChangeInput(nCost_pof, spStr_pof);      // 해당 코스튬 돋보기 Ability 최신화 화면 표시.
        }
        else {
            // 강화전 코스튬.
            bef_hp.text = "HP +0";

            // This is a plain "0", not "0.00", so the before text differs in format from the after
            // text.
            string nStr_pof = "0";
            string nCost_pof = CostumeData.ChoCostumeTypeAbility(cType);
            string[] spStr_pof = new string[] { nStr_pof };                                   // Ability 스트링 사유 설정.
            bef_abi.text = GameDatabase.GetInstance().StringChangeInput(nCost_pof, spStr_pof);
        }


        // 업그레이드 할 때 스프라이트 변경
        NGUITools.SetActive(eff, true);
        // The close button stays hidden until CloseOn runs 0.5 s later. It is invoked by name.
        NGUITools.SetActive(close, false);
        Invoke("CloseOn", 0.5f);
    }

    private void CloseOn()
    {
        NGUITools.SetActive(close, true);
    }
}
