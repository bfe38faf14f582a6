/*
 * Holds one shared dictionary from an int key to lists of JSON objects, reached through the lazily
 * created getInstance singleton.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

public class CostumeList
{
    Dictionary<int, List<JSONObject>> mCosDIc = new Dictionary<int, List<JSONObject>>();

    static CostumeList _cotumeListData = null;

    public CostumeList() { }

    public static CostumeList getInstance()
    {
        if ( _cotumeListData == null )
        {
            _cotumeListData = new CostumeList();
        }
        return _cotumeListData;
    }

    /// <summary>
    /// Hands out the live dictionary, so entries added through it are what the indexer and count
    /// see.
    /// </summary>
    public Dictionary<int, List<JSONObject>> GetCostumeList()
    {
        return mCosDIc;
    }

    public int CostumeListCount()
    {
        return mCosDIc.Count;
    }

    /// <summary>
    /// Returns null instead of throwing when idx is absent, so callers must check for null.
    /// </summary>
    public List<JSONObject> this[int idx]
    {
        get
        {
            List<JSONObject> temp = null;

            if ( mCosDIc.ContainsKey( idx ) )
            {
                temp = mCosDIc[idx];
            }

            return temp;
        }
    }
}
