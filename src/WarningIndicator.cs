using UnityEngine;

/// <summary>
/// How close the danger is, from 0 to 1; the game sets it
/// </summary>
public class WarningIndicator : MonoBehaviour
{
    public static WarningIndicator Instance;

    public float warningLevel;

    void Awake()
    {
        Instance = this;
    }

    public float GetWarningLevel()
    {
        return warningLevel;
    }
}
