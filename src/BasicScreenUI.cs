using UnityEngine;

/// <summary>
/// Base of the menu views: showing and hiding a view shows and hides its GameObject
/// </summary>
public class BasicScreenUI : MonoBehaviour
{
    /// <summary>
    /// Show the screen
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hide the screen
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
