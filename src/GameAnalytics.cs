using System;

/// <summary>
/// Lazily created holder of player stats and settings. DataManager copies most of these fields to
/// and from the save file.
/// </summary>
public class GameAnalytics
{
	private static GameAnalytics Instance;

	//Stats we need to record
	public const int DESTROY_ZOMBIES_50 = 50;
    public const int DESTROY_BLOCKER_50 = 50;
    public const int DESTROY_RED_50 = 50;
    public const int DESTROY_BLACK_50 = 50;
    public const int DESTROY_ORANGE_50 = 50;
    public const int DESTROY_YELLOW_50 = 50;

    /// <summary>
    /// Only the fields that DataManager copies survive a restart. hoursPlayed, secondsPlayed,
    /// totalSpend, firstTime, fasterEarner and currentAchievement start fresh each launch.
    /// </summary>
    public int bestScore;//	number	store the largest number of miles ever reached in Classic Mode
	public int hoursPlayed;//	number	store the number of hours playing "Blast Blitz"
	public int secondsPlayed;//	number	store the number of seconds playing "Blast Blitz" hoursPlayed*60
	public bool hasSpun;//	Boolean	store if player has played the "Spin & Win" feature
	public DateTime lastFreeSpin;//	date	store the  system date/time upon taking the last free spin
    public int freeSpinCount;// number of spins left until user is on a monthly basis
    public int totalSpend;//	number	store the total number of "Buck" currency collected in Classic Mode
	public bool firstTime;//	Boolean	store if the app has been launch before
    public bool hasRated;//    Booleaon  store it the user has rated our app
	public string selectedCharacter;//	string	store the string for the characters management
	public bool fasterEarner;//	Boolean
	public bool shownTutorial;//	Boolean	stores if the in-game has already been showed
	
	// Achieved
	public bool achieved150tiles;//	Boolean	true if in classic mode the player destroyed 150 level tiles
	public bool achieved300tiles;//	Boolean
	public bool achieved500tiles;//	Boolean
	public bool achieved1000tiles;//	Boolean
	public bool destroyed30zombies;//	Boolean
	public bool destoryed50canons;//	Boolean
	public bool wallsDestroyed300;//	Boolean
	
	// Collected - Not Archived yet
	public bool collectedAchieved150tiles = false;
	public bool collectedAchieved300tiles = false;
	public bool collectedAchieved500tiles = false;
	public bool collectedAchieved1000tiles = false;
	public bool collectedDestroyed30zombies = false;
	public bool collectedDestoryed50canons = false;
	public bool collectedWallsDestroyed300 = false;
    
	// Destruction
	public int zombiesDestroyed;
	public int turrentDestoryed;
	public int blockerDestoryed;
	public int blackKickerDestoryed;
	public int yellowKickerDestoryed;
	public int orangeKickerDestroyed;
	public int redKickerDestroyed;
	public int wallsDestroyed;
    public int currentAchievement;//  number  which achievement the player has in progress with

	/// <summary>
	/// These defaults apply when no save file exists or the file cannot be read.
	/// </summary>
	public bool fxOn = true;
	public bool audioOn = true;

	public LanguageCode lastLanguage = LanguageCode.EN;

	public static GameAnalytics GetInstance()
	{
		if (Instance == null)
		{
			// Instance is set before Load, so the GetInstance calls inside Load return this object
			// instead of creating another and loading again.
			Instance = new GameAnalytics();
            DataManager.GetInstance().Load();
		}

		return Instance;
	}
}
