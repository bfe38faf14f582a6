/*
 * Shows one illustration card and, on the first card, the collection totals. A locked card (unlock
 * count 0) shows a placeholder sprite, hidden stars and question marks. An unlocked card shows its
 * image, one star per rating point and its unlock count.
 */
using UnityEngine;

public class PlayerInfoIllust : MonoBehaviour {

	[SerializeField]
	private UILabel allCntTitle;
	[SerializeField]
	private UILabel allCntBnsPerc;
	[SerializeField]
	private UILabel[] label_info;

	[SerializeField]
	private UISprite[] sprite_info;
	[SerializeField]
	private UISprite[] sprite_star;

	[SerializeField]
	private IllustrationButton illb;

	// 일러스트레이터 ID
	[SerializeField]
	private int number = -1;

    


	/// <summary>
	/// When number is still -1, it is taken from the GameObject's name and then kept for later
	/// enables.
	/// </summary>
	private void OnEnable()
	{


		if(number == -1)
		{
			// An object named "5" gets number 4 and passes 5 to the button's idx.
			number = int.Parse(gameObject.name) - 1;
			illb.idx = number + 1;
		}
		
	
		
		int myUnlockData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5",number));
		// 인게임 일러스트레이터 개별 정보에 필요한 번호.
		int num = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[(number +1)]);

        // Only card 0 writes the totals: the sum over 152 entries of unlock count times star
        // rating, shown in both labels.
        if (number == 0)
        {
            int tot_grade = 0;

            for (int i = 0; i < 152; ++i)
            {
                tot_grade = tot_grade + (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i)) * int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[(i + 1)]));
            }

            string illust = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[420 + 11];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            allCntTitle.text = GameManager.sb.Append(illust).Append(tot_grade).ToString();

            string oneSec = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[420 + 10];
            string mat = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            allCntBnsPerc.text = GameManager.sb.Append(oneSec).Append(tot_grade).Append(mat).ToString();
        }

		if(myUnlockData == 0)
		{	

			sprite_info[0].spriteName = "illustNone";
			for(int i=0; i< sprite_star.Length; ++i)
			{
				sprite_star[i].alpha = 0;
			}

			label_info[0].text = string.Empty;
			label_info[1].text = "? ? ? ? ?";
		}
		else
		{
			int getIlluID = number + 1;

            // 100회 이상 소멸 시 이미 해금했지만 IG++ 오버헤드로 안나오는거 수정
            int[] forPwdList = IllustratorClass.f100_dKey;
            int[] ever2List = IllustratorClass.f200_dKey;

            bool twice;
            twice = false;

            // A card listed in f200_dKey shows the image of the f100_dKey entry at the same
            // position. Otherwise fEver5_dKey is searched and mapped into f100_dKey the same way,
            // so f100_dKey needs at least as many entries as either list. Example: if f200_dKey[2]
            // equals number, the sprite is f100_dKey[2] + 1.
            for (int i = 0; i < ever2List.Length; ++i)
            {
                int g = ever2List[i] + 1;

                if (g == number + 1)
                {
                    getIlluID = forPwdList[i] + 1;
                    twice = true;
                    break;
                }
            }

            if (!twice)
            {
                int[] ever4List = IllustratorClass.fEver5_dKey;

                for (int i = 0; i < ever4List.Length; ++i)
                {
                    int g = ever4List[i] + 1;

                    if (g == number + 1)
                    {
                        getIlluID = forPwdList[i] + 1;
                        break;
                    }
                }
            }


			sprite_info[0].spriteName = getIlluID.ToString(); ;
			// Stars whose index is below the rating are shown, so a rating of 3 on five stars
			// shows stars 0 to 2.
			for(int i=0; i< sprite_star.Length; ++i)
			{
				if(i < num)//체크한 별개수보다 0부터 5까지 올라가며
				{
					sprite_star[i].alpha = 1;
				}
				else
				{
					sprite_star[i].alpha = 0;
				}
			}

			GameManager.sb.Remove(0,GameManager.sb.Length);
			label_info[0].text = GameManager.sb.Append("x").Append(myUnlockData).ToString();
			label_info[1].text = string.Empty;
		}
	}
}
