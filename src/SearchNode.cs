using System;

/// <summary>
/// A node of PathFinder's search tree. Nodes compare by cost + heuristic, so ItemCollection's
/// default comparer hands out the cheapest estimate first.
/// </summary>
public sealed class SearchNode : IComparable<SearchNode>
{
    Point position;
    SearchNode parent;
    uint cost, heuristic;

    public Point GetPosition() {
        return position; }
    public void SetPosition(Point value) {
        position = value; }
    public SearchNode GetParent() {
        return parent; }
    public void SetParent(SearchNode value) {
        parent = value; }
    public uint GetCost() {
        return cost; }
    public void SetCost(uint value) {
        cost = value; }
    public void SetHeuristic(uint value) {
        heuristic = value; }

    public int CompareTo(SearchNode other) {
        return ((ulong)cost + heuristic).CompareTo((ulong)other.cost + other.heuristic); }
}
