/*
 * Builds the stage-select screen: four pages of stage buttons, each stage covering five
 * consecutive word indices, plus four endless-dungeon buttons that each span a whole page's word
 * range. CreateStageBn drives everything. The page builders chain A to B to C to D, number stages
 * through the shared counter, read each stage's saved clear value from PlayerPrefs, register its
 * word range with WordDataLoad and sum clear values per page. The clear-rate labels are then
 * computed from those sums, and lock icons, boxes and labels are toggled from saved group-lock
 * flags. UnLockStage spends rubies through IntroMgr to save such a flag.
 */
using UnityEngine;


public class StageInfoMgr : MonoBehaviour 
{
	/// <summary>
	/// Static handle to the instance, assigned in Awake; a later instance overwrites it.
	/// </summary>
	public static StageInfoMgr _stageInfoMgr;	
	
    public GameObject _panelSelectStagePageA;
    public GameObject _panelSelectStagePageB;
    public GameObject _panelSelectStagePageC;
    public GameObject _panelSelectStagePageD;
    public GameObject _bnstageInfoA;    
    public GameObject _bnstageInfoB;    
    public GameObject _bnstageInfoC;    
    public GameObject _bnstageInfoD;    
    /// <summary>
    /// Endless-dungeon buttons for pages A to D; ArrayBnInfinitePage reads indices 0..3, so the
    /// array needs at least four entries.
    /// </summary>
    public GameObject[] _infiniteDunBn;
    
    /// <summary>
    /// Entries 0..2 belong to pages B..D and pair with _boxLockStage and rate labels 1..3; entry 3
    /// is the icon that ArrayBnInfinitePage hides.
    /// </summary>
    GameObject[] _iconLockStage;
    GameObject[] _boxLockStage;
    UILabel[] _labelStageClearRate;
    
    /// <summary>
    /// Sums of the saved clear values of each page's stages, filled by the page builders and read
    /// by StageClearRate.
    /// </summary>
    float _stageclearCountA;
    float _stageclearCountB;
    float _stageclearCountC;
    float _stageclearCountD;
	
	
    /// <summary>
    /// Global stage counter shared by all four pages; it is never reset, so CreateStageBn must run
    /// once per instance or stage numbers and PlayerPrefs keys shift.
    /// </summary>
    int _stageNum;           // stage number, counted on through all pages
    /// <summary>
    /// Half-open word ranges [start, end) per page, stepped by five, so page A yields 50 stages (m
    /// = 0..245) and page D yields 51 (m = 750..1000), giving stage numbers 0..49, 50..99, 100..149
    /// and 150..200.
    /// </summary>
    int[] _infiniteDunWordNumA = { 0, 250 };
    int[] _infiniteDunWordNumB = { 250, 500 };
    int[] _infiniteDunWordNumC = { 500, 750 };
    int[] _infiniteDunWordNumD = { 750, 1005 };
	
    void Awake()
    {
		_stageInfoMgr = this;
		
        _stageclearCountA = 0;
        _stageclearCountB = 0;
        _stageclearCountC = 0;
        _stageclearCountD = 0;
        
        // Only page A's rate label starts visible; CheckUnLockStageGroup later shows labels 1..3
        // for unlocked groups. GameObject.Find returns only active objects, so these must be
        // active when Awake runs.
        _labelStageClearRate = new UILabel[4];
        _labelStageClearRate[0] = GameObject.Find("LabelStageClearRateA").GetComponent<UILabel>();
        _labelStageClearRate[1] = GameObject.Find("LabelStageClearRateB").GetComponent<UILabel>();
        _labelStageClearRate[2] = GameObject.Find("LabelStageClearRateC").GetComponent<UILabel>();
        _labelStageClearRate[3] = GameObject.Find("LabelStageClearRateD").GetComponent<UILabel>();
        _labelStageClearRate[1].transform.gameObject.SetActive(false);
        _labelStageClearRate[2].transform.gameObject.SetActive(false);
        _labelStageClearRate[3].transform.gameObject.SetActive(false);        
        
        
        _iconLockStage = new GameObject[4];
        _iconLockStage[0] = GameObject.Find("Icon_LockStageB");
        _iconLockStage[1] = GameObject.Find("Icon_LockStageC");
        _iconLockStage[2] = GameObject.Find("Icon_LockStageD");
        _iconLockStage[3] = GameObject.Find("Icon_LockStageE");
        
        _boxLockStage = new GameObject[3];
        _boxLockStage[0] = GameObject.Find("Box_StageLockB");
        _boxLockStage[1] = GameObject.Find("Box_StageLockC");
        _boxLockStage[2] = GameObject.Find("Box_StageLockD");
        
        // Boxes start hidden; CheckUnLockStageGroup shows them again for groups that are still
        // locked.
        _boxLockStage[0].SetActive(false);
        _boxLockStage[1].SetActive(false);
        _boxLockStage[2].SetActive(false);
        
    }
    
