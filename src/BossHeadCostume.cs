/*
 * Each time it is enabled, places, scales and picks the sprite for a boss head costume. An index
 * read from userData1 selects the position and scale entries, and together with the current boss
 * costume number it forms the sprite name, or "No" when the number is not positive.
 */
using UnityEngine;

public class BossHeadCostume : MonoBehaviour
{
    [SerializeField]
    private Transform bHeadCosTrans;
    [SerializeField]
    private Vector3[] bHeadCosScl;
    [SerializeField]
    private Vector3[] bHeadCosPos;

    [SerializeField]
    private UISprite bHeadCostume;
    private void OnEnable()
    {
        // The parsed value is used directly as an array index, so it must stay below the length of
        // both bHeadCosPos and bHeadCosScl.
        int Rotaion_Num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
        bHeadCosTrans.transform.localPosition = bHeadCosPos[Rotaion_Num];
        bHeadCosTrans.transform.localScale = bHeadCosScl[Rotaion_Num];


        int num = GameManager.gm.now_MonsterObjMng.returnBossHeadCosNum();
        if (num > 0)
        {
            string sNum = string.Empty;
            // The shared StringBuilder is cleared first; for example num 3 with index 0 gives the
            // sprite name "3_1".
            GameManager.sb.Remove(0, GameManager.sb.Length);
            sNum = GameManager.sb.Append(num).Append("_").Append(Rotaion_Num + 1).ToString();
            bHeadCostume.spriteName = sNum;
            bHeadCostume.MakePixelPerfect();
                
        }
        else
        {
            bHeadCostume.spriteName = "No"; 
        }
    }
}
