using System.Collections.Generic;
using Jupiter;
using UnityEngine;

/// <summary>
/// Moves its object forward and finds the tiles under its footprint
/// </summary>
public class Moveable : MonoBehaviour
{
    public float moveSpeed;

    /// <summary>
    /// The tiles under the object's footprint (its scale) this frame
    /// </summary>
    public List<Tile> CollidedWithList = new List<Tile>();

    void Update()
    {
        transform.position = transform.position + transform.forward * (moveSpeed * Time.deltaTime);

        CollidedWithList.Clear();
        Vector3 position = transform.position;
        Vector3 half = transform.lossyScale * 0.5f;
        for (int x = Mathf.RoundToInt(position.x - half.x + 0.5f); x <= Mathf.RoundToInt(position.x + half.x - 0.5f); x++)
        {
            for (int z = Mathf.RoundToInt(position.z - half.z + 0.5f); z <= Mathf.RoundToInt(position.z + half.z - 0.5f); z++)
            {
                Tile tile = MapGeneration.Instance.GetTileFromPosition(x, z);
                if (tile != null)
                {
                    CollidedWithList.Add(tile);
                }
            }
        }
    }
}
