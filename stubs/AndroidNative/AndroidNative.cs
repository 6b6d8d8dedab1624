// Stand-in for the Android-native plug-in and its Google Play Games part: a sign-in and leaderboard
// stand-in with no real service. Connecting succeeds at once; submitted scores are kept per
// leaderboard and printed by the UI calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { Application.OpenURL(url); }
}

public static class SA_StatusBar
{
	static string _text = "";
	public static string text { get { return _text; } set { _text = value; Debug.Log("StatusBar: " + value); } }
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public static bool IsDestroyed { get { return _instance == null; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action ActionPlayerDisconnected = delegate { };
	GPConnectionState _state = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state { get { return IsDestroyed ? GPConnectionState.STATE_DISCONNECTED : Instance._state; } }

	public void connect()
	{
		if (_state == GPConnectionState.STATE_CONNECTED) return;
		_state = GPConnectionState.STATE_CONNECTED;
		ActionPlayerConnected();
	}

	public void disconnect()
	{
		if (_state != GPConnectionState.STATE_CONNECTED) return;
		_state = GPConnectionState.STATE_DISCONNECTED;
		ActionPlayerDisconnected();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
	public readonly List<string> UnlockedAchievements = new List<string>();

	public void SubmitScore(string leaderboardName, long score)
	{
		long best;
		// In this stub, only the highest score for each leaderboard is kept, in memory for this
		// run, and the Show calls below only log it. The real plug-in submits scores to Google
		// Play Games and opens its screens.
		if (!Scores.TryGetValue(leaderboardName, out best) || score > best) Scores[leaderboardName] = score;
	}

	public void ShowLeaderBoardsUI()
	{
		foreach (var pair in Scores) Debug.Log("Leaderboard " + pair.Key + ": " + pair.Value);
	}

	public void showLeaderBoard(string leaderboardName)
	{
		long score;
		Scores.TryGetValue(leaderboardName, out score);
		Debug.Log("Leaderboard " + leaderboardName + ": " + score);
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("Achievements: " + string.Join(", ", UnlockedAchievements));
	}

	public void UnlockAchievement(string achievementName)
	{
		if (!UnlockedAchievements.Contains(achievementName)) UnlockedAchievements.Add(achievementName);
	}
}
