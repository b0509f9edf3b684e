using UnityEngine;

/// <summary>
/// Call UIs that are native of the platform (iOS, android...)
/// </summary>
public class NativeUI : MonoBehaviour {

    /// <summary>
    /// Show native alert with a view (title + message) and a single button of a specific text
    /// </summary>
	public static void ShowAlertDialogWithSingleButton(string title, string message, string buttonText)
    {
        // The callback is empty: the dialog only informs, and the pressed button is ignored.
        NPBinding.UI.ShowAlertDialogWithSingleButton(title, message, buttonText, (string buttonPressed) =>
        {
            // Nothing happens on click
        });
    }
}
