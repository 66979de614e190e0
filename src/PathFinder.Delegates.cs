sealed public partial class PathFinder {
    
    /// <summary>
    /// The search runs from end back to start, so goal receives the start point; the result is
    /// scaled, then truncated to uint.
    /// </summary>
    [System.Serializable]
    public delegate float HeuristicFunction(// 预估函数(移动权重)
        Point point, 										// 临近点
        Point goal                                          // 目标点
        );

    /// <summary>
    /// Consulted after the bounds check and the blocked table; returning true blocks the cell.
    /// </summary>
    [System.Serializable]
    public delegate bool BlockPredicate(Point point);// 阻挡函数
    
    /// <summary>
    /// Called once per expansion with the weight, the expansion count and width*height; the result
    /// multiplies the heuristic.
    /// </summary>
    [System.Serializable]
    public delegate float ProgressCurve(// G计算方式
        float defaultScore, 							// 默认评分(主权重)
        uint step,										// 当前寻路步数
        uint maxStep                                    // 最大寻路步数
        );
}
