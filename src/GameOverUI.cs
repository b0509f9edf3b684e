/*
 * Holds the game over screen's panels and texts as the scene wires them, and exposes show and hide
 * calls. Each show call fills its text first where there is one, then activates its panel. HideAll
 * hides everything except the task bar, and ClearAndReset also hides the task bar and clears the
 * photo. Awake registers the component as Instance so other code can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panels of the game over screen
/// </summary>
public class GameOverUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last GameOverUI to wake is the one reached through it.
    /// </summary>
    public static GameOverUI Instance;

    public GameObject taskBar;
    public GameObject freeGiftPanel;
    public GameObject timeUntilFreeGiftPanel;
    public GameObject rateUsPanel;
    public GameObject coinsRemainingPanel;
    public GameObject winAPrizePanel;
    public GameObject adPanel;
    public GameObject coinsEarntPanel;

    public Text timeUntilFreeGiftText;
    public Text coinsRemainingText;
    public Text coinsEarntText;

    public UploadImage uploadImage;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hide every panel but the task bar
    /// </summary>
    public void HideAll()
    {
        freeGiftPanel.SetActive(false);
        timeUntilFreeGiftPanel.SetActive(false);
        rateUsPanel.SetActive(false);
        coinsRemainingPanel.SetActive(false);
        winAPrizePanel.SetActive(false);
        HideBottomRowItems();
    }

    /// <summary>
    /// Hide the ad and coins earnt panels
    /// </summary>
    public void HideBottomRowItems()
    {
        adPanel.SetActive(false);
        coinsEarntPanel.SetActive(false);
    }

    public void ShowTaskBar()
    {
        taskBar.SetActive(true);
    }

    public void HideTaskBar()
    {
        taskBar.SetActive(false);
    }

    public void ShowFreeGiftPanel()
    {
        freeGiftPanel.SetActive(true);
    }

    public void ShowTimeUntilFreeGift()
    {
        // The remaining time is shown as hours, minutes and seconds; 5 hours, 3 minutes and 7
        // seconds reads 05:03:07.
        timeUntilFreeGiftText.text = CoinGift.GetTimeRemaining().ToString(@"hh\:mm\:ss");
        timeUntilFreeGiftPanel.SetActive(true);
    }

    public void ShowRateUsPanel()
    {
        rateUsPanel.SetActive(true);
    }

    public void ShowCoinsRemainingToWinAPrize()
    {
        // Shows the coins still needed for the prize; with a prize of 100 and a balance of 30 it
        // shows 70, and the value turns negative once the balance passes the prize.
        coinsRemainingText.text = (Prices.CHARACTER_PRIZE - Bank.GetInstance().GetCoinBalance()).ToString();
        coinsRemainingPanel.SetActive(true);
    }

    public void ShowWinAPrizePanel()
    {
        winAPrizePanel.SetActive(true);
    }

    public void ShowADPanel()
    {
        adPanel.SetActive(true);
    }

    public void ShowCoinsEarntPanel()
    {
        coinsEarntText.text = Prices.VIDEO_REWARD.ToString();
        coinsEarntPanel.SetActive(true);
    }

    /// <summary>
    /// Hide all panels and the task bar and clear the photo
    /// </summary>
    public void ClearAndReset()
    {
        HideAll();
        HideTaskBar();
        // The photo is cleared through uploadImage, which must be assigned; Scene assigns it.
        uploadImage.ResetAndClear();
    }
}
