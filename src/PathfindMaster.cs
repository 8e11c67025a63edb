/*
 * Queues path requests and answers each one a frame later. RequestPathfind stamps a job with the
 * current frame. Update runs every job from an earlier frame through FindPath, then calls the
 * job's callback with the path, the stopwatch ticks the search took, and green. FindPath is an A*
 * search over GridBase.instance. It measures both step cost and the remaining estimate as
 * straight-line distance between world positions. Awake sets the singleton, and OnDestroy clears
 * it only while it still points at this instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Finds paths over the grid: each request is answered on a later frame with the shortest path of
/// walkable nodes from the start (left out) to the target, round the nodes that other paths hold;
/// an empty one where none is.
/// </summary>
public class PathfindMaster : MonoBehaviour
{
    private static PathfindMaster _instance;

    /// <summary>
    /// Pending requests; each job leaves this list just before its callback runs.
    /// </summary>
    private readonly List<Job> _jobs = new List<Job>();

    private class Job
    {
        public Node Start;
        public Node Target;
        public Action<List<Node>, long, Color> Callback;
        /// <summary>
        /// Time.frameCount at request time; the job only runs on a strictly later frame.
        /// </summary>
        public int Frame;
    }

    public static PathfindMaster GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void RequestPathfind(Node start, Node target, Action<List<Node>, long, Color> callback)
    {
        _jobs.Add(new Job { Start = start, Target = target, Callback = callback, Frame = Time.frameCount });
    }

    private void Update()
    {
        // Only strictly earlier frames count, so a request made this frame, including one made
        // from a callback below, waits a frame.
        var due = _jobs.FindAll(job => job.Frame < Time.frameCount);
        // Due jobs are removed before any callback runs, so requests that callbacks add stay
        // queued.
        _jobs.RemoveAll(due.Contains);
        foreach (var job in due)
        {
            var watch = Stopwatch.StartNew();
            var path = FindPath(job.Start, job.Target);
            job.Callback(path, watch.ElapsedTicks, Color.green);
        }
    }

    /// <summary>
    /// The shortest path (A*, by distance between nodes) from start to target.
    /// </summary>
    public static List<Node> FindPath(Node start, Node target)
    {
        var path = new List<Node>();
        var grid = GridBase.instance;
        // The start node itself is never checked for walkability.
        if (grid == null || start == null || target == null || !target.isWalkable)
        {
            return path;
        }
        // Best known cost from start for each node; parent records the step that gave it.
        var cost = new Dictionary<Node, float> { { start, 0f } };
        var parent = new Dictionary<Node, Node>();
        var closed = new HashSet<Node>();
        var open = new PriorityQueue<Node, float>();
        // Priority is cost so far plus straight distance to the target; for example, cost 2 and 3
        // away gives 5.
        open.Enqueue(start, Vector3.Distance(start.worldPosition, target.worldPosition));
        while (open.Count > 0)
        {
            var current = open.Dequeue();
            if (current == target)
            {
                // Walks parents back from the target and stops before start, so start is left out;
                // when start is the target, the path is empty.
                for (var node = target; node != start; node = parent[node])
                {
                    path.Add(node);
                }
                path.Reverse();
                return path;
            }
            // A node may be queued several times with different estimates; only its first dequeue
            // is expanded.
            if (!closed.Add(current))
            {
                continue;
            }
            foreach (var neighbour in grid.GetNeighbours(current))
            {
                // Nodes that are not path-accessible are skipped unless they are the target
                // itself.
                if (closed.Contains(neighbour) || (!neighbour.isPathAccessible && neighbour != target))
                {
                    continue;
                }
                float newCost = cost[current] + Vector3.Distance(current.worldPosition, neighbour.worldPosition);
                float known;
                if (!cost.TryGetValue(neighbour, out known) || newCost < known)
                {
                    cost[neighbour] = newCost;
                    parent[neighbour] = current;
                    open.Enqueue(neighbour, newCost + Vector3.Distance(neighbour.worldPosition, target.worldPosition));
                }
            }
        }
        // Open set exhausted without reaching the target: an empty list.
        return path;
    }
}
