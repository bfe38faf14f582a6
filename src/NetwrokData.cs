/*
 * Holds three singleton data classes, LoginData, SkillInfoData and StatInfo, each created lazily
 * by getInstance on the first call and reused afterward. Their setters write the received JSON to
 * the Unity log and assign nothing. NetwrokData is an empty MonoBehaviour.
 */
using Boomlagoon.JSON;
using System.Security.Cryptography;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


/// <summary>
/// 접속관련
/// </summary>
public class NetwrokData : UnityEngine.MonoBehaviour
{
    public NetwrokData()
    {
    }
}
public class LoginData
{
    /// <summary>
    /// Static field shared by all callers; it stays null until getInstance first runs.
    /// </summary>
    private static LoginData _loginData = null;
    public static LoginData getInstance()
    {
        if (_loginData == null)
        {
            _loginData = new LoginData();
        }
        return _loginData;
    }

    public string mIdx;
    public string mNickname;
    public string mBattleNum;
    public string mBattleCoin;
    public string mOldRank;


    /// <summary>
    /// Only logs js; mIdx and the other fields keep their current values.
    /// </summary>
    public void SetLoginData(JSONObject js)
    {
        Debug.Log("JS : " + js.ToString());
    }


}
public class SkillInfoData
{
    private static SkillInfoData _skillInfoData = null;
    public static SkillInfoData getInstance()
    {
        if (_skillInfoData == null)
        {
            _skillInfoData = new SkillInfoData();
        }
        return _skillInfoData;
    }

    public void SetSkillInfoData(JSONObject js)
    {
        Debug.Log("JS : " + js.ToString());
    }
}

public class StatInfo
{
    private static StatInfo _statInfoData = null;
    public static StatInfo getInstance()
    {
        if (_statInfoData == null)
        {
            _statInfoData = new StatInfo();
        }
        return _statInfoData;
    }

    public void SetStatInfoData(JSONObject js)
    {
        Debug.Log("JS : " + js.ToString());
    }
}
