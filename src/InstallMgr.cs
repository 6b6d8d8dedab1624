/*
 * Runs the loading step: it seeds default save data on first launch, checks the word data version
 * through the LoadDataFromWebB component, then hands off to the next scene. Two flags gate the
 * hand-off: _onInstall is set once local data exists, and _onWebData once the web step finishes.
 * CheckStateDataVersion, NewStateDataSave and NotReadStateData receive the web step's results and
 * are the only places that set _onWebData. Update polls both flags and calls GoNextScene once,
 * which enables the story PreLoading on a first run and the intro one otherwise.
 */
using UnityEngine;
using System.Collections;

public class InstallMgr : MonoBehaviour
{
    /// <summary>
    /// PreLoading components found in Awake; GoNextScene enables one of them to start the hand-off.
    /// </summary>
    private PreLoading _goIntro;
    private PreLoading _goStory;
    private bool _isFirstPlay;

    public UILabel _labelLoadingInfo;
    public GameObject _loadDataFromWebB;
    public TextAsset _defaultWordDataTxt;
    public bool _onInstall;
    public bool _onWebData;
    public bool _onComplete;

    /// <summary>
    /// Version parsed in CheckStateDataVersion and held until NewStateDataSave stores it.
    /// </summary>
    int _tempVersion;

    void Awake()
    {
        _isFirstPlay = false;
        // Both objects must exist in the scene; if Find returns null, the GetComponent call throws
        // here.
        _goIntro = GameObject.Find("PreLoading_Intro").GetComponent<PreLoading>();
        _goStory = GameObject.Find("PreLoading_Story").GetComponent<PreLoading>();
        _onInstall = false;
        _onWebData = false;
        _onComplete = false;
    }


    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);

        // A missing Install key means first run. FirstDataCreate sets _onInstall itself.
        if (PlayerPrefs.HasKey("Install") == false)
        {
            FirstDataCreate();
            _isFirstPlay = true;
            CheckStateData();
        }
        else
        {
            _onInstall = true;
            _isFirstPlay = false;
            yield return new WaitForSeconds(0.1f);
            CheckStateData();
        }
    }

    void Update()
    {
        // _onComplete makes this fire only once, even though Update keeps running every frame.
        if (_onComplete == false && _onInstall == true && _onWebData == true)
        {
            _onComplete = true;
            GoNextScene();
        }
    }

    void CheckStateData()
    {
        _labelLoadingInfo.text = "It's checking the version of data.";
        _loadDataFromWebB.GetComponent<LoadDataFromWebB>().enabled = true;
        _loadDataFromWebB.SendMessage("StartCheckDataVersion");
    }

    void GoNextScene()
    {
        if (_isFirstPlay)
        {
            _goStory.enabled = true;
        }
        else
        {
            _goIntro.enabled = true;
        }
    }

    void CheckStateDataVersion(string _value)
    {
        string[] _splitValue = _value.Split(new char[] { '_' });

        // Expects at least one '_', as in "ver_7", which gives 7. Input without '_' throws
        // IndexOutOfRangeException, and a non-number throws FormatException.
        int _valueVersion = int.Parse(_splitValue[1]);

        // A missing WordDataVersion reads as 0, the same value the first-run seed writes.
        if (PlayerPrefs.GetInt("WordDataVersion") == _valueVersion)
        {
            Debug.Log("Last Version!!");
            _onWebData = true;
        }
        else
        {
            Debug.Log("Need Update!!!!!!");
            // The new version is stored only with the new data in NewStateDataSave, so it advances
            // only when data arrives.
            _tempVersion = _valueVersion;
            _labelLoadingInfo.text = "It's updating the data.";
            _loadDataFromWebB.SendMessage("ReadStateDataFromWeb");
        }
    }

    void NewStateDataSave(string _value)
    {
        // Replaces the seeded default text with the received data before recording its version.
        PlayerPrefs.SetString("WordData", _value);
        PlayerPrefs.SetInt("WordDataVersion", _tempVersion);
        Debug.Log("New data save complete.");
        _onWebData = true;
    }

    void NotReadStateData()
    {
        // Sets the flag without touching the stored data, so loading continues with what
        // PlayerPrefs already holds.
        _onWebData = true;
    }

    void FirstDataCreate()
    {
        _labelLoadingInfo.text = "It's creating new data.";
        PlayerPrefs.SetInt("WordDataVersion", 0);
        PlayerPrefs.SetString("WordData", _defaultWordDataTxt.text);

        int i;

        // Sets stages 0 to 499 to -1. The later writes reset stages 0, 50, 100 and 150 to 0, so
        // this loop must run first.
        for (i = 0; i < 500; ++i)
        {

            PlayerPrefs.SetInt("Stage_" + i.ToString(), -1);

        }

        for (i = 0; i < 4; ++i)
        {

            // Concatenation gives the keys Stage_100000 to Stage_100003, which are the prefixes of
            // the score keys GpsMgr reads.
            PlayerPrefs.SetInt("Stage_10000" + i.ToString(), -1);

        }

        for (i = 0; i < 4; ++i)
        {
            PlayerPrefs.SetInt("Stage_10000" + i.ToString() + "_Score", 0);
        }

        for (i = 0; i < 9; ++i)
        {
            PlayerPrefs.SetInt("Hero_" + i.ToString(), 0);
        }

        // Overrides the loop so hero 0 starts owned at level 1, matching SelectHero 0.
        PlayerPrefs.SetInt("Hero_0", 1);


        PlayerPrefs.SetInt("SelectHero", 0);

        PlayerPrefs.SetInt("Stage_0", 0);

        PlayerPrefs.SetInt("SelectStageNum", 0);

        PlayerPrefs.SetInt("Stage_50", 0);

        PlayerPrefs.SetInt("Stage_100", 0);

        PlayerPrefs.SetInt("Stage_150", 0);

        PlayerPrefs.SetInt("StageGroupLock_0", 0);
        PlayerPrefs.SetInt("StageGroupLock_1", 0);
        PlayerPrefs.SetInt("StageGroupLock_2", 0);
        PlayerPrefs.SetInt("MyGold", 0);
        PlayerPrefs.SetInt("MyRuby", 0);

        PlayerPrefs.SetInt("UserAp", 5);
        PlayerPrefs.SetInt("UserApMax", 5);

        PlayerPrefs.SetString("LastPlayTime", "03/17/2016 22:37:44");
        PlayerPrefs.SetString("LastChargeTime", "0");
        // With int arguments Random.Range excludes the max, so the number is 2000 to 9998. Day and
        // month are then appended unpadded: Player4321 on day 5 of month 11 gives Player4321511.
        string _userid = "Player" + Random.Range(2000, 9999).ToString();
        _userid = _userid + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Month.ToString();

        PlayerPrefs.SetString("UserId", _userid);

        // "0" never equals a month/day string, so DailyAchieveMgr.DateTimeCheck reports a new day
        // on its first call.
        PlayerPrefs.SetString("RecDate", "0");

        PlayerPrefs.SetInt("DailyAchieve0", 0);
        PlayerPrefs.SetInt("DailyAchieve1", 0);
        PlayerPrefs.SetInt("DailyAchieve2", 0);
        PlayerPrefs.SetInt("DailyAchieve3", 0);
        PlayerPrefs.SetInt("DailyAchieve4", 0);

        // Install is written after every other key, so its presence in Start means this seeding
        // ran to its end.
        PlayerPrefs.SetString("Install", "1");
        _onInstall = true;
    }
}
