using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// This is a singleton mono class that allow you to controll and inform the different views of the game
/// it also tracks what screen does the game is displaying
/// </summary>
public class MenuFlow : MonoBehaviour
{
    /// <summary>
    /// Menu and game music are swapped on every screen change: gameplay stops the menu track and
    /// the game-over and continue screens stop the game track. Pausing only pauses the game track.
    /// </summary>
    public AudioSource gameMusic;
    public AudioSource menuMusic;

    /// <summary>
    /// Every screen in the game using this flowing system
    /// </summary>
    public enum Screen
    {
    	/// <summary>
    	/// Values are only compared for equality, never by order. None means no screen has been
    	/// shown yet, and ShowStartScreen uses it to start the menu music on first launch.
    	/// </summary>
    	StartScreen,
        VideoAd,
    	CharacterSelectScreen,
        BombSelectScreen,
    	InGame,
    	CoinGiftScreen,
    	CharacterPrizeScreen,
    	SettingsScreen,
    	GameOver,
        PauseScreen,
        LanguageScreen,
        CreditScreen,
    	None
    }

    /// <summary>
    /// The background object of the menu,
    /// this a mono beahaviur and what we need really
    /// </summary>
    public EMOpenCloseMotion background;

    /// <summary>
    /// Menu views
    /// </summary>
    public StartScreenUI startScreenUI;
    public LanguageScreenUI languageScreenUI;
    public CreditsScreenUI creditScreenUI;
    public CharacterSelectionUI characterSelectionUI;
    public BombSelectionUI bombSelectionUI;
    public GameOverUI gameOverUI;
    public ContinueScreen continueScreen;
    public ContinueResumeScreenUI continueResumeScreen;
    public CoinGiftUI coinGiftUI;
    public TeleporterPrizeUI characterPrizeUI;
    public SettingsScreenUI settingsScreenUI;
    public InGameUI inGameUI;
    public PauseScreenUI pauseScreenUI;

    /// <summary>
    /// Singleton
    /// </summary>
    public static MenuFlow Instance;

    public InGameTutorial tutorial;

    public PostProcessFilter postProcess;

    public Camera mainCamera;

    public bool showTutorial = true;

    /// <summary>
    /// Reused across runs; each game over overwrites the same two keys before sending the event.
    /// </summary>
    Dictionary<string, object> analytics = new Dictionary<string, object>();

    /// <summary>
    /// Set by every StartGame, including a resume from pause, so timePlayed counts from the last
    /// resume. Example: start at 10s, pause at 40s, resume at 60s, game over at 90s gives 30s.
    /// HideContinueResumeScreen does not reset it.
    /// </summary>
    float startGameTime;

    /// <summary>
    /// Instance is assigned here in Start, so it is null until this Start has run. Every view is
    /// hidden before ShowStartScreen, and currentScreen is None first so the menu music starts.
    /// </summary>
    void Start ()
    {
    	currentScreen = Screen.None;
    	Instance = this;
    	characterSelectionUI.Hide();
    	bombSelectionUI.Hide();
    	gameOverUI.HideAll();
    	characterPrizeUI.Hide();
    	coinGiftUI.Hide();
        pauseScreenUI.Hide();
        continueScreen.Hide();
        continueResumeScreen.Hide();
    	ShowStartScreen();
    }

    /// <summary>
    /// Get the current screen
    /// </summary>
	public Screen GetCurrentScreen()
    {
    	return currentScreen;
    }

    /// <summary>
    /// The Show methods read this at the top to decide which panel to hide, and they set it last.
    /// Reordering those steps hides the wrong panel.
    /// </summary>
    Screen currentScreen;

    /// <summary>
    /// Reset all tutorials in-game
    /// </summary>
    void ResetTutorials()
    {
        tutorial.shownStopTutorial = false;
        tutorial.shownDropBombTutorial = false;
        tutorial.shownJumpTutorial = false;
        tutorial.shownKickTipTutorial = false;
        tutorial.shownMoveTutorial = false;
        tutorial.kickTipFinished = false;
        PlayerInputHistory.Instance.hasStopped = false;
        PlayerInputHistory.Instance.hasJumped = false;
        PlayerInputHistory.Instance.hasDroppedBomb = false;
        PlayerInputHistory.Instance.hasMoved = false;
        tutorial.StopAll();
    }

