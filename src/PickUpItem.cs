using Jupiter;
using UnityEngine;

/// <summary>
/// An item lying on a tile that the player can take
/// </summary>
public class PickUpItem : Poolable
{
    protected Moveable moveable;

    public virtual void Init()
    {
    }

    /// <summary>
    /// Takes the item off its tile and hands it to the player
    /// </summary>
    public virtual void Take(Player player)
    {
        Tile tile = MapGeneration.Instance.GetTileFromPosition(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
        if (tile != null)
        {
            tile.items.Remove(gameObject);
        }
        PowerUp powerUp = this as PowerUp;
        if (powerUp != null)
        {
            player.AddPowerUp(powerUp);
        }
    }
}
