/*
 * Keeps a lazily created singleton list of relic JSON objects. SetRelicList appends every element
 * of the "RelicList" array with no duplicate check, so each repeated call grows the list.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;

public class RelicList
{
    private static RelicList _relicList;

    private List<JSONObject> relicLst = new List<JSONObject>();

    public RelicList() { }

    public static RelicList getInstance()
    {
        if( _relicList == null )
        {
            _relicList = new RelicList();
        }

        return _relicList;
    }

    public List<JSONObject> GetRelicList()
    {
        return relicLst;
    }

    public void SetRelicList( JSONObject js )
    {
        JSONArray data = js["RelicList"].Array;

        for( int i = 0; i < data.Length; i++ )
        {
            JSONObject obj = data[i].Obj;

            relicLst.Add( obj );
        }
    }
}
