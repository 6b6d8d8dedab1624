/*
 * Renders one infinite-dungeon button and handles its click. A _stageClear of -1 or less locks it:
 * Start greys it and hides the score, and a click shows a warning. An unlocked click saves the
 * stage and word range to PlayerPrefs. It also fills the info popup, slides that panel to the
 * origin, and sets the flags that SystemStateMgr and BackKeyMgr read.
 */
using UnityEngine;

public class BN_InfiniteDungeonInfo : MonoBehaviour {
    public GameObject _panelStageInfo;
    public UILabel _labelBestScore;
    public GameObject _imgLock;
    //======================
    public int _stageNum;
    public int _minWordNum;
    public int _maxWordNum;
    //=======================
    public int _stageClear;   //스테이지 레벨.
    public int _stageScore;  //스테이지 최고 점수.
    //====================
    string _warningMessageA = "You can enter after clearing\nLevel 1 dungeon.";
    string _warningMessageB = "You can enter after clearing\nLevel 2 dungeon.";
    string _warningMessageC = "You can enter after clearing\nLevel 3 dungeon.";
    string _warningMessageD = "You can enter after clearing\nLevel 4 dungeon.";
    
    // Use this for initialization
	void Start () {
        _labelBestScore.text = _stageScore.ToString();   //스테이지 점수.

        if (_stageClear <= -1)  //스테이지 잠금.
        {
            _imgLock.SetActive(true);
            transform.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
            _labelBestScore.gameObject.SetActive(false);
        }
    }

    //========= 버튼 ==================
    void OnClick()
    {
        if (_stageClear > -1)  //=== 스테이지 행성오픈
        {
            // The stage number and word range are kept in PlayerPrefs so that later code can read
            // them back.
            PlayerPrefs.SetInt("SelectStageNum", _stageNum);
            PlayerPrefs.SetInt("MinWordNum", _minWordNum);
            PlayerPrefs.SetInt("MaxWordNum", _maxWordNum);
            //=========
            PopupInfo_Stage._popupInfoStage.ShowInfiniteDungeonInfo(_stageNum);
            // Setting the spring target to the origin and enabling it slides the info panel into
            // view.
            _panelStageInfo.GetComponent<SpringPosition>().target = new Vector3(0, 0, 0);
            _panelStageInfo.GetComponent<SpringPosition>().enabled = true;
            //========
            SystemStateMgr._systemStateMgr._isInfiniteDungeon = true;
            BackKeyMgr._backKeyMgr._isStageInfo = true;
        }
        else if (_stageClear <= -1)
        {
            // Only these four numbers have a warning; a locked button with any other number does
            // nothing on click.
            if (_stageNum == 100000)
            {
                IntroMgr._introMgr.SendMessage("ShowWarningMessage", _warningMessageA);
            }
            if (_stageNum == 100001)
            {
                IntroMgr._introMgr.SendMessage("ShowWarningMessage", _warningMessageB);
            }
            if (_stageNum == 100002)
            {
                IntroMgr._introMgr.SendMessage("ShowWarningMessage", _warningMessageC);
            }
            if (_stageNum == 100003)
            {
                IntroMgr._introMgr.SendMessage("ShowWarningMessage", _warningMessageD);
            }
        }
    }

    
}
