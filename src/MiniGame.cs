/*
 * Runs a small survival mini game. GameStart begins a self-repeating spawn coroutine that sends
 * monster copies in from the left or right, MonsterDeath counts each one survived, and HeroDeath
 * ends the round, clears monsters, pays gold and resets. _onGame is the shared switch: spawning
 * and counting happen only while it is true, and HeroDeath clears it first. The best count is
 * saved under MiniGame_0, and the payout goes through IntroMgr.
 */
using UnityEngine;
using System.Collections;

public class MiniGame : MonoBehaviour {

    public bool _onGame;

    public GameObject _heroBox;
    public GameObject _monsterBox;
    public GameObject _bnStart;
    public GameObject _bnClose;
    public GameObject _rewardGroup;
    public GameObject _iconGold;
    public GameObject _fxPosition;
    public GameObject _fxHighScore;
    public GameObject _fxHitLabel;
    public GameObject _fxHeroDeth;

    public Animator _heroAni;
    
    public UILabel _labelMonDeathCount;
    public UILabel _labelBestScore;

    private int _highScore;
    private int _monDeathCount = 0;

    void Awake()
    {
        // Seeds the best score to 1 on first run, so GameReset always reads a saved value.
        if (!PlayerPrefs.HasKey("MiniGame_0"))
            PlayerPrefs.SetInt("MiniGame_0", 1);
    }

    void Start()
    {
        GameReset();
    }

    private void GameReset()
    {
        _highScore = PlayerPrefs.GetInt("MiniGame_0");
        BestScoreLabelUpdate();
        _fxHighScore.SetActive(false);
        _rewardGroup.SetActive(false);
        _bnClose.SetActive(true);
        _bnStart.SetActive(true);
        _heroBox.SetActive(true);
        _monDeathCount = 0;
        MonDeathCountLabelUpdate();
    }

    private void GameStart()
    {
        _bnClose.SetActive(false);
        _bnStart.SetActive(false);
        _onGame = true;
        BackKeyMgr._backKeyMgr.SendMessage("GameStateChangeMiniGamePlay");
        StartCoroutine(MonsterSpawn());
    }

    /// <summary>
    /// Each run waits, spawns at most one monster, then starts a fresh copy of itself, so the chain
    /// stops once _onGame is false. The second check drops the spawn if the hero died during the
    /// wait.
    /// </summary>
    IEnumerator MonsterSpawn()
    {
        if (_onGame)
        {
            //0.5f ~ 1.0f초마다 몬스터 생성
            yield return new WaitForSeconds(MonsterSpawnDelayTime());

            if (_onGame)
            {
                GameObject _mon = Instantiate(_monsterBox);
                _mon.transform.parent = _monsterBox.transform.parent;
                // The int overload of Random.Range excludes the upper bound, so _dir is 0 or 1
                // with equal odds: 0 starts at x -500 unmirrored, and 1 starts at x 500 mirrored.
                int _dir = Random.Range(0, 2);
                if (_dir == 0)
                {
                    _mon.transform.localScale = new Vector3(1f, 1f, 1f);
                    _mon.transform.localPosition = new Vector3(-500f, 85f, 0f);
                }
                else if (_dir == 1)
                {
                    _mon.transform.localScale = new Vector3(-1f, 1f, 1f);
                    _mon.transform.localPosition = new Vector3(500f, 85f, 0f);
                }
                _mon.SetActive(true);
            }

            StartCoroutine(MonsterSpawn());

        }
    }

