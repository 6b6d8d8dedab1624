/*
 * Shows the info popup for a stage. A normal stage lists a range of words from WordDataLoad's
 * tables and binds each word number to one of five cached WordStats objects. An infinite-dungeon
 * stage instead shows a fixed rule message and hides those objects. The Awake and Start lookups
 * must have run before either Show method is called.
 */
using UnityEngine;

public class PopupInfo_Stage : MonoBehaviour {

	public static PopupInfo_Stage _popupInfoStage;
	
	private UILabel _labelQuestWordJp;
	private UILabel _labelQuestWordKr;
	private UILabel _labelQuestInfinite;
	
	private GameObject _labelQuestInfiniteRule;
	
	private string _infiniteDungeonMessageA = "All questions of Level 1\nwill appear";
	private string _infiniteDungeonMessageB = "All questions of Level 2\nwill appear";
	private string _infiniteDungeonMessageC = "All questions of Level 3\nwill appear";
	private string _infiniteDungeonMessageD = "All questions of Level 4\nwill appear";
	
	/// <summary>
	/// Holds exactly five slots, so a normal stage can bind at most five word numbers.
	/// </summary>
	private WordStats[] _wordStatsAll = new WordStats[5];
	
	/// <summary>
	/// Publishes the static instance and finds WordStats_0 to WordStats_4 by name in Awake, which
	/// runs before ShowSpeakerIcon can deactivate them, since GameObject.Find only returns active
	/// objects.
	/// </summary>
	void Awake(){
	   _popupInfoStage = this;
		for(int i=0; i<_wordStatsAll.Length; i++) {
			_wordStatsAll[i] = GameObject.Find("WordStats_" + i).GetComponent<WordStats>();
		}
	}
	
	void Start(){
		// The labels and the rule object are looked up here, so the Show methods must not run
		// before Start.
		_labelQuestWordJp = GameObject.Find("Label_QuestWordJp").GetComponent<UILabel>();
		_labelQuestWordKr = GameObject.Find("Label_QuestWordKr").GetComponent<UILabel>();
		_labelQuestInfinite = GameObject.Find("Label_QuestInfinite").GetComponent<UILabel>();
		
		_labelQuestInfiniteRule = GameObject.Find("Label_QuestInfinite_Rule");
	}
	
	/// <summary>
	/// The word range is inclusive: for min 10 and max 12, entries 10, 11 and 12 are listed, each
	/// followed by a blank line.
	/// </summary>
	public void ShowStageInfo(int _minWordNum, int _maxWordNum) {
		
		_labelQuestWordJp.text = string.Empty;
		// The second label starts with one newline instead of empty, so its lines sit one line
		// lower than the first label's.
		_labelQuestWordKr.text = "\n";
		_labelQuestInfinite.text = string.Empty;
		
		_labelQuestInfiniteRule.SetActive(false);
		
		// The count is max minus min plus one, and min must not be greater than max or no words
		// are listed.
		for(int i=0; i<(_maxWordNum - _minWordNum) + 1; i++) {
			// The Kr table fills the label named Jp, and the En table fills the label named Kr.
			_labelQuestWordJp.text += (WordDataLoad._wordDataLoad._wordDataDbKr[_minWordNum + i]) + "\n\n";
		}
		for(int i=0; i<(_maxWordNum - _minWordNum) + 1; i++) {
			_labelQuestWordKr.text += (WordDataLoad._wordDataLoad._wordDataDbEn[_minWordNum + i]) + "\n\n";
		}
		// Binds word numbers to WordStats slots 0 upward, so a range of more than five words runs
		// past the array's end.
		for(int i=0; i<(_maxWordNum - _minWordNum) + 1; i++) {
			int _wordNum = _minWordNum + i;
			_wordStatsAll[i]._wordNum = _wordNum;
		}
		
		ShowSpeakerIcon(true);
	}
	
	/// <summary>
	/// Clears the word labels and shows the rule object, then picks the message from the stage
	/// number.
	/// </summary>
	public void ShowInfiniteDungeonInfo(int _stageNum) {
		
		_labelQuestWordJp.text = string.Empty;
		_labelQuestWordKr.text = string.Empty;
		_labelQuestInfinite.text = string.Empty;
		
		_labelQuestInfiniteRule.SetActive(true);
		
		// Only stage numbers 100000 to 100003 have a message. Any other number leaves the infinite
		// label empty.
		if(_stageNum == 100000) {
			_labelQuestInfinite.text = _infiniteDungeonMessageA;
		} else if(_stageNum == 100001) {
			_labelQuestInfinite.text = _infiniteDungeonMessageB;
		} else if(_stageNum == 100002) {
			_labelQuestInfinite.text = _infiniteDungeonMessageC;
		} else if(_stageNum == 100003) {
			_labelQuestInfinite.text = _infiniteDungeonMessageD;
		}
		
		ShowSpeakerIcon(false);
	}
	
	/// <summary>
	/// Activates or deactivates all five WordStats objects together, whatever the number of words
	/// shown.
	/// </summary>
	private void ShowSpeakerIcon(bool _on) {
		
		if(_on == true) {
			for(int i=0; i<_wordStatsAll.Length; i++) {
				_wordStatsAll[i].gameObject.SetActive(true);
			}
		} else {
			for(int i=0; i<_wordStatsAll.Length; i++) {
				_wordStatsAll[i].gameObject.SetActive(false);
			}
		}
	}
	
	
}
