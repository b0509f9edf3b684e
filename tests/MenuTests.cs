/*
 * Drives MenuFlow through its screens and checks which panels, music, time scale and saved data
 * each transition leaves behind. Each test loads the scene and calls flow methods in the order a
 * player's taps would, sometimes stepping frames or pressing keys through EngineHost. The theory
 * rows set gift timing, prize state, rating and coin balance on GameAnalytics and Bank before the
 * game ends, then read which game-over panels appear.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Screen = MenuFlow.Screen;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuFlowRunsFromStartToGameAndBack()
    {
        LoadScene();
        Assert.Equal(Screen.StartScreen, flow.GetCurrentScreen());
        Assert.True(flow.menuMusic.isPlaying);
        Assert.False(Main.Instance.world.activeSelf);
        flow.ShowCharacterSelectScreen();
        Assert.True(flow.characterSelectionUI.gameObject.activeSelf);
        Assert.False(flow.startScreenUI.gameObject.activeSelf);
        flow.ShowBombSelectScreen();
        Assert.False(flow.characterSelectionUI.gameObject.activeSelf);
        Assert.True(flow.bombSelectionUI.gameObject.activeSelf);

        // Time scale is zeroed first so the check below shows StartGame restores it to 1.
        Time.timeScale = 0;
        flow.StartGame();
        Assert.Equal(Screen.InGame, flow.GetCurrentScreen());
        Assert.True(Main.Instance.world.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(flow.gameMusic.isPlaying);
        Assert.False(flow.menuMusic.isPlaying);

        Frames(120);
        // BeatenBest is set so NewGame can be seen clearing it, along with the task bar and the
        // distance reached.
        flow.inGameUI.BeatenBest = true;
        flow.ShowGameOverMenuScreen();
        flow.NewGame();
        Assert.Equal(Screen.StartScreen, flow.GetCurrentScreen());
        Assert.False(flow.inGameUI.BeatenBest);
        Assert.False(flow.gameOverUI.taskBar.activeSelf);
        Assert.Equal(0, Player.Instance.GetDistanceReached());
    }

    [Fact]
    public void PauseStopsTheGameAndStartGameResumes()
    {
        LoadScene();
        flow.StartGame();
        EngineHost.PressKey(KeyCode.Home);
        flow.ShowPauseScreen();
        Assert.Equal(Screen.PauseScreen, flow.GetCurrentScreen());
        Assert.Equal(0, Time.timeScale);
        Assert.False(flow.gameMusic.isPlaying);
        // The test expects the Home key pressed before pausing to read as not down once the pause
        // screen is shown.
        Assert.False(Input.GetKeyDown(KeyCode.Home));
        Assert.True(flow.pauseScreenUI.gameObject.activeSelf);
        flow.StartGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(flow.pauseScreenUI.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsBackReturnsWhereSettingsWasOpened()
    {
        LoadScene();
        flow.ShowSettingsScreen();
        Assert.True(flow.settingsScreenUI.gameObject.activeSelf);
        Assert.True(flow.settingsScreenUI.backButton.gameObject.activeSelf);
        flow.ShowLanguageScreen();
        // Back from the language and credit screens lands on settings, and back from settings
        // returns to whichever screen opened it.
        flow.settingsScreenUI.Back();
        flow.ShowCreditScreen();
        flow.settingsScreenUI.Back();
        Assert.Equal(Screen.SettingsScreen, flow.GetCurrentScreen());
        flow.settingsScreenUI.Back();
        Assert.Equal(Screen.StartScreen, flow.GetCurrentScreen());
        Assert.False(flow.settingsScreenUI.backButton.gameObject.activeSelf);

        flow.StartGame();
        flow.ShowGameOverMenuScreen();
        flow.ShowSettingsScreen();
        // Opening settings over game over hides its task bar, and going back restores both the
        // screen and the bar.
        Assert.False(flow.gameOverUI.taskBar.activeSelf);
        flow.settingsScreenUI.Back();
        Assert.Equal(Screen.GameOver, flow.GetCurrentScreen());
        Assert.False(flow.settingsScreenUI.gameObject.activeSelf);
        Assert.True(flow.gameOverUI.taskBar.activeSelf);
    }

    [Fact]
    public void GameOverSendsAnalyticsSavesAndShowsPanels()
    {
        LoadScene();
        flow.StartGame();
        Frames(120);
        flow.ShowGameOverMenuScreen();
        // 120 frames is two seconds of play. The pattern also accepts 1.99, since the summed frame
        // times can fall just short of 2.
        Assert.Matches(@"CustomEvent gameOver \[score, 5\], \[timePlayed, (2|1\.99)", output.ToString());
        // Only one save file matches in the fresh data folder that GameTest created.
        Assert.Single(System.IO.Directory.GetFiles(Application.persistentDataPath, "general.*"));
        GameOverUI panels = flow.gameOverUI;
        Assert.True(panels.freeGiftPanel.activeSelf && panels.rateUsPanel.activeSelf && panels.adPanel.activeSelf && panels.taskBar.activeSelf);
        Assert.Equal(Screen.GameOver, flow.GetCurrentScreen());
    }

    /// <summary>
    /// The panels picked for: gift taken hours ago (or never, -1), prize revealed, rated, coins.
    /// </summary>
    [Theory]
    [InlineData(-1, false, false, 0, "FreeGift RateUs")]
    [InlineData(7, false, true, 40, "FreeGift CoinsRemaining")]
    [InlineData(1, false, true, 150, "TimeUntilFreeGift WinAPrize")]
    [InlineData(1, true, false, 0, "TimeUntilFreeGift RateUs")]
    [InlineData(1, true, true, 60, "TimeUntilFreeGift CoinsRemaining")]
    [InlineData(1, true, true, 100, "TimeUntilFreeGift")]
    public void GameOverPanelsFollowGiftPrizeRatingAndCoins(int hoursSinceGift, bool revealed, bool rated, int coins, string expected)
    {
        LoadScene();
        // A negative hour count stands for a gift never taken, so hasSpun is false.
        Stats.hasSpun = hoursSinceGift >= 0;
        Stats.lastFreeSpin = DateTime.Now.AddHours(-hoursSinceGift);
        Stats.hasRated = rated;
        // For revealed rows the balance is first set to the prize price so the win screen can be
        // shown. It is then replaced by the row's coins before game over is shown again.
        Bank.GetInstance().SetBankBalance(revealed ? Prices.CHARACTER_PRIZE : coins);
        flow.StartGame();
        flow.ShowGameOverMenuScreen();
        if (revealed)
        {
            flow.ShowCharacterWinScreen();
            Bank.GetInstance().SetBankBalance(coins);
            flow.ShowGameOverMenuScreen();
        }
        GameOverUI ui = flow.gameOverUI;
        string shown = string.Join(" ", new[] { ui.freeGiftPanel, ui.timeUntilFreeGiftPanel, ui.rateUsPanel, ui.coinsRemainingPanel, ui.winAPrizePanel }
            .Where(panel => panel.activeSelf).Select(panel => panel.name));
        // Seven hours ago is past the gift interval and one hour is within it. Rated rows drop
        // RateUs, and the last row with 100 coins shows only the gift timer.
        Assert.Equal(expected, shown);
        Assert.True(ui.adPanel.activeSelf);
        if (expected.Contains("CoinsRemaining"))
        {
            // The panel counts up to 100 coins, so a balance of 40 reads "60".
            Assert.Equal((100 - coins).ToString(), ui.coinsRemainingText.text);
        }
    }

    [Fact]
    public void ContinueScreenAndResumeGoBackIntoPlay()
    {
        LoadScene();
        flow.StartGame();
        Player.Instance.Damage(1, Direction.Up);
        Assert.True(flow.continueScreen.gameObject.activeSelf);
        Assert.False(flow.inGameUI.gameObject.activeSelf);
        // Damage at the start opens the continue screen, freezes time and switches back to menu
        // music.
        Assert.Equal(0, Time.timeScale);
        Assert.True(flow.menuMusic.isPlaying);
        flow.ShowContinueResumeScreen();
        Assert.True(flow.continueResumeScreen.gameObject.activeSelf);
        Assert.False(flow.continueScreen.gameObject.activeSelf);
        // One frame past the resume transition, at 60 frames a second, play is back and the
        // background has faded to zero alpha and been hidden.
        Frames((int) (flow.continueResumeScreen.transitionDuration * 60) + 1);
        Assert.False(flow.continueResumeScreen.gameObject.activeSelf);
        Assert.True(flow.inGameUI.gameObject.activeSelf);
        Assert.Equal(Screen.InGame, flow.GetCurrentScreen());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, flow.background.GetComponent<CanvasGroup>().alpha);
        Assert.False(flow.background.gameObject.activeSelf);
        Assert.True(flow.gameMusic.isPlaying && !flow.menuMusic.isPlaying);

        Player.Instance.Damage(1, Direction.Up);
        // A second hit followed by game over leaves the continue screen hidden.
        flow.ShowGameOverMenuScreen();
        Assert.False(flow.continueScreen.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(ShowResult.Finished, 15)]
    [InlineData(ShowResult.Skipped, 0)]
    public void VideoAdRewardsOnlyAFinishedAd(ShowResult result, int coins)
    {
        LoadScene();
        flow.StartGame();
        flow.ShowGameOverMenuScreen();
        // Advertisement.result chooses how the ad ends. Only Finished pays 15 coins and shows the
        // earnings panel; the ad panel closes either way, and a skipped ad leaves the text null.
        Advertisement.result = result;
        flow.ShowVideoAdScreen();
        Assert.Equal(Screen.GameOver, flow.GetCurrentScreen());
        Assert.Equal(coins, Bank.GetInstance().GetCoinBalance());
        Assert.Equal(coins > 0, flow.gameOverUI.coinsEarntPanel.activeSelf);
        Assert.False(flow.gameOverUI.adPanel.activeSelf);
        Assert.Equal(coins > 0 ? "15" : null, flow.gameOverUI.coinsEarntText.text);
    }

    [Fact]
    public void CoinGiftIsGrantedOncePerInterval()
    {
        LoadScene();
        flow.StartGame();
        flow.ShowGameOverMenuScreen();
        flow.ShowCoinGiftScreen();
        Assert.Equal(CoinGift.GIFT_COINS, Bank.GetInstance().GetCoinBalance());
        Assert.True(Stats.hasSpun);
        Assert.False(CoinGift.ShouldGetFreeGift());
        // Right after the gift, the time left is within 0.01 hours of the full interval, so the
        // timer text starts at 05:59.
        Assert.InRange(CoinGift.GetTimeRemaining().TotalHours, CoinGift.GIFT_INTERVAL_HOURS - 0.01, CoinGift.GIFT_INTERVAL_HOURS);
        flow.ShowGameOverMenuScreen();
        Assert.True(flow.gameOverUI.timeUntilFreeGiftPanel.activeSelf);
        Assert.StartsWith("05:59:", flow.gameOverUI.timeUntilFreeGiftText.text);
        flow.ShowCoinGiftScreen();
        // A second claim within the interval adds nothing.
        Assert.Equal(CoinGift.GIFT_COINS, Bank.GetInstance().GetCoinBalance());

        // Moving the last claim back a full interval makes the gift due again with no time
        // remaining.
        Stats.lastFreeSpin = DateTime.Now.AddHours(-CoinGift.GIFT_INTERVAL_HOURS);
        Assert.True(CoinGift.ShouldGetFreeGift());
        Assert.Equal(TimeSpan.Zero, CoinGift.GetTimeRemaining());
    }

    [Fact]
    public void BackKeyAndAppPauseOnAndroid()
    {
        LoadScene();
        // Each call presses Escape, lets one frame handle it and checks the screen reached.
        Action<Screen> back = screen =>
        {
            EngineHost.PressKey(KeyCode.Escape);
            Frames(1);
            Assert.Equal(screen, flow.GetCurrentScreen());
        };
        flow.ShowCharacterSelectScreen();
        back(Screen.StartScreen);
        back(Screen.StartScreen);
        // Back on the start screen quits, which shows up in the captured console output.
        Assert.Contains("Application.Quit", output.ToString());
        flow.ShowSettingsScreen();
        flow.ShowLanguageScreen();
        back(Screen.SettingsScreen);
        flow.ShowCreditScreen();
        back(Screen.SettingsScreen);
        back(Screen.StartScreen);
        flow.StartGame();
        // In game, back pauses and back again resumes, and an app pause on the default platform
        // also pauses.
        back(Screen.PauseScreen);
        back(Screen.InGame);
        EngineHost.SendApplicationPause(true);
        Assert.Equal(Screen.PauseScreen, flow.GetCurrentScreen());

        flow.StartGame();
        // With the platform set to iPhone, an app pause followed by back leaves the screen in
        // game.
        Application.platform = RuntimePlatform.IPhonePlayer;
        EngineHost.SendApplicationPause(true);
        back(Screen.InGame);
    }

    [Fact]
    public void TutorialPlaysItsTipsInOrder()
    {
        LoadScene();
        InGameTutorial tutorial = flow.tutorial;
        PlayerInputHistory input = PlayerInputHistory.Instance;
        flow.StartGame();
        // Each tip appears a frame after the previous action's flag is set, in the order move,
        // stop, drop bomb, jump, kick.
        Frames(1);
        Assert.True(tutorial.moveTip.activeSelf);
        input.hasMoved = true;
        Frames(1);
        Assert.True(tutorial.stopTip.activeSelf && !tutorial.moveTip.activeSelf);
        input.hasStopped = true;
        Frames(1);
        Assert.True(tutorial.dropBombTip.activeSelf && !tutorial.stopTip.activeSelf);
        input.hasDroppedBomb = true;
        Frames(1);
        Assert.True(tutorial.jumpTip.activeSelf);
        input.hasJumped = true;
        Frames(1);
        Assert.True(tutorial.kickTip.activeSelf);
        // The kick tip runs kickTipDuration at 60 frames a second. shownTutorial stays false until
        // it ends and is then set to true.
        Frames((int) (tutorial.kickTipDuration * 60) - 2);
        Assert.False(Stats.shownTutorial);
        Frames(3);
        Assert.True(Stats.shownTutorial);
        Assert.False(tutorial.kickTip.activeSelf);

        // ForceShowTutorial restarts from the move tip with the input flags cleared, and a second
        // call turns the tutorial off.
        flow.ForceShowTutorial();
        Frames(1);
        Assert.True(tutorial.moveTip.activeSelf && !input.hasMoved);
        flow.ForceShowTutorial();
        Frames(1);
        Assert.False(tutorial.moveTip.activeSelf || flow.showTutorial);
    }
}
