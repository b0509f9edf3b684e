using UnityEngine;

/// <summary>
/// The in-game view; tracks whether the current run has beaten the best score
/// </summary>
public class InGameUI : BasicScreenUI
{
    public static InGameUI Instance;

    public bool BeatenBest;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        int distance = Player.Instance.GetDistanceReached();
        if (distance > GameAnalytics.GetInstance().bestScore)
        {
            GameAnalytics.GetInstance().bestScore = distance;
            BeatenBest = true;
        }
    }

    /// <summary>
    /// Clear the run's state for a new game
    /// </summary>
    public void Reset()
    {
        BeatenBest = false;
    }
}
