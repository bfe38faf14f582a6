using UnityEngine;

/// <summary>
/// City info popup. cIdx indexes city_state, and cCity is the 1-based city number. All three fields
/// must be set before enabling.
/// </summary>
public class CityInfoView : MonoBehaviour
{
    public int cIdx;
    public int cCity;
    public int cLevel;

    [SerializeField] private UISprite cityIcon;                         // 해당 도시의 스프라이트.
    [SerializeField] private UILabel  info_lvName;                      // 도시 이름 + 건물 단게 정보.
    [SerializeField] private UILabel  info_text;                       // 도시 설명.

    [SerializeField] private Transform RootcButton;                     // 도시 무급 활성화 버튼.
    [SerializeField] private CityButtonMng cButton_FreeProduced_Noti;   // 도시 무급 활성화 버튼. 
    private Vector3[] ButtonPos = new Vector3[] {(Vector3)new Vector2(45f, -205f), (Vector3)new Vector2(0f, -205f)}; // 도시 무급 활성화 버튼 위치.
    [SerializeField] private UISprite  bg_freeProd_push;                // 도시 무급 온오프 버튼 배경.
    [SerializeField] private UILabel   txt_freeProd_push;               // 도시 무급 온오프 버튼 Text.

    /// <summary>
    /// Resetting here means a later enable without new values closes the popup at once.
    /// </summary>
    void OnDisable()
    {
        cIdx   = 0;
        cCity  = 0;
        cLevel = 0;
    }

    void OnEnable () {
        // A non-positive city number closes the popup before anything reads city data.
        if (cCity <= 0) {
            GameManager.gm.POPUP_CLOSE(this.gameObject);
            return;
        }

        bool freeBool = CityAbility.getInstance().FreeProducedCity(cCity);    // 해당 도시에서 무급 도시가 활성화 되어있는가?
        if (freeBool)
        {
            // 202. FreeProduce Notied Push 버튼 on, off 상태 확인.
            GameManager.StringBuilderRemove();                                // StringBuilder 비우기.                                                  
            // One key per city, e.g. city 5 uses "cityProduc5". FpPushOnOff builds the same key.
            string strKey = GameManager.sb.Append("cityProduc").Append(cCity).ToString();       // cCity. 해당 도시번호 OFF, ON.
            // GetString returns an empty string for a missing key, so the first view stores "ON"
            // as the default.
            if (PlayerPrefs.GetString(strKey) == string.Empty) {                 // 아무 설정이 없다면 기본 옵션으로 ON.
                PlayerPrefs.SetString(strKey, "ON");
            }
            
            string prodNunzero = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[209].Replace("\\n", "\n");
            GameManager.StringBuilderRemove();                                // StringBuilder 비우기.                                                  
            // The label shows etc_string 209 followed by the raw stored "ON" or "OFF".
            txt_freeProd_push.text = GameManager.sb.Append(prodNunzero).Append(PlayerPrefs.GetString(strKey)).ToString();   // 제로타임 프로덕션 텍스트. ON, OFF.
            // 제로타임 프로덕션 버튼 세팅.
            if (PlayerPrefs.GetString(strKey) == "ON")
            {
                bg_freeProd_push.spriteName = "main3_07";        // 알림 메시지 켜기.
            }
            else if (PlayerPrefs.GetString(strKey) == "OFF")
            {
                bg_freeProd_push.spriteName = "main-copy_61";    // 알림 메시지 끄기.
            }    
        }

        CityViewSetData(); // 해당 도시 정보 에이블시 갱신.
	}

    //========== ***** Pop Up View Function ***** ==========//

    // ~ Set Data ~
    public void CityViewSetData()
    {
        // 해당 도시의 스프라이트를 현재 건물 레벨에 맞게 변경
        GameManager.StringBuilderRemove();  // StringBuilder 비우기.
        // The icon sprite is named city number, dash, level section, e.g. "5-" + section.
        string citySp = GameManager.sb.Append(cCity).Append("-").Append(GameManager.CityMng.CityBuildingChangeLevelSection(cLevel)).ToString();
        cityIcon.spriteName = citySp;
        cityIcon.MakePixelPerfect();        // 1:1 픽셀.

        // 현재 도시가 무급 도시 설정되어있는지
        bool freeBool = CityAbility.getInstance().FreeProducedCity(cCity);
        if (freeBool == false)
        {
            // Without the free-production button, the root sits at x 45. With it, the root sits at
            // x 0.
            RootcButton.localPosition = ButtonPos[0];
            NGUITools.SetActive(cButton_FreeProduced_Noti.gameObject, false);       // 버튼 알림 off.
        }
        else
        {
            RootcButton.localPosition = ButtonPos[1];
            NGUITools.SetActive(cButton_FreeProduced_Noti.gameObject, true);        // 버튼 알림 on.
        }

        // 도시 이름
        // 0. cityIdx는 popup으로 띄울때 city mng에서 넘겨준 데이터 사용해서 표시
        string strCreate = string.Empty;                                        // 신설 도시 표기용 문구
        // cIdx must be a valid index into city_state.
        bool nbool = GameManager.CityMng.city_state[cIdx].createBool;        // 신설 도시일 경우 표기

        // 활성화되지 않은 도시는 (신설) 표기함.
        if (nbool) {
            strCreate = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[215];
        }

		// city_list is 0-based while cCity is 1-based.
		string strName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1];       // 도시 이름.
        GameManager.StringBuilderRemove();                                      // StringBuilder 비우기.
		info_lvName.text = GameManager.sb.Append("Lv").Append(cLevel).Append(", ").Append(strName).Append(strCreate).ToString();

