/*
 * Provides one shared loader that looks up text and objects in the first bundle of
 * AssetBundleResources. When an item is missing there, it loads the character bundle for the given
 * resource type into Cc.ch_AssetBundle and looks again. Character bundles are named "char_" plus
 * the lowercase type name and are fetched through LoadBundle with DeviceInfoManager.PATCH_VER, and
 * Cc.ch_settings records the names used. AssetBundleResources must hold at least one bundle, set
 * by SetAssetBundlereSources or PrafapSetData, before any lookup. UnloadCharacterAssetBundle
 * releases the character bundle and clears the reference.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Boomlagoon.JSON;
using System;

public partial class LoadingResources
{
    public static LoadingResources Instance;

    private string CharacterImg = "img";
    private string CharacterMeta = "meta";
    private string ClothWeapon = "Cloth_Weapon";

    private const bool unloadAllLoadedObject = false;

    /// <summary>
    /// Creates Instance on the first call and returns that same object afterwards; Instance is
    /// public, so it can also be assigned directly.
    /// </summary>
    public static LoadingResources GetInstance()
    {
        if (Instance == null) Instance = new LoadingResources();
        return Instance;
    }
    public List<AssetBundle> AssetBundleResources;
    public static int recordCount = 0;

    public void SetAssetBundlereSources(List<AssetBundle> ab) { AssetBundleResources = ab; }
    public void PrafapSetData(List<AssetBundle> ab)
    {
        AssetBundleResources = ab;
    }


    /// <summary>
    /// Loads the TextAsset at the Resources path str and parses its whole text as one JSON object.
    /// </summary>
    public Boomlagoon.JSON.JSONObject LoadEndingTextData(string str)
    {
        var textassets = Resources.Load(str) as TextAsset;
        return JSONObject.Parse(textassets.text);
    }

    /// <summary>
    /// Fetches a named bundle for the current patch version; the character loaders below use this
    /// to load their bundles.
    /// </summary>
    public AssetBundle LoadServerBundle(string fileName)
    {
        return LoadBundle(DeviceInfoManager.PATCH_VER, fileName);
    }

    /// <summary>
    /// Searches the primary bundle first. Only on a miss does it load the character bundle for
    /// resourcesTypeValue, which replaces whatever Cc.ch_AssetBundle held, and search that bundle.
    /// Returns an empty string when neither bundle has the asset.
    /// </summary>
    public string LoadTextFromAssetbundle(string fileName, IndividualAssetInfo.ResourcesType resourcesTypeValue)
    {
        
        TextAsset textData = AssetBundleResources[0].Load(fileName, typeof(TextAsset)) as TextAsset;
        if (textData == null)
        {
            LoadCharacterAssetBundleResources(resourcesTypeValue);
            if (Cc.ch_AssetBundle != null) textData = Cc.ch_AssetBundle.Load(fileName, typeof(TextAsset)) as TextAsset;
        }
        if (textData == null) return "";
        return ((TextAsset)textData).text;
    }

    /// <summary>
    /// Looks only in the first bundle and returns null if the asset is missing or is not of type T.
    /// </summary>
    public T LoadComponentFromAssetbundle<T>(string fileName) where T : UnityEngine.Object
    {
         T obj = AssetBundleResources[0].Load(fileName, typeof(T)) as T;
         return obj;
    }

    /// <summary>
    /// Uses the same fallback order as LoadTextFromAssetbundle: the primary bundle, then the
    /// character bundle for the given type, and null if both miss.
    /// </summary>
    public T LoadComponentFromAssetbundle<T>(string fileName, IndividualAssetInfo.ResourcesType resourcesTypeValue) where T : UnityEngine.Object
    {
        
        T obj = AssetBundleResources[0].Load(fileName, typeof(T)) as T;
        if( obj == null )
        {
            LoadCharacterAssetBundleResources(resourcesTypeValue);
            if (Cc.ch_AssetBundle != null) obj = Cc.ch_AssetBundle.Load(fileName, typeof(T)) as T;
        }
        if (obj == null) return null;
        return obj;
    }

    public GameObject CreatePrefab(GameObject prefb)
    {
        // Spawns a copy at the world origin with no rotation; the caller is left to position or
        // parent it.
        GameObject obj = GameObject.Instantiate(prefb, Vector3.zero, Quaternion.identity) as GameObject;
        
        return obj;
    }


    #region  Character Data Using AssetBundle

    /// <summary>
    /// Only records the names in Cc.ch_settings and does not load any bundle.
    /// </summary>
    public void LoadScaleValue(string[] fileName, IndividualAssetInfo.ResourcesType resourcesTypeValue)
    { Cc.ch_settings = fileName; }
         
    public void LoadCharacterAssetBundleResources(IndividualAssetInfo.ResourcesType resourcesTypeValue)
    {
        // The bundle name is built from the lowercase enum name; for example, a value named Knight
        // maps to char_knight.
        string[] fileName = new string[] { "char_" + resourcesTypeValue.ToString().ToLower() };
        Cc.ch_settings = fileName;
        Cc.ch_AssetBundle = LoadServerBundle (fileName[0]);
    }

    /// <summary>
    /// Only fileName[0] is loaded, while the whole array is kept in Cc.ch_settings; an empty array
    /// throws on index 0.
    /// </summary>
    public void LoadCharacterAssetBundleResources(string [] fileName, IndividualAssetInfo.ResourcesType resourcesTypeValue)
    {
        Cc.ch_settings = fileName;
        Cc.ch_AssetBundle = LoadServerBundle(fileName[0]);
    }

    /// <summary>
    /// Does nothing when no character bundle is loaded. unloadAllObj is passed to
    /// AssetBundle.Unload, where true also destroys objects already loaded from the bundle.
    /// Clearing the field makes the next fallback load a fresh bundle.
    /// </summary>
    public void UnloadCharacterAssetBundle(bool unloadAllObj)
    {
        if (Cc.ch_AssetBundle != null)
        {
            Cc.ch_AssetBundle.Unload(unloadAllObj);
            Cc.ch_AssetBundle = null;
        }
    }
    #endregion

    #region Loading UnityEngine.object
    /// <summary>
    /// Returns the same patch-version bundle as LoadServerBundle, typed as UnityEngine.Object.
    /// </summary>
    public UnityEngine.Object LoadUnityAssetFromStreamingAssetsBundle(string fileName)
    {
        return LoadBundle( DeviceInfoManager.PATCH_VER, fileName );
    }
    #endregion
}
