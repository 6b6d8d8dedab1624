/*
 * Drives the main menu scene. It caches UI labels, gauges and message boxes by object name, shows
 * the player's gold and ruby from PlayerPrefs, and places a copy of the selected hero model along
 * with its stats. Awake fills the cached references and Start then uses them, so Start's calls
 * into StageInfoMgr, DailyAchieveMgr and HeroStateMgr need those singletons to exist by then. Gold
 * and ruby are kept both in int fields and in PlayerPrefs, and the Submit and Spend methods update
 * the field, the saved value and the label together. Alongside this sit scene entry, sound,
 * quality settings and test helpers that write saved progress.
 */
using UnityEngine;
using System.Collections;

public class IntroMgr : MonoBehaviour
{
    #region singleton
    /// <summary>
    /// Set in Awake to this instance, so other scripts such as MiniGame reach gold and sound
    /// through it.
    /// </summary>
    public static IntroMgr _introMgr;
    #endregion

    #region val
    /// <summary>
    /// Copy of the saved MyGold and MyRuby values, kept in step by UpdateMyAsset and the Submit and
    /// Spend methods.
    /// </summary>
    public int _myGold;
    public int _myRuby;

    /// <summary>
    /// Filled by CallHeroObject from the saved SelectHero id and that hero's saved level.
    /// </summary>
    public int _heroId;
    public int _heroLv;
    public int _heroHp;
    public int _heroPa;
    public int _heroPd;
    public string _heroName;
    public string _heroSkill;

    public bool _rateIt;
    #endregion

    #region Game Object
    private UILabel _labelMyGold;
    private UILabel _labelMyRuby;

    private UILabel _labelHeroSkill;
    private UILabel _labelHeroLv;
    private UILabel _labelHeroName;
    private UILabel _labelHeroBuyCost;

    private UISprite _gaugeHp;
    private UISprite _gaugeAtk;
    private UISprite _gaugeDef;

    private GameObject _heroSlot;//화면에 출력하는 오브젝트가 포함될 폴더
    /// <summary>
    /// The hero copy currently shown in the slot; each CallHeroObject replaces it rather than
    /// adding another.
    /// </summary>
    private GameObject _selectHeroObj;

    /// <summary>
    /// These message boxes are shown and hidden by moving them, not by toggling them active.
    /// </summary>
    private GameObject _warningMessageBox;
    private GameObject _infoMessageBox;
    private GameObject _infoLvUpMessageBox;
    private UILabel _labelWarningMessage;
    private UILabel _labelInfoMessage;
    private UILabel _labelInfoMessageLvUp;
    #endregion

    public SoundDataAssetLink _soundDataAssetLink;
    private AudioSource _audio;

    /// <summary>
    /// GameObject.Find only returns active objects, so each object looked up here must exist and be
    /// active when this runs, or the GetComponent call that follows it throws.
    /// </summary>
    void Awake()
    {
        _introMgr = this;

        _labelMyGold = GameObject.Find("Label_MyGold").GetComponent<UILabel>();
        _labelMyRuby = GameObject.Find("Label_MyRuby").GetComponent<UILabel>();

        _labelHeroLv = GameObject.Find("Label_HeroLv").GetComponent<UILabel>();
        _labelHeroName = GameObject.Find("Label_HeroName").GetComponent<UILabel>();
        _labelHeroSkill = GameObject.Find("Label_HeroSkill").GetComponent<UILabel>();
        _labelHeroBuyCost = GameObject.Find("Label_HeroBuyCost").GetComponent<UILabel>();
        _gaugeHp = GameObject.Find("Gauge_Hp").GetComponent<UISprite>();
        _gaugeAtk = GameObject.Find("Gauge_ATK").GetComponent<UISprite>();
        _gaugeDef = GameObject.Find("Gauge_DEF").GetComponent<UISprite>();

        _heroSlot = GameObject.Find("HeroSlot");

        _warningMessageBox = GameObject.Find("WarningMessage");
        _labelWarningMessage = GameObject.Find("LabelWarningMessage").GetComponent<UILabel>();
        _infoMessageBox = GameObject.Find("InfoMessage");
        _labelInfoMessage = GameObject.Find("LabelInfoMessage").GetComponent<UILabel>();
        _infoLvUpMessageBox = GameObject.Find("InfoMessageLvUp");
        _labelInfoMessageLvUp = GameObject.Find("LabelInfoLvUpMessage").GetComponent<UILabel>();

        _audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        UpdateMyAsset();
        CallHeroObject();
        // Stage buttons and daily achievements are started only after the asset labels and hero
        // display are filled.
        StageInfoMgr._stageInfoMgr.CreateStageBn();
        DailyAchieveMgr._dailyAchieveMgr.SendMessage("DailyAchieveMgrStart");

        #region BGM Sound Play!
        // Starts looping background music with sound asset 1.
        BgmCall(1, 0.25f, true);
        #endregion

        GameObject.Find("LabelUserId").GetComponent<UILabel>().text = PlayerPrefs.GetString("UserId");

        // EffectSoundPlay reads this reference, so effects can only be played once Start has
        // reached this line.
        _soundDataAssetLink = SoundDataAssetLink._soundDataAssetLink;
    }

