/*
 * Shows one finished making job when its panel is re-enabled. It fills the name, rating color,
 * icon and a rating-sized outline frame. When the stored result is success, it opens the result
 * popup, closes itself and shows the illustration after 0.3 s; after that it refreshes the making
 * lists.
 */
using UnityEngine;

public class MakingMng : MonoBehaviour
{
    int MakingNumber;
    public int makingNumber
    {
        get { return MakingNumber; }
        set { MakingNumber = value; }
    }
    public MakingResult mResult;
    public MakingProgressState mkProg_state;
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel mk_name;
    [SerializeField]
    UISprite mk_rt_box;
    private float ProgressValue1 = 100f;
    private float ProgressValue2;
    [SerializeField]
    UIProgressBar success_Bar;
    [SerializeField]
    GameObject success_Thumb;
    [SerializeField]
    UIProgressBar fail_Bar;
    [SerializeField]
    GameObject fail_Thumb;
    [SerializeField]
    float succ_ProgMAX;
    [SerializeField]
    float fail_ProgMAX;
    private bool MkUpdate;
    private bool MkResult;

    private bool frist;

    void OnEnable()
    {
        // The first enable only sets frist; the panel is filled from the second enable on, by
        // which time makingNumber has been set.
        if(frist == true)
        {
            mk_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[makingNumber];
            mk_name.color = GameManager.making_popup.rating_color[int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[makingNumber])];
            GameManager.StringBuilderRemove();
            string sprName = GameManager.sb.Append("mkSpr_").Append(makingNumber).ToString();
            icon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sprName)[0];
            icon.MakePixelPerfect();

            int rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[makingNumber]);
            GameManager.StringBuilderRemove();
            // The outline sprite number is the rating plus 2, so rating 1 gives "illust_outline3".
            string sprName1 = GameManager.sb.Append("illust_outline").Append(rating + 2).ToString();
            mk_rt_box.spriteName = sprName1;

            int width = 276;
            // Ratings 1 and 2 give width 286 and rating 3 gives 290; rating 0 and any other value
            // keep 276.
            switch (rating)
            {
                case 0:
                    width = 276;
                    break;
                case 1:
                    width = 286;
                    break;
                case 2:
                    width = 286;
                    break;
                case 3:
                    width = 290;
                    break;
            }
            mk_rt_box.SetDimensions(width, 70);

            if (mResult == MakingResult.Result_SUCCESS)
            {
                Result();
                // Invoke calls the method by name, so renaming Illust would break this call
                // silently.
                Invoke("Illust", 0.3f);
            }
            GameManager.making_popup.m_init.MakingListStart();          // 경험 재료 수량 변경
            GameManager.gm.making_InDt.MakingPastComplete();
        }
        frist = true;
    }

    private void Result()
    {
        GameManager.gm.MakingResultCreate();
        GameManager.making_RsltInfo.ResultData(makingNumber, 0, MkResult,"old");
        // The result is reset before the popup opens so that a later enable does not show the same
        // result again.
        mResult = MakingResult.None;
        GameManager.gm.POPUP_OPEN(GameManager.making_RsltInfo.gameObject);
        GameManager.gm.POPUP_CLOSE(this.gameObject, 0);
    }

    private void Illust()
    {
        GameManager.gm.IllustType("making", true);
    }

    void Disable()
    {
        mResult = MakingResult.None;
    }

}
