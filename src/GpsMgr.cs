/*
 * Connects the game to Google Play services through the GooglePlayConnection and GooglePlayManager
 * singletons and reports each action on SA_StatusBar. Start subscribes to the connect and
 * disconnect events, and OnDestroy removes those handlers. The private methods toggle the
 * connection, open the leaderboard or achievement screens, and submit scores. submitHighScore
 * reads four saved stage scores from PlayerPrefs and sends each positive one to the leaderboard
 * named at the same index in _lbRankName.
 */
using UnityEngine;

public class GpsMgr : MonoBehaviour {

	/// <summary>
	/// Leaderboard names looked up by index in submitHighScore, which reads entries 0 to 3.
	/// </summary>
	public string[] _lbRankName;
	const string LEADERBOARD_NAME = "leaderboard_total_floor_rank";
	const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	
	string ACHIEVEMENT_NAME_1 = "achievement_clear_dungeon_1_floor";

	int score = 1;

    void Start() {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        // 연결 상태 체크하는 스크립트
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
        }
        if (GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED) {
        }
    }

    void OnPlayerConnected() {
        //This event will be thrown every time new player connects to google play service
    }

    void OnPlayerDisconnected() {
        //This event will be thrown every time player disconnectes from the google play service
    }
	
	void OnDestroy() {
        // Unsubscribing is skipped once the connection singleton reports itself destroyed.
        if (!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
            GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
            GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        }
	}
	
    
    //--------------------------------------
    //  UI METHODS
    //--------------------------------------

    void ConncetButtonPress() {

        Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());

        // Works as a toggle: when connected it disconnects, and in any other state it connects.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            SA_StatusBar.text = "Disconnecting from Play Service...";
            SA_Singleton<GooglePlayConnection>.Instance.disconnect();
        } else {
            SA_StatusBar.text = "Connecting to Play Service...";
            SA_Singleton<GooglePlayConnection>.Instance.connect();
        }
    }
    void showLeaderBoardsUI() {
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
        SA_StatusBar.text = "Showing Leader Boards UI";
    }

    void showLeaderBoard(string _leaderBoardName) {
        SA_Singleton<GooglePlayManager>.Instance.showLeaderBoard(_leaderBoardName);
        SA_StatusBar.text = "Shwoing Leader Board UI for " + _leaderBoardName;
    }
    void LoginAndShowLeaderboard()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            showHighestLevel();
        }
        else
        {
            // showHighestLevel follows the connect request in the same call; nothing here waits
            // for ActionPlayerConnected.
            SA_Singleton<GooglePlayConnection>.Instance.connect();
			showHighestLevel();
        }
    }

	void showHighestLevel()
	{
		// Scores are submitted before the leaderboard screen opens.
		submitHighScore ();
        showLeaderBoardsUI();
	}

    void submitScore(string _leaderBoardName, long _score) {
        SA_Singleton<GooglePlayManager>.Instance.SubmitScore(_leaderBoardName, _score);
        SA_StatusBar.text = "Score " + _score.ToString() + " Submited for " + _leaderBoardName;
    }

	void submitHighScore()
	{
		int[] _stageScore = new int[5];

		for(int i = 0;i<4;++i)
		{
			// The keys are built by concatenation, so index 0 reads Stage_100000_Score and index 3
			// reads Stage_100003_Score; InstallMgr seeds these with 0.
			_stageScore[i] = PlayerPrefs.GetInt("Stage_10000"+i.ToString()+"_Score");
		}

		for(int i = 0;i<4;++i)
		{
			// Zero, the seeded value, is not submitted, so stages with no score are skipped.
			if(_stageScore[i] >0 )
			SA_Singleton<GooglePlayManager>.Instance.SubmitScore (_lbRankName[i], _stageScore [i]);
		}
	}

    void showAchievementsUI() {
        SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
        SA_StatusBar.text = "Showing Achievements UI";
    }
	
    void reportAchievement() {
        // Unlocks the one achievement named in ACHIEVEMENT_NAME_1.
        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievement(ACHIEVEMENT_NAME_1);
        SA_StatusBar.text = "Reporting achievement_prime...";
    }
	 
}
