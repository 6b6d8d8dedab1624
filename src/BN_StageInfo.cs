/*
 * Renders one normal stage button and handles its click. Its number label is one-based, so stage 0
 * shows "1". A _stageClear of -1 locks the button; 0 to 3 is the number of stars shown.
 */
using UnityEngine;

public class BN_StageInfo : MonoBehaviour {
    public GameObject _panelStageInfo;
    public UILabel _labelBnName;
    public GameObject _imgLock;
    public GameObject[] _stageStar;
    //======================
    public int _stageNum;
    public int _minWordNum;
    public int _maxWordNum;
    //=======================
    public int _stageClear;   //스테이지 레벨.

	// Use this for initialization
	void Start () {
        _labelBnName.text = (_stageNum + 1).ToString();
        //==============
        if (_stageClear == -1)
        {
            _imgLock.SetActive(true);
            transform.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
            _labelBnName.effectStyle = UILabel.Effect.None;
        }
        //=====중요!==========
        for (int i = 0; i < 3; i++)
        {
            // Star i shows when i < _stageClear. A value of 2 shows stars 0 and 1, and 0 shows
            // none.
            if (i < _stageClear)
            {
                _stageStar[i].SetActive(true);
            }
        }
    }

    //========= 버튼 ==================
    void OnClick()
    {
        if (_stageClear > -1)
        {
            PlayerPrefs.SetInt("SelectStageNum", _stageNum);
            PlayerPrefs.SetInt("MinWordNum", _minWordNum);
            PlayerPrefs.SetInt("MaxWordNum", _maxWordNum);
            //=========
            PopupInfo_Stage._popupInfoStage.ShowStageInfo(_minWordNum, _maxWordNum);
            _panelStageInfo.GetComponent<SpringPosition>().target = new Vector3(0, 0, 0);
            _panelStageInfo.GetComponent<SpringPosition>().enabled = true;
            //========
            SystemStateMgr._systemStateMgr._isInfiniteDungeon = false;
            BackKeyMgr._backKeyMgr._isStageInfo = true;
        }
    }
}