    public void CallHeroObject()//메인화면에 게임 선택영웅을 출력
    {
        //선택영웅의 번호와 레벨을 읽어들인다.
        _heroId = PlayerPrefs.GetInt("SelectHero");
        // A hero whose level was never saved reads as level 0, because GetInt defaults to 0.
        _heroLv = PlayerPrefs.GetInt("Hero_" + _heroId);

        _heroHp = HeroStateMgr._heroStateMgr.HeroHp(_heroId, _heroLv);
        _heroPa = HeroStateMgr._heroStateMgr.HeroPa(_heroId, _heroLv);
        _heroPd = HeroStateMgr._heroStateMgr.HeroPd(_heroId, _heroLv);

        _heroName = HeroStateMgr._heroStateMgr.HeroName(_heroId);
        _heroSkill = HeroStateMgr._heroStateMgr.HeroSkillInfo(_heroId);
        _labelHeroSkill.text = _heroSkill;
        _labelHeroLv.text = "LV." + _heroLv;
        _labelHeroName.text = _heroName;
        // The format adds group separators, so a cost of 12500 shows as 12,500.
        _labelHeroBuyCost.text = HeroStateMgr._heroStateMgr.HeroLevelUpCost(_heroId, _heroLv).ToString("###,###");

        // Each of the three entries becomes a pixel width by value / 3 * 158 + 12. For example, 0
        // gives 12, 3 gives 170, and 2 gives 117.33, cut to 117.
        int[] _gaugeWidSet = HeroStateMgr._heroStateMgr.HeroGaugeState(_heroId);
        _gaugeHp.width = (int)(_gaugeWidSet[0] / 3.0f * 158.0f + 12.0f);
        _gaugeAtk.width = (int)(_gaugeWidSet[1] / 3.0f * 158.0f + 12.0f);
        _gaugeDef.width = (int)(_gaugeWidSet[2] / 3.0f * 158.0f + 12.0f);

        // Removes the previous hero copy so the slot holds only one.
        if(_selectHeroObj != null)
        {
            Destroy(_selectHeroObj);
        }
        //이전에 선택된 영웅이 배치되어지 있다면 씬에서 삭제한다.
        //영웅번호에 맞는 게임오브젝트를 카피해서 가져온다.
        GameObject _heroModel = GameObject.Find("HeroObjLink").GetComponent<ObjectLink>()._object[_heroId];

        //선택된 영웅 오브젝트 카피하여
        GameObject _cloneObj = Instantiate(_heroModel);

        // Parenting to the slot with zero local position and unit scale puts the copy at the
        // slot's origin, whatever the prefab's own transform was.
        _cloneObj.transform.parent = _heroSlot.transform;
        _cloneObj.transform.localPosition = new Vector3(0, 0, 0);
        _cloneObj.transform.localScale = new Vector3(1, 1, 1);
        _selectHeroObj = _cloneObj;
    }

    /// <summary>
    /// Reloads both currencies from PlayerPrefs; missing keys read as 0.
    /// </summary>
    public void UpdateMyAsset()
    {
        //보유 자산이 있을때 불러오기
        //보유 자산이 없을 때는 지금까지 데이터가 없는것이므로 0으로 처리해준다.
        _myGold = PlayerPrefs.GetInt("MyGold");
        _myRuby = PlayerPrefs.GetInt("MyRuby");

        // This custom format prints an empty string for zero, hence the explicit "0" below;
        // 1234567 shows as 1,234,567.
        _labelMyGold.text = _myGold.ToString("####,###");
        if (_myGold == 0)
            _labelMyGold.text = "0";

        _labelMyRuby.text = _myRuby.ToString("####,###");
        if (_myRuby == 0)
            _labelMyRuby.text = "0";
    }