        // This changes the field after the name label has used it. The ability text and max count
        // below use the lowered value. The decrement lasts until OnDisable, so calling this method
        // again lowers it again.
        if ( nbool ) { cLevel--; }          // 도시가 생성하지 않았을 경우 도시 레벨 -1 (건물 레벨 값 오류때문임)
        
        // 도시 설명
        string nStrText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[203].Replace("\\n", "\n");            // '\n' 0x0A 로 변환.

        string nStrTxt = GameManager.CityMng.ReturnCityAbility(cIdx, cCity, cLevel).Replace("\\n", "\n");                           // 도시 버프 정보.

        if (freeBool)   // 202. 무급 스토리
        {
            int bst = 0;
			
			int cur_count = CityAbility.getInstance().FreeProgucedCount(cCity);
			int max_count = CityAbility.getInstance().FreeProducedMaxCount(cCity, cLevel);
			
			// Only cities 5–7 read a bonus from userData21 entries 1–3, and other cities show 0.
			// int.Parse throws FormatException on non-numeric data.
			switch (cCity)
			{
				case 5: bst = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 1)); break;
				case 6: bst = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 2)); break;
				case 7: bst = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 3)); break;
			}
			
			string str_txt = GameDatabase.EtcStringLoad("etc_string", 528);
			// The placeholders are filled in the order bonus, current count, max count.
			string[] str_var = new string[] { bst.ToString(), cur_count.ToString(), max_count.ToString() };
			string str_provz = GameDatabase.GetInstance().StringChangeInput(str_txt, str_var);

			GameManager.StringBuilderRemove();
           	// The Replace runs on the joined text, so literal "\n" sequences from either part
           	// become line breaks.
           	nStrTxt = GameManager.sb.Append(nStrTxt).Append("\n").Append(str_provz).ToString().Replace("\\n", "\n");
        }

        GameManager.StringBuilderRemove();
        info_text.text = GameManager.sb.Append(nStrText).Append(nStrTxt).ToString();      // 해당 도시 내용 스토리들 나열.
    }

    // ~ 102. FreeProduced Push On, Off 해당 도시의 Notified 설정 ~
    public void FpPushOnOff()
    {
        // Does nothing for cities without free production.
        if ( CityAbility.getInstance().FreeProducedCity(cCity) ) {    // 해당 도시 무급 활성화 되어있는가?
            GameManager.StringBuilderRemove();                        // StringBuilder 비우기.   
            string strKey = GameManager.sb.Append("cityProduc").Append(cCity).ToString();  // cCity. 해당 도시번호 OFF, ON.

            // Toggles ON to OFF and OFF to ON. An empty or any other stored value becomes ON.
            string str_num = "ON";
            if (PlayerPrefs.GetString(strKey) == "ON") {
                str_num = "OFF";
            }
            else if (PlayerPrefs.GetString(strKey) == "OFF") {
                str_num = "ON";
            }
            else if (PlayerPrefs.GetString(strKey) == string.Empty || (PlayerPrefs.GetString(strKey) != "ON" && PlayerPrefs.GetString(strKey) != "OFF")) {
                str_num = "ON";
            }
            PlayerPrefs.SetString(strKey, str_num);

            string nStrValueGet = PlayerPrefs.GetString(strKey);
            string prodNunzero = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[209].Replace("\\n", "\n");
            GameManager.StringBuilderRemove();                                // StringBuilder 비우기.   
            txt_freeProd_push.text = GameManager.sb.Append(prodNunzero).Append(nStrValueGet).ToString();   // 제로타임 프로덕션 텍스트. ON, OFF.

            // 제로타임 프로덕션 버튼 세팅.
            if (nStrValueGet == "ON") {
                bg_freeProd_push.spriteName = "main3_07";        // 알림 메시지 켜기.
                // Turning ON schedules the push. Turning OFF cancels the notification whose id is
                // the city number.
                GameManager.CityMng.CityFreeProducPush(cCity);   // 무급 도시 제로 타임 프로덕션.
            }
            else if(nStrValueGet == "OFF") {
                bg_freeProd_push.spriteName = "main-copy_61";    // 알림 메시지 끄기.
                LocalNotification.CancelNotification(cCity);     // 무급 도시 알림 푸쉬 취소.
            }
        }
    }
}
