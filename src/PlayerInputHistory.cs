using UnityEngine;

/// <summary>
/// What the player has done so far, read by the tutorial
/// </summary>
public class PlayerInputHistory : MonoBehaviour
{
    public static PlayerInputHistory Instance;

    public bool hasMoved;
    public bool hasStopped;
    public bool hasDroppedBomb;
    public bool hasJumped;

    void Awake()
    {
        Instance = this;
    }
}