    /// <summary>
    /// Adds to gold, saves it and refreshes the label. The amount is not checked, so a negative
    /// value subtracts.
    /// </summary>
    public void SubmitGold(int _value)
    {
        _myGold = _myGold + _value;
        PlayerPrefs.SetInt("MyGold", _myGold);
        _labelMyGold.text = _myGold.ToString("####,###");
        if (_myGold == 0)
            _labelMyGold.text = "0";
    }

    /// <summary>
    /// Deducts only when the balance covers the amount; otherwise the field, the saved value and
    /// the label all stay as they were, and the caller gets no signal.
    /// </summary>
    public void SpendGold(int _value)
    {
        if (_myGold >= _value)
        {
            _myGold = _myGold - _value;
            PlayerPrefs.SetInt("MyGold", _myGold);
            _labelMyGold.text = _myGold.ToString("####,###");
            if (_myGold == 0)
                _labelMyGold.text = "0";
        }
    }

    /// <summary>
    /// Ruby counterpart of SubmitGold, with the same save and label steps.
    /// </summary>
    public void SubmitEventRuby(int _value)
    {
        _myRuby = _myRuby + _value;
        PlayerPrefs.SetInt("MyRuby", _myRuby);
        _labelMyRuby.text = _myRuby.ToString("####,###");
        if (_myRuby == 0)
            _labelMyRuby.text = "0";
    }

    /// <summary>
    /// Ruby counterpart of SpendGold, with the same balance check.
    /// </summary>
    public void SpendRuby(int _value)
    {
        if (_myRuby >= _value)
        {
            _myRuby = _myRuby - _value;
            PlayerPrefs.SetInt("MyRuby", _myRuby);
            _labelMyRuby.text = _myRuby.ToString("####,###");
            if (_myRuby == 0)
                _labelMyRuby.text = "0";
        }
    }

    /// <summary>
    /// Run with StartCoroutine: it sets the text, places the box at x 0, waits two seconds of
    /// scaled time, then moves it to x 1500.
    /// </summary>
    IEnumerator ShowWarningMessage(string _message)
    {
        _labelWarningMessage.text = _message;
        _warningMessageBox.transform.localPosition = new Vector3(0, 270, 0);
        yield return new WaitForSeconds(2.0f);
        _warningMessageBox.transform.localPosition = new Vector3(1500, 270, 0);
    }

    IEnumerator ShowInfoMessage(string _message)
    {
        _labelInfoMessage.text = _message;
        _infoMessageBox.transform.localPosition = new Vector3(0, 270, 0);
        yield return new WaitForSeconds(2.0f);
        _infoMessageBox.transform.localPosition = new Vector3(1500, 270, 0);
    }

    /// <summary>
    /// Same pattern as the other message boxes, but at height 220.
    /// </summary>
    IEnumerator ShowInfoMessageLvUp(string _message)
    {
        _labelInfoMessageLvUp.text = _message;
        _infoLvUpMessageBox.transform.localPosition = new Vector3(0, 220, 0);
        yield return new WaitForSeconds(2.0f);
        _infoLvUpMessageBox.transform.localPosition = new Vector3(1500, 220, 0);
    }

    /// <summary>
    /// Limits the word range to indices 0 to 4 before trying to enter the next scene.
    /// </summary>
    private void PartRandomWord()
    {
        PlayerPrefs.SetInt("MinWordNum", 0);
        PlayerPrefs.SetInt("MaxWordNum", 4);
        GoNextScene();
    }

    /// <summary>
    /// Uses the whole word range, from 0 to one less than WordDataLoad's last index; if that index
    /// is 100, MaxWordNum is saved as 99.
    /// </summary>
    private void AllRandomWord()
    {
        PlayerPrefs.SetInt("MinWordNum", 0);
        //마지막 단어의 인덱스번호를 불러온다.
        int _lastIdNum = WordDataLoad._wordDataLoad._lastTextIdNum;
        PlayerPrefs.SetInt("MaxWordNum", _lastIdNum - 1);
        GoNextScene();
    }

