using UnityEngine;

/// <summary>
/// Handle the back button view used in the settings screen
/// </summary>
public class SettingsBackButton : BasicScreenUI
{
}
