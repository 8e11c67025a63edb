using UnityEngine;

/// <summary>
/// A cell of the battle's path-finding grid.
/// </summary>
public class Node
{
    public readonly int x;
    public readonly int y;
    public readonly int z;
    public readonly Vector3 worldPosition;
    /// <summary>
    /// False for a cell that a ship cannot pass: rock, the sea bed.
    /// </summary>
    public bool isWalkable = true;
    /// <summary>
    /// False while a ship's path holds the cell; searches then go round it.
    /// </summary>
    public bool isPathAccessible = true;

    public Node(int x, int y, int z, Vector3 worldPosition)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.worldPosition = worldPosition;
    }
}
