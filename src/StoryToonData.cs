/*
 * Tracks which meter-distance story chapters have been opened, using one EncryptedPlayerPrefs
 * integer per threshold. Each key is "meterstory" plus the meter value, and a value of 1 means
 * opened while 0 means not yet. The thresholds 200, 500, 1000, 2500, 5000 and 10000 map in order
 * to chapters 1 to 6. Query methods turn a meter reading into the threshold or chapter to show,
 * StoryOpenChapterSave marks one opened and reports to the server, and MyHighMeterStorySkip
 * rewrites all the flags at once. StorySpriteIdx and ChapterMaxTexture supply a chapter's pages.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
///  스토리툰 대한 리스트를 가지고있는 클래스입니다.
/// </summary>
/// 
public class StoryToonData {

	static StoryToonData m_StoryToonData;

	/// <summary>
	/// These are the six chapter thresholds. Only MyHighMeterStorySkip reads this array; the other
	/// methods spell out the same values in their own branches, so a change here does not reach
	/// them.
	/// </summary>
	public int[] StoryMeterCheck = new int[6] {200,500,1000,2500,5000,10000};

	public StoryToonData(){
	}

	//싱글톤
	public static StoryToonData GetInstance(){
		if (m_StoryToonData == null) {
			m_StoryToonData = new StoryToonData ();
		}
		return m_StoryToonData;
	}


	/// <summary>
	/// Sets every threshold's flag from the given best distance and also clears flags above it. For
	/// example, 1200 sets 200, 500 and 1000 to 1 and sets 2500, 5000 and 10000 to 0.
	/// </summary>
	public void MyHighMeterStorySkip (int mi_meter) {
		for (int s=0; s<StoryMeterCheck.Length; s++) {
			// The shared GameDatabase.sb is emptied on each pass so that one key's text does not
			// run into the next.
			GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
			string temp = GameDatabase.sb.Append ("meterstory").Append (StoryMeterCheck[s]).ToString ();
			if(mi_meter >= StoryMeterCheck[s]) {
				EncryptedPlayerPrefs.SetInt (temp, 1);
			} else {
				EncryptedPlayerPrefs.SetInt (temp, 0);
			}
		}
	}

	/// <summary>
	/// Flips this meter's flag from 0 to 1 and only then sends user and map info, so a repeat call
	/// for an opened chapter sends nothing. The key is built from any meter value, not just the six
	/// thresholds.
	/// </summary>
	public void StoryOpenChapterSave(int meter){
        GameManager.StringBuilderRemove ();
		string temp = GameManager.sb.Append ("meterstory").Append (meter).ToString ();
		if (EncryptedPlayerPrefs.GetInt (temp) == 0) {
			EncryptedPlayerPrefs.SetInt (temp, 1);

			NetworkManager.Instance.UserInfoSender();
			NetworkManager.Instance.MapInfoUpdateSender ();
		}
	}

	/// <summary>
	/// Picks the highest threshold strictly below the meter and returns it only while that chapter
	/// is unopened; lower thresholds are never checked. For example, 2600 checks 2500, but exactly
	/// 2500 checks 1000, and 200 or less returns -1 at once.
	/// </summary>
	public int StoryMeterJumpCheck(int _meter){
		int _s = 0;
		int i = 0;
		if (_meter > 10000) {
			i = 10000;
		} else if (_meter > 5000) {
			i = 5000;
		} else if (_meter > 2500) {
			i = 2500;
		} else if (_meter > 1000) {
			i = 1000;
		} else if (_meter > 500) {
			i = 500;
		} else if (_meter > 200) {
			i = 200;
		} else {
			return -1;
		}
		// The key for the single chosen threshold is built on GameDatabase.sb, which is emptied
		// first.
		GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
		_s = EncryptedPlayerPrefs.GetInt (GameDatabase.sb.Append ("meterstory").Append(i).ToString ());
		if (_s == 0) {
			return i;
		}
		return -1;

	}

	/// <summary>
	/// Returns the next threshold strictly above the meter if its flag is 0, and -1 otherwise. For
	/// example, 600 checks meterstory1000, and exactly 500 also checks 1000. Exactly 10000 matches
	/// no branch and returns -1, as does any meter above it.
	/// </summary>
	public int StoryMeterInterval(int _meter) {
        if (_meter > 10000)
        {
            return -1;
        }
        else if (_meter < 200)
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory200") == 0)
            {
                  return 200;
            }
        } 
        else if (_meter < 500) 
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory500") == 0)
            {
                return 500;
            }
        } 
        else if (_meter < 1000) 
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory1000") == 0)
            {
                return 1000;
            }
        } 
        else if (_meter < 2500) 
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory2500") == 0)
            {
                return 2500;
            }
        } 
        else if (_meter < 5000) 
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory5000") == 0)
            {
                return 5000;
            }
        } 
        else if (_meter < 10000) 
        {
            if (EncryptedPlayerPrefs.GetInt("meterstory10000") == 0)
            {
                return 10000;
            }
        }
        return -1;
    }

    public int StoryOpenChapter(int _meter){
        // Maps an exact threshold to chapter 1 to 6 only while that chapter is unopened. Any
        // stored flag other than 0, and any meter that is not a threshold, gives -1.
        switch (_meter)
        {
            case 200:
                if (EncryptedPlayerPrefs.GetInt("meterstory200") == 0)
                {
                    return 1;
                }
                else { return -1; }
            case 500:
                if (EncryptedPlayerPrefs.GetInt("meterstory500") == 0)
                {
                    return 2;
                }
                else { return -1; }
            case 1000:
                if (EncryptedPlayerPrefs.GetInt("meterstory1000") == 0)
                {
                    return 3;
                }
                else { return -1; }
            case 2500:
                if (EncryptedPlayerPrefs.GetInt("meterstory2500") == 0)
                {
                    return 4;
                }
                else { return -1; }
            case 5000:
                if (EncryptedPlayerPrefs.GetInt("meterstory5000") == 0)
                {
                    return 5;
                }
                else { return -1; }
            case 10000:
                if (EncryptedPlayerPrefs.GetInt("meterstory10000") == 0)
                {
                    return 6;
                }
                else { return -1; }
            default:
                return -1;
        }
    }


	//옵션에서 확인시 사용하기 위한 함수
    public int OptionStoryOpenChapter(int _meter)
    {
        // Mirrors StoryOpenChapter for the options screen, returning a chapter number only when
        // its flag is exactly 1, so this lists the opened chapters instead of the pending ones.
        switch (_meter)
        {
            case 200:
                if (EncryptedPlayerPrefs.GetInt("meterstory200") == 1)
                {
                    return 1;
                }
                else { return -1; }
            case 500:
                if (EncryptedPlayerPrefs.GetInt("meterstory500") == 1)
                {
                    return 2;
                }
                else { return -1; }
            case 1000:
                if (EncryptedPlayerPrefs.GetInt("meterstory1000") == 1)
                {
                    return 3;
                }
                else { return -1; }
            case 2500:
                if (EncryptedPlayerPrefs.GetInt("meterstory2500") == 1)
                {
                    return 4;
                }
                else { return -1; }
            case 5000:
                if (EncryptedPlayerPrefs.GetInt("meterstory5000") == 1)
                {
                    return 5;
                }
                else { return -1; }
            case 10000:
                if (EncryptedPlayerPrefs.GetInt("meterstory10000") == 1)
                {
                    return 6;
                }
                else { return -1; }
            default:
                return -1;
        }
    }

    /// <summary>
    /// Returns {sprite, section}, with sprite numbers running on across chapters from 0 to 23.
    /// Chapters 1 and 2 accept sections 0 to 6, chapter 3 accepts 0 to 7, and chapters 4 to 6
    /// accept 0 to 3. For example, chapter 3 with section 5 gives {10, 5}. A negative or
    /// out-of-range section, or an unknown chapter, returns null.
    /// </summary>
    public int[] StorySpriteIdx(int _chapter, int _now_sIdx)
    {
        int[] sprite_Idx = new int[2];
        if (_now_sIdx < 0)
        {
            return null;
        }
        else
        {
            sprite_Idx[1] = _now_sIdx;
            switch (_chapter)
            {
                case 1:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 0;
                            break;
                        case 1:
                            sprite_Idx[0] = 0;
                            break;
                        case 2:
                            sprite_Idx[0] = 1;
                            break;
                        case 3:
                            sprite_Idx[0] = 1;
                            break;
                        case 4:
                            sprite_Idx[0] = 2;
                            break;
                        case 5:
                            sprite_Idx[0] = 3;
                            break;
                        case 6:
                            sprite_Idx[0] = 3;
                            break;
                        default:
                            return null;
                    }
                    break;
                case 2:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 4;
                            break;
                        case 1:
                            sprite_Idx[0] = 5;
                            break;
                        case 2:
                            sprite_Idx[0] = 5;
                            break;
                        case 3:
                            sprite_Idx[0] = 6;
                            break;
                        case 4:
                            sprite_Idx[0] = 6;
                            break;
                        case 5:
                            sprite_Idx[0] = 7;
                            break;
                        case 6:
                            sprite_Idx[0] = 7;
                            break;
                        default:
                            return null;
                    }
                    break;
                case 3:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 8;
                            break;
                        case 1:
                            sprite_Idx[0] = 8;
                            break;
                        case 2:
                            sprite_Idx[0] = 9;
                            break;
                        case 3:
                            sprite_Idx[0] = 9;
                            break;
                        case 4:
                            sprite_Idx[0] = 10;
                            break;
                        case 5:
                            sprite_Idx[0] = 10;
                            break;
                        case 6:
                            sprite_Idx[0] = 11;
                            break;
                        case 7:
                            sprite_Idx[0] = 11;
                            break;
                        default:
                            return null;
                    }
                    break;
                case 4:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 12;
                            break;
                        case 1:
                            sprite_Idx[0] = 13;
                            break;
                        case 2:
                            sprite_Idx[0] = 14;
                            break;
                        case 3:
                            sprite_Idx[0] = 15;
                            break;
                        default:
                            return null;
                    }
                    break;
                case 5:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 16;
                            break;
                        case 1:
                            sprite_Idx[0] = 17;
                            break;
                        case 2:
                            sprite_Idx[0] = 18;
                            break;
                        case 3:
                            sprite_Idx[0] = 19;
                            break;
                        default:
                            return null;
                    }
                    break;
                case 6:
                    switch (_now_sIdx)
                    {
                        case 0:
                            sprite_Idx[0] = 20;
                            break;
                        case 1:
                            sprite_Idx[0] = 21;
                            break;
                        case 2:
                            sprite_Idx[0] = 22;
                            break;
                        case 3:
                            sprite_Idx[0] = 23;
                            break;
                        default:
                            return null;
                    }
                    break;
                default:
                    sprite_Idx = null;
                    break;
            }
        }

        return sprite_Idx;
    }

	//스토리툰 색션별로 다음봐야하는 색션값을 반환해준다.(미터값을 가져오면 색션0~5value)
	public int StoryNextMeter(int meter){
		// Steps forward one threshold. 10000 has no next threshold, and any value that is not a
		// threshold also gives -1.
		switch(meter){
		case 200 : return 500;
		case 500 : return 1000;
		case 1000 : return 2500;
		case 2500 : return 5000;
		case 5000 : return 10000;
		}
		return -1;
	}
	//스토리툰 색션별로 전에 봤던 스토리툰 색션을 반환한다.
	public int StoryBackMeter(int meter){
		// Steps back one threshold. 200 is the first and returns -1, as does any value that is not
		// a threshold.
		switch(meter){
		case 200 : return -1;
		case 500 : return 200;
		case 1000 : return 500;
		case 2500 : return 1000;
		case 5000 : return 2500;
		case 10000 : return 5000;
		}
		return -1;
	}
	//해당되는 챕터의 총 텍스쳐 이미지 갯수를 확인한다.
	public int ChapterMaxTexture(int _chapter){
		// Loads the language-specific meterstory text asset once and caches the parsed JSON on
		// GameDatabase, so later calls for any chapter skip the load.
		if(GameDatabase.GetInstance ().J_StoryText == null) {
			TextAsset ta = Resources.Load<TextAsset>(GameDatabase.GetInstance().TextAssetLanguageName("meterstory"));
			GameDatabase.GetInstance ().J_StoryText  = JSONObject.Parse (ta.text);
		}
		JSONObject story_text = GameDatabase.GetInstance ().J_StoryText;
		int maxNum = -1;
		// Walks consecutive string keys "0", "1" and so on under the chapter's entry and returns
		// the last index present, which is the page count minus one. For example, keys 0 to 6 stop
		// the loop at i = 7 and return 6, and a missing key "0" returns -1.
		for (int i=0; i<100; i++) {
			if(story_text [_chapter.ToString ()].Obj[i.ToString()] == null){
				maxNum = i-1;
				break;
			}
		}
		return maxNum;
	}

}
