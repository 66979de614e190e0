using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// The board that MainForm2 draws and solves. Cells is indexed [x, y]: 0 free, 1 wall, 2 start,
/// 3 goal; the animation writes 4 (path) and 5 (explored).
/// </summary>
public static class Maze
{
    public static uint Width;
    public static uint Height;
    public static byte[,] Cells = new byte[0, 0];

    static byte[,] savedCells = new byte[0, 0];     // the board as it was made, for RestoreCells
    static readonly Random random = new Random();
    static readonly Point[] sides = { new Point(0, 1, 0), new Point(1, 0, 0), new Point(0, -1, 0), new Point(-1, 0, 0) };

    /// <summary>
    /// "Random": each cell is a wall with a percent% chance.
    /// </summary>
    public static void Initialize(uint width, uint height, int percent, int endpoints)
    {
        Reset(width, height, 0);
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                if (random.Next(100) < percent) {
                    Cells[x, y] = 1; }
            }
        }
        Finish(endpoints);
    }

    /// <summary>
    /// "Maze": all walls, then a randomized depth-first carve from the top-left cell that moves
    /// 1 cell (hop 0) or 2 cells (hop 1) at a time and opens the cells it moves over. With hop 0 a
    /// wall is opened only when no other open cell touches it, so every open cell stays reachable
    /// along a single corridor.
    /// </summary>
    public static void InitializeWithGenerator(uint width, uint height, int hop, int endpoints)
    {
        Reset(width, height, 1);
        int length = hop + 1;
        var stack = new Stack<Point>();
        Cells[0, 0] = 0;
        stack.Push(new Point(0, 0, 0));
        while (stack.Count > 0) {
            var current = stack.Peek();
            var choices = new List<Point>();
            foreach (var direction in sides) {
                var next = current.Offset(direction.GetX() * length, direction.GetY() * length);
                if (IsWall(next) && (hop > 0 || OpenNeighbors(next) == 1)) {
                    choices.Add(direction); }
            }
            if (choices.Count == 0) {
                stack.Pop();
                continue;
            }
            var chosen = choices[random.Next(choices.Count)];
            for (int step = 1; step <= length; step++) {
                current = current.Add(chosen);
                Cells[current.GetX(), current.GetY()] = 0;
            }
            stack.Push(current);
        }
        Finish(endpoints);
    }

    /// <summary>
    /// "Walls": an open board crossed by vertical walls on every 2nd (hop 0) or every 3rd (hop 1)
    /// column, each wall with one gap at a random row.
    /// </summary>
    public static void InitializeWithWalls(uint width, uint height, int hop, int endpoints)
    {
        Reset(width, height, 0);
        for (int x = hop + 1; x < width; x += hop + 2) {
            int gap = random.Next((int)height);
            for (int y = 0; y < height; y++) {
                Cells[x, y] = (byte)(y == gap ? 0 : 1); }
        }
        Finish(endpoints);
    }

    /// <summary>
    /// Puts back the board as the last Initialize made it.
    /// </summary>
    public static void RestoreCells()
    {
        Cells = (byte[,])savedCells.Clone();
    }

    /// <summary>
    /// Solves the board from its start cell to its goal cell. algorithm 0 is depth first, 1 best
    /// first (jump 1 takes the jump search); heuristic indexes Manhattan, Euclidean, diagonal and
    /// none. Elapsed is set to the search's milliseconds.
    /// </summary>
    public static WorldState Solve(int algorithm, bool diagonal, int heuristic, int jump, int maxStep, float weight)
    {
        var heuristics = new PathFinder.HeuristicFunction[] {
            Heuristics.ManhattanScaled, Heuristics.EuclideanScaled, Heuristics.WeightedDistance, Heuristics.ZeroDistance };
        var finder = new PathFinder();
        finder.SetMapSize(Width - 1, Height - 1);                   // its bounds are inclusive
        finder.SetBlockCheck(cell => Cells[cell.GetX(), cell.GetY()] == 1);
        finder.SetDiagonal(diagonal);
        finder.SetHeuristic(heuristics[heuristic]);
        finder.SetMaxStep((uint)maxStep);
        finder.SetWeight(weight);

        Point start = Find(2), goal = Find(3);
        var watch = Stopwatch.StartNew();
        WorldState result;
        if (algorithm == 0) {
            result = finder.FindDepthFirstPath(start, goal);
        } else if (jump == 1) {
            result = finder.FindJumpPath(start, goal);
        } else {
            result = finder.FindPath(start, goal);
        }
        result.Elapsed = watch.Elapsed.TotalMilliseconds;
        return result;
    }

    static void Reset(uint width, uint height, byte value)
    {
        Width = width;
        Height = height;
        Cells = new byte[width, height];
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                Cells[x, y] = value; }
        }
    }

    /// <summary>
    /// Places start (2) and goal (3) on the open cells nearest the top-left and the bottom-right
    /// corner (endpoints 0), or on two different random open cells (endpoints 1), then keeps a copy.
    /// </summary>
    static void Finish(int endpoints)
    {
        var open = new List<Point>();
        for (int x = 0; x < Width; x++) {
            for (int y = 0; y < Height; y++) {
                if (Cells[x, y] == 0) {
                    open.Add(new Point(x, y, 0)); }
            }
        }
        Point start, goal;
        if (endpoints == 0) {
            open.Sort((a, b) => (a.GetX() + a.GetY()).CompareTo(b.GetX() + b.GetY()));
            start = open[0];
            goal = open[open.Count - 1];
        } else {
            int first = random.Next(open.Count);
            int second = random.Next(open.Count - 1);
            start = open[first];
            goal = open[second < first ? second : second + 1];
        }
        Cells[start.GetX(), start.GetY()] = 2;
        Cells[goal.GetX(), goal.GetY()] = 3;
        savedCells = (byte[,])Cells.Clone();
    }

    static Point Find(byte value)
    {
        for (int x = 0; x < Width; x++) {
            for (int y = 0; y < Height; y++) {
                if (Cells[x, y] == value) {
                    return new Point(x, y, 0); }
            }
        }
        return new Point();
    }

    static bool IsWall(Point cell)
    {
        return At(cell) == 1;
    }

    static int OpenNeighbors(Point cell)
    {
        int count = 0;
        foreach (var side in sides) {
            if (At(cell.Add(side)) == 0) {
                count++; }
        }
        return count;
    }

    /// <summary>
    /// The cell's value, or -1 outside the board.
    /// </summary>
    static int At(Point cell)
    {
        if (cell.GetX() < 0 || cell.GetX() >= Width || cell.GetY() < 0 || cell.GetY() >= Height) {
            return -1; }
        return Cells[cell.GetX(), cell.GetY()];
    }
}
