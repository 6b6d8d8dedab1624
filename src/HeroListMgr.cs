/*
 * Builds the hero selection grid and handles buying and levelling heroes with gold. Ownership and
 * level share one PlayerPrefs key per hero, Hero_ plus the id, holding 0 before purchase and the
 * level after it. Buying and levelling both check IntroMgr's gold and spend it through IntroMgr.
 * Each then writes the new level, refreshes the hero object, re-sends Start to the affected grid
 * button and shows feedback.
 */
using UnityEngine;
using System.Collections;
public class HeroListMgr : MonoBehaviour {

	public static HeroListMgr _heroListMgr;
	public GameObject _panelHeroList;
	public GameObject _bnHeroSelect;
	public GameObject _popupNewHeroGet;
	public GameObject _popupNewHeroPic;
	public GameObject[] _fxLvUpLabel;
	public int _selectHeroId;
	/// <summary>
	/// One button per hero id 0 to 8, filled by CallHeroInfo and indexed by BuyHero.
	/// </summary>
	GameObject[] _bnHeroSelectAll;
	string _lessAssetWarningMessage = "You don't have enough gold coins or ruby.";

	void Awake () 
	{
		_heroListMgr = this;
	}

	void Start () 
	{
		_selectHeroId = PlayerPrefs.GetInt ("SelectHero");
		_bnHeroSelectAll = new GameObject[9];
		CallHeroInfo ();
	}

	void CallHeroInfo()
	{
		float _locY =  -25f;
		float _locX =  -180f;

		// The grid has three columns 180 apart: x runs -180, 0, 180, then 360 exceeds 190 and
		// wraps to -180 while y drops by 180. The rows land at -25, -205 and -385.
		for (int i = 0; i < 9; ++i) {

			GameObject _heroInfo = Instantiate (_bnHeroSelect);
			// The parent is set before localPosition so the position is taken relative to the list
			// panel.
			_heroInfo.transform.parent = _panelHeroList.transform;
			_heroInfo.transform.localPosition = new Vector3 (_locX, _locY, 0);
			_heroInfo.transform.localScale = new Vector3 (1, 1, 1);

			_heroInfo.GetComponent<BN_HeroSelectInfo> ()._heroId = i;
			_heroInfo.name = "BnHeroSelect_" + i;
			_bnHeroSelectAll [i] = _heroInfo;
			_heroInfo.SetActive (true);

			_locX += 180;

			if (_locX > 190) {
				_locX = -180;
				_locY -= 180;
			}
		}
	}

	void BuyHero()
	{
		// The hero id is used as the cost index, so id 2 costs 30 * 100 = 3000 gold.
		int _costBuyIsNeedGold = HeroStateMgr._heroStateMgr.HeroBuyCost (_selectHeroId);
		int _myGold = IntroMgr._introMgr._myGold;

		if (_myGold >= _costBuyIsNeedGold) {
			
			// Level 1 marks the hero as owned, and the bought hero also becomes the selected one.
			PlayerPrefs.SetInt ("Hero_" + _selectHeroId.ToString (), 1);
			PlayerPrefs.SetInt ("SelectHero", _selectHeroId);
			IntroMgr._introMgr.SpendGold (_costBuyIsNeedGold);

			// Re-sending Start makes the button run its setup again with the new saved value.
			_bnHeroSelectAll [_selectHeroId].SendMessage ("Start");
			IntroMgr._introMgr.CallHeroObject ();

			GameObject.Find ("PopupHeroBuy").SetActive (false);

			ShowNewHeroEvent ();

			BackKeyMgr._backKeyMgr._isGetHero = true;

		} else if (_myGold < _costBuyIsNeedGold) {	
			IntroMgr._introMgr.SendMessage ("ShowWarningMessage", _lessAssetWarningMessage);
		}
	}

	void HeroLevelUp()
	{
		// Levels the hero IntroMgr currently holds, not _selectHeroId; for example, id 2 at level
		// 3 costs (2 + 1) * 3 * 100 = 900 gold.
		int _heroId = IntroMgr._introMgr._heroId;
		int _heroLv = PlayerPrefs.GetInt ("Hero_" + _heroId.ToString ());
		int _costHeroLvUpIsNeedGold = HeroStateMgr._heroStateMgr.HeroLevelUpCost (_heroId, _heroLv);
		int _myGold = IntroMgr._introMgr._myGold;

		if (_myGold >= _costHeroLvUpIsNeedGold) {
			
			IntroMgr._introMgr.SpendGold (_costHeroLvUpIsNeedGold);
			PlayerPrefs.SetInt ("Hero_" + _heroId.ToString (), _heroLv + 1);
			IntroMgr._introMgr.CallHeroObject ();

			string _heroName = HeroStateMgr._heroStateMgr.HeroName (_heroId);
			string _message = _heroName + "'s level becomes Lv." +(_heroLv + 1).ToString();

			IntroMgr._introMgr.SendMessage ("ShowInfoMessageLvUp", _message);

			// The coroutine keeps running on its own while the rest of this method continues.
			StartCoroutine(ShowLvUpFx ());

			GameObject.Find ("BnHeroSelect_" + _heroId.ToString()).SendMessage ("Start");
			// Counts toward daily slot 2, whose target is 2.
			DailyAchieveMgr._dailyAchieveMgr.DailyAchieveAddCount (2);

		} else if (_myGold < _costHeroLvUpIsNeedGold) {
			IntroMgr._introMgr.SendMessage ("ShowWarningMessage", _lessAssetWarningMessage);
		}
	}

	void ShowNewHeroEvent()
	{
		_popupNewHeroPic.GetComponent<UISprite> ().spriteName = "HeroPic_" + _selectHeroId.ToString ();
		_popupNewHeroGet.SetActive (true);
		IntroMgr._introMgr.SendMessage ("EffectSoundPlay", 8);
	}

	IEnumerator ShowLvUpFx()
	{
		IntroMgr._introMgr.SendMessage ("EffectSoundPlay", 7);

		// Reveals four labels 0.5 seconds apart, 1.5 seconds in all, so _fxLvUpLabel needs at
		// least four entries.
		_fxLvUpLabel [0].SetActive (true);
		yield return new WaitForSeconds (0.5f);

		_fxLvUpLabel [1].SetActive (true);
		yield return new WaitForSeconds (0.5f);

		_fxLvUpLabel [2].SetActive (true);
		yield return new WaitForSeconds (0.5f);

		_fxLvUpLabel [3].SetActive (true);
	}

}