    void Start()
    {
    }
    
    public void CreateStageBn()
    {
        // Page building must come before StageClearRate, which divides the per-page sums those
        // builders accumulate.
        ArrayBnStagePageA();
        ArrayBnInfinitePage();
        
        StageClearRate();        
        CheckUnLockStageGroup();        
    }

    void ArrayBnStagePageA()
    {
        float y = -10.0f;
        float x = -210.0f;

        // Each pass makes one button for words m..m+4; for example, m = 245 is the last pass on
        // page A, giving range 245..249.
        for(int m = _infiniteDunWordNumA[0]; m < _infiniteDunWordNumA[1]; m+=5)
        {
    		GameObject stage = Instantiate(_bnstageInfoA);
            stage.transform.parent = _panelSelectStagePageA.transform;        
     		stage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // Scale
       		stage.transform.localPosition = new Vector3(x, y, 0);
            
            stage.GetComponent<BN_StageInfo>()._stageNum = _stageNum;
            // A missing key reads as 0, so unplayed stages add nothing; the check below also
            // leaves negative stored values out of the sum.
            int getStageClear = PlayerPrefs.GetInt("Stage_" + _stageNum);
            stage.GetComponent<BN_StageInfo>()._stageClear = getStageClear;            
            if(getStageClear > 0) _stageclearCountA += getStageClear;
            stage.GetComponent<BN_StageInfo>()._minWordNum = m;
            stage.GetComponent<BN_StageInfo>()._maxWordNum = m+4;
            
            // Registers the stage's word range with WordDataLoad under the same stage number that
            // the button holds.
            WordDataLoad._wordDataLoad.InputWordMinInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._minWordNum);
			WordDataLoad._wordDataLoad.InputWordMaxInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._maxWordNum);
	        
	        stage.name = "Bn_Stage_" + _stageNum;
       		stage.SetActive(true);
            _stageNum++;
            