    /// <summary>
    /// Force showing the tutorial for the user, even if the user has already played that tutorial, 
    /// it shows it no matter what
    /// </summary>
    public void ForceShowTutorial()
    {
    	// Works as a toggle. If the tutorial is running, this turns it off instead of restarting
    	// it.
    	if (!showingTutorial)
    	{
            ResetTutorials();
            showTutorial = true;
    		// Clearing this lets the condition in Update pass again.
    		GameAnalytics.GetInstance().shownTutorial = false;
    	}
    	else
    	{
    		showTutorial = false;
    		showingTutorial = false;
    		tutorial.StopAll();
    	}
    }

    /// <summary>
    /// Is the tutorial being displayed
    /// </summary>
    bool showingTutorial = false;

    void Update ()
    {
        /// Show tutorial if condition are met
        if (showTutorial)
        {
            // PlayerInputHistory.Instance is checked for null because the sequence reads its flags
            // every frame.
            if (Instance.GetCurrentScreen() == Screen.InGame && PlayerInputHistory.Instance != null 
                && !GameAnalytics.GetInstance().shownTutorial)
            {
                showingTutorial = true;
                // Steps run in the order move, stop, drop bomb, jump, kick tip. Each one after the
                // first waits for the player to have done the previous action.
                if (!tutorial.shownMoveTutorial)
                {
                    tutorial.PlayMoveTutorial();
                }
                else if (PlayerInputHistory.Instance.hasMoved && !tutorial.shownStopTutorial && !PlayerInputHistory.Instance.hasStopped)
                {
                    tutorial.StopAll();
                    tutorial.PlayStopTutorial();
                }
                else if (PlayerInputHistory.Instance.hasStopped && !tutorial.shownDropBombTutorial)
                {
                    tutorial.StopAll();
                    tutorial.PlayDropBombTutorial();
                }
                else if (PlayerInputHistory.Instance.hasDroppedBomb && !tutorial.shownJumpTutorial)
                {
                    tutorial.StopAll();
                    tutorial.PlayJumpTutorial();
                }
                else if (PlayerInputHistory.Instance.hasJumped && !tutorial.shownKickTipTutorial)
                {
                    tutorial.StopAll();
                    tutorial.PlayKickTipTutorial();
                }
                else if (tutorial.kickTipFinished && tutorial.shownJumpTutorial)
                {
                    tutorial.StopAll();
                    GameAnalytics.GetInstance().shownTutorial = true;
                    showingTutorial = false;
                }
            }
        }

        // find if the player has clicked back element
        if (Application.platform == RuntimePlatform.Android)
        {
            // Unity reports the Android back button as KeyCode.Escape.
            bool clickedBackButton = Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home);

            if (clickedBackButton)
            {
                // Game goes to pause and pause resumes. Start quits, and settings, language and
                // credits step back. Any other screen ignores the key.
                if (Instance.GetCurrentScreen() == MenuFlow.Screen.InGame)
                {
                    ShowPauseScreen();
                }
                /// close the game if we are in the start menu
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.StartScreen)
                {
                    Application.Quit();
                }
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.SettingsScreen)
                {
                    settingsScreenUI.Back();
                }
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.LanguageScreen)
                {
                    ShowSettingsScreen();
                }
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.CreditScreen)
                {
                    ShowSettingsScreen();
                }
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.PauseScreen)
                {
                    // Resuming goes through StartGame, which also resets the tutorials and
                    // startGameTime.
                    StartGame();
                }
                else if (Instance.GetCurrentScreen() == MenuFlow.Screen.CharacterSelectScreen)
                {
                    ShowStartScreen();
                }
            }
        }
    }

    /// <summary>
    /// Start the game (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void StartGame()
    {
        // Used both for starting a run and for resuming from pause or game over.
        ResetTutorials();
        background.Close();
        inGameUI.Show();
        startScreenUI.Hide();
    	Main.Instance.Unpause();
    	Main.Instance.ShowWorld();
    	// These checks read the screen being left, so they must run before currentScreen is set
    	// below.
    	if (currentScreen == Screen.GameOver)
        {
            gameOverUI.HideAll();
            gameOverUI.HideTaskBar();
        }
    	if (currentScreen == Screen.PauseScreen)
        {
            pauseScreenUI.Hide();
        }
        if (showTutorial && Instance.GetCurrentScreen() == Screen.InGame)
        {
            tutorial.PlayMoveTutorial();
        }
        gameMusic.Play();
        menuMusic.Stop();
        currentScreen = Screen.InGame;
        startGameTime = Time.time;
    }

    /// <summary>
    /// Show the start screen (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowStartScreen()
    {
    	background.Close();
    	Main.Instance.HideWorld();

        if (currentScreen == Screen.CharacterSelectScreen)
        {
            characterSelectionUI.Hide();
        }
        if (currentScreen == Screen.BombSelectScreen)
        {
            bombSelectionUI.Hide();
        }
        if (currentScreen == Screen.SettingsScreen)
        {
            settingsScreenUI.HideBackButton();
        	settingsScreenUI.Hide();
        }
        if (currentScreen == Screen.GameOver)
        {
            gameOverUI.HideAll();
            gameOverUI.HideTaskBar();
        }
        if (currentScreen == Screen.CharacterPrizeScreen)
        {
            characterPrizeUI.Hide();
        }
        // Menu music is started only on first launch or after game over. Other menu screens reach
        // here with it already playing.
        if (currentScreen == Screen.None || currentScreen == Screen.GameOver)
        {
            if (!menuMusic.isPlaying)
                menuMusic.Play();
        }
        startScreenUI.Show();
        currentScreen = Screen.StartScreen;
    }

    /// <summary>
    /// Show the character selection (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowCharacterSelectScreen()
    {
        // Only the start screen is hidden here, so any other screen stays visible underneath.
        if (currentScreen == Screen.StartScreen)
        {
            startScreenUI.Hide();
        }
        characterSelectionUI.Show();
        bombSelectionUI.Hide();
        currentScreen = Screen.CharacterSelectScreen;
    }

    /// <summary>
    /// Show the bomb selection (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowBombSelectScreen()
    {
        if (currentScreen == Screen.StartScreen)
        {
            startScreenUI.Hide();
        }
        characterSelectionUI.Hide();
        bombSelectionUI.Show();
        currentScreen = Screen.BombSelectScreen;
    }

    /// <summary>
    /// Show the language selection (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowLanguageScreen()
    {
        languageScreenUI.Show();
        currentScreen = Screen.LanguageScreen;
    }

    /// <summary>
    /// Show the credit (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowCreditScreen()
    {
        creditScreenUI.Show();
        currentScreen = Screen.CreditScreen;
    }

    /// <summary>
    /// This function descriebe the start of transition 
    /// between the continue game screen to the in game screen
    /// he will trigger the function HideContinueResumeScreen at the end of the transition
    /// </summary>
    public void ShowContinueResumeScreen()
    {
        continueResumeScreen.Show();
    }

    /// <summary>
    /// Hide the continue resume screen
    /// </summary>
    public void HideContinueResumeScreen()
    {
        // Snaps the background shut with alpha 0 before Close. Tutorial progress and startGameTime
        // are kept, so a continued run carries on from where it was.
        background.SetStateToClose();
        background.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
        menuMusic.Stop(); 
        background.Close();
        inGameUI.Show();
        startScreenUI.Hide();
        Main.Instance.Unpause();
        Main.Instance.ShowWorld();
        gameMusic.Play();
        menuMusic.Stop();
        currentScreen = Screen.InGame;
    }

    /// <summary>
    /// Show the continue screen (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowContinueScreen()
    {
        // currentScreen is left unchanged here. A game over shown from this screen therefore takes
        // the branch for the screen that was current before.
        inGameUI.Hide();
        tutorial.StopAll();
        background.SetStateToOpen();
        background.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        gameMusic.Stop();
        if (!menuMusic.isPlaying)
            menuMusic.Play();
        continueScreen.Show();
    }

    /// <summary>
    /// Show the gameover screen (in correspondance with the MainMenu Canvas)
    /// </summary>
    public void ShowGameOverMenuScreen()
    {
        background.SetStateToOpen();
        background.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        gameMusic.Stop();
        if (!menuMusic.isPlaying)
            menuMusic.Play();
        // What is shown depends on the screen being left. Only the InGame branch sends analytics
        // and saves data.
        switch (currentScreen)
        {
            case Screen.InGame:
                analytics["score"] = Player.Instance.GetDistanceReached();
                // Seconds since the last StartGame.
                analytics["timePlayed"] = Time.time - startGameTime;
                Analytics.CustomEvent("gameOver", analytics);
                characterPrizeUI.ResetRevealed();
                background.Open();
                inGameUI.Hide();
                    
                // if the user can get a free gift
                // show him the panel describing it
                if (CoinGift.ShouldGetFreeGift())
                {
                    gameOverUI.ShowFreeGiftPanel();
                }
                // else if it's near time to get his next free gift
                // show it to him too
                else if (CoinGift.GetTimeRemaining().TotalMinutes > 0)
                {
                    gameOverUI.ShowTimeUntilFreeGift();
                }

                // if the user was getting a prize
                // show him a panel describing what he could get
                // else describe him how he can win one
                if (characterPrizeUI.WasPrizeRevealed())
                {
                    if (!GameAnalytics.GetInstance().hasRated)
                        GameOverUI.Instance.ShowRateUsPanel();
                    else if (Bank.GetInstance().GetCoinBalance() < Prices.CHARACTER_PRIZE)
                        GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
                }
                else if (Bank.GetInstance().GetCoinBalance() >= Prices.CHARACTER_PRIZE)
                    gameOverUI.ShowWinAPrizePanel();
                else if (!GameAnalytics.GetInstance().hasRated)
                    GameOverUI.Instance.ShowRateUsPanel();
                else
                    GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
               gameOverUI.ShowADPanel();
                DataManager.GetInstance().Save();
            break;
            case Screen.CharacterPrizeScreen:
                // Returning from the prize screen turns the main camera back on and gives the post
                // process only that camera.
                mainCamera.enabled = true;
                postProcess.SetCameras(mainCamera, null);
                characterPrizeUI.Hide();

                // if the user can get a free gift
                // show him the panel describing it
                if (CoinGift.ShouldGetFreeGift())
                {
                    gameOverUI.ShowFreeGiftPanel();
                }
                // else if it's near time to get his next free gift
                // show it to him too
                else if (CoinGift.GetTimeRemaining().TotalMinutes > 0)
                {
                    gameOverUI.ShowTimeUntilFreeGift();
                }

                // if the user was getting a prize
                // show him a panel describing what he could get
                // else describe him how he can win one
                if (characterPrizeUI.WasPrizeRevealed())
                {
                    if (!GameAnalytics.GetInstance().hasRated)
                        GameOverUI.Instance.ShowRateUsPanel();
                    else if (Bank.GetInstance().GetCoinBalance() < Prices.CHARACTER_PRIZE)
                        GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
                }
                else if (Bank.GetInstance().GetCoinBalance() >= Prices.CHARACTER_PRIZE)
                    gameOverUI.ShowWinAPrizePanel();
                else if (!GameAnalytics.GetInstance().hasRated)
                    GameOverUI.Instance.ShowRateUsPanel();
                else
                    GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
               gameOverUI.ShowADPanel();
            break;
            case Screen.CoinGiftScreen:
                gameOverUI.ShowADPanel();
                mainCamera.enabled = true;
                postProcess.SetCameras(mainCamera, null);
                coinGiftUI.Hide();

                // if the user can get a free gift
                // show him the panel describing it
                if (CoinGift.ShouldGetFreeGift())
                {
                    gameOverUI.ShowFreeGiftPanel();
                }
                // else if it's near time to get his next free gift
                // show it to him too
                else if (CoinGift.GetTimeRemaining().TotalMinutes > 0)
                {
                    gameOverUI.ShowTimeUntilFreeGift();
                }

                // if the user was getting a prize
                // show him a panel describing what he could get
                // else describe him how he can win one
                if (characterPrizeUI.WasPrizeRevealed())
                {
                    if (!GameAnalytics.GetInstance().hasRated)
                        GameOverUI.Instance.ShowRateUsPanel();
                    else if (Bank.GetInstance().GetCoinBalance() < Prices.CHARACTER_PRIZE)
                        GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
                }
                else if (Bank.GetInstance().GetCoinBalance() >= Prices.CHARACTER_PRIZE)
                    gameOverUI.ShowWinAPrizePanel();
                else if (!GameAnalytics.GetInstance().hasRated)
                    GameOverUI.Instance.ShowRateUsPanel();
                else
                    GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
               gameOverUI.ShowADPanel();
            break;
            case Screen.SettingsScreen:
                settingsScreenUI.Hide();
                gameOverUI.ShowADPanel();
                mainCamera.enabled = true;
                postProcess.SetCameras(mainCamera, null);
                coinGiftUI.Hide();

                // if the user can get a free gift
                // show him the panel describing it
                if (CoinGift.ShouldGetFreeGift())
                {
                    gameOverUI.ShowFreeGiftPanel();
                }
                // else if it's near time to get his next free gift
                // show it to him too
                else if (CoinGift.GetTimeRemaining().TotalMinutes > 0)
                {
                    gameOverUI.ShowTimeUntilFreeGift();
                }

                // if the user was getting a prize
                // show him a panel describing what he could get
                // else describe him how he can win one
                if (characterPrizeUI.WasPrizeRevealed())
                {
                    if (!GameAnalytics.GetInstance().hasRated)
                        GameOverUI.Instance.ShowRateUsPanel();
                    else if (Bank.GetInstance().GetCoinBalance() < Prices.CHARACTER_PRIZE)
                        GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
                }
                else if (Bank.GetInstance().GetCoinBalance() >= Prices.CHARACTER_PRIZE)
                    gameOverUI.ShowWinAPrizePanel();
                else if (!GameAnalytics.GetInstance().hasRated)
                    GameOverUI.Instance.ShowRateUsPanel();
                else
                    GameOverUI.Instance.ShowCoinsRemainingToWinAPrize();
                gameOverUI.ShowADPanel();
            break;
            case Screen.VideoAd:
                // show how much coins the users win after watching the ad
                if (VideoAds.Instance.Result == UnityEngine.Advertisements.ShowResult.Finished)
                {
                    gameOverUI.ShowCoinsEarntPanel();
                }
                else
                {
                    // hide row
                    gameOverUI.HideBottomRowItems();
                }
            break;
        }

        // Runs for every previous screen, including ones not listed above.
        continueScreen.Hide();
        tutorial.StopAll();
        gameOverUI.ShowTaskBar();
        currentScreen = Screen.GameOver;
    }

    /// <summary>
    /// Start a new game
    /// </summary>
    public void NewGame()
    {
        // The world is reloaded and the UI reset before the start screen is shown.
        Main.Instance.Reload();
        inGameUI.Reset();
        gameOverUI.ClearAndReset();
        ShowStartScreen();
    }

    /// <summary>
    /// Unity calls this both when the app loses focus and when it regains it. After the first call
    /// the screen is PauseScreen, so the second call does nothing.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // On mobile, the user can unfocus the app anytime
        // so what we need to do is to pause the game 
        // if the app is losing his focus
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Instance.GetCurrentScreen() == Screen.InGame)
            {
                ShowPauseScreen();
            }
        }
    }

    /// <summary>
    /// Show the pause screen
    /// </summary>
    public void ShowPauseScreen()
    {
        background.Open();
        pauseScreenUI.Show();
        currentScreen = Screen.PauseScreen;
        gameMusic.Pause();
    }

    /// <summary>
    /// Show the settings screen
    /// </summary>
    public void ShowSettingsScreen()
    {
        // The past screen is recorded only when arriving from StartScreen or GameOver. Coming back
        // from language or credits keeps the earlier value, so Back returns to where settings was
        // first opened.
        gameOverUI.HideTaskBar();
        gameOverUI.HideAll();
        if (currentScreen == Screen.StartScreen)
        {
            startScreenUI.Hide();
            settingsScreenUI.Show(Screen.StartScreen);
        }

        if (currentScreen == Screen.LanguageScreen)
        {
            languageScreenUI.Hide();
            settingsScreenUI.Show();
        }

        if (currentScreen == Screen.CreditScreen)
        {
            creditScreenUI.Hide();
            settingsScreenUI.Show();
        }

        if (currentScreen == Screen.GameOver)
        {
            settingsScreenUI.Show(Screen.GameOver);
        }

        settingsScreenUI.ShowBackButton();
        currentScreen = Screen.SettingsScreen;
    }

    /// <summary>
    /// Show the coin gift screen
    /// </summary>
    public void ShowCoinGiftScreen()
    {
        background.Close();
        gameOverUI.HideAll();
        gameOverUI.HideTaskBar();
        coinGiftUI.Show();
        currentScreen = Screen.CoinGiftScreen;
    }

    /// <summary>
    /// Show the character win screen.
    /// </summary>
    public void ShowCharacterWinScreen()
    {
        background.Close();

        // Opening this screen while it is already shown requests another prize.
        if (currentScreen == Screen.CharacterPrizeScreen)
        {
            characterPrizeUI.GetAnotherPrize();
        }

        gameOverUI.HideAll();
        gameOverUI.HideTaskBar();
        characterPrizeUI.Show();
        currentScreen = Screen.CharacterPrizeScreen;
    }

    /// <summary>
    /// Show the video ad (in correspondance with the game over ad panel)
    /// </summary>
    public void ShowVideoAdScreen()
    {
        gameOverUI.HideAll();
        gameOverUI.HideTaskBar();
        currentScreen = Screen.VideoAd;
        VideoAds.Instance.ShowAd();
    }
}
