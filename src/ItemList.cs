/*
 * Caches item JSON objects by their numeric i_idx in a lazily created singleton dictionary, filled
 * by SetItemListData and read through the null-returning indexer.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

public class ItemList
{
    private static ItemList _itemListData;
    private Dictionary<int, JSONObject> mItemDic = new Dictionary<int, JSONObject>();

    public ItemList() { }

    public static ItemList getInstance()
    {
        if( _itemListData == null )
        {
            _itemListData = new ItemList();
        }

        return _itemListData;
    }

    public Dictionary<int, JSONObject> GetItemDic()
    {
        return mItemDic;
    }

    public int ItemListCount()
    {
        return mItemDic.Count;
    }

    /// <summary>
    /// Returns null for a key not yet loaded.
    /// </summary>
    public JSONObject this[int idx]
    {
        get
        {
            JSONObject temp = null;

            if( mItemDic.ContainsKey( idx ) )
            {
                temp = mItemDic[idx];
            }

            return temp;
        }
    }

    /// <summary>
    /// Logs the whole payload, then walks the "ItemList" array and keys each object by i_idx parsed
    /// as an int. Calls add to earlier data and never clear it; for a duplicate key the first
    /// object stays. A non-numeric i_idx makes int.Parse throw partway through, leaving earlier
    /// items added.
    /// </summary>
    public void SetItemListData( JSONObject js )
    {
        Debug.Log( "SetItemListData : " + js.ToString() );

        int idx = 0;

        JSONArray data = js["ItemList"].Array;

        for ( var i = 0; i < data.Length; i++ )
        {

            JSONObject obj = data[i].Obj;

            idx = int.Parse( obj["i_idx"].Str );

            if ( mItemDic.ContainsKey( idx ) == false )
            {
                mItemDic.Add( idx, obj );
            }
        }
    }
}
