/*
 * Handles the Android back key as one step back through the UI. GameStateChange first closes any
 * open popup, tracked by four flags that other scripts set, in a fixed priority order. If no popup
 * is open, it acts on _gameState, the current screen, which the public GameStateChange methods
 * set. Each close works by finding the screen's close button by name and sending it OnClick, so
 * that button's normal handler runs.
 */
using UnityEngine;

public class BackKeyMgr : MonoBehaviour {
    public enum GameState
    {
        Main,
        Hero,
        Achieve,
        Option,
        Shop,
        DungeonA,
        DungeonB,
        DungeonC,
        DungeonD,
        DungeonE,
        Quit,
        PreLesson,
        MiniGame,
        MiniGamePlay
    }
    /// <summary>
    /// The current screen; the back key closes it by clicking that screen's close button.
    /// </summary>
    public GameState _gameState;

    //==========
    public bool _isStageInfo;
    public bool _isPost;
    /// <summary>
    /// Set by BN_HeroSelectInfo when the hero buy popup opens.
    /// </summary>
    public bool _isHeroInfo;
    public bool _isGetHero;
    //============
    public static BackKeyMgr _backKeyMgr;

    void Awake()
    {
        _backKeyMgr = this;
    }

    //============
    void Start()
    {
        // Every popup flag starts cleared on scene start, whatever the inspector holds.
        _isStageInfo = false;
        _isPost = false;
        _isHeroInfo = false;
        _isGetHero = false;
    }

    //=============
    void Update()
    {
        // Escape is the Android back key; on other platforms it is ignored here.
        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            GameStateChange();
        }
    }

    //=============
    void GameStateChange()
    {
        // Popups are checked before screens. The order is get-hero, post, stage info, hero info,
        // and only the first open one closes per press.
        if(_isGetHero)
        {
            _isGetHero = false;
            // GameObject.Find only returns active objects, so each named close button must be
            // active when its flag or state is set.
            GameObject.Find("Bn_Close_GetHero").SendMessage("OnClick");
            return;
        }
        //=================
        if (_isPost)
        {
            _isPost = false;
            GameObject.Find("Bn_Close_Post").SendMessage("OnClick");
            return;
        }
        //=================
        if (_isStageInfo)
        {
            _isStageInfo = false;
            GameObject.Find("Bn_Close_StageInfo").SendMessage("OnClick");
            return;
        }
        //=====================
        if (_isHeroInfo)
        {
            _isHeroInfo = false;
            GameObject.Find("Bn_Close_PopupHeroBuy").SendMessage("OnClick");
            return;
        }
        //===================
        if (_gameState == GameState.Main)
        {
            // The first back press on the main screen slides the pause panel in and switches to
            // Quit. A second press then clicks the pause panel's close button.
            _gameState = GameState.Quit;
            GameObject _target = GameObject.Find("Panel_Pause");
            _target.GetComponent<SpringPosition>().target = new Vector3(0, 0, 0);
            _target.GetComponent<SpringPosition>().enabled = true;
            return;
        }
        else if (_gameState == GameState.Quit)
        {
            GameObject.Find("Bn_Close_Pause").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.Hero)
        {
            GameObject.Find("Bn_Close_HeroList").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.Achieve)
        {
            GameObject.Find("Bn_Close_Achieve").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.Option)
        {
            GameObject.Find("Bn_Close_Option").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.Shop)
        {
            GameObject.Find("Bn_Close_Shop").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.DungeonA)
        {
            GameObject.Find("Bn_Close_DungeonA").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.DungeonB)
        {
            GameObject.Find("Bn_Close_DungeonB").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.DungeonC)
        {
            GameObject.Find("Bn_Close_DungeonC").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.DungeonD)
        {
            GameObject.Find("Bn_Close_DungeonD").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.DungeonE)
        {
            GameObject.Find("Bn_Close_DungeonE").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.PreLesson)
        {
            GameObject.Find("Bn_Close_PreLesson").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.MiniGame)
        {
            GameObject.Find("Bn_CloseMiniGame").SendMessage("OnClick");
            return;
        }
        else if (_gameState == GameState.MiniGamePlay)
        {
            // During mini-game play the back key is consumed and does nothing.
            return;
        }
       
    }
    
    //========================================
    //============ 함수  ===============
    public void GameStateChangeMain()
    {
        _gameState = GameState.Main;
    }

    public void GameStateChangeHero()
    {
        _gameState = GameState.Hero;
    }

    public void GameStateChangeAchieve()
    {
        _gameState = GameState.Achieve;
    }


    public void GameStateChangeOption()
    {
        _gameState = GameState.Option;
    }

    public void GameStateChangeShop()
    {
        _gameState = GameState.Shop;
    }

    public void GameStateChangeDungeonA()
    {
        _gameState = GameState.DungeonA;
    }

    public void GameStateChangeDungeonB()
    {
        _gameState = GameState.DungeonB;
    }

    public void GameStateChangeDungeonC()
    {
        _gameState = GameState.DungeonC;
    }

    public void GameStateChangeDungeonD()
    {
        _gameState = GameState.DungeonD;
    }

    public void GameStateChangeDungeonE()
    {
        _gameState = GameState.DungeonE;
    }

    public void GameStateChangeStageInfoOff()
    {
        _isStageInfo = false;
    }

    public void GameStateChangeHeroInfoOff()
    {
        _isHeroInfo = false;
    }


    /// <summary>
    /// Clears the hero-info flag as well, since the get-hero popup is opened over the hero buy
    /// popup's flow.
    /// </summary>
    public void GameStateChangeGetHeroOff()
    {
        _isGetHero = false;
        _isHeroInfo = false;
    }

    public void GameStateChangePostOff()
    {
        _isPost = false;
    }

    /// <summary>
    /// The only shown setter that raises a flag; the other popup flags are set directly on the
    /// fields.
    /// </summary>
    public void GameStateChangePostOn()
    {
        _isPost = true;
    }

    public void GameStateChangePreLesson()
    {
        _gameState = GameState.PreLesson;
    }

    public void GameStateChangeMiniGame()
    {
        _gameState = GameState.MiniGame;
    }

    public void GameStateChangeMiniGamePlay()
    {
        // Puts the manager into the state where the back key is swallowed.
        _gameState = GameState.MiniGamePlay;
    }

}
