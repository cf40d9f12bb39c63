using Firebase;
using Firebase.Analytics;
using UnityEngine;
using System;
using System.Threading.Tasks;

/// <summary>
/// Firebase Analytics wrapper kept as one instance across scenes.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{

	private const int kMaxLogSize = 16382;
	protected bool firebaseInitialized = false;
	public static AnalyticsManager Instance;

	private Vector2 controlsScrollViewVector = Vector2.zero;
	private Vector2 scrollViewVector = Vector2.zero;

	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	void Awake ()
	{ 
		// The first instance wins; copies created by reloading a scene are removed at once.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
	}

	// When the app starts, check to make sure that we have
	// the required dependencies to use Firebase, and if not,
	// add them if possible.
	public virtual void Start ()
	{
		// firebaseInitialized becomes true only if dependencies resolve as Available. Otherwise
		// the error is logged and initialization never runs.
		FirebaseApp.CheckAndFixDependenciesAsync ().ContinueWith (task => {
			dependencyStatus = task.Result;
			if (dependencyStatus == DependencyStatus.Available) {
				InitializeFirebase ();
			} else {
				Debug.LogError (
					"Could not resolve all Firebase dependencies: " + dependencyStatus);
			}
		});
	}
	
	// Initialize Firebase Analytics
	void InitializeFirebase ()
	{
		// Enable analytics collection.
		FirebaseAnalytics.SetAnalyticsCollectionEnabled (true);
		// Set the user's sign up method.
		FirebaseAnalytics.SetUserProperty(
		FirebaseAnalytics.UserPropertySignUpMethod, "Google");
		// Set the user ID.
		FirebaseAnalytics.SetUserId("Android");
		// Minimum session duration of 10 seconds.
		FirebaseAnalytics.SetMinimumSessionDuration(new TimeSpan(0,0,10));
		// Session timeout of 30 minutes.
		FirebaseAnalytics.SetSessionTimeoutDuration(new TimeSpan(0,30,0));
		// Set before the login event is sent.
		firebaseInitialized = true;
		AnalyticsLogin ();
	}
	
	void OnDestroy ()
	{

	}

	// Log Login Event
	public void AnalyticsLogin ()
	{
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventLogin);
	}

	// Player Play AI
	public void OnPlayerPlayAIMode ()
	{
		FirebaseAnalytics.LogEvent ("PLAY_AI_MODE");
	}

	// Player Play PvP
	public void OnPlayerPlayPvPMode ()
	{
		FirebaseAnalytics.LogEvent ("PLAY_PVP_MODE");
	}

	// Player Upgrade element
	public void OnPlayerUpgrade (string statId, int level)
	{
		// Event and parameter names are plain strings that reports group by. Renaming one starts a
		// separate series.
		FirebaseAnalytics.LogEvent ("PLAYER_UPGRADE_STAT", new Parameter[] {
			// Id of the stat
			new Parameter ("STAT_ID", statId), 
			// Upgraded level
			new Parameter ("STAT_LEVEL", level)
		});
	}

	// Player buy skins
	public void OnBuySkins (string skinId)
	{
		FirebaseAnalytics.LogEvent ("BUY_SKINS", new Parameter[] {
			// Id of the item
			new Parameter ("SKINID", skinId)
		});
	}

	// Player Share Screen 
	public void OnShareScreenShotCharacter ()
	{
		FirebaseAnalytics.LogEvent ("SHARE_SCREENSHOT_CHARACTER");
	}

	// Player Win
	public void OnPlayerWin (int level)
	{
		FirebaseAnalytics.LogEvent ("PLAYER_WIN", new Parameter[] {
			// Level that player win
			new Parameter ("LEVEL", level)
		});
	}

	// Player Lose
	public void OnPlayerLose (int level)
	{
		FirebaseAnalytics.LogEvent ("PLAYER_LOSE", new Parameter[] {
			// Level that player lose
			new Parameter ("LEVEL", level)
		});
	}

	// Player Screenshot Result AI Mode
	public void OnShareScreenShotEndGameAI ()
	{
		FirebaseAnalytics.LogEvent ("SHARE_SCREENSHOT_END_GAME_AI");
	}

	// Player Score Challenge AI Mode
	public void OnChallengeScore (int score)
	{
		FirebaseAnalytics.LogEvent ("CHALLENGE_SCORE", new Parameter[] {
			// Score Challenge
			new Parameter ("SCORE", score),
		});
	}
	
	// Log the score
	public void AnalyticsScore (int score)
	{
		// Built-in post_score event with the standard score parameter.
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, score);
	}

	// Group join
	public void AnalyticsGroupJoin ()
	{
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventJoinGroup, FirebaseAnalytics.ParameterGroupId,
			"spoon_welders");
	}

	// Fail
	public void AnalyticsOnFailChallengeMode (int level, int times)
	{
		// "Lose" is a different event from PLAYER_LOSE; names are case-sensitive.
		FirebaseAnalytics.LogEvent ("Lose", new Firebase.Analytics.Parameter[] {
			// Level
			new Parameter ("Level", level),
			// Count Lose
			new Parameter ("TimesFail", times)
		});
	}

	// Level Up to next level
	public void AnalyticsOnVictoryLevelUp (int level)
	{
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventLevelUp, new Parameter[] {
			// Level Up
			new Parameter (FirebaseAnalytics.ParameterLevel, level)
		});
	}
	
	// Remove All Analytics Data
	public void ResetAnalyticsData ()
	{
		// Clears analytics data stored for this install.
		FirebaseAnalytics.ResetAnalyticsData ();
	}
	
	// Get the instance ID of the user's install
	public Task<string> DisplayAnalyticsInstanceId ()
	{
		// Returns the original task on every branch; Unwrap flattens the nested task, so the id, a
		// fault or a cancellation all reach the caller.
		return FirebaseAnalytics.GetAnalyticsInstanceIdAsync ().ContinueWith (task => {
			if (task.IsCanceled) {
				return task;
			} else if (task.IsFaulted) {
			} else if (task.IsCompleted) {
			}

			return task;
		}).Unwrap ();
	}
	
}
