/*
 * Tracks five daily counters stored in PlayerPrefs under DailyAchieve0 to DailyAchieve4 and shows
 * them on UI buttons and labels. Other managers count slots 0 to 3 up through
 * DailyAchieveAddCount. Slot 4 is derived as how many of those four reached their target.
 * DailyAchieveMgrStart clears every counter when the stored date differs from today, then redraws
 * the panel. A claimed slot is marked by storing 99, which GetAchieveReward writes after granting
 * rubies through IntroMgr.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class DailyAchieveMgr : MonoBehaviour {

	public static DailyAchieveMgr _dailyAchieveMgr;
	public bool _newDay;

	/// <summary>
	/// Targets per slot; slot 4's target of 4 means all four other daily goals are done.
	/// </summary>
	int[] _achieveCompleteCount = { 10, 3, 2, 5, 4 };
	public int[] _nowCount = new int[5];
	int[] _rewardRuby = { 2, 2, 2, 2, 2};

	public GameObject[] _dailyAchieveBn = new GameObject[5];
	public UILabel[] _dailyAchieveCountLabel = new UILabel[5];

	/// <summary>
	/// True only while a slot has reached its target and is unclaimed; GetAchieveReward checks it
	/// and clears it.
	/// </summary>
	bool[] _isAchieveComplete = new bool[5];

	void Awake () 
	{
		_dailyAchieveMgr = this;
	}

	void Start () 
	{
		// Only slots 0 to 3 are loaded; slot 4 is not a stored count but is derived in
		// ReadNowAchieveCheck.
		if (SceneManager.GetActiveScene ().name == "Main") {
			
			for (int i = 0; i < _nowCount.Length - 1; ++i) 
			{
				_nowCount [i] = PlayerPrefs.GetInt ("DailyAchieve" + i.ToString ());
			}
		}
	}

	void DailyAchieveMgrStart()
	{
		// The reset runs before the redraw so a new day's panel shows zeros and not yesterday's
		// counts.
		_newDay = DateTimeCheck ();
		if (_newDay == true) {
			NewDayDataReset ();
		}
		ReadNowAchieveCheck ();
	}


	public bool DateTimeCheck()
	{
		string _dateString = "M/d";
		string strDate = DateTime.Now.ToString (_dateString);
		bool _chkNewDay = false;


		string _storeDate = PlayerPrefs.GetString ("RecDate");

		// Only month and day are compared, so this turns true once per calendar day and stores
		// today's string, making later calls that day return false.
		if (_storeDate != strDate) {
			_chkNewDay = true;
			TodaySave ();
		}

		return _chkNewDay;
	}

	void TodaySave()
	{
		string _dateString = "M/d";
		string strDate = DateTime.Now.ToString (_dateString);
		PlayerPrefs.SetString("RecDate",strDate);
	}

	void ReadNowAchieveCheck()
	{
		int _cntComplete = 0;

		// Each slot is drawn grey first and brightened only when it is claimable or claimed.
		for (int i = 0; i < _nowCount.Length-1; ++i) {
			_nowCount[i] = PlayerPrefs.GetInt("DailyAchieve"+i.ToString());

			_isAchieveComplete[i] = false;
			_dailyAchieveCountLabel [i].text = _nowCount [i].ToString()+"/"+_achieveCompleteCount[i].ToString();

			_dailyAchieveBn[i].GetComponent<UISprite>().color = new Color(0.7f,0.7f,0.7f);

			// Exact equality, so a claimed slot holding 99 skips this branch and is handled by the
			// next one.
			if (_nowCount[i] == _achieveCompleteCount[i]) {
				_dailyAchieveCountLabel [i].text = "Get";
				_dailyAchieveBn[i].GetComponent<UISprite>().color = new Color(1f,1f,1f);
				_isAchieveComplete [i] = true;
			}

			if (_nowCount[i] == 99) {
				_dailyAchieveCountLabel [i].text = "Complete";
				_dailyAchieveBn [i].GetComponent<UISprite> ().spriteName = "Window_05";
				_dailyAchieveBn[i].GetComponent<UISprite>().color = new Color(1f,1f,1f);

				if (GameObject.Find ("Bn_Achieve_Bg_" + i.ToString()) != null) {
					GameObject.Find ("Bn_Achieve_Bg_" + i.ToString()).SetActive (false);
				}
			}

			// Reached and claimed (99) slots both count toward slot 4; for example, counts 10, 99,
			// 1 and 5 give 3.
			if (_nowCount[i] >= _achieveCompleteCount[i]) {
				++_cntComplete;
			}
		}

		_nowCount [4] = _cntComplete;
		_isAchieveComplete [4] = false;

		_dailyAchieveBn[4].GetComponent<UISprite>().color = new Color(0.7f,0.7f,0.7f);

		if (_nowCount [4] < _achieveCompleteCount[4]) {
			_dailyAchieveCountLabel [4].text = _nowCount [4].ToString () + "/" + _achieveCompleteCount[4].ToString ();
		}

		if (_nowCount [4] == _achieveCompleteCount[4]) {

			// Here DailyAchieve4 only serves as the claimed marker: 99 after its reward has been
			// taken, otherwise the slot is claimable.
			int _val = PlayerPrefs.GetInt ("DailyAchieve4");

			if (_val == 99) {
				_dailyAchieveCountLabel [4].text = "Complete";
				_dailyAchieveBn [4].GetComponent<UISprite> ().spriteName = "Window_05";
				_dailyAchieveBn[4].GetComponent<UISprite>().color = new Color(1f,1f,1f);
				if (GameObject.Find ("Bn_Achieve_Bg_4") != null) {
					GameObject.Find ("Bn_Achieve_Bg_4").SetActive (false);
				}
			}
			if (_val < 99) {
				_dailyAchieveCountLabel [4].text = "Get";
				_dailyAchieveBn[4].GetComponent<UISprite>().color = new Color(1f,1f,1f);
				_isAchieveComplete [4] = true;
			}
		}
	}

	public void DailyAchieveAddCount(int _what)
	{
		// The cap holds a reached slot at its target and leaves a claimed 99 untouched, so events
		// after completion add nothing.
		if (_nowCount [_what] < _achieveCompleteCount [_what]) {
			++_nowCount [_what];
			PlayerPrefs.SetInt ("DailyAchieve" + _what.ToString (), _nowCount [_what]);
		}
			
		// The redraw runs only in the Intro scene; in other scenes the new count is only stored.
		if (SceneManager.GetActiveScene ().name == "Intro") {
			ReadNowAchieveCheck ();
		}
	}
		
	void GetAchieveReward (int _what)
	{
		// The flag is cleared before the reward is granted, so a second press finds it false and
		// grants nothing.
		if (_isAchieveComplete [_what]) {
			
			_isAchieveComplete [_what] = false;
			IntroMgr._introMgr.SubmitEventRuby (_rewardRuby [_what]);
			// Storing 99 marks the slot claimed for ReadNowAchieveCheck and stops
			// DailyAchieveAddCount from raising it until the next daily reset.
			PlayerPrefs.SetInt ("DailyAchieve" + _what.ToString (), 99);

			_dailyAchieveBn [_what].GetComponent<UISprite> ().color = new Color (1f, 1f, 1f);
			_dailyAchieveBn [_what].GetComponent<UISprite> ().spriteName = "Window_05";
			_dailyAchieveCountLabel [_what].text = "Complete";

			GameObject.Find ("Bn_Achieve_Bg_" + _what.ToString ()).SetActive (false);

			string _message = "You earned " + _rewardRuby [_what].ToString () + " rubies";
			IntroMgr._introMgr.SendMessage ("ShowInfoMessage", _message);
			IntroMgr._introMgr.SendMessage ("EffectSoundPlay", 6);
		}
	}

	void NewDayDataReset()
	{
		PlayerPrefs.SetInt ("DailyAchieve0", 0);
		PlayerPrefs.SetInt ("DailyAchieve1", 0);
		PlayerPrefs.SetInt ("DailyAchieve2", 0);
		PlayerPrefs.SetInt ("DailyAchieve3", 0);
		// Slot 4 is zeroed too, which also clears its 99 claimed marker for the new day.
		PlayerPrefs.SetInt ("DailyAchieve4", 0);
	}

}
