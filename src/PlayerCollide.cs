/*
 * Each frame, finds the tile under the player's rounded x and z, and takes every item there that
 * carries a PowerUp the player's current pickup delegate accepts. Items without a PowerUp are left
 * on the tile, and nothing happens off the map.
 */
using Jupiter;
using UnityEngine;

/// <summary>
/// Takes the power-ups on the player's tile that the player may pick up
/// </summary>
public class PlayerCollide : MonoBehaviour
{
    public bool ignoreBombs;

    Player player;

    void Awake()
    {
        player = GetComponent<Player>();
    }

    void Update()
    {
        // Rounding picks the nearest tile, so a player at (2, 0, 4.6) stands on tile (2, 5), where
        // the shield lies.
        Tile tile = MapGeneration.Instance.GetTileFromPosition(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
        if (tile == null)
        {
            return;
        }

        // The list is copied first because Take removes the item from tile.items during the loop.
        foreach (GameObject item in tile.items.ToArray())
        {
            PowerUp powerUp = item.GetComponent<PowerUp>();
            if (powerUp != null && player.assignedPickUpDelegate(powerUp.GetPowerUpType()))
            {
                powerUp.Take(player);
            }
        }
    }
}