    private void HeroTurn(int _value)//영웅의 전장 이동 0 : 왼쪽으로 이동, 1 : 오른쪽으로 이동
    {
        if (_value == 0)
            _heroBox.transform.localScale = new Vector3(-1, 1, 1);
        else if (_value == 1)
            _heroBox.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Clearing _onGame first stops new spawns and scoring. After 0.1 s the hero is hidden, the
    /// death effect and sound 3 play, and every object tagged Monster is destroyed. The reward
    /// shows 1 s later, and the reset follows after 2 s more.
    /// </summary>
    IEnumerator HeroDeath()
    {
        _onGame = false;
        yield return new WaitForSeconds(0.1f);
        //몬스터가 닿았을 때 영웅은 사망, 조금 지연후 폭발연출이 발생하며 몬스터는 전부 소멸한다.
        _heroBox.SetActive(false);
        GameObject _clone = Instantiate(_fxHeroDeth);
        _clone.transform.parent = _fxHeroDeth.transform.parent;
        _clone.transform.localScale = new Vector3(1, 1, 1);
        _clone.transform.localPosition = new Vector3(0, 71, 0);
        _clone.SetActive(true);
        IntroMgr._introMgr.EffectSoundPlay(3);

        GameObject[] _mon = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject _eachMon in _mon)
        {
            Destroy(_eachMon);
        }
        yield return new WaitForSeconds(1.0f);
        ShowReward();
        yield return new WaitForSeconds(2.0f);

        BackKeyMgr._backKeyMgr.SendMessage("GameStateChangeMiniGame");

        GameReset();
        //1초 지연 후 정산이후 몇 초 후에 리셋
    }

    private void MonsterDeath()//영웅이 몬스터가 지나갈 때 까지 버티면 1씩 추가되는 시스템
    {
        // Counts only while a round is live, so monsters arriving after the hero's death add
        // nothing.
        if (_onGame)
        {
            _monDeathCount++;
            MonDeathCountLabelUpdate();
            _heroAni.Play("Attack_b");

            GameObject _clone = Instantiate(_fxHitLabel);
            _clone.transform.parent = _fxHitLabel.transform.parent;
            _clone.transform.localScale = new Vector3(1, 1, 1);
            _clone.transform.position = _fxPosition.transform.position;
            _clone.SetActive(true);
            IntroMgr._introMgr.EffectSoundPlay(9);
        }
    }

    private void MonDeathCountLabelUpdate()
    {
        _labelMonDeathCount.text = _monDeathCount.ToString();
    }

    private void BestScoreLabelUpdate()
    {
        _labelBestScore.text = "High Score" + "\n" + _highScore.ToString();
    }

    /// <summary>
    /// Below 20 kills the gap is 0.8 to 1.0 s; from 20 on it narrows to 0.5 to 0.7 s, so a count of
    /// 25 might draw 0.62 s.
    /// </summary>
    private float MonsterSpawnDelayTime()
    {
        float _delayTime = 0;

        if (_monDeathCount < 20)
            _delayTime = Random.Range(0.8f, 1.0f);
        else if (_monDeathCount >= 20)
            _delayTime = Random.Range(0.5f, 0.7f);

        return _delayTime;
    }

    /// <summary>
    /// Does nothing for a score of 0. The gold icon is placed half the label's printed width plus
    /// 50 to the left, so a 120-wide label puts it at x -110.
    /// </summary>
    private void ShowReward()
    {
        if (_monDeathCount > 0)
        {
            // The payout is 1 gold per kill.
            int _getGold = _monDeathCount;
            IntroMgr._introMgr.SubmitGold(_getGold);
            _rewardGroup.GetComponent<UILabel>().text = _getGold.ToString("###,###");
            float _labelWid = _rewardGroup.GetComponent<UILabel>().printedSize.x;
            _iconGold.transform.localPosition = new Vector3(_labelWid * -0.5f - 50f, 0, 0);
            _rewardGroup.SetActive(true);
            // A new best is saved here, and _highScore is refreshed when GameReset reads the saved
            // value back.
            if (_monDeathCount > _highScore)
            {
                PlayerPrefs.SetInt("MiniGame_0", _monDeathCount);
                _fxHighScore.SetActive(true);
            }
            IntroMgr._introMgr.EffectSoundPlay(6);
        }
    }
}
