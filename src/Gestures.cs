using UnityEngine;

/// <summary>
/// The touch gestures of the game
/// </summary>
public class Gestures : MonoBehaviour
{
    public static Gestures Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Drop all pending input
    /// </summary>
    public void ClearAll()
    {
        Input.ResetInputAxes();
    }
}
