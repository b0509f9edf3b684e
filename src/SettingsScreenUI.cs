using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This handles shenanigans on the SettingsScreen.
/// </summary>
public class SettingsScreenUI : BasicScreenUI 
{
    public SettingsBackButton backButton;

	/// <summary>
	/// Restore the previous screen
	/// </summary>
    public void Back()
	{
        // The language and credit screens return to settings. From settings itself, past decides
        // between game over and the start screen.
        if (MenuFlow.Instance.GetCurrentScreen() == MenuFlow.Screen.LanguageScreen)
        {
            MenuFlow.Instance.ShowSettingsScreen();
        }
        else if (MenuFlow.Instance.GetCurrentScreen() == MenuFlow.Screen.CreditScreen)
        {
            MenuFlow.Instance.ShowSettingsScreen();
        }
        else if (MenuFlow.Instance.GetCurrentScreen() == MenuFlow.Screen.SettingsScreen)
        {
            backButton.Hide();
            // past is set only by Show(past), and None leads to the start screen.
            if (past == MenuFlow.Screen.GameOver)
            {
                MenuFlow.Instance.ShowGameOverMenuScreen();
            }
            else
            {
                MenuFlow.Instance.ShowStartScreen();
            }
        }
	}

    /// <summary>
    /// Records where settings was opened from, so that Back can return there.
    /// </summary>
    public void Show(MenuFlow.Screen past)
    {
        this.past = past;
        Show();
    }

    /// <summary>
    /// Was the screen being displayed previously
    /// </summary>
    MenuFlow.Screen past = MenuFlow.Screen.None;

    /// <summary>
    /// Hide the UI back button
    /// </summary>
    public void HideBackButton()
    {
        backButton.Hide();
    }

    /// <summary>
    /// Show the UI back button
    /// </summary>
    public void ShowBackButton()
    {
        backButton.Show();
    }

    /// <summary>
    /// Purchases are restored first, then saved data is loaded from the cloud.
    /// </summary>
    public void RestorePurchases()
	{
        IAP.Instance.RestorePurchases();
        DataManager.GetInstance().LoadFromCloud();
    }
}