        	// Columns fall at x = -210, -70, 70 and 210; the next step to 350 passes 240, so every
        	// fifth button starts a new row 160 lower. For example, the fifth button sits at
        	// (-210, -170).
        	x += 140.0f; // Ref(0~240)Bn width 120 + 20
        	if(x > 240.0f)
        	{    
        		x = -210.0f; // Ref(-210~210)
        		y -= 160.0f; // Bn height 140 + 20
        	}
        }
        // Pages are built in sequence through these tail calls, so page B's numbers continue from
        // where page A stopped.
        ArrayBnStagePageB();
    }

    void ArrayBnStagePageB()
    {
        float y = -10.0f;
        float x = -210.0f;

        for(int m = _infiniteDunWordNumB[0]; m < _infiniteDunWordNumB[1]; m+=5)
        {
    		GameObject stage = Instantiate(_bnstageInfoB);
            stage.transform.parent = _panelSelectStagePageB.transform;        
     		stage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // Scale
       		stage.transform.localPosition = new Vector3(x, y, 0);
            
            stage.GetComponent<BN_StageInfo>()._stageNum = _stageNum;
            int getStageClear = PlayerPrefs.GetInt("Stage_" + _stageNum);
            stage.GetComponent<BN_StageInfo>()._stageClear = getStageClear;            
            // Same per-stage steps as page A; only the prefab, parent panel, word range and sum
            // differ.
            if(getStageClear > 0) _stageclearCountB += getStageClear;
            stage.GetComponent<BN_StageInfo>()._minWordNum = m;
            stage.GetComponent<BN_StageInfo>()._maxWordNum = m+4;

			WordDataLoad._wordDataLoad.InputWordMinInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._minWordNum);
			WordDataLoad._wordDataLoad.InputWordMaxInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._maxWordNum);
	        
	        stage.name = "Bn_Stage_" + _stageNum;
       		stage.SetActive(true);
            _stageNum++;
            
        	x += 140.0f; // Ref(0~240)Bn width 120 + 20
        	if(x > 240.0f)
        	{    
        		x = -210.0f; // Ref(-210~210)
        		y -= 160.0f; // Bn height 140 + 20
        	}
        }
        // Continues the chain; page C's first stage is number 100.
        ArrayBnStagePageC();
    }        
    
    void ArrayBnStagePageC()
    {
        float y = -10.0f;
        float x = -210.0f;

        for(int m = _infiniteDunWordNumC[0]; m < _infiniteDunWordNumC[1]; m+=5)
        {
    		GameObject stage = Instantiate(_bnstageInfoC);
            stage.transform.parent = _panelSelectStagePageC.transform;        
     		stage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // Scale
       		stage.transform.localPosition = new Vector3(x, y, 0);
            
            stage.GetComponent<BN_StageInfo>()._stageNum = _stageNum;
            int getStageClear = PlayerPrefs.GetInt("Stage_" + _stageNum);
            stage.GetComponent<BN_StageInfo>()._stageClear = getStageClear;            
            if(getStageClear > 0) _stageclearCountC += getStageClear;
            stage.GetComponent<BN_StageInfo>()._minWordNum = m;
            stage.GetComponent<BN_StageInfo>()._maxWordNum = m+4;
            
            WordDataLoad._wordDataLoad.InputWordMinInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._minWordNum);
			WordDataLoad._wordDataLoad.InputWordMaxInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._maxWordNum);
	        
	        stage.name = "Bn_Stage_" + _stageNum;
       		stage.SetActive(true);
            _stageNum++;
            
        	x += 140.0f; // Ref(0~240)Bn width 120 + 20
        	if(x > 240.0f)
        	{    
        		x = -210.0f; // Ref(-210~210)
        		y -= 160.0f; // Bn height 140 + 20
        	}
        }
        // Last link of the chain; page D's first stage is number 150.
        ArrayBnStagePageD();
    }
        
    void ArrayBnStagePageD()
    {
        float y = -10.0f;
        float x = -210.0f;

        for(int m = _infiniteDunWordNumD[0]; m < _infiniteDunWordNumD[1]; m+=5)
        {
    		GameObject stage = Instantiate(_bnstageInfoD);
            stage.transform.parent = _panelSelectStagePageD.transform;        
     		stage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // Scale
       		stage.transform.localPosition = new Vector3(x, y, 0);
            
            stage.GetComponent<BN_StageInfo>()._stageNum = _stageNum;
            int getStageClear = PlayerPrefs.GetInt("Stage_" + _stageNum);
            stage.GetComponent<BN_StageInfo>()._stageClear = getStageClear;            
            if(getStageClear > 0) _stageclearCountD += getStageClear;
            stage.GetComponent<BN_StageInfo>()._minWordNum = m;
            stage.GetComponent<BN_StageInfo>()._maxWordNum = m+4;
            
            WordDataLoad._wordDataLoad.InputWordMinInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._minWordNum);
			WordDataLoad._wordDataLoad.InputWordMaxInStage(_stageNum, stage.GetComponent<BN_StageInfo>()._maxWordNum);
	        
	        stage.name = "Bn_Stage_" + _stageNum;
       		stage.SetActive(true);
            _stageNum++;
            
        	x += 140.0f; // Ref(0~240)Bn width 120 + 20
        	if(x > 240.0f)
        	{    
        		x = -210.0f; // Ref(-210~210)
        		y -= 160.0f; // Bn height 140 + 20
        	}
		}
        // Set only after the last page, once every stage from 0 to 200 has registered its min and
        // max word.
        WordDataLoad._wordDataLoad._allStageMinMaxWordInputEnd = true;
    }
    
    void ArrayBnInfinitePage()
    {
        // Last stage number of each page, matching the ranges built above; index i pairs with
        // endless dungeon i.
        int[] lastStageNumGroup = { 49, 99, 149, 200 };

        for(int i = 0; i < lastStageNumGroup.Length; i++)
        {
            // Clearing a group's last stage opens key "Stage_10000" + i, which for i 0..3 is
            // "Stage_100000".."Stage_100003", the keys the endless-dungeon buttons read below.
            if(PlayerPrefs.GetInt("Stage_" + lastStageNumGroup[i]) > 0)
            {
                // A missing key already reads as 0, so only a stored negative value is rewritten,
                // to 0.
                if(PlayerPrefs.GetInt("Stage_10000" + i) < 0) PlayerPrefs.SetInt("Stage_10000" + i, 0);
                // Hidden when any page's last stage has a positive clear value; nothing in this
                // method shows it again.
                _iconLockStage[3].SetActive(false);
            }        
        }

        // Each endless button gets stage number 100000 + index and its page's full word range with
        // an inclusive end; for example, button 3 covers words 750..1004.
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100000;
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt("Stage_100000");
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumA[0];
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumA[1] - 1;
        _infiniteDunBn[0].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt("Stage_100000_Score");
        // SendMessage calls any Start method on the button's components, and it runs only after
        // the four fields above are set.
        _infiniteDunBn[0].SendMessage("Start");

        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100001;
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt("Stage_100001");
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumB[0];
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumB[1] - 1;
        _infiniteDunBn[1].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt("Stage_100001_Score");
        _infiniteDunBn[1].SendMessage("Start");

        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100002;
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt("Stage_100002");
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumC[0];
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumC[1] - 1;
        _infiniteDunBn[2].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt("Stage_100002_Score");
        _infiniteDunBn[2].SendMessage("Start");

        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageNum = 100003;
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageClear = PlayerPrefs.GetInt("Stage_100003");
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._minWordNum = _infiniteDunWordNumD[0];
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._maxWordNum = _infiniteDunWordNumD[1] - 1;
        _infiniteDunBn[3].GetComponent<BN_InfiniteDungeonInfo>()._stageScore = PlayerPrefs.GetInt("Stage_100003_Score");
        _infiniteDunBn[3].SendMessage("Start");
    }
    
    void StageClearRate()
    {
        // Integer division happens before the float assignment; page D gives 255 / 5 = 51 stages
        // and the other pages give 50.
        float initCountA = (_infiniteDunWordNumA[1] - _infiniteDunWordNumA[0]) / 5;
        float initCountB = (_infiniteDunWordNumB[1] - _infiniteDunWordNumB[0]) / 5;
        float initCountC = (_infiniteDunWordNumC[1] - _infiniteDunWordNumC[0]) / 5;
        float initCountD = (_infiniteDunWordNumD[1] - _infiniteDunWordNumD[0]) / 5;

        // 100% means a sum of three per stage. For example, page A with a sum of 75 gives 75 / 150
        // * 100 = 50, shown as 50%; a zero sum shows 0%.
        float rateA = ( _stageclearCountA / (initCountA * 3) ) * 100;
        float rateB = ( _stageclearCountB / (initCountB * 3) ) * 100;
        float rateC = ( _stageclearCountC / (initCountC * 3) ) * 100;
        float rateD = ( _stageclearCountD / (initCountD * 3) ) * 100;
        
        _labelStageClearRate[0].text = rateA.ToString("f0") + "%";
        _labelStageClearRate[1].text = rateB.ToString("f0") + "%";
        _labelStageClearRate[2].text = rateC.ToString("f0") + "%";
        _labelStageClearRate[3].text = rateD.ToString("f0") + "%";
    }
    
    void CheckUnLockStageGroup()
    {
        // Groups 0..2 are pages B..D; page A has no lock, hence the label index i + 1.
        for(int i = 0; i < 3; i++)
        {
            // A missing flag reads as 0, so a group stays locked until UnLockStage saves 1; the
            // else branch covers every other value.
            if(PlayerPrefs.GetInt("StageGroupLock_" + i) < 1) 
            {
                  _iconLockStage[i].SetActive(true);                
                  _boxLockStage[i].SetActive(true);                
                  _labelStageClearRate[i+1].transform.gameObject.SetActive(false);
            }
            else if(PlayerPrefs.GetInt("StageGroupLock_" + i) >= 1) 
            {
                  _iconLockStage[i].SetActive(false);
                  _boxLockStage[i].SetActive(false);               
                  _labelStageClearRate[i+1].transform.gameObject.SetActive(true);                
            }        
        }
    }    
    
    /// <summary>
    /// _stage is a group index 0..2, as in CheckUnLockStageGroup; larger values go past the end of
    /// _boxLockStage. For example, _stage 1 costs 50 rubies, saves StageGroupLock_1 = 1, hides page
    /// C's icon and box and shows its rate label.
    /// </summary>
    void UnLockStage(int _stage)
    {           
        // The balance is read once, before SpendRuby, so both branches test the same value.
        int myRuby = IntroMgr._introMgr._myRuby;
        int rubyForUnlock = 50;
        
        if(myRuby >= rubyForUnlock)
		{
			IntroMgr._introMgr.SpendRuby(rubyForUnlock);

            // Saving the flag makes CheckUnLockStageGroup keep the group open on later builds.
            PlayerPrefs.SetInt("StageGroupLock_" + _stage, 1);
            _iconLockStage[_stage].SetActive(false);
            _boxLockStage[_stage].SetActive(false);
            _labelStageClearRate[_stage+1].transform.gameObject.SetActive(true);
			IntroMgr._introMgr.SendMessage("ShowInfoMessage", "New Dungeon is unlocked.");
		}
		else if(myRuby < rubyForUnlock)
		{			
			IntroMgr._introMgr.SendMessage("ShowWarningMessage", "You don't have enough rubies.");
		}
    
    }
}
