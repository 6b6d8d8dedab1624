using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Persistent singleton holding translated text keyed "TRANS_i", read from XML attributes named
/// after the language.
/// </summary>
public class LanguageDataLoad : MonoBehaviour {

    public TextAsset LanguageData;
    //EXCEL데이터 !문서의 마지막 행에 존재하는 단어의 번호! (주의)
    //eng시트에 존재하는 마지막 단어의 TRANS_0, TRANS_1, TRANS_2 .... 의 인덱스 번호임
    public int _lastTextIdNum;

    private string _currentLanguage;

    //언어가 담겨진 Dictionary
    public Dictionary<string, string> _languageDb = new Dictionary<string, string>();

    //게임에서 지원하는 언어를 모두 담아둔다
    private List<string> _languageKind = new List<string>
    {
        "English",
        "Korean",
    };

    public static LanguageDataLoad _languageDataLoad;
    
    //언어가 변조되었는지 체크하는 Delegate
    public delegate void LanguageChange();
    public static event LanguageChange _languageChange;

    void Awake()
    {
        //씬에 두개이상의 인스턴스를 방지해주는 원소스 멀티유즈 구문
        if (_languageDataLoad != null && _languageDataLoad != this)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(transform.gameObject);
            _languageDataLoad = this;

            // The language chosen in the options, else the device's.
            _currentLanguage = PlayerPrefs.GetString("CurrentLanguage", Application.systemLanguage.ToString());

            //기기의 기본언어설정이 게임에서 지원하는 언어인지 확인하고
            //지원하지 않는 언어라면 영어로 설정을 변경해준다.
            IsLanguageSupport();

            //EXCEL에 기입된 문자리스트의 행번호의 갯수는 항상 1칸 뒤에 있는 수량과
            //일치하게 된다. 그럼에도 실제로 EXCEL 문서에 작성된 단어의 수량은
            //항상 1칸수 더 많은 수량이 기입되어 있기 때문에 1을 더한다.
            _lastTextIdNum++;

            //TextAsset으로 참조되어진 Xml 파일의 정보를 읽어오는 함수
            LanguageDataRead(LanguageData, _currentLanguage);
        }
    }

    // Use this for initialization
    void Start ()
    {
    }

    /// <summary>
    /// Add throws on a duplicate key, so the table must be cleared before a second read, and each
    /// id may match only one node.
    /// </summary>
    public void LanguageDataRead(TextAsset _languageData, string _languageId)
    {
        //xml파일 정보를 불러온다.
        XmlDocument _xmlDoc = new XmlDocument();
        _xmlDoc.LoadXml(_languageData.text);

        //TRANS_0, TRANS_1 ~ 검색한 구문의 갯수 만큼 반복
        for (int i = 0; i < _lastTextIdNum; i++)
        {
            //검색하고자 하는 문자열을 만든다.
            string _search = "/rows/TRANS_" + i.ToString();
            XmlNodeList _nodeList = _xmlDoc.SelectNodes(_search);

            //검색한 문자열의 갯수만큼 반복해서 Dictionary에 담아준다.
            foreach (XmlNode _node in _nodeList)
            {
                // An XML node without an attribute for this language gives a null attribute and
                // throws here.
                _languageDb.Add("TRANS_" + i, _node.Attributes[_languageId].Value);
            }
        }
    }

    private void IsLanguageSupport()//지원하지 않는 기기의 국가설정일 경우 대응
    {
        bool _isSupported = false;

        for (int i = 0; i < _languageKind.Count; i++)
        {
            if (_currentLanguage == _languageKind[i])
            {
                _isSupported = true;
            }
        }

        // Device languages outside the list fall back to English.
        if (!_isSupported)
        {
            _currentLanguage = "English";
        }
    }

    private void ChangeLanguage(string _code)//게임 세팅화면에서 언어 선택사항을 변경하는 코드
    {
        Debug.Log(_code);
        switch (_code)
        {
            case "en":
                PlayerPrefs.SetString("CurrentLanguage", "English");
            break;

            case "kr":
                PlayerPrefs.SetString("CurrentLanguage", "Korean");
            break;
        }
        //언어셋 정보를 비워주고 선택된 언어정보를 다시한번 분석해 준다.
        _languageDb.Clear();
        LanguageDataRead(LanguageData, PlayerPrefs.GetString("CurrentLanguage"));

        //정보가 바뀌었다는 delegate를 월드 전체에 시전해준다.
        if (_languageChange != null)
            _languageChange();
    }
}
