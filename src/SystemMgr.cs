/*
 * Runs one quiz battle. Each question shows a word from WordDataLoad, four buttons carry word
 * indices, and the answer or a timeout becomes an attack between hero and monster. Awake caches
 * scene objects and reads stats from PlayerPrefs and HeroStateMgr. Start launches GameStart, which
 * enters the loop CallQuestion, WaitAnswer, GetAnswer or TimeOver, AttackAction, BattleResult,
 * ResetQuestion and back. The coroutines share _isWait, _doneAnswer and _gameState, which decide
 * whether input counts and whether the loop goes on. Results write stars, gold, ruby and scores to
 * PlayerPrefs, and an infinite-dungeon mode uses one-hit turns and a high score instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 총괄
public class SystemMgr : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake to the latest instance; other objects reach this manager through
	/// it.
	/// </summary>
	public static SystemMgr _systemMgr;

	// 주인공
	public int _heroId;
	public int _heroLv;
	/// <summary>
	/// Max HP values come from HeroStateMgr in Awake. Current HP is clamped to 0 when it runs out
	/// and set to half the hero's max on rebirth, using integer division.
	/// </summary>
	public int _hpHeroMax;
	public int _hpHero;
	/// <summary>
	/// Monster HP goes back to its max only in the infinite dungeon, where ResetQuestion respawns
	/// the monster before each question.
	/// </summary>
	public int _hpMonsterMax;
	public int _hpMonster;

	// 각종 능력치
	public int _paHero;
	/// <summary>
	/// Damage is attack minus the other side's defence: _paHero minus _pdMonster for the hero,
	/// _paMonster minus _pdHero for the monster. It is never below 1.
	/// </summary>
	public int _pdHero;

	public int _paMonster;
	public int _pdMonster;

	/// <summary>
	/// Set when a correct answer lands while more than 70% of the timer gauge remains, and reset
	/// after each normal-mode exchange.
	/// </summary>
	public bool _isCriAttack;

	// 기타 문자 데이터
	public string _heroName;
	public string _monsterName;

	// 평가 팝업 표시 여부
	public bool _rateIt;

	// 라벨 선언부
	private UILabel _labelScore;
	private UILabel _labelQuestion;
	private UILabel _labelJudgment;
	private UILabel _labelRewardGold;
	private UILabel _labelQuestionResult;
	private UILabel _labelLvUpInfo;
	/// <summary>
	/// Four buttons found by the names Bn_Ex0 to Bn_Ex3. Their screen slots are shuffled for each
	/// question, but in every branch of CallQuestion, index 0 carries the correct word.
	/// </summary>
	public GameObject[] _answerBn;
	private UILabel[] _labelAnswerBn;
	/// <summary>
	/// Original local positions of the four buttons, captured once in Awake. They are the slots
	/// that ReshufflePosition permutes into _randomAnswerBnPosition.
	/// </summary>
	private Vector3[] _answerBnPosition;
	private Vector3[] _randomAnswerBnPosition;
	
	/// <summary>
	/// Timer object driven only through SendMessage (SetTime, ResetTimer, StartTimer, StopTimer).
	/// Its Timer_SendMessage component also supplies the fill amount used for criticals.
	/// </summary>
	private GameObject _answerTimer;

	private UiGauge _gaugeHpHero;
	private UiGauge _gaugeHpMonster;

	// 위치 파악 후 액션 처리
	private GameObject _fxObjLink;
	/// <summary>
	/// Effect objects taken from FxObjLink's ObjectLink by the fixed indices 0 to 7 assigned in
	/// Awake.
	/// </summary>
	private GameObject _fxDamageCountL;
	private GameObject _fxDamageCountR;
	private GameObject _fxClear;
	private GameObject _fxGameOver;
	private GameObject _fxCritical;
	private GameObject _fxCriDamageCountR;
	private GameObject _fxDamageCountShield;
	private GameObject _fxRebirth;
	
	private GameObject _animatorLink;
	private GameObject _heroModelObj;
	private GameObject _monsterModelObj;
	/// <summary>
	/// Grave object shown in place of the monster after it falls. It is hidden again when an
	/// infinite-dungeon monster respawns.
	/// </summary>
	private GameObject _monsterGraveObj;
	/// <summary>
	/// The box animators play Appear, Attack and Hit on the containers. _heroAni and _monsterAni
	/// play Attack on the spawned models parented inside those containers.
	/// </summary>
	private Animator _heroBoxAni;
	private Animator _heroAni;
	private Animator _monsterBoxAni;
	private Animator _monsterAni;

	/// <summary>
	/// Both panels slide by enabling a SpringPosition. The pre-result panel goes to the origin on
	/// death and to x -1500 when dismissed.
	/// </summary>
	private GameObject _panelGameResult;
	private GameObject _fxNewRecord;
	private GameObject _panelGamePreResult;
	private GameObject _fxWin;
	private GameObject _warningMessageBox;

	private UILabel _labelAbilityInfo;
	private UILabel _labelRewardRuby;

	// 발음 표시
	private UILabel _labelPronunciationWord;

	// 주의 메세지
	private UILabel _labelWarningMessage;
	
	// 이미지
	private UISprite _heroPic;

	private UILabel _labelHeroName;
	private UILabel _labelMonsterName;
	
	// 사운드
	private SoundDataAssetLink _soundDataAssetLink;
	/// <summary>
	/// _audio plays effect clips by index from SoundDataAssetLink; _voiceAudio plays the spoken
	/// word at pitch 0.9.
	/// </summary>
	private AudioSource _audio;
	private AudioSource _voiceAudio;
	
	// 게임 중 상태 체크
	public GameState _gameState = GameState.Pause;

	// 퀴즈 갯수
	private float _questionCount;
	
	// 총 점수 파악
	private float _myScore;
	
	// 파악
	private int _selectBn;
	
	// 정답
	private int _correctAnswer;
	
	// 문제의 단어 수 파악
	private int _minWordNum;
	/// <summary>
	/// Inclusive range of word indices for this stage, read from PlayerPrefs in Start. Each
	/// question picks an index in this range.
	/// </summary>
	private int _maxWordNum;
	/// <summary>
	/// Index of the last word, one less than WordDataLoad._lastTextIdNum. A question at this index
	/// takes its distractors from the words below it.
	/// </summary>
	private int _lastWordNum;
	
	// 스테이지
	private int _stageNum;
	/// <summary>
	/// Star record for the stage as read in Awake. BattleResult compares against this value, not a
	/// fresh read, before writing 2 or 1 stars.
	/// </summary>
	private int _stageClear;
	
	// 스테이지 공격력
	private int _stageDamageCount;
	
	// 스테이지 보상
	private int _stageRewardGold;
	
	// 전투 결과
	private int _battleQuality;
	
	// 대답이 된 경우 체크
	private bool _doneAnswer;
	
	// 답변을 기다리는 중
	private bool _isWait;
	
	// 각종 아이템 수
	private float _abilityOfTime;
	/// <summary>
	/// Shield and rebirth act as counts: each absorbed hit or revival subtracts 1, and
	/// ShowAbilityInfo lists what remains.
	/// </summary>
	private float _abilityOfShield;
	private float _abilityOfRebirth;
	
	// 별 3개 갱신이 됐나?
	private bool _newThreeStar;
	
	// 무한던전이니?
	private bool _isInfiniteDungeon;
	
	// 단어에 발음 표시해줄게
	private int _showRomanization;
	
	/// <summary>
	/// Wires every scene reference with GameObject.Find, which only finds active objects, so each
	/// named object must be active when this runs. It also reads the static instances of
	/// HeroStateMgr, SystemStateMgr, WordDataLoad and SoundDataAssetLink, which must already be
	/// assigned.
	/// </summary>
	void Awake()
	{
		_systemMgr = this;
		_answerBn = new GameObject[4];
		_labelAnswerBn = new UILabel[4];
		_answerBnPosition = new Vector3[4];
		_randomAnswerBnPosition = new Vector3[4];

		_labelScore = GameObject.Find("Label_Score").GetComponent<UILabel>();
		_labelJudgment = GameObject.Find("Label_Judgment").GetComponent<UILabel>();
		_labelQuestion = GameObject.Find("Label_Question").GetComponent<UILabel>();

		_labelRewardGold = GameObject.Find("Label_GoldReward").GetComponent<UILabel>();
		_labelRewardRuby = GameObject.Find("Label_RubyReward").GetComponent<UILabel>();
		// The ruby label stays hidden until ShowResult grants a ruby for a new three-star clear.
		_labelRewardRuby.gameObject.SetActive(false);
		_labelPronunciationWord = GameObject.Find("Label_PronunciationWord").GetComponent<UILabel>();
		_labelPronunciationWord.text = string.Empty;
		_labelQuestionResult = GameObject.Find("Label_QuestionResult").GetComponent<UILabel>();
		_labelLvUpInfo = GameObject.Find("Label_LvUpInfo").GetComponent<UILabel>();

		_labelAbilityInfo = GameObject.Find("Label_AbilityInfo").GetComponent<UILabel>();

		_warningMessageBox = GameObject.Find("WarningMessage");
		_labelWarningMessage = GameObject.Find("LabelWarningMessage").GetComponent<UILabel>();
		
		_fxNewRecord = GameObject.Find ("Label_FxNewRecord");
		// The new-record and win labels are found while still active and then hidden, because Find
		// could not locate them once inactive.
		_fxNewRecord.SetActive(false);
		
		_fxWin = GameObject.Find("Label_Win");
		_fxWin.SetActive(false);

		// 시간표시 게이지
		_answerTimer = GameObject.Find ("Gauge_AnswerTimer");
		
		for(int i = 0; i < 4; i++)
		{
			// 답변버튼
			_answerBn[i] = GameObject.Find("Bn_Ex" + i);
			_labelAnswerBn[i] = GameObject.Find ("Label_Ex" + i).GetComponent<UILabel>();
			_labelAnswerBn[i].text = string.Empty;
			// Each button's starting spot is saved here as a slot for later shuffling.
			_answerBnPosition[i] = _answerBn[i].transform.localPosition;
		}
		
		// Hp 게이지
		_gaugeHpHero = GameObject.Find ("Gauge_HpHero").GetComponent<UiGauge>();
		_gaugeHpMonster = GameObject.Find ("Gauge_HpMonster").GetComponent<UiGauge>();
		
		// FX 통합
		_fxObjLink = GameObject.Find ("FxObjLink");
		_fxDamageCountL = _fxObjLink.GetComponent<ObjectLink>()._object[0];
		_fxDamageCountR = _fxObjLink.GetComponent<ObjectLink>()._object[1];
		_fxClear = _fxObjLink.GetComponent<ObjectLink>()._object[2];
		_fxGameOver = _fxObjLink.GetComponent<ObjectLink>()._object[3];
		_fxCritical = _fxObjLink.GetComponent<ObjectLink>()._object[4];	
		_fxCriDamageCountR = _fxObjLink.GetComponent<ObjectLink>()._object[5];
		_fxDamageCountShield = _fxObjLink.GetComponent<ObjectLink>()._object[6];
		_fxRebirth = _fxObjLink.GetComponent<ObjectLink>()._object[7];

		// 애니 링크
		_animatorLink = GameObject.Find ("AnimatorLink");
		_heroBoxAni = _animatorLink.GetComponent<ObjectLink>()._object[0].GetComponent<Animator>();
		_monsterBoxAni = _animatorLink.GetComponent<ObjectLink>()._object[1].GetComponent<Animator>();
		
		// 패널 통합
		_panelGameResult = GameObject.Find ("Panel_Result");
		_panelGamePreResult = GameObject.Find ("Panel_PreResult");

		// 히어로
		_heroPic = GameObject.Find ("HeroPic").GetComponent<UISprite>();

		// 던전 아이디
		_stageNum = PlayerPrefs.GetInt ("SelectStageNum");
		// Star record for this stage; for stage index 4 the key is Stage_4.
		_stageClear = PlayerPrefs.GetInt ("Stage_" + _stageNum);

		// 히어로 능력치 입력
		// 히어로 ID
		_heroId = PlayerPrefs.GetInt ("SelectHero");
		_heroLv = PlayerPrefs.GetInt ("Hero_" + _heroId);
		// Hero stats come from hero id and level. The skill values are read from slots 0, 1 and 2
		// as time, shield and rebirth.
		_hpHeroMax = HeroStateMgr._heroStateMgr.HeroHp(_heroId, _heroLv);
		_hpHero = _hpHeroMax;
		_paHero = HeroStateMgr._heroStateMgr.HeroPa(_heroId, _heroLv);
		_pdHero = HeroStateMgr._heroStateMgr.HeroPd(_heroId, _heroLv);
		_abilityOfTime = HeroStateMgr._heroStateMgr.HeroSkill(_heroId, 0);
		_abilityOfShield = HeroStateMgr._heroStateMgr.HeroSkill(_heroId, 1);
		_abilityOfRebirth = HeroStateMgr._heroStateMgr.HeroSkill(_heroId, 2);
		
		// 몬스터 던전 번호
		_hpMonsterMax = HeroStateMgr._heroStateMgr.MonsterHp(_stageNum, 2);
		_hpMonster = _hpMonsterMax;
		_paMonster = HeroStateMgr._heroStateMgr.MonsterPa(_stageNum, 2);
		_pdMonster = HeroStateMgr._heroStateMgr.MonsterPd(_stageNum, 2);

		_heroPic.spriteName = "HeroPic_" + _heroId;
		
		_heroName = HeroStateMgr._heroStateMgr.HeroName(_heroId);
		// Monster name and model cycle every six stages through _stageNum % 6. For example, stage
		// 7 uses entry 1 and its label shows level 8 (_stageNum + 1).
		_monsterName = HeroStateMgr._heroStateMgr.MonsterName(_stageNum % 6);

		_labelHeroName = GameObject.Find ("Label_Top_HeroInfo").GetComponent<UILabel>();
		_labelHeroName.text = "Lv." + _heroLv + " " + _heroName;
		_labelMonsterName = GameObject.Find ("Label_Top_MonsterInfo").GetComponent<UILabel>();
		_labelMonsterName.text = "Lv." + (_stageNum + 1) + " " + _monsterName;

		// 모델 소환
		GameObject _heroModel = GameObject.Find("HeroObjLink").GetComponent<ObjectLink>()._object[_heroId];
		// The hero prefab at index _heroId is cloned under the hero box animator, 0.4 units lower,
		// so box animations move the model with them.
		_heroModelObj = GameObject.Instantiate(_heroModel);
		_heroModelObj.transform.parent = _heroBoxAni.transform;
		_heroModelObj.transform.localPosition = new Vector3(0.0f, -0.4f, 0.0f);
		_heroModelObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_heroAni = _heroModelObj.GetComponent<Animator>();

		_isInfiniteDungeon = SystemStateMgr._systemStateMgr._isInfiniteDungeon;
		ObjectLink _monsterObjLink = GameObject.Find("MonsterObjLink").GetComponent<ObjectLink>();
		GameObject _monsterModel = _monsterObjLink._object[_stageNum % 6];
		
		if(_isInfiniteDungeon == true)
		{
			// In the infinite dungeon the model and name index becomes _stageNum - 100000 + 2, and
			// the level is shown as ??.
			_monsterModel = _monsterObjLink._object[_stageNum - 100000 + 2];
			_monsterName = HeroStateMgr._heroStateMgr.MonsterName(_stageNum - 100000 + 2);
			_labelMonsterName.text = "Lv.??" + " " + _monsterName;
		}
		
		_monsterModelObj = GameObject.Instantiate(_monsterModel);
		
		_monsterModelObj.transform.parent = _monsterBoxAni.transform;
		_monsterModelObj.transform.localPosition = new Vector3(0.0f, -0.4f, 0.0f);
		_monsterModelObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_monsterAni = _monsterModelObj.GetComponent<Animator>();

		// 몬스터 별도 등록
		_monsterGraveObj = GameObject.Find ("EctObjectLink").GetComponent<ObjectLink>()._object[0];

		// 골드 보상
		_stageRewardGold = 0;

		_soundDataAssetLink = SoundDataAssetLink._soundDataAssetLink;
		
		_audio = GetComponent<AudioSource>();
		_voiceAudio = GameObject.Find("VoiceAudio").GetComponent<AudioSource>();
		_voiceAudio.pitch = 0.9f;
		
		// Frame rate is capped at 30. targetFrameRate only takes effect while vSyncCount is 0.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;
	}
	
	/// <summary>
	/// Resets score, question count and damage count, loads the stage's word range, primes the
	/// answer timer and starts the music. It then hands control to GameStart.
	/// </summary>
	void Start ()
	{
		_myScore = 0.0f;
		_questionCount = 0.0f;
		_stageDamageCount = 0;
		
		_minWordNum = PlayerPrefs.GetInt("MinWordNum");
		_maxWordNum = PlayerPrefs.GetInt("MaxWordNum");

		// 각종 숫자 파악 (WordDataLoad 에서 다이렉트 파악)
		_lastWordNum = (WordDataLoad._wordDataLoad._lastTextIdNum - 1);
		
		// Normal mode shows "score | hits taken"; the infinite dungeon shows only the score.
		_labelScore.text = _myScore + " | " + _stageDamageCount;
		
		if(_isInfiniteDungeon == true)
		{
			_labelScore.text = _myScore.ToString();
		}
		
		// Answer time is 4 seconds plus the hero's time skill; a skill of 1.5 gives 5.5 seconds.
		_answerTimer.SendMessage("SetTime", (4.0f + _abilityOfTime));
		_answerTimer.SendMessage("ResetTimer");
		
		BgmCall();
		
		_showRomanization = PlayerPrefs.GetInt ("Romanization");
		
		ShowAbilityInfo();
		HpGaugeUpdate();
		// Clears the question and answer labels so nothing shows during the intro animation.
		LabelAllClear();
		
		StartCoroutine(GameStart());
	}
	
	/// <summary>
	/// Staggers the hero and monster entrances by 0.5 s and 0.2 s, then waits 2 s more. Only after
	/// that does it set _gameState to Battle and ask the first question.
	/// </summary>
	IEnumerator GameStart()
	{
		yield return new WaitForSeconds(0.5f);
		_heroBoxAni.gameObject.SetActive(true);
		_heroBoxAni.Play("HeroAni_Appear");
		yield return new WaitForSeconds(0.2f);
		_monsterBoxAni.gameObject.SetActive(true);
		_monsterBoxAni.Play("HeroAni_Appear");
		yield return new WaitForSeconds(2.0f);
		_gameState = GameState.Battle;
		CallQuestion();
	}
	
	/// <summary>
	/// Picks a random word index from _minWordNum to _maxWordNum; the + 1 is needed because
	/// Random.Range's int upper bound is exclusive. It stores that index as the correct answer and
	/// fills the four buttons with it and three neighbours, keeping each neighbour within 0 to
	/// _lastWordNum. For index 5 the buttons hold 5, 4, 3 and 6; for index 0 they hold 0, 1, 2 and
	/// 3.
	/// </summary>
	void CallQuestion()
	{
		// 퀴즈 수 상승
		_questionCount++;
		
		// 랜덤 문제 출제
		int _questionNum = Random.Range (_minWordNum, _maxWordNum + 1);
		
		// 정답 체크 (답변버튼 트리거)
		_correctAnswer = _questionNum;
		
		// 숫자 파악 후 문제 출력
		_labelQuestion.text = SplitWordQuestion(WordDataLoad._wordDataLoad._wordDataDbKr[_questionNum]);
		
		// 배열 순서를 무작위로 정렬
		ReshufflePosition();
		
		// 답변버튼 사이클
		if(_questionNum == 0 || _questionNum == 1)
		{
			for(int i = 0; i < 4; i++)
			{
				_answerBn[i].GetComponent<BN_SendMessageWithInt>()._value = (_questionNum + i);
				_labelAnswerBn[i].text = SplitWordAnswer(WordDataLoad._wordDataLoad._wordDataDbEn[_questionNum + i]);
				_answerBn[i].transform.localPosition = _randomAnswerBnPosition[i];
			}
		}
		else if(_questionNum == _lastWordNum)
		{
			// At the last word all neighbours come from below; with a last index of 99 the buttons
			// hold 99, 98, 97 and 96.
			for(int i = 0; i < 4; i++)
			{
				_answerBn[i].GetComponent<BN_SendMessageWithInt>()._value = (_questionNum - i);
				_labelAnswerBn[i].text = SplitWordAnswer(WordDataLoad._wordDataLoad._wordDataDbEn[_questionNum - i]);
				_answerBn[i].transform.localPosition = _randomAnswerBnPosition[i];
			}
		}
		else if(_questionNum > 1 && _questionNum < _lastWordNum)
		{
			for(int i = 0; i < 4; i++)
			{
				if(i == 0)
				{
					_answerBn[i].GetComponent<BN_SendMessageWithInt>()._value = (_questionNum);
					_labelAnswerBn[i].text = SplitWordAnswer(WordDataLoad._wordDataLoad._wordDataDbEn[_questionNum]);
					_answerBn[i].transform.localPosition = _randomAnswerBnPosition[i];
				}
				else if(i == 1 || i == 2)
				{
					_answerBn[i].GetComponent<BN_SendMessageWithInt>()._value = (_questionNum - i);
					_labelAnswerBn[i].text = SplitWordAnswer(WordDataLoad._wordDataLoad._wordDataDbEn[_questionNum - i]);
					_answerBn[i].transform.localPosition = _randomAnswerBnPosition[i];
				}
				else if(i == 3)
				{
					_answerBn[i].GetComponent<BN_SendMessageWithInt>()._value = (_questionNum + 1);
					_labelAnswerBn[i].text = SplitWordAnswer(WordDataLoad._wordDataLoad._wordDataDbEn[_questionNum + 1]);
					_answerBn[i].transform.localPosition = _randomAnswerBnPosition[i];
				}
			}
		}
		
		// The wait starts only after the buttons are filled, so a click can only match this
		// question.
		StartCoroutine(WaitAnswer());
	}
	
	/// <summary>
	/// Opens the input window by setting _isWait and starting the timer. It then polls once per
	/// frame until GetAnswer or TimeOver sets _doneAnswer, and clears both flags on exit so the
	/// next question starts closed.
	/// </summary>
	IEnumerator WaitAnswer()
	{
		_isWait = true;
		
		_answerTimer.SendMessage("StartTimer");
		
		do
		{
			yield return null;
		} while(_doneAnswer != true);

		// 체크박스 초기화
		_doneAnswer = false;
		_isWait = false;
	}
	
	// 눌린 버튼 번호를 받아 선택 표시
	void SelectBnIdGet (string _num)
	{
		// Clicks outside the answer window are ignored. The string is parsed as a button index
		// from 0 to 3, and that button's stroke object is shown.
		if(_isWait == true)
		{
			_selectBn = int.Parse(_num);
			
			// object 중 0번 auto strock 임.
			_answerBn[_selectBn].GetComponent<ObjectLink>()._object[0].SetActive(true);
		}
	}
	
	// 정답조사하고 판단한다.
	void GetAnswer (int _num)
	{
		// Only the first answer in a window counts: clearing _isWait blocks further clicks, and
		// _doneAnswer ends WaitAnswer's loop. _num is the word index carried by the pressed
		// button.
		if(_isWait == true)
		{
			_doneAnswer = true;
			_isWait = false;
			
			if(_num == _correctAnswer)
			{
				CorrectJudgment();
			}
			else
			{
				IncorrectJudgment();
			}
		}
	}

	void CorrectJudgment()
	{
		_labelJudgment.text = "[00ff00]Correct";
		// _myScore counts correct answers; ShowResult divides it by _questionCount to get the hit
		// rate.
		_myScore++;

		EffectSoundPlay(2);

		StartCoroutine(AttackAction(true));
	}
	
	void IncorrectJudgment()
	{
		_labelJudgment.text = "[ff0000]Wrong";
		EffectSoundPlay(3);
		
		StartCoroutine(AttackAction(false));
	}
	
	/// <summary>
	/// Nothing in this class calls TimeOver. It closes the input window if still open, then
	/// resolves the turn as a monster attack, like a wrong answer.
	/// </summary>
	void TimeOver ()
	{
		// if waiting
		if(_isWait == true)
		{
			_doneAnswer = true;
			_isWait = false;
		}
		
		_labelJudgment.text = "[ff0000]Time Over";
		EffectSoundPlay(3);
		
		StartCoroutine(AttackAction(false));
	}
	
	/// <summary>
	/// Resolves one turn. The timer is stopped first so its fill amount reflects the time left when
	/// the answer came; after 0.5 s the correct button flashes and the word is voiced. Normal mode
	/// subtracts defence from attack. In the infinite dungeon any correct answer kills the monster
	/// and any unshielded miss drops the hero to 0. It ends by starting the matching result
	/// coroutine.
	/// </summary>
	IEnumerator AttackAction (bool _isHero)
	{
		_answerTimer.SendMessage("StopTimer");
		yield return new WaitForSeconds(0.5f);
		
		// Button 0's signal object is the one flashed because CallQuestion always puts the correct
		// word on button 0.
		StartCoroutine(ShowCorrectAnswerSign(_answerBn[0].GetComponent<ObjectLink>()._object[1]));
		
		// 음성파일 부르기
		StartCoroutine(VoiceCall());
		ShowPronunciationWord();
		
		if(_isInfiniteDungeon == false)
		{
			// if hero win
			if(_isHero == true)
			{
				// attack count
				int _damageCount = _paHero - _pdMonster;
				// Damage never falls below 1. Attack 12 against defence 5 deals 7, while attack 4
				// against defence 9 still deals 1.
				if(_damageCount <= 0)
				{
					_damageCount = 1;
				}

				// 게이지가 70% 넘게 남아 있으면 크리 뜨게 한다.
				float _gaugeFillAmount = _answerTimer.GetComponent<Timer_SendMessage>()._gaugeFillAmount;
				// With more than 70% of the gauge left the damage doubles, so 7 becomes 14, and
				// the hit counts toward daily achievement 3.
				if(_gaugeFillAmount > 0.7f)
				{
					_isCriAttack = true;
					_damageCount *= 2;
					// 데일리미션 크리티컬 카운트
					DailyAchieveMgr._dailyAchieveMgr.DailyAchieveAddCount(3);
				}
				
				_hpMonster -= _damageCount;
				
				_heroBoxAni.Play("HeroAni_Attack");
				_monsterBoxAni.Play("HeroAni_Hit");
				yield return new WaitForSeconds(0.2f);
				_heroAni.Play("Attack");
				EffectSoundPlay(9);
				yield return new WaitForSeconds(0.3f);
				
				if(_isCriAttack == true)
				{
					_fxCriDamageCountR.GetComponent<UILabel>().text = _damageCount.ToString();
					_fxCriDamageCountR.SetActive(true);
					_fxCritical.SetActive(true);
				}
				if(_isCriAttack == false)
				{
					_fxDamageCountR.GetComponent<UILabel>().text = _damageCount.ToString();
					_fxDamageCountR.SetActive(true);
				}
				
				// kill check
				if(_hpMonster <= 0)
				{
					// HP is clamped at 0 so the gauge stays in range, and BattleResult acts on the
					// Clear state.
					_hpMonster = 0;
					_gameState = GameState.Clear;
				}
			}
			// if monster win
			else if(_isHero == false)
			{
				// 어빌리티 통과 체크
				if(_abilityOfShield > 0)
				{
					// A shield absorbs the hit but still adds to _stageDamageCount, so a shielded
					// hit still lowers the star grade.
					_abilityOfShield -= 1.0f;
					_stageDamageCount += 1;
					
					_monsterBoxAni.Play("HeroAni_Attack");
					yield return new WaitForSeconds(0.2f);
					_monsterAni.Play("Attack");
					yield return new WaitForSeconds(0.3f);
					_fxDamageCountShield.SetActive(true);
					
					ShowAbilityInfo();
				}
				else if(_abilityOfShield <= 0)
				{
					// Same rule as the hero's attack: monster attack minus hero defence, at least
					// 1.
					int _damageCount = _paMonster - _pdHero;
					if(_damageCount <= 0)
					{
						_damageCount = 1;
					}
					
					_hpHero -= _damageCount;
					_stageDamageCount++;
					
					_monsterBoxAni.Play("HeroAni_Attack");
					_heroBoxAni.Play("HeroAni_Hit");
					yield return new WaitForSeconds(0.2f);

					_monsterAni.Play("Attack");
					EffectSoundPlay(9);
					yield return new WaitForSeconds(0.3f);
					
					_fxDamageCountL.GetComponent<UILabel>().text = _damageCount.ToString();
					_fxDamageCountL.SetActive(true);

					// if dead
					if(_hpHero <= 0)
					{
						// With a rebirth charge left, the gauge shows 0 for a second, then one
						// charge is spent and HP returns to half the max (25 gives 12). The state
						// stays Battle. Without a charge the state becomes Death.
						_hpHero = 0;
						
						// if have rebirth
						if(_abilityOfRebirth > 0)
						{
							HpGaugeUpdate();
							yield return new WaitForSeconds(1.0f);
							_abilityOfRebirth -= 1.0f;
							_fxRebirth.SetActive(true);
							EffectSoundPlay(7);
							
							_hpHero = (_hpHeroMax / 2);
							
							ShowAbilityInfo();
						}
						else if(_abilityOfRebirth <= 0)
						{
							_gameState = GameState.Death;
						}
					}
				}
			}
			
			// Reset each turn so a critical does not carry into the next exchange.
			_isCriAttack = false;
			
			HpGaugeUpdate();
			_labelScore.text = _myScore + " | " + _stageDamageCount;
			StartCoroutine(BattleResult());
		}
		else if(_isInfiniteDungeon == true)
		{
			// 일단 히어로가 이기고
			if(_isHero == true)
			{
				// attack count
				int _damageCount = _paHero;
				
				// In the infinite dungeon a correct answer always empties the monster's HP; the
				// number shown is the hero's attack value.
				_hpMonster = 0;
				
				_heroBoxAni.Play("HeroAni_Attack");
				_monsterBoxAni.Play("HeroAni_Hit");
				yield return new WaitForSeconds(0.2f);
				_heroAni.Play("Attack");
				EffectSoundPlay(9);
				yield return new WaitForSeconds(0.3f);
				
				_fxDamageCountR.GetComponent<UILabel>().text = _damageCount.ToString();
				_fxDamageCountR.SetActive(true);
				
				HpGaugeUpdate();
				yield return new WaitForSeconds(1.0f);
				// The monster is swapped for its grave here; ResetQuestion brings it back at full
				// HP before the next question.
				_monsterBoxAni.gameObject.SetActive(false);
				_monsterGraveObj.SetActive(true);
			}
			// if monster win
			else if(_isHero == false)
			{
				// 어빌리티 통과 체크
				if(_abilityOfShield > 0)
				{
					_abilityOfShield -= 1.0f;
					_stageDamageCount += 1;
					
					_monsterBoxAni.Play("HeroAni_Attack");
					yield return new WaitForSeconds(0.2f);
					_monsterAni.Play("Attack");
					yield return new WaitForSeconds(0.3f);
					_fxDamageCountShield.SetActive(true);
					
					ShowAbilityInfo();
				}
				else if(_abilityOfShield <= 0)
				{
					// The damage shown is the hero's remaining HP, since an unshielded miss in
					// this mode always ends at 0.
					int _damageCount = _hpHero;
	
					_hpHero = 0;
					_stageDamageCount++;
					
					_monsterBoxAni.Play("HeroAni_Attack");
					_heroBoxAni.Play("HeroAni_Hit");
					yield return new WaitForSeconds(0.2f);

					_monsterAni.Play("Attack");
					EffectSoundPlay(9);
					yield return new WaitForSeconds(0.3f);
					
					_fxDamageCountL.GetComponent<UILabel>().text = _damageCount.ToString();
					_fxDamageCountL.SetActive(true);

					// if dead
					if(_hpHero <= 0)
					{
						_hpHero = 0;
						
						// if have rebirth
						if(_abilityOfRebirth > 0)
						{
							HpGaugeUpdate();
							yield return new WaitForSeconds(1.0f);
							_abilityOfRebirth -= 1.0f;
							// fx rebirth
							_fxRebirth.SetActive(true);
							
							_hpHero = (_hpHeroMax / 2);
							
							ShowAbilityInfo();
						}
						else if(_abilityOfRebirth <= 0)
						{
							_gameState = GameState.Death;
						}
					}
				}
			}
			
			HpGaugeUpdate();
			_labelScore.text = _myScore.ToString();
			// This mode never reaches Clear, so the run continues until Death.
			StartCoroutine(BattleResultInfiniteDungeon());
		}

	}
	
	/// <summary>
	/// Acts on the state AttackAction left. Battle moves to the next question; Clear grades and
	/// saves the stage; Death shows game over and brings in the pre-result panel.
	/// </summary>
	IEnumerator BattleResult()
	{
		if(_gameState == GameState.Battle)
		{
			StartCoroutine(ResetQuestion());
		}
		else if(_gameState == GameState.Clear)
		{
			yield return new WaitForSeconds(0.5f);
			
			_monsterBoxAni.gameObject.SetActive(false);
			_monsterGraveObj.SetActive(true);
			DailyAchieveMgr._dailyAchieveMgr.DailyAchieveAddCount(0); // 몬스터 잡았다 히히
			
			yield return new WaitForSeconds(0.5f);
			_fxClear.SetActive(true);

			// score check
			if(_stageDamageCount == 0)
			{
				// Grades by hits taken, shielded ones included: 0 gives 3 stars, 1 or 2 give 2,
				// and 3 or more give 1. Only the 3-star case reads the saved value, setting
				// _newThreeStar when it was below 3, and it always writes 3.
				_battleQuality = 3;
				StageRewardGoldCount ();
				if(PlayerPrefs.GetInt ("Stage_" + _stageNum) < 3)
				{
					_newThreeStar = true;
				}
				PlayerPrefs.SetInt ("Stage_" + _stageNum, 3);
				// 데일리미션 - 3성점령
				DailyAchieveMgr._dailyAchieveMgr.DailyAchieveAddCount(1);
			}
			if(_stageDamageCount > 0 && _stageDamageCount < 3)
			{
				_battleQuality = 2;
				StageRewardGoldCount ();
				// Lower grades are written only when better than the record read in Awake, so a
				// weaker clear never overwrites a better one.
				if(_stageClear < 2)
				{
					PlayerPrefs.SetInt ("Stage_" + _stageNum, 2);
				}
			}
			if(_stageDamageCount >= 3)
			{
				_battleQuality = 1;
				StageRewardGoldCount ();
				if(_stageClear < 1)
				{
					PlayerPrefs.SetInt ("Stage_" + _stageNum, 1);
				}
			}

			// 최고단계 정복이 아닐 때
			if(_maxWordNum != _lastWordNum)
			{
				// When this stage's range does not end at the last word, a next-stage record of -1
				// is set to 0. Any other stored value is left alone.
				int _nextStage = PlayerPrefs.GetInt ("Stage_" + (_stageNum + 1));
				if(_nextStage == -1)
				{
					PlayerPrefs.SetInt ("Stage_" + (_stageNum + 1), 0);
				}
			}

			yield return new WaitForSeconds(2.0f);

			// judge result data
			ShowResult(true);
		}
		else if(_gameState == GameState.Death)
		{
			// Updates the ruby count label, then slides the pre-result panel to the origin.
			// SpendRubyAndRebirth, SeeAdsAndRebirth and GiveUpGame each slide it back to x -1500.
			yield return new WaitForSeconds(1.0f);
			_fxGameOver.SetActive(true);
			GameObject.Find("Label_RubyCount").GetComponent<UILabel>().text = PlayerPrefs.GetInt ("MyRuby").ToString();
			yield return new WaitForSeconds(2.0f);
			
			_panelGamePreResult.GetComponent<SpringPosition>().target = new Vector3(0.0f, 0.0f, 0.0f);
			_panelGamePreResult.GetComponent<SpringPosition>().enabled = true;
		}
	}
	
	/// <summary>
	/// Infinite-dungeon counterpart: Battle continues the loop, and Death goes to ShowResult(false)
	/// after the game-over effect.
	/// </summary>
	IEnumerator BattleResultInfiniteDungeon()
	{
		if(_gameState == GameState.Battle)
		{
			StartCoroutine(ResetQuestion());
		}
		else if(_gameState == GameState.Death)
		{
			yield return new WaitForSeconds(1.0f);
			_fxGameOver.SetActive(true);
			yield return new WaitForSeconds(2.0f);

			// judge result data
			ShowResult(false);
		}
	}

	// HP Updater
	void HpGaugeUpdate()
	{
		// Copies current and max HP into both gauges; it must be called after any HP change for
		// the bars to match.
		_gaugeHpHero._maxValue = _hpHeroMax;
		_gaugeHpHero._currentValue = _hpHero;
		
		_gaugeHpMonster._maxValue = _hpMonsterMax;
		_gaugeHpMonster._currentValue = _hpMonster;
	}
	
	/// <summary>
	/// Clears the clip, waits 0.1 s, then loads the correct word's voice from Resources; index 37
	/// loads WordAudio/WordAudio_37.
	/// </summary>
	IEnumerator VoiceCall()
	{
		_voiceAudio.clip = null;
		yield return new WaitForSeconds(0.1f);
		
		_voiceAudio.clip = Resources.Load("WordAudio/WordAudio_" + _correctAnswer) as AudioClip;
		_voiceAudio.Play();
	}
	
	/// <summary>
	/// Blinks the object four times, 0.2 s on and 0.2 s off, then leaves it on. BnStrokeClear hides
	/// it on the next reset.
	/// </summary>
	IEnumerator ShowCorrectAnswerSign(GameObject _obj)
	{
		for(int i = 0; i < 4; i++)
		{
			_obj.SetActive(true);
			yield return new WaitForSeconds (0.2f);
			_obj.SetActive(false);
			yield return new WaitForSeconds (0.2f);
		}
		
		_obj.SetActive(true);
	}
	
	void ShowPronunciationWord ()
	{
		// Nothing to do
	}
	
	/// <summary>
	/// Waits 2 s so the turn's result stays visible, then clears labels, strokes and flags and
	/// resets the timer. In the infinite dungeon it also respawns the monster at full HP. The next
	/// question comes after 0.5 s.
	/// </summary>
	IEnumerator ResetQuestion()
	{
		yield return new WaitForSeconds(2.0f);
		
		LabelAllClear();
		_labelPronunciationWord.text = string.Empty;
		
		_doneAnswer = false;
		_isWait = false;
		
		_answerTimer.SendMessage("ResetTimer");
		
		if(_isInfiniteDungeon == true)
		{
			_monsterGraveObj.SetActive(false);
			_monsterBoxAni.gameObject.SetActive(true);
			_monsterBoxAni.Play("HeroAni_Appear");
			
			_hpMonster = _hpMonsterMax;
			HpGaugeUpdate();
		}

		yield return new WaitForSeconds(0.5f);
		
		CallQuestion();
	}
	
	/// <summary>
	/// Empties the judgment, question and answer labels, then hides each button's stroke and signal
	/// objects.
	/// </summary>
	void LabelAllClear ()
	{
		_labelJudgment.text = string.Empty;
		_labelQuestion.text = string.Empty;
		
		for(int i = 0; i < 4; i++)
		{
			_labelAnswerBn[i].text = string.Empty;
		}
		
		BnStrokeClear();
	}
	
	void BnStrokeClear ()
	{
		for(int i = 0; i < 4; i++)
		{
			// object 중 0번 auto strock 임.
			// object 중 1번 signal 임
			_answerBn[i].GetComponent<ObjectLink>()._object[0].SetActive(false);
			_answerBn[i].GetComponent<ObjectLink>()._object[1].SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds a random order of 0 to 3 with a Fisher–Yates shuffle, swapping each slot i with a
	/// random slot from i to 3. Each button then takes the saved position at its permuted index;
	/// [2,0,3,1] puts button 0 at slot 2.
	/// </summary>
	void ReshufflePosition()
	{
		int[] _array = {0, 1, 2, 3};
		
		// _array 순서를 랜덤하게 만든다
		for(int i = 0; i < _array.Length; i++)
		{
			int _tempArrange = _array[i];
			int _destArrNum = Random.Range(i, _array.Length);
			
			_array[i] = _array[_destArrNum];
			_array[_destArrNum] = _tempArrange;
		}
		
		Debug.Log (_array[0] + "/" + _array[1] + "/" + _array[2] + "/" + _array[3]);
		
		_randomAnswerBnPosition[0] = _answerBnPosition[_array[0]];
		_randomAnswerBnPosition[1] = _answerBnPosition[_array[1]];
		_randomAnswerBnPosition[2] = _answerBnPosition[_array[2]];
		_randomAnswerBnPosition[3] = _answerBnPosition[_array[3]];
	}
	
	/// <summary>
	/// Clear reward is (stage index + 1) × stars × 20; stage index 4 with 2 stars gives 5 × 2 × 20
	/// = 200.
	/// </summary>
	void StageRewardGoldCount ()
	{
		_stageRewardGold = (_stageNum + 1) * _battleQuality * 20;
	}
	
	/// <summary>
	/// Fills and shows the result panel. In normal mode a win pays the stored gold, adds one ruby
	/// on a first three-star clear and plays the star animation, while a loss hides the win
	/// elements. Both outcomes show questions asked, correct answers and the hit rate. The infinite
	/// dungeon instead pays 10 gold per correct answer and saves a new high score.
	/// </summary>
	void ShowResult (bool _isWin)
	{
		if(_isInfiniteDungeon == false)
		{
			if(_isWin == true)
			{
				_fxWin.SetActive(true);
				
				// BGM is the object BgmCall created; it is found by that name to stop the music.
				GameObject.Find("BGM").SetActive(false);
				EffectSoundPlay(4);
				
				SubmitGold(_stageRewardGold);
				_labelRewardGold.text = _stageRewardGold.ToString("###,###");
				
				if(_newThreeStar == true)
				{
					int _getRubyValue = PlayerPrefs.GetInt ("MyRuby");
					int _addRuby = 1;
					_getRubyValue += _addRuby;
					PlayerPrefs.SetInt("MyRuby", _getRubyValue);
					
					_labelRewardRuby.text = _addRuby.ToString();
					_labelRewardRuby.gameObject.SetActive (true);
				}
				
				_labelLvUpInfo.text = "Lv." + _heroLv;
				
				GameObject.Find("BnGroup_Infinity").SetActive(false);
				GameObject.Find("Result_Lose").SetActive(false);
				
				// When this stage's range ends at the last word there is no next stage, so the
				// next-stage button is hidden.
				if(_maxWordNum == _lastWordNum)
				{
					GameObject.Find ("Bn_GoNext").SetActive(false);
				}
				
				StartCoroutine(ShowStarEvent());
			}
			else if(_isWin == false)
			{
				EffectSoundPlay(5);
				
				GameObject.Find("BGM").SetActive(false);
				
				_labelLvUpInfo.text = "Lv." + _heroLv;
				GameObject.Find("Result_Win").SetActive(false);
			}
			
			_labelQuestionResult.text = _questionCount.ToString();
			_labelQuestionResult.text += "\n" + _myScore.ToString();
			// _questionCount is a float, so the ratio is not cut by integer division: 7 out of 10
			// shows 70%.
			_labelQuestionResult.text += "\n" + ((_myScore / _questionCount) * 100.0f).ToString("f0") + "%";
			
			// Only stage index 3 can open the rating popup.
			if(_stageNum == 3)
			{
				StartCoroutine(RateItCall());
			}
		}
		else if(_isInfiniteDungeon == true)
		{
			// Pays 10 gold per correct answer; 12 correct answers give 120.
			_stageRewardGold = (int)_myScore * 10;
			SubmitGold(_stageRewardGold);
			
			_labelRewardGold.text = _stageRewardGold.ToString("###,###");
			
			// The ###,### format turns 0 into an empty string, so the label is set to "0"
			// explicitly and the double-gold button is hidden.
			if(_stageRewardGold == 0)
			{
				_labelRewardGold.text = "0";
				GameObject.Find ("Bn_SeeAdsGoldDouble").SetActive(false);
			}
			
			// High score per infinite stage is kept under Stage_<n>_Score and replaced only when
			// beaten.
			int _prevHiScore = PlayerPrefs.GetInt ("Stage_" + _stageNum.ToString() + "_Score");
			
			if(_myScore > _prevHiScore)
			{
				PlayerPrefs.SetInt ("Stage_" + _stageNum.ToString() + "_Score", (int)_myScore);
				_fxNewRecord.SetActive(true);
			}
			
			_labelLvUpInfo.text = "Lv." + _heroLv;
			_labelQuestionResult.text = string.Empty;
			GameObject.Find ("Label_QuestionResultTitle").GetComponent<UILabel>().text = string.Empty;
			GameObject.Find ("Label_QuestionResultInfinity").GetComponent<UILabel>().text = _myScore.ToString();
			
			GameObject.Find("BnGroup_Win").SetActive(false);
			GameObject.Find("Result_Lose").SetActive(false);
			
			EffectSoundPlay(4);
			GameObject.Find("BGM").SetActive(false);
		}
		
		_panelGameResult.GetComponent<SpringPosition>().enabled = true;
	}
	
	/// <summary>
	/// After a 0.2 s delay, turns on this object's ObjectLink entries 0 to _battleQuality - 1, one
	/// every 0.2 s.
	/// </summary>
	IEnumerator ShowStarEvent ()
	{
		yield return new WaitForSeconds(0.2f);
		for(int i = 0; i < _battleQuality; i++)
		{
			yield return new WaitForSeconds(0.2f);
			transform.GetComponent<ObjectLink>()._object[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Lists only skills still above 0, one per line; time 1.5 and shield 2 give Time_+1.5 and
	/// Shield_x2.
	/// </summary>
	void ShowAbilityInfo ()
	{
		string _obtainAbilityInfo = string.Empty;
		
		if(_abilityOfTime > 0)
		{
			_obtainAbilityInfo += "Time_+" + _abilityOfTime + "\n";
		}
		if(_abilityOfShield > 0)
		{
			_obtainAbilityInfo += "Shield_x" + _abilityOfShield + "\n";
		}
		if(_abilityOfRebirth > 0)
		{
			_obtainAbilityInfo += "Rebirth_x" + _abilityOfRebirth;
		}
		
		_labelAbilityInfo.text = _obtainAbilityInfo;
	}
	
	// 루비를 사용해 부활
	public void SpendRubyAndRebirth()
	{
		// Rebirth costs one ruby. With none left a warning shows for 2 s and nothing else changes.
		int _getRubyValue = PlayerPrefs.GetInt ("MyRuby");
		
		if(_getRubyValue > 0)
		{
			_getRubyValue -= 1;
			PlayerPrefs.SetInt ("MyRuby", _getRubyValue);
			
			_panelGamePreResult.GetComponent<SpringPosition>().target = new Vector3(-1500.0f, 0.0f, 0.0f);
			_panelGamePreResult.GetComponent<SpringPosition>().enabled = true;
			
			StartCoroutine(RebirthHeroGameOver());
		}
		else if(_getRubyValue <= 0)
		{
			StartCoroutine(ShowWarningMessage("You don't have enough ruby."));
		}
	}
	
	/// <summary>
	/// Replaces the game-over effect with the rebirth effect and sets HP to half the max. It then
	/// returns to Battle and restarts the question loop through ResetQuestion.
	/// </summary>
	IEnumerator RebirthHeroGameOver ()
	{
		_fxGameOver.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		_fxRebirth.SetActive(true);
		EffectSoundPlay(7);

		_hpHero = _hpHeroMax / 2;
		HpGaugeUpdate();

		_gameState = GameState.Battle;
		StartCoroutine(ResetQuestion());
	}
	
	/// <summary>
	/// Dismisses the pre-result panel, then shows the loss result after 0.5 s for the slide.
	/// </summary>
	IEnumerator GiveUpGame ()
	{
		_panelGamePreResult.GetComponent<SpringPosition>().target = new Vector3(-1500.0f, 0.0f, 0.0f);
		_panelGamePreResult.GetComponent<SpringPosition>().enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		ShowResult(false);
	}
	
	void CallSeeAdsAndRebirth ()
	{
		SeeAdsAndRebirth();
	}
	
	void CallSeeAdsAndDoubleGold ()
	{
		// Sends ShowAdStart with the value 1 to the AdsGetGold object; the bonus itself is paid in
		// SeeAdsAndDoubleGold.
		GameObject.Find("AdsGetGold").SendMessage("ShowAdStart", 1);
	}
	
	/// <summary>
	/// Rebirth without the ruby cost, through the same panel dismissal and RebirthHeroGameOver
	/// path.
	/// </summary>
	public void SeeAdsAndRebirth ()
	{
		_panelGamePreResult.GetComponent<SpringPosition>().target = new Vector3(-1500.0f, 0.0f, 0.0f);
		_panelGamePreResult.GetComponent<SpringPosition>().enabled = true;
		StartCoroutine(RebirthHeroGameOver());
	}
	
	/// <summary>
	/// Pays _stageRewardGold a second time and appends the added amount to the label. It hides the
	/// button so the bonus can only be claimed once from the UI.
	/// </summary>
	public void SeeAdsAndDoubleGold ()
	{
		SubmitGold(_stageRewardGold);
		_labelRewardGold.text += " (+" + _stageRewardGold.ToString("###,###") + ")";
		GameObject.Find ("Bn_SeeAdsGoldDouble").SetActive(false);
		EffectSoundPlay(6);
	}
	
	/// <summary>
	/// Adds the amount to the MyGold value in PlayerPrefs.
	/// </summary>
	public void SubmitGold (int _value)
	{
		int _myGold = PlayerPrefs.GetInt ("MyGold");
		_myGold += _value;
		PlayerPrefs.SetInt ("MyGold", _myGold);
	}
	
	/// <summary>
	/// A retry costs one UserAp point and starts the scene load by enabling PreLoading_Main. At 0
	/// or less only a warning shows.
	/// </summary>
	void GoRetryScene ()
	{
		int _userAp = PlayerPrefs.GetInt("UserAp");
		if(_userAp > 0)
		{
			PlayerPrefs.SetInt("UserAp", (_userAp - 1));
			
			GameObject.Find ("PreLoading_Main").GetComponent<PreLoading>().enabled = true;
		}
		else if(_userAp <= 0)
		{
			StartCoroutine (ShowWarningMessage ("You don't have enough energy"));
		}
	}
	
	/// <summary>
	/// Checks energy without spending it, then fills the next-stage panel with stage _stageNum +
	/// 1's words. _wordDataDbKr entries go on one label and _wordDataDbEn on the other. Each word
	/// index is assigned to a WordStats slot before the panel slides in.
	/// </summary>
	IEnumerator GoNextScene ()
	{
		int _userAp = PlayerPrefs.GetInt("UserAp");
		WordStats[] _wordStatsAll = new WordStats[5];

		for(int i = 0; i < _wordStatsAll.Length; i++)
		{
			_wordStatsAll[i] = GameObject.Find ("WordStats_" + i).GetComponent<WordStats>();
		}
		
		if(_userAp > 0)
		{
			int _nextDungeonWordNumMin = WordDataLoad._wordDataLoad._wordDataMin[_stageNum + 1];
			int _nextDungeonWordNumMax = WordDataLoad._wordDataLoad._wordDataMax[_stageNum + 1];
			
			UILabel _labelQuestWordJp = GameObject.Find("Label_QuestWordJp").GetComponent<UILabel>();
			UILabel _labelQuestWordKr = GameObject.Find("Label_QuestWordKr").GetComponent<UILabel>();
			
			_labelQuestWordJp.text = string.Empty;
			_labelQuestWordKr.text = "\n";
			
			for(int i = 0; i < _nextDungeonWordNumMax - _nextDungeonWordNumMin + 1; i++)
			{
				_labelQuestWordJp.text += WordDataLoad._wordDataLoad._wordDataDbKr[_nextDungeonWordNumMin + i] + "\n\n";
			}
			for(int i = 0; i < _nextDungeonWordNumMax - _nextDungeonWordNumMin + 1; i++)
			{
				_labelQuestWordKr.text += WordDataLoad._wordDataLoad._wordDataDbEn[_nextDungeonWordNumMin + i] + "\n\n";
			}
			for(int i = 0; i < (_nextDungeonWordNumMax - _nextDungeonWordNumMin + 1); i++)
			{
				int _num = _nextDungeonWordNumMin + i;
				_wordStatsAll[i]._wordNum = _num;
			}

			yield return new WaitForSeconds(0.2f);
			
			SpringPosition _panelNextStageInfo = GameObject.Find ("Panel_NextStageInfo").GetComponent<SpringPosition>();
			_panelNextStageInfo.target = Vector3.zero;
			_panelNextStageInfo.enabled = true;
		}
		else if(_userAp <= 0)
		{
			StartCoroutine (ShowWarningMessage("You don't have enough energy"));
		}
	}
	
	/// <summary>
	/// Saves the next stage index and its word range for the next scene, spends one UserAp point
	/// after 0.2 s and starts the load.
	/// </summary>
	IEnumerator StartNextScene ()
	{
		int _userAp = PlayerPrefs.GetInt("UserAp");
		
		PlayerPrefs.SetInt("SelectStageNum", (_stageNum + 1));
		PlayerPrefs.SetInt("MinWordNum", WordDataLoad._wordDataLoad._wordDataMin[_stageNum + 1]);
		PlayerPrefs.SetInt("MaxWordNum", WordDataLoad._wordDataLoad._wordDataMax[_stageNum + 1]);
		
		yield return new WaitForSeconds(0.2f);
		
		PlayerPrefs.SetInt("UserAp", (_userAp - 1));
		
		// scene load
		GameObject.Find ("PreLoading_Main").GetComponent<PreLoading>().enabled = true;
	}
	
	/// <summary>
	/// Pauses after 0.3 s. With timeScale at 0, steps waiting on WaitForSeconds stall until
	/// GameReGo sets it back to 1.
	/// </summary>
	IEnumerator GamePause()
	{
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 0;
	}
	
	void GameReGo()
	{
		Time.timeScale = 1;
	}
	
	void GoIntroScene ()
	{
		// Time scale is restored before leaving so the next scene does not start paused.
		Time.timeScale = 1;
		GameObject.Find("PreLoading_Intro").GetComponent<PreLoading>().enabled = true;
	}
	
	void GameQuit ()
	{
		Time.timeScale = 1;
		Application.Quit();
	}

	void Update ()
	{
		// On Android the back key clicks the pause panel's close button when paused, and the pause
		// button otherwise, by sending OnClick.
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			if(Time.timeScale == 0)
			{
				GameObject.Find("Bn_PanelPause_Close").SendMessage("OnClick");
			}
			else if(Time.timeScale == 1)
			{
				GameObject.Find("Bn_Pause").SendMessage("OnClick");
			}
		}
	}
	
	IEnumerator ShowWarningMessage (string _message)
	{
		_labelWarningMessage.text = _message;
		// Shows the warning box on screen at y 310 for 2 s, then moves it back out to x 1500.
		_warningMessageBox.transform.localPosition = new Vector3(0, 310, 0);
		yield return new WaitForSeconds(2.0f);
		_warningMessageBox.transform.localPosition = new Vector3(1500, 310, 0);
	}
	
	IEnumerator RateItCall()
	{
		// Opens the rating popup after 1 s unless _rateIt is set.
		if(_rateIt == false)
		{
			yield return new WaitForSeconds(1.0f);
			GameObject.Find ("RatePopupMgr").SendMessage("OpenRatePopup");
		}
	}

	/// <summary>
	/// Creates the looping music object named BGM, which ShowResult finds by that name. Its volume
	/// is the saved BgmVolume minus 0.1. No Play call is made; the off-and-on toggle comes after
	/// the clip is set.
	/// </summary>
	void BgmCall ()
	{
		GameObject _bgmObj = new GameObject("BGM");
		_bgmObj.AddComponent<AudioSource>();
		_bgmObj.GetComponent<AudioSource>().loop = true;
		_bgmObj.GetComponent<AudioSource>().clip = 
			_soundDataAssetLink._soundDataAsset[10];
		_bgmObj.GetComponent<AudioSource>().volume 
			= PlayerPrefs.GetFloat("BgmVolume") - 0.1f;
		
		_bgmObj.SetActive(false);
		_bgmObj.SetActive(true);
	}
	
	void EffectSoundPlay(int _soundNum)
	{
		// Plays one effect clip by index, replacing any clip still playing on _audio.
		_audio.clip = _soundDataAssetLink._soundDataAsset[_soundNum];
		_audio.Play ();
	}
	
	string SplitWordAnswer (string _value)
	{
		// Keeps the text before the first [, or the whole string if there is none.
		return _value.Split('[')[0];
	}
	
	/// <summary>
	/// Splits word text at the first [: abc[xyz] returns abc, and when _showRomanization is 1 the
	/// pronunciation label gets [xyz]. A [ at index 0, or no [ at all, returns the whole string.
	/// </summary>
	string SplitWordQuestion (string _value)
	{
		string _word = string.Empty;
		if(_value.IndexOf("[") > 0)
		{
			_word = _value.Split('[')[0];
			if(_showRomanization == 1)
			{
				_labelPronunciationWord.text = "[" + _value.Split('[')[1];
			}
		}
		else
		{
			_word = _value;
		}
		return _word;
	}
	
	/// <summary>
	/// Pause is the initial state until GameStart sets Battle. AttackAction sets Clear or Death,
	/// and BattleResult acts on them.
	/// </summary>
	public enum GameState
	{
		Battle,
		Pause,
		Clear,
		Death
	}
}
