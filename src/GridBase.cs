using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's path-finding grid: a box of nodes, _nodeSize apart, from _origin.
/// </summary>
public class GridBase : MonoBehaviour
{
    public static GridBase instance;

    [SerializeField]
    private int _sizeX = 1;
    [SerializeField]
    private int _sizeY = 1;
    [SerializeField]
    private int _sizeZ = 1;
    [SerializeField]
    private float _nodeSize = 1f;
    [SerializeField]
    private Vector3 _origin;

    private Node[,,] _grid;

    private void Awake()
    {
        instance = this;
        _grid = new Node[_sizeX, _sizeY, _sizeZ];
        for (int x = 0; x < _sizeX; x++)
        {
            for (int y = 0; y < _sizeY; y++)
            {
                for (int z = 0; z < _sizeZ; z++)
                {
                    _grid[x, y, z] = new Node(x, y, z, _origin + new Vector3(x, y, z) * _nodeSize);
                }
            }
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// The node at those grid indexes, or null outside the grid.
    /// </summary>
    public Node GetNode(int x, int y, int z)
    {
        if (x < 0 || y < 0 || z < 0 || x >= _sizeX || y >= _sizeY || z >= _sizeZ)
        {
            return null;
        }
        return _grid[x, y, z];
    }

    /// <summary>
    /// The node nearest the position; a position outside the grid gets the nearest node on its edge.
    /// </summary>
    public Node FindNodeByPosition(Vector3 position)
    {
        Vector3 local = (position - _origin) / _nodeSize;
        return _grid[Mathf.Clamp(Mathf.RoundToInt(local.x), 0, _sizeX - 1),
            Mathf.Clamp(Mathf.RoundToInt(local.y), 0, _sizeY - 1),
            Mathf.Clamp(Mathf.RoundToInt(local.z), 0, _sizeZ - 1)];
    }

    /// <summary>
    /// The walkable node nearest the position, searched in rings round the node; null if none is.
    /// </summary>
    public Node FindClosestWalkable(Node node, Vector3 position)
    {
        int maxRing = Mathf.Max(_sizeX, Mathf.Max(_sizeY, _sizeZ));
        for (int ring = 1; ring <= maxRing; ring++)
        {
            Node best = null;
            float bestDistance = float.MaxValue;
            for (int x = node.x - ring; x <= node.x + ring; x++)
            {
                for (int y = node.y - ring; y <= node.y + ring; y++)
                {
                    for (int z = node.z - ring; z <= node.z + ring; z++)
                    {
                        Node candidate = GetNode(x, y, z);
                        if (candidate == null || !candidate.isWalkable)
                        {
                            continue;
                        }
                        float distance = (candidate.worldPosition - position).sqrMagnitude;
                        if (distance < bestDistance)
                        {
                            best = candidate;
                            bestDistance = distance;
                        }
                    }
                }
            }
            if (best != null)
            {
                return best;
            }
        }
        return null;
    }

    /// <summary>
    /// The walkable nodes next to a node, diagonals included.
    /// </summary>
    public List<Node> GetNeighbours(Node node)
    {
        var neighbours = new List<Node>();
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                for (int z = -1; z <= 1; z++)
                {
                    Node neighbour = (x == 0 && y == 0 && z == 0) ? null : GetNode(node.x + x, node.y + y, node.z + z);
                    if (neighbour != null && neighbour.isWalkable)
                    {
                        neighbours.Add(neighbour);
                    }
                }
            }
        }
        return neighbours;
    }

    /// <summary>
    /// Opens the nodes to other searches, or closes them while a path holds them.
    /// </summary>
    public void ChangeNodesPathAccessibility(List<Node> nodes, bool open)
    {
        foreach (Node node in nodes)
        {
            node.isPathAccessible = open;
        }
    }

    public void ShowPath(List<Node> path, float duration, Color color)
    {
        for (int i = 1; i < path.Count; i++)
        {
            Debug.DrawLine(path[i - 1].worldPosition, path[i].worldPosition, color, duration);
        }
    }
}
