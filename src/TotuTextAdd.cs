/*
 * Sets this object's UILabel from the localized tutorial JSON. It follows the two keys in
 * jStr_path and then uses the name of tIdx as the final key, turning escaped line breaks into real
 * ones.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class TotuTextAdd : MonoBehaviour
{
    [SerializeField] GameObject tIdx;
    [SerializeField] string[] jStr_path = new string[] { "", "text" };
    // Use this for initialization
    void Start ()
    {
        var toto_jTd = (Resources.Load(GameDatabase.GetInstance().TextAssetLanguageName("tutorial")) as TextAsset);
        var jRead = JSONObject.Parse(toto_jTd.text);

        GetComponent<UILabel>().text = jRead[jStr_path[0]].Obj[jStr_path[1]].Obj[tIdx.name].Str.Replace("\\n", "\n");
    }
}
