using Jupiter;
using UnityEngine;

/// <summary>
/// Pauses, shows and reloads the game world
/// </summary>
public class Main : MonoBehaviour
{
    public static Main Instance;

    public GameObject world;

    void Awake()
    {
        Instance = this;
    }

    public void Pause()
    {
        Time.timeScale = 0;
    }

    public void Unpause()
    {
        Time.timeScale = 1;
    }

    public void ShowWorld()
    {
        world.SetActive(true);
    }

    public void HideWorld()
    {
        world.SetActive(false);
    }

    /// <summary>
    /// Put the world back as at the start: the map rebuilt, the player at its start with no
    /// power-ups
    /// </summary>
    public void Reload()
    {
        MapGeneration.Instance.Build();
        Player.Instance.ResetToStart();
    }
}
