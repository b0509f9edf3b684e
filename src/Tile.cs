using System.Collections.Generic;
using Jupiter;
using UnityEngine;

/// <summary>
/// One square of the map and the items lying on it
/// </summary>
public class Tile
{
    public int x;
    public int z;
    public List<GameObject> items = new List<GameObject>();

    public Tile(int x, int z)
    {
        this.x = x;
        this.z = z;
    }

    public void AddItem(GameObject item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Explodes this tile and up to range tiles along the direction (All: the four ways). The
    /// blast stops once it has broken power tiles that held items.
    /// </summary>
    public void Explosion(Direction direction, int range, int power, List<Tile> explodedTiles, List<Tile> affectedTiles)
    {
        if (direction == Direction.All)
        {
            Explosion(Direction.Up, range, power, explodedTiles, affectedTiles);
            Explosion(Direction.Down, range, power, explodedTiles, affectedTiles);
            Explosion(Direction.Left, range, power, explodedTiles, affectedTiles);
            Explosion(Direction.Right, range, power, explodedTiles, affectedTiles);
            return;
        }

        int dx = direction == Direction.Right ? 1 : direction == Direction.Left ? -1 : 0;
        int dz = direction == Direction.Up ? 1 : direction == Direction.Down ? -1 : 0;
        Tile tile = this;
        for (int step = 0; step <= range && tile != null && power > 0; step++)
        {
            if (tile.Explode(direction, explodedTiles, affectedTiles))
            {
                power--;
            }
            tile = MapGeneration.Instance.GetTileFromPosition(tile.x + dx, tile.z + dz);
        }
    }

    /// <summary>
    /// Destroys the items on this tile and damages a player standing on it. Returns whether it
    /// held items.
    /// </summary>
    bool Explode(Direction direction, List<Tile> explodedTiles, List<Tile> affectedTiles)
    {
        if (!explodedTiles.Contains(this))
        {
            explodedTiles.Add(this);
            Player player = Player.Instance;
            if (player != null && player.gameObject.activeInHierarchy && MapGeneration.Instance.GetTileFromPosition(Mathf.RoundToInt(player.transform.position.x), Mathf.RoundToInt(player.transform.position.z)) == this)
            {
                player.Damage(1, direction);
            }
        }

        if (items.Count == 0)
        {
            return false;
        }

        foreach (GameObject item in items)
        {
            Object.Destroy(item);
        }
        items.Clear();
        if (!affectedTiles.Contains(this))
        {
            affectedTiles.Add(this);
        }
        return true;
    }
}
