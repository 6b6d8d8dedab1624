/*
 * Downloads a file over HTTP, reports progress as text, and saves the bytes only when they load as
 * an AssetBundle. Each result goes to AssetBundleAudioMgr, whichever caller started the download.
 * The saved file is what AssetBundleLoadMgr reads back later.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AssetBundleDownMgr : MonoBehaviour {
    public static AssetBundleDownMgr _assetBundleDownMgr;

    void Awake()
    {
        _assetBundleDownMgr = this;
    }

    //============================================
    public void DownloadAndProgress(string _bundleURL, string _fileName, UILabel _progressText)
    {
        // The coroutine runs on this component, so deactivating or destroying it stops the
        // download.
        StartCoroutine(DownloadAndProgressGo(_bundleURL, _fileName, _progressText));
    }

    //작업시작.
    IEnumerator DownloadAndProgressGo(string _bundleURL, string _fileName, UILabel _progressText)
    {
        float currentValue = 0.0f;
        WWW download = new WWW(_bundleURL);
        while (!download.isDone)
        {
            // The progress fraction from 0 to 1 is scaled to a percentage. For example, 0.37 is
            // written as "37" for AssetBundleAudioMgr.Update to parse.
            currentValue = (download.progress) * 100f;
            _progressText.text = currentValue.ToString();
            yield return null;
        }
        // Bytes that are no bundle are an error too.
        if (!string.IsNullOrEmpty(download.error) || download.assetBundle == null)
        {
            Debug.Log("error!");
            AssetBundleAudioMgr._assetBundleAudioMgr.BundleDownAudioError();
        }
        else
        {
            // The bundle is loaded here only to prove the bytes are a bundle. The raw bytes are
            // what get written to disk.
            AssetBundle assetBundle = download.assetBundle;
            byte[] assetBundleBytes = download.bytes;
            File.WriteAllBytes(PathForDocumentsMgr.pathForDocumentsFile(_fileName), assetBundleBytes);
            _progressText.text = "100";
            // Unload(false) frees the bundle so AssetBundleLoadMgr can load the file again later.
            assetBundle.Unload(false);
            Debug.Log("Download Done!!");
            AssetBundleAudioMgr._assetBundleAudioMgr.BundleDownAudioComplete();
        }
        // Reached on both the error path and the success path, so the request is always disposed.
        download.Dispose();
    }
}
