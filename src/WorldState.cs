public struct WorldState
{
    /// <summary>
    /// Set of positions, so a point appears at most once.
    /// </summary>
    public System.Collections.Generic.HashSet<Point> Positions;
    public System.Collections.Generic.List<Point> Segments;
    /// <summary>
    /// Entities are keyed by a ulong id.
    /// </summary>
    public System.Collections.Generic.Dictionary<ulong, SearchNode> Entities;
    public double Elapsed;
    public int Score;
    public bool IsPaused;
}
