/*
 * Holds the fixed formulas and tables for hero and monster stats, costs, skills and names, kept as
 * a single instance across scenes. Hero stats combine a per-hero gauge from HeroGaugeState with
 * the level, while monster stats grow linearly with the index and level. The tables take the value
 * passed as _rare as an index: 0 to 8 for heroes and 0 to 5 for monster names. An array index
 * outside that range throws IndexOutOfRangeException.
 */
using UnityEngine;

public class HeroStateMgr : MonoBehaviour
{
	public static HeroStateMgr _heroStateMgr;

	void Awake ()
	{
		// A later copy destroys its whole GameObject, so the first instance stays the one in
		// _heroStateMgr.
		if (_heroStateMgr != null && _heroStateMgr != this) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (transform.gameObject);
			_heroStateMgr = this;
		}
	}

	void Start ()
	{
	
	}

	public int HeroHp (int _rare, int _lv)
	{
		int[] _gauge = HeroGaugeState (_rare);

		// For example, hero 6 at level 5 has gauge {3,2,1}, so HeroHp gives 100 * 3 + 5 = 305,
		// HeroPa 12 * 2 + 5 = 29 and HeroPd 2 * 1 + 5 = 7.
		return (100 * _gauge[0]) + _lv;
	}

	public int HeroPa (int _rare, int _lv)
	{
		int[] _gauge = HeroGaugeState (_rare);

		return (12 * _gauge[1]) + _lv;
	}

	public int HeroPd (int _rare, int _lv)
	{
		int[] _gauge = HeroGaugeState (_rare);

		return (2 * _gauge[2]) + _lv;
	}

	public int MonsterHp (int _rare, int _lv)
	{
		return 100 + (_rare * 10) + (_lv * 5);
	}

	public int MonsterPa (int _rare, int _lv)
	{
		return 10 + (_rare * 2) + _lv;
	}

	public int MonsterPd (int _rare, int _lv)
	{
		// Integer division rounds down, so index 1 at level 2 gives 3 / 2 = 1.
		return (_rare + _lv) / 2;
	}

	public int HeroBuyCost (int _rare)
	{
		int[] _heroCost = new int[9]{ 0, 10, 30, 90, 150, 200, 500, 700, 900 };

		// Index 0 costs nothing, and index 8 costs 900 * 100 = 90000.
		return _heroCost [_rare] * 100;
	}

	public float HeroSkill (int _rare, int _kind)
	{
		float _returnSkill = 0;

		float[] _skillTime = new float[9]{ 0f, 0.5f, 0f, 1f, 0f, 1.5f, 0.5f, 0.5f, 0f };
		float[] _skillShield = new float[9]{ 0f, 0f, 1f, 0f, 2f, 0f, 1f, 0f, 1f };
		float[] _skillRebirth = new float[9]{ 0f, 0f, 0f, 0f, 0f, 0f, 0f, 1f, 1f };

		// _kind picks the table: 0 for time, 1 for shield and 2 for rebirth; any other kind
		// returns 0 without indexing.
		if (_kind == 0) {
			_returnSkill = _skillTime [_rare];
		}
		if (_kind == 1) {
			_returnSkill = _skillShield [_rare];
		}
		if (_kind == 2) {
			_returnSkill = _skillRebirth [_rare];
		}

		return _returnSkill;
	}

	public string HeroSkillInfo(int _rare)
	{
		// The text matches the HeroSkill tables at the same index.
		string[] _heroInfo = new string[9];

		_heroInfo [0] = "None";
		_heroInfo [1] = "Time_+0.5";
		_heroInfo [2] = "Shield_x1";
		_heroInfo [3] = "Time_+1";
		_heroInfo [4] = "Shield_x2";
		_heroInfo [5] = "Time_+1.5";
		_heroInfo [6] = "Time_+0.5\nShield_x1";
		_heroInfo [7] = "Time_+0.5\nRebirth_x1";
		_heroInfo [8] = "Shield_x1\nRebirth_x1";

		return _heroInfo [_rare];
	}

	public string HeroName(int _rare)
	{
		string[] _heroName = new string[9]{ "Lancelot", "Galahad", "Percival", "Merlin", "Tristan", "Mordred", "Hector", "Gawain", "Arthur" };
		return _heroName [_rare];
	}

	public string MonsterName(int _rare)
	{
		string[] _monName = new string[6]{ "Orc soldier", "Orc gladiator", "Orc warrior", "Orc chief", "Orc knight", "Iron orc" };
		return _monName [_rare];
	}

	public int[] HeroGaugeState(int _rare)
	{
		// An index outside 0 to 8 falls through every branch and returns this array of zeros, so
		// the hero stat methods then return just the level.
		int[] _return = new int[3];

		int[] _hp1pa1pd1 = new int[3] {1,1,1};
		int[] _hp2pa1pd1 = new int[3] {2,1,1};
		int[] _hp1pa2pd1 = new int[3] {1,2,1};
		int[] _hp2pa2pd1 = new int[3] {2,2,1};
		int[] _hp1pa2pd2 = new int[3] {1,2,2};

		int[] _hp2pa2pd2 = new int[3] {2,2,2};
		int[] _hp3pa2pd1 = new int[3] {3,2,1};
		int[] _hp2pa3pd1 = new int[3] {2,3,1};
		int[] _hp3pa3pd1 = new int[3] {3,3,1};

		if (_rare == 0) {
			_return = _hp1pa1pd1;
		} else if (_rare == 1) {
			_return = _hp2pa1pd1;
		} else if (_rare == 2) {
			_return = _hp1pa2pd1;
		}  else if (_rare == 3) {
			_return = _hp2pa2pd1;
		}  else if (_rare == 4) {
			_return = _hp1pa2pd2;
		}  else if (_rare == 5) {
			_return = _hp2pa2pd2;
		}  else if (_rare == 6) {
			_return = _hp3pa2pd1;
		}  else if (_rare == 7) {
			_return = _hp2pa3pd1;
		}  else if (_rare == 8) {
			_return = _hp3pa3pd1;
		} 

		return _return;
	}

	public int HeroLevelUpCost(int _rare, int _lv)
	{				
		// The cost grows with both index and current level; for example, index 0 at level 1 costs
		// 100.
		return (_rare + 1) * _lv * 100;
	}
}
