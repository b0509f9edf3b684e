using UnityEngine;

/// <summary>
/// The class used to control the Pause screen
/// </summary>
public class PauseScreenUI : BasicScreenUI {
    /// <summary>
    /// Show the pause screen
    /// </summary>
    public override void Show()
    {
        // Pauses the game and clears gesture state before the panel appears.
        Main.Instance.Pause();
        Gestures.Instance.ClearAll();
        base.Show();
    }

    /// <summary>
    /// Hide the pause screen
    /// </summary>
    public override void Hide()
    {
        // MenuFlow.Start hides this screen at startup, when Main.Instance may not be set yet.
        if (Main.Instance != null)
        {
            Main.Instance.Unpause();
        }
        base.Hide();
    }
}
