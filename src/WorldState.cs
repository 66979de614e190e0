public struct WorldState
{
    /// <summary>
    /// The cells still waiting in the open collection when the search ended.
    /// </summary>
    public System.Collections.Generic.HashSet<Point> OpenCells;
    public System.Collections.Generic.List<Point> Path;
    /// <summary>
    /// The search tree's nodes, keyed by Point.ToKey().
    /// </summary>
    public System.Collections.Generic.Dictionary<ulong, SearchNode> Tree;
    public double Elapsed;
    public int MaxDepth;
    public bool Found;
}
