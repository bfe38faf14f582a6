/*
 * Keeps a singleton list of unreceived mail entries from server JSON and branches on the active
 * scene name. SetMailBoxList adds entries whose r_recieve is "0"; in the Game scene it skips r_idx
 * values already held, in Intro it appends without that check. Afterwards Game refreshes and opens
 * the mail UI and closes loading, while Intro moves on to DayDungeonInfo. SetMailBoxDelete removes
 * a claimed entry and requests the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;

public class MailBoxList
{
    private List<JSONObject> mMailBox = new List<JSONObject>();

    private static MailBoxList _mailboxList;

    public MailBoxList() { }

    public static MailBoxList getInstance()
    {
        if ( _mailboxList == null )
        {
            _mailboxList = new MailBoxList();
        }

        return _mailboxList;
    }

    public List<JSONObject> GetMailBoxList()
    {
        return mMailBox;
    }

    public void SetMailBoxList( JSONObject js )
    {
        JSONArray data = js["ReceiveList"].Array;

        for ( int j = 0; j < data.Length; j++ )
        {
            JSONObject obj = data[j].Obj;

            if ( obj["r_recieve"].Str.Equals( "0" ) )
            {
                if ( SceneManager.GetActiveScene().name == "Game" )
                {
                    bool boolean = false;

                    // Linear scan comparing r_idx as strings, so "5" and "05" count as different
                    // mails.
                    for ( int i = 0; i < mMailBox.Count; i++ )
                    {
                        if ( obj["r_idx"].Str == mMailBox[i]["r_idx"].Str )
                        {
                            boolean = true;
                            break;
                        }
                    }

                    // 우편 데이터가 중복되지 않았다면
                    if ( boolean == false )
                    {
                        mMailBox.Add( obj );
                    }
                }
                else if ( SceneManager.GetActiveScene().name == "Intro" )
                {
                    mMailBox.Add( obj );
                }
            }
        }


        // In any other scene nothing is added above and no follow-up call runs.
        if ( SceneManager.GetActiveScene().name == "Game" )
        {
            GameManager.gm.MailNotic();
            GameManager.gm.POPUP_TapList_OPEN( GameManager.gm.mailObject().gameObject );
            GameManager.gm.MailInitObjece().Init();
            GameManager.gm.LoadingClose();
        }
        else if ( SceneManager.GetActiveScene().name == "Intro" )
        {
            NetworkManager.Instance.DayDungeonInfo();
        }
    }

    /// <summary>
    /// Finds the first entry whose r_idx parses to the given value, passes its type and count to
    /// MailGetRewardResult, removes it, resets mGetIdx to -1 and requests a fresh list. No match
    /// does nothing.
    /// </summary>
    public void SetMailBoxDelete( int r_idx )
    {
        // 삭제해야할 우편 r_idx 가 mMailBox에 존재
        for ( int i = 0; i < mMailBox.Count; i++ )
        {
            if ( int.Parse( mMailBox[i]["r_idx"].Str ) == r_idx )
            {
                //  내가 획득할 보상의 갯수
                string r_num = mMailBox[i]["r_num"].Str;
                //  내가 획득할 보상의 아이템 타입
                string r_type = mMailBox[i]["r_type"].Str;

                GameManager.gm.MailGetRewardResult( r_type, r_num );

                mMailBox.RemoveAt( i );

                NetworkManager.Instance.mGetIdx = -1;

                NetworkManager.Instance.MailBoxListSender();

                // Breaking right after RemoveAt keeps the loop from reading indexes that shifted
                // down.
                break;
            }

        }
    }
}
