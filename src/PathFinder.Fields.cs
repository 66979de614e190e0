using System.Collections.Generic;

public sealed partial class PathFinder {
    HeuristicFunction heuristic;        // 临近点评估
    BlockPredicate blockCheck;          // 是否阻挡检查
    ProgressCurve progressCurve;        // 主权重调整器

    /// <summary>
    /// The key is Point.ToKey(). Only whether a key is present is checked; its value is ignored.
    /// </summary>
    Dictionary<ulong,bool> blockedCells;    // 阻挡表
    uint width, height, maxStep;        // 世界宽高, 最大步长
    float weight;                       // 世界权重(主)
    /// <summary>
    /// Stored as 4 or 8 by SetDiagonal, and it indexes the first entries of directions.
    /// </summary>
    uint neighborCount;                 // 邻居转向数量. 不允许对角 4, 允许对角寻路 8

    Point[] directions;
}
