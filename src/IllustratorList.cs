/*
 * Holds one shared dictionary from an int key to a single JSON object, reached through the lazily
 * created getInstance singleton.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;

public class IllustratorList
{
    Dictionary<int, JSONObject> mIllustratorDIc = new Dictionary<int, JSONObject>();

    static IllustratorList _illustratorListData = null;

    public IllustratorList() { }

    public static IllustratorList getInstance()
    {
        if ( _illustratorListData == null )
        {
            _illustratorListData = new IllustratorList();
        }
        return _illustratorListData;
    }

    /// <summary>
    /// Hands out the live dictionary itself, so callers filling it change what the indexer returns.
    /// </summary>
    public Dictionary<int, JSONObject> GetIllustratorList()
    {
        return mIllustratorDIc;
    }

    public int IllustratorListCount()
    {
        return mIllustratorDIc.Count;
    }

    /// <summary>
    /// Gives null for an unknown idx rather than throwing a KeyNotFoundException.
    /// </summary>
    public JSONObject this[int idx]
    {
        get
        {
            JSONObject temp = null;

            if ( mIllustratorDIc.ContainsKey( idx ) )
            {
                temp = mIllustratorDIc[idx];
            }

            return temp;
        }
    }
}