    /// <summary>
    /// Goes ahead only when ApMgr's energy check returns true, in which case it enables the
    /// PreLoading component; otherwise a two-second warning is shown.
    /// </summary>
    private void GoNextScene()
    {
        bool _isOk = ApMgr._apMgr.ApCheckAndApCount();
        if (_isOk)
        {
            GameObject.Find("PreLoading").GetComponent<PreLoading>().enabled = true;
        }

        if (!_isOk)
        {
            StartCoroutine(ShowWarningMessage("You can't enter due to the lack of energy."));
        }
    }

    private void GameQuit()//게임 종료
    {
        Application.Quit();
    }

    /// <summary>
    /// Each call creates a new BGM object with an AudioSource whose volume comes from the saved
    /// BgmVolume, which reads as 0 if never saved. Turning the object off and on after the clip is
    /// set re-enables the AudioSource, and that starts playback while Play On Awake is left at its
    /// default of on.
    /// </summary>
    private void BgmCall(int _soundNum, float _volume, bool _loop)
    {
        GameObject _bgm = new GameObject("BGM");
        _bgm.AddComponent<AudioSource>();
        _bgm.GetComponent<AudioSource>().loop = _loop;
        _bgm.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BgmVolume");
        _bgm.GetComponent<AudioSource>().clip = GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>()._soundDataAsset[_soundNum];
        _bgm.SetActive(false);
        _bgm.SetActive(true);
    }

    /// <summary>
    /// Reuses the one AudioSource on this object, so a new effect cuts off the one already playing.
    /// </summary>
    public void EffectSoundPlay(int _soundNum)
    {
        _audio.clip = _soundDataAssetLink._soundDataAsset[_soundNum];
        _audio.Play();
    }

    /// <summary>
    /// Good quality syncs to every screen refresh and targets 60 fps; otherwise vsync is off and
    /// the target is 30 fps.
    /// </summary>
    private void GameQualitySetting(bool _isGood)
    {
        if (_isGood)
        {
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = 60;
        }

        else if (!_isGood)
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
        }
    }

    /// <summary>
    /// Writes cleared-stage values to saved progress. The loop then writes 3 for stages 0 to 17, so
    /// of the lines above only Stage_18 keeps its value.
    /// </summary>
    private void CheatState()//치트상태 테스트
    {
        //스테이지를 클리어시켜준다.
        PlayerPrefs.SetInt("Stage_0", 3);
        PlayerPrefs.SetInt("Stage_1", 2);
        PlayerPrefs.SetInt("Stage_2", 1);
        PlayerPrefs.SetInt("Stage_3", 0);
        PlayerPrefs.SetInt("Stage_18", 1);
        for (int i = 0; i < 18; i++)
        {
            PlayerPrefs.SetInt("Stage_" + i, 3);
        }
    }

    /// <summary>
    /// Test helper chosen by _value. 0 sets gold and ruby; 1 to 4 each set a block of 19 stages to
    /// 1 (1 covers 0 to 18, 2 covers 19 to 37, and so on); 5 sets heroes 0 to 8 to level 1. It
    /// writes only PlayerPrefs, so the cached fields and labels show the change only after
    /// UpdateMyAsset runs.
    /// </summary>
    private void CheatGold(int _value)//금화 보너스 지급
    {
        if (_value == 0)
        {
            PlayerPrefs.SetInt("MyGold", 100000);
            PlayerPrefs.SetInt("MyRuby", 1500);
        }

        if (_value == 1)
        {
            //스테이지 1 권한

            for (int i = 0; i < 19; i++)
            {
                PlayerPrefs.SetInt("Stage_" + i, 1);
            }
            // The stage just past the block is written as 0.
            PlayerPrefs.SetInt("Stage_19", 0);
        }

        if (_value == 2)
        {
            //스테이지 2 권한

            for (int i = 19; i < 38; i++)
            {
                PlayerPrefs.SetInt("Stage_" + i, 1);
            }
            PlayerPrefs.SetInt("Stage_38", 0);
        }

        if (_value == 3)
        {
            //스테이지 3 권한

            for (int i = 38; i < 57; i++)
            {
                PlayerPrefs.SetInt("Stage_" + i, 1);
            }
            PlayerPrefs.SetInt("Stage_57", 0);
        }

        if (_value == 4)
        {
            //스테이지 4 권한

            for (int i = 57; i < 76; i++)
            {
                PlayerPrefs.SetInt("Stage_" + i, 1);
            }
        }

        if (_value == 5)
        {
            //용병 전체 해금

            for (int i = 0; i < 9; i++)
            {
                PlayerPrefs.SetInt("Hero_" + i, 1);
            }
        }
    }
}
