/*
 * Handles option screen actions: it shows the build version on Start, opens a prefilled mail
 * draft, opens a store search page and loads the GameDataSave scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionMgr : MonoBehaviour {

    void Start()
    {
        ShowBuildVersions();
    }

	void CreditsMailto()
    {
        string _mailto = "support@studio.example";
        string _subject = MyEscapeURL("[To RalroRio]..");
        string _body = MyEscapeURL("");
        Application.OpenURL("mailto:" + _mailto + "?subject=" + _subject + "&body=" + _body);
    }

	/// <summary>
	/// EscapeURL turns spaces into "+", but mailto links need %20 for a space, so each "+" is
	/// swapped.
	/// </summary>
	string MyEscapeURL (string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    void GoMoreGame()
    {
        string _moreGameUrl = "market://search?q=pub:RalroRio Studio";
        AndroidNativeUtility.OpenAppRatingPage(_moreGameUrl);
    }

    void ShowBuildVersions()
    {
        string _versionNum = Application.version;
        UILabel _verLabel = GameObject.Find("Label_BuildVersions").GetComponent<UILabel>();
        _verLabel.text = "Build Versions : " + _versionNum;
    }

    void GoGameDataSave()
    {
        SceneManager.LoadScene("GameDataSave");
    }
}
