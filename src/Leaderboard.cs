/*
 * Authenticates the local user with Unity's Social API on Start. Once that succeeds, callers can
 * report a long score to one leaderboard or open the leaderboard UI. Both calls do nothing until
 * the authentication callback has set the flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Leaderboard : MonoBehaviour 
{
	public static Leaderboard Instance;

	string id = "YOUR_LEADERBOARD_ID";

	bool leaderboardAuthenticated;

	void Start () 
	{
		Social.localUser.Authenticate (ProcessAuthentication);
		Instance = this;
	}

	void ProcessAuthentication (bool success)
	{
		if (success) 
		{
			leaderboardAuthenticated = true;
			Debug.Log ("Authenticated, checking achievements");
		} 
		else
			Debug.Log ("Failed to authenticate");
	}

	public void ReportScore(long score)
	{
		// Check to make sure we are authenticated
		if (leaderboardAuthenticated)
		{
			// Every report uses this id and replaces the one set at declaration.
			id = "YOUR_ANDROID_LEADERBOARD_ID";
			Debug.Log("Reporting score " + score + " on leaderboard " + id);
			Social.ReportScore(score, id, success => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
	}

	public void ShowLeaderboard()
	{
		if (leaderboardAuthenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}
}
