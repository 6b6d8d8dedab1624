/*
 * Renders one hero slot and handles its click. Start reads the hero's level from PlayerPrefs and
 * fetches the hero's stats, name, skill text and price from HeroStateMgr. A level of 0 or less
 * marks the hero as not owned: the slot shows a lock and price and is greyed. Clicking an owned
 * hero stores it as the selected hero and calls IntroMgr. Clicking an unowned hero positions and
 * fills the buy popup and sets the back-key flag so Escape closes it.
 */
using UnityEngine;

public class BN_HeroSelectInfo : MonoBehaviour {
    public GameObject _imgLock;
    public UISprite _heroPic;
    public UILabel _labelHeroLv;
    public UILabel _labelHeroBuyCost;
    public UILabel _labelHeroName;
    public UILabel _labelHeroSkill;
    public UILabel _labelBnHeroBuyCost;
    public UISprite _gaugeHp;
    public UISprite _gaugeAtk;
    public UISprite _gaugeDef;
    public GameObject _popupHeroBuy;
    public GameObject _popupBox;
    public int _heroId;
    public int _heroLv;
    public int _heroHp;
    public int _heroAtk;
    public int _heroDef;
    public string _heroName;
    public string _heroSkill;
    public int _heroBuyCost;

    //================
    
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key is absent, so a hero never saved reads as not owned.
        _heroLv = PlayerPrefs.GetInt("Hero_" + _heroId.ToString());
        _heroHp = HeroStateMgr._heroStateMgr.HeroHp(_heroId, _heroLv);
        _heroAtk = HeroStateMgr._heroStateMgr.HeroPa(_heroId, _heroLv);
        _heroDef = HeroStateMgr._heroStateMgr.HeroPd(_heroId, _heroLv);
        _heroName = HeroStateMgr._heroStateMgr.HeroName(_heroId);
        _heroSkill = HeroStateMgr._heroStateMgr.HeroSkillInfo(_heroId);
        _heroBuyCost = HeroStateMgr._heroStateMgr.HeroBuyCost(_heroId);
        //===================
        _heroPic.spriteName = "HeroPic_" + _heroId.ToString();
        //===================
        if (_heroLv <= 0)
        {//=============히어로 레벨이 0이하라면(미보유영웅).
            _labelHeroLv.text = string.Empty;
            _imgLock.SetActive(true);
            _labelHeroBuyCost.text = _heroBuyCost.ToString();
            transform.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
        }
        else if (_heroLv > 0)
        {//====================히어로 레벨이 0초과라면(보유영웅).
            _labelHeroLv.text = "LV." + _heroLv.ToString();
            _labelHeroBuyCost.gameObject.SetActive(false);
            _imgLock.SetActive(false);
            transform.GetComponent<UISprite>().color = new Color(1, 1, 1);  
        }
    }


    //============ 함수  ===============
    void OnClick()
    {
        // This id is stored before the branch, so both owned and unowned clicks update the current
        // selection.
        HeroListMgr._heroListMgr._selectHeroId = _heroId;

        if (_heroLv > 0)
        {//==================히어로 영웅소환.
            PlayerPrefs.SetInt("SelectHero", _heroId);
            IntroMgr._introMgr.CallHeroObject();
        }
        else if (_heroLv <= 0)
        {//================다른 영웅 클릭.
            _popupBox.transform.localPosition = transform.localPosition;
            // Places the popup 180 units above the clicked slot.
            _popupBox.transform.localPosition += new Vector3(0, 180, 0);
            ShowBuyHeroState();
            _popupHeroBuy.SetActive(true);
            // Tells BackKeyMgr that the buy popup is open so the next Escape closes it first.
            BackKeyMgr._backKeyMgr._isHeroInfo = true;
        }
    }
    
    //============================
    void ShowBuyHeroState()
    {
        _labelBnHeroBuyCost.text = string.Empty;
        _labelHeroName.text = string.Empty;
        _labelHeroName.text += _heroName + "\n";
        _labelHeroSkill.text = string.Empty;
        _labelHeroSkill.text += _heroSkill;
        _labelBnHeroBuyCost.text = _heroBuyCost.ToString();
        //================================
        int[] _gauge = HeroStateMgr._heroStateMgr.HeroGaugeState(_heroId);

        //===============
        _gaugeHp.width = (int)((_gauge[0] / 3.0f) * 158 + 12);
        // Each bar is 12 wide plus up to 158 more. A gauge value of 3 gives 170, 1 gives 64 after
        // truncation, and 0 gives 12.
        _gaugeAtk.width = (int)((_gauge[1] / 3.0f) * 158 + 12);
        _gaugeDef.width = (int)((_gauge[2] / 3.0f) * 158 + 12);
    }
}
