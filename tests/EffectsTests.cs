/*
 * Drives the scene through frames and checks effects, UI and service calls by what the stubs
 * record. Those records are the last blit material, the last GUI label, printed lines in the
 * captured output, files under Application.persistentDataPath and transform values. Each frame
 * stands for 1/60 s of real time, as the 60 fps label and the one-second wait show. Several tests
 * set Time.timeScale to 0 to prove that the work keeps running while the game is paused.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : GameTest
{
    [Fact]
    public void BlackAndWhiteEffectBlendsByIntensity()
    {
        LoadScene();
        Frames(1);
        // At zero intensity the effect copies the image without a material, so lastMaterial is
        // null.
        Assert.Null(Graphics.lastMaterial);
        Find<BWEffect>().intensity = 0.5f;
        Frames(1);
        Assert.Equal("Hidden/BWDiffuse", Graphics.lastMaterial.shader.name);
        // The intensity passes straight through: 0.5 becomes _bwBlend 0.5.
        Assert.Equal(0.5f, Graphics.lastMaterial.GetFloat("_bwBlend"));
    }

    [Fact]
    public void FpsDisplayShowsTheFrameTime()
    {
        LoadScene();
        Frames(300);
        // A frame of 1/60 s is 16.67 ms, which shows to one decimal as 16.7 at 60 fps.
        Assert.Equal("16.7 ms (60 fps)", GUI.lastLabel);
    }

    [Fact]
    public void LeaderboardAuthenticatesReportsAndShows()
    {
        LoadScene();
        Leaderboard.Instance.ReportScore(42);
        Leaderboard.Instance.ShowLeaderboard();
        Assert.Contains("Authenticated", output.ToString());
        Assert.Contains("Reported score successfully", output.ToString());
        // string.Join prints each entry of the stub's score dictionary as [board, score], so one
        // report of 42 gives this text.
        Assert.Contains("Social.ShowLeaderboardUI [YOUR_ANDROID_LEADERBOARD_ID, 42]", output.ToString());
    }

    [Fact]
    public void RecordingTogglesWithTheButtonIcon()
    {
        LoadScene();
        RecordButton button = Find<RecordButton>();
        Recording.Instance.Toggle();
        // The sprite changes at once on Toggle, but the icon turns red only after a frame has run.
        Assert.Equal(button.stopSprite, button.icon.sprite);
        Assert.Equal(Color.white, button.icon.color);
        Frames(1);
        Assert.Equal(Color.red, button.icon.color);
        Recording.Instance.Toggle();
        Assert.Equal(Color.red, button.icon.color);
        Assert.DoesNotContain("Preview", output.ToString());
        // The stub makes a stopped recording available on the next frame, so the preview and the
        // icon reset wait for this frame.
        Frames(1);
        Assert.Equal(button.camSprite, button.icon.sprite);
        Assert.Equal(Color.white, button.icon.color);
        Assert.Contains("ReplayKit.Preview", output.ToString());
    }

    [Fact]
    public void RateOpensTheStorePageAndStaysRated()
    {
        LoadScene();
        Find<RateUs>().Rate();
        Assert.Contains("Application.OpenURL: market://details?id=com.example.arcade", output.ToString());
        NewRun();
        // hasRated is still set in the new run, so Rate saved it.
        Assert.True(Stats.hasRated);
    }

    [Fact]
    public void NativeAlertShowsOneButton()
    {
        NativeUI.ShowAlertDialogWithSingleButton("Title", "Message", "OK");
        Assert.Contains("Alert: Title - Message [OK]", output.ToString());
    }

    [Fact]
    public void PhotoIsTakenSharedShownHiddenAndCleared()
    {
        LoadScene();
        flow.StartGame();
        Frames(60);
        Player.Instance.Damage(1, Direction.Up);
        flow.ShowGameOverMenuScreen();
        UploadImage upload = Find<UploadImage>();
        upload.TakePhoto();
        string file = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        // The file starts with the first bytes the stub's EncodeToPNG writes, so the screenshot
        // was saved as its PNG.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
        Assert.Matches(@"Share sheet: 2! New top score on #\w+\. http://nortalio\.example \[" + Regex.Escape(file) + @"\]", output.ToString());
        // With BeatenBest cleared and a best of 7, SharePhoto uses the other message, which quotes
        // the best score.
        InGameUI.Instance.BeatenBest = false;
        Stats.bestScore = 7;
        upload.SharePhoto();
        Assert.Matches(@"Share sheet: 2 on #\w+\. My top is 7\.", output.ToString());
        Assert.True(upload.screenshotbutton.activeSelf);

        Transform photo = upload.canvas.transform.children.Last();
        upload.HidePhoto();
        Assert.False(upload.screenshotbutton.activeSelf);
        // After 30 frames the scale is near 0.35, and after 61 it has reached shrunkScale.
        Frames(30);
        Assert.InRange(photo.localScale.x, 0.34f, 0.36f);
        Frames(31);
        Assert.Equal(upload.shrunkScale.x, photo.localScale.x, 3);
        upload.ShowPhoto();
        Frames(61);
        Assert.Equal(upload.photoScale.x, photo.localScale.x, 3);
        // Time.timeScale is 0 here, so the hide and show animations ran in real time while the
        // game was paused.
        Assert.Equal(0, Time.timeScale);

        flow.NewGame();
        Frames(1);
        // A destroyed Unity object compares false, so NewGame removed the photo within one frame.
        Assert.False(photo);
    }

    [Fact]
    public void CreatureFliesItsRouteAndLeaves()
    {
        GameObject prefab = new GameObject("Creature", typeof(Animator), typeof(FlightMotion));
        QuetzBackPaddock flight = new GameObject("Flight", typeof(QuetzBackPaddock)).GetComponent<QuetzBackPaddock>();
        flight.QuetzPrefab = prefab;
        Frames(1);
        Transform creature = flight.targetObject.transform;
        for (int i = 0; i < 20000 && flight; i++)
        {
            Frames(1);
        }
        Assert.False(flight);
        // The Flying trigger still reads true because the stub Animator keeps a trigger once it is
        // set.
        Assert.True(flight.mechAnim.GetBool("Flying"));
        Assert.InRange((creature.position - flight.exitTo).magnitude, 0, 10);
    }

    [Fact]
    public void RotationAndScrollingRunInRealTime()
    {
        RotationUI rotation = new GameObject("Spinner", typeof(RotationUI)).GetComponent<RotationUI>();
        RectTransform rect = rotation.GetComponent<RectTransform>();
        rect.pivot = new Vector2(0, 0);
        rect.anchoredPosition = new Vector2(100, 50);
        rect.sizeDelta = new Vector2(40, 20);
        ScrollingUI scrolling = new GameObject("Scrolling", typeof(ScrollingUI)).GetComponent<ScrollingUI>();
        RawImage image = scrolling.GetComponent<RawImage>();
        image.color = new Color(1, 1, 1, 0.8f);
        scrolling.GetComponent<CanvasGroup>().alpha = 0.5f;
        rotation.speedRot = 90;
        Time.timeScale = 0;
        Frames(60);
        // (80, 40) is (100, 50) less half the size (40, 20).
        Assert.Equal(new Vector2(80, 40), rect.anchoredPosition);
        // With speedRot 90, one real second of 60 frames turns the rect by 90 degrees, even though
        // timeScale is 0.
        Assert.InRange(rect.rotation.eulerAngles.z, 89.9f, 90.1f);
        Assert.InRange(image.material.GetTextureOffset("_MainTex").x, 0.0499f, 0.0501f);
        // 0.4 is the image alpha 0.8 times the CanvasGroup alpha 0.5.
        Assert.Equal(0.4f, image.material.GetColor("_Color").a, 5);
    }

    [Fact]
    public void WaitForRealSecondsRunsWhilePaused()
    {
        Time.timeScale = 0;
        IEnumerator wait = CoroutineUtil.WaitForRealSeconds(1);
        int frames = 0;
        for (; wait.MoveNext(); frames++)
        {
            Frames(1);
        }
        // One second at 1/60 s a frame ends after 60 frames, with one more allowed for float
        // rounding.
        Assert.InRange(frames, 60, 61);
    }

    [Fact]
    public void TimerCompletesInRealTimeAndNotifiesOnce()
    {
        Timer timer = new Timer(1, false);
        int notified = 0;
        timer.Notified += message => notified++;
        Frames(30);
        // The timer counts only from Start, so the 30 frames before it leave completion at 0.
        Assert.Equal(0, timer.GetCompletion());
        timer.Start(false);
        Frames(30);
        Assert.Equal(0.5f, timer.GetCompletion(), 3);
        Time.timeScale = 0;
        Frames(15);
        // With timeScale 0, 15 more frames still add 0.25, so the timer runs in real time.
        Assert.Equal(0.75f, timer.GetCompletion(), 3);
        Frames(16);
        // After 61 frames in all, which is more than the one-second length, completion stops at 1.
        Assert.Equal(1, timer.GetCompletion());
        timer.GetCompletion();
        // Reading completion again after it reached 1 does not raise Notified a second time.
        Assert.Equal(1, notified);
    }
}
