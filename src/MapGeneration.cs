using UnityEngine;

namespace Jupiter
{
    /// <summary>
    /// The map: a grid of tiles, one unit each, starting at the world origin
    /// </summary>
    public class MapGeneration : MonoBehaviour
    {
        public static MapGeneration Instance;

        public int width = 5;
        public int length = 100;

        public Pool speedBoostPool = new Pool();
        public Pool superSizePool = new Pool();
        public Pool shieldPool = new Pool();

        Tile[,] tiles;

        void Awake()
        {
            Instance = this;
            Build();
        }

        /// <summary>
        /// Builds the grid anew; the items lying on the old map go
        /// </summary>
        public void Build()
        {
            if (tiles != null)
            {
                foreach (Tile tile in tiles)
                {
                    tile.items.ForEach(Destroy);
                }
            }
            tiles = new Tile[width, length];
            for (int x = 0; x < width; x++)
            {
                for (int z = 0; z < length; z++)
                {
                    tiles[x, z] = new Tile(x, z);
                }
            }
        }

        /// <summary>
        /// The tile at the position, null off the map
        /// </summary>
        public Tile GetTileFromPosition(int x, int z)
        {
            if (x < 0 || z < 0 || x >= width || z >= length)
            {
                return null;
            }
            return tiles[x, z];
        }
    }
}
