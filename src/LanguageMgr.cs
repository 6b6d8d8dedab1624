/*
 * Keeps a label's text in the current language. On Start it subscribes to the language-change
 * event and fills the label from the shared dictionary by _textId, and it unsubscribes when
 * destroyed.
 */
using UnityEngine;

public class LanguageMgr : MonoBehaviour {

    public string _textId;

    private UILabel _uiLabel;

    void Start()
    {
        _uiLabel = gameObject.GetComponent<UILabel>();
        LanguageDataLoad._languageChange += ChangeLanguage;

        ChangeLanguage();
    }

    void OnDestroy()
    {
        LanguageDataLoad._languageChange -= ChangeLanguage;
    }

    void ChangeLanguage()
    {
        _uiLabel.text = LanguageDataLoad._languageDataLoad._languageDb[_textId];
        Debug.Log(LanguageDataLoad._languageDataLoad._languageDb[_textId]);
        
    }
}
