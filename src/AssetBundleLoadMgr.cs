/*
 * Loads one named asset of a given type from a bundle file stored under the documents path where
 * AssetBundleDownMgr saves downloads. Each of the three methods follows the same steps. It opens
 * the file, loads the asset, and unloads the bundle with false so the returned asset stays usable.
 * It returns null, after a log line, when either the file or the asset cannot be loaded.
 */
using UnityEngine;

public class AssetBundleLoadMgr : MonoBehaviour {
    public static AssetBundleLoadMgr _assetBundleLoadMgr;

    void Awake()
    {
        _assetBundleLoadMgr = this;
    }

    //================================
    public GameObject LoadedAssetBundleObject(string _fileName, string _prefabName)
    {
        AssetBundle assetBundle;
        GameObject obj;
        string path = PathForDocumentsMgr.pathForDocumentsFile(_fileName);
        // The file is reopened from disk on every call; no bundle is cached between calls.
        assetBundle = AssetBundle.LoadFromFile(path);
        if (assetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
            return null;
        }
        obj = assetBundle.LoadAsset<GameObject>(_prefabName);
        if (obj == null)
        {
            Debug.Log("No Prefab!");
            assetBundle.Unload(false);
            return null;
        }
        // Passing false unloads the bundle but keeps obj alive, so the caller can still
        // instantiate it.
        assetBundle.Unload(false);
        return obj;
    }

    /// <summary>
    /// Same steps as LoadedAssetBundleObject, for a texture.
    /// </summary>
    public Texture2D LoadedAssetBundleTexture(string _fileName, string _prefabName)
    {
        AssetBundle assetBundle;
        Texture2D load;
        string path = PathForDocumentsMgr.pathForDocumentsFile(_fileName);
        assetBundle = AssetBundle.LoadFromFile(path);
        if (assetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
            return null;
        }
        load = assetBundle.LoadAsset<Texture2D>(_prefabName);
        if (load == null)
        {
            Debug.Log("No Prefab!");
            assetBundle.Unload(false);
            return null;
        }
        assetBundle.Unload(false);
        return load;
    }

    /// <summary>
    /// Same steps as LoadedAssetBundleObject, for an audio clip.
    /// </summary>
    public AudioClip LoadedAssetBundleAudio(string _fileName, string _prefabName)
    {
        AssetBundle assetBundle;
        AudioClip load;
        string path = PathForDocumentsMgr.pathForDocumentsFile(_fileName);
        assetBundle = AssetBundle.LoadFromFile(path);
        if (assetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
            return null;
        }
        load = assetBundle.LoadAsset<AudioClip>(_prefabName);
        if (load == null)
        {
            Debug.Log("No Prefab!");
            assetBundle.Unload(false);
            return null;
        }
        assetBundle.Unload(false);
        return load;
    }
}
