/*
 * Lays out a grid of tiles, one per Korean consonant and vowel, each showing the letter and its
 * romanization. A vowel title box sits between the two grids. A first-time arrow is shown until
 * the "ShowPreLesson" key is saved.
 */
using UnityEngine;

public class PreLessonMgr : MonoBehaviour {

	
	public GameObject _firstArrow;
	public GameObject _itemBlock;
	public GameObject _vowelTitleBox;
	
	private GameObject _scrollViewPreLesson;
	
	private float _x = -210.0f;
	private float _y = 210.0f;
	
	/// <summary>
	/// Each letter array pairs by index with the romanization array that follows it, so their
	/// lengths must match.
	/// </summary>
	private string[] _consonantAll = new string[19]{"ㄱ", "ㄴ", "ㄷ", "ㄹ", "ㅁ", "ㅂ", "ㅅ", "ㅇ", "ㅈ", "ㅊ", "ㅋ", "ㅌ", "ㅍ", "ㅎ", "ㄲ", "ㄸ", "ㅃ", "ㅆ", "ㅉ"};
	private string[] _consonantPAll = new string[19]{"k", "n", "t", "r", "m", "p", "s", "ng", "ch", "ch'", "k'", "t'", "p'", "h", "kk", "tt", "pp", "ss", "tch"};
	
	private string[] _vowelAll = new string[21]{"ㅏ", "ㅐ", "ㅑ", "ㅒ", "ㅓ", "ㅔ", "ㅕ", "ㅖ", "ㅗ", "ㅘ", "ㅙ", "ㅚ", "ㅛ", "ㅜ", "ㅝ", "ㅞ", "ㅟ", "ㅠ", "ㅡ", "ㅢ", "ㅣ"};
	private string[] _vowelPAll = new string[21]{"a", "ae", "ya", "yae", "ŏ", "e", "yŏ", "ye", "o", "wa", "wae", "oe", "yo", "u", "wŏ", "we", "wi", "yu", "ŭ", "ŭi", "i"};
	
	
	void Awake() {
		_scrollViewPreLesson = GameObject.Find("Panel_ScrollView_PreLesson");
	}
	
	void Start () {
		
		for(int i=0; i < _consonantAll.Length; i++)
		{
			GameObject _preLesson = Instantiate(_itemBlock);
			_preLesson.transform.parent = _scrollViewPreLesson.transform;
			
			_preLesson.transform.localScale = Vector3.one;
			_preLesson.transform.localPosition = new Vector3(_x, _y, 0.0f);
			
			ObjectLink _objLink = _preLesson.GetComponent<ObjectLink>();
			_objLink._object[0].GetComponent<UILabel>().text = _consonantAll[i];
			_objLink._object[1].GetComponent<UILabel>().text = "[ " + _consonantPAll[i] + " ]";

			_preLesson.SetActive(true);
			
			// Columns fall at x -210, -70, 70 and 210, because the next step to 350 passes 220 and
			// wraps to a new row 140 lower. Rows of four therefore start at y 210.
			_x += 140.0f;
			if(_x > 220.0f) {
				_x = -210.0f;
				_y -= 140.0f;
			}
		}
		
		// With 19 consonants the last row holds three, so y stays at -350. The title then goes at
		// -470 and the vowels start at -570. If the last row were full, y would already have
		// dropped 140 more.
		_x = -210.0f;
		_y -= 120.0f;
		
		_vowelTitleBox.transform.localPosition = new Vector3(0.0f, _y, 0.0f);
		_y -= 100.0f;
		
		for(int i=0; i < _vowelAll.Length; i++) {
			GameObject _preLesson = Instantiate(_itemBlock);
			_preLesson.transform.parent = _scrollViewPreLesson.transform;
			
			_preLesson.transform.localScale = Vector3.one;
			_preLesson.transform.localPosition = new Vector3(_x, _y, 0.0f);
			
			ObjectLink _objLink = _preLesson.GetComponent<ObjectLink>();
			_objLink._object[0].GetComponent<UILabel>().text = _vowelAll[i];
			_objLink._object[1].GetComponent<UILabel>().text = "[ " + _vowelPAll[i] + " ]";
			
			_preLesson.SetActive(true);
			
			_x += 140.0f;
			if(_x > 220.0f) {
				_x = -210.0f;
				_y -= 140.0f;
			}
		}
		
		CheckPreLesson();
		
	}
	
	
	/// <summary>
	/// The arrow shows only while the "ShowPreLesson" key is absent, whatever its value.
	/// </summary>
	void CheckPreLesson() {
		
		bool _isExists = PlayerPrefs.HasKey("ShowPreLesson");
		
		if(_isExists == true) {
			_firstArrow.SetActive(false);
		} else if(_isExists == false) {
			_firstArrow.SetActive(true);
		}
		
	}
	
	
	/// <summary>
	/// Saving the key makes every later CheckPreLesson hide the arrow.
	/// </summary>
	void IShowPreLesson() {
		
		PlayerPrefs.SetInt("ShowPreLesson", 1);
		_firstArrow.SetActive(false);
		
	}
}
