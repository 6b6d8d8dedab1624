/*
 * Drives the optional word-audio download panel and remembers across runs whether the download has
 * already finished. Awake records the singleton and reads a PlayerPrefs flag. BundleDownAudio
 * hands the URL, the file name and a progress label to AssetBundleDownMgr. That coroutine writes
 * percentages into the label, and Update turns them into a gauge fill and a percent text. The
 * downloader then calls back BundleDownAudioComplete or BundleDownAudioError through the static
 * instance.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class AssetBundleAudioMgr : MonoBehaviour {
    /// <summary>
    /// Set in Awake; AssetBundleDownMgr reports results through this reference, so this component
    /// must be awake before a download finishes.
    /// </summary>
    public static AssetBundleAudioMgr _assetBundleAudioMgr;

    public bool _audioInstall;
    public UILabel _textAssetDownRate;
    public UILabel _labelAssetDownRate;
    public UISprite _GaugeAssetDownRate;
    public GameObject _bnAssetDown;
    public GameObject _bnStartDown;
    public GameObject _bnClose;
    /// <summary>
    /// Holds the raw number last parsed from _textAssetDownRate, on a 0 to 100 scale.
    /// </summary>
    float _progressValueAudio;
    /// <summary>
    /// True only between BundleDownAudio and one of the two callbacks; it gates the per-frame
    /// parsing in Update.
    /// </summary>
    bool _isDownload;

    string _bundleUrlAudio = "https://downloads.example/bundle_wordaudio";
    
    //============================
    void Awake()
    {
        _assetBundleAudioMgr = this;
        //================================
        if (!PlayerPrefs.HasKey("WordAudioInstall"))
        {
            _audioInstall = false;
        }
        else
        {
            _audioInstall = true;
            _bnAssetDown.SetActive(false);
        }
        //======================================
        _textAssetDownRate.text = "0";
        _labelAssetDownRate.text = "0%";
         
    }

	// Use this for initialization
	void Start () {
	
	}

	//===========================
	void Update () {
        if (_isDownload)
        {
            // The downloader writes plain numbers such as "42.5" into this label. That gives a
            // fill of 0.425 and the text "42%" after truncation.
            _progressValueAudio = float.Parse(_textAssetDownRate.text);
            _GaugeAssetDownRate.fillAmount = _progressValueAudio / 100;
            _labelAssetDownRate.text = ((int)_progressValueAudio).ToString() + "%";
        }
	}
    //========================오디오다운로드===========
    public void BundleDownAudio()
    {
        _GaugeAssetDownRate.transform.parent.gameObject.SetActive(true);
        _labelAssetDownRate.gameObject.SetActive(true);
        _isDownload = true;
        // The start button is greyed and its collider disabled so a second click cannot start a
        // second download while one is running.
        _bnStartDown.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        _bnStartDown.GetComponent<BoxCollider>().enabled = false;
        _bnClose.SetActive(false);
        AssetBundleDownMgr._assetBundleDownMgr.DownloadAndProgress(_bundleUrlAudio, "Bundle_WordAudio", _textAssetDownRate);
    }
    //==========================오디오다운완료
    public void BundleDownAudioComplete()
    {
        _isDownload = false;
        // Storing the key makes the next Awake hide the download button.
        PlayerPrefs.SetInt("WordAudioInstall", 1);
        _audioInstall = true;
        _bnStartDown.SetActive(false);
        _bnAssetDown.SetActive(false);
        _labelAssetDownRate.text = "Done";
        _GaugeAssetDownRate.fillAmount = 1;
        _bnClose.SetActive(true);
    }

    //============================오디오다운에러
    public void BundleDownAudioError()
    {
        _isDownload = false;
        // Restores the start button's colour and collider so the user can try the download again.
        _bnStartDown.GetComponent<UISprite>().color = new Color(1, 1, 1);
        _bnStartDown.GetComponent<BoxCollider>().enabled = true;
        _bnStartDown.SetActive(true);
        _bnAssetDown.SetActive(true);
        _labelAssetDownRate.text = "Download Error";
        _bnClose.SetActive(true);
        //=============
        _GaugeAssetDownRate.transform.parent.gameObject.SetActive(false);
        _labelAssetDownRate.gameObject.SetActive(false);
    }
}
