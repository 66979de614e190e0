/// <summary>
/// Progress curves for PathFinder.SetProgressCurve: they turn the weight into the heuristic scale.
/// </summary>
public sealed class CostModels
{
    /// <summary>
    /// The same scale at every step: the weight itself.
    /// </summary>
    public static float ConstantCost(float defaultScore, uint step, uint maxStep) {
        return defaultScore; }
}
