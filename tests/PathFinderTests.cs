/*
 * Exercises PathFinder's three searches on small boards and runs the console demo end to end.
 * WalledBoard and BoardWithWalls build finders whose map size is the largest coordinate, because
 * the bounds are inclusive, with max step and weight 1. Find picks a search by name, so each
 * theory covers FindPath, FindJumpPath and FindDepthFirstPath. Parallel runs are disabled for the
 * whole assembly: tests here replace Console's streams and MainForm2Tests share Maze's static
 * fields, both process-wide state.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PathFinderTests
{
    [Fact]
    public void DemoPrintsItsPathThroughTheGapInRowThree()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // An empty reader gives end of input at once to any read the demo makes.
        Console.SetIn(new StringReader(""));
        try
        {
            Program.Main(new[] { "demo" });
        }
        finally
        {
            // Puts a writer on the real standard output back in place so later output is not
            // captured. AutoFlush keeps it from sitting in a buffer.
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        }
        // Splitting on '\n' and trimming '\r' handles both line endings.
        var lines = output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToList();
        // Each path cell is printed as "Node Path:" then "x y", and Substring(10) removes that
        // 10-character prefix.
        var path = lines.Where(l => l.StartsWith("Node Path:")).Select(l => l.Substring(10)).ToList();
        Assert.Equal(21, path.Count);
        Assert.Equal("0 0", path.First());
        Assert.Equal("10 10", path.Last());
        Assert.Contains("3 6", path);
        Assert.Contains("3 7", path);
        // Besides the 21 path lines, the demo prints exactly 11 other non-empty lines.
        Assert.Equal(11, lines.Count - path.Count);
    }

    // A 7x7 board with a wall at x = 3 that is open only at y = 6.
    static PathFinder WalledBoard()
    {
        var finder = new PathFinder();
        finder.SetMapSize(6, 6);
        finder.SetMaxStep(1);
        finder.SetWeight(1);
        // Column x = 3 is blocked for y 0..5, so the only crossing is (3,6) in the last row.
        finder.SetBlockCheck(p => p.GetX() == 3 && p.GetY() < 6);
        return finder;
    }

    // A square board with its coordinates running 0..size and the given cells walled.
    static PathFinder BoardWithWalls(uint size, Point[] walls)
    {
        var finder = new PathFinder();
        finder.SetMapSize(size, size);
        finder.SetMaxStep(1);
        finder.SetWeight(1);
        // Contains uses Point.Equals, which compares x and y only, so a wall blocks a point
        // whatever kind it carries.
        finder.SetBlockCheck(p => walls.Contains(p));
        return finder;
    }

    static WorldState Find(PathFinder finder, string algorithm, Point start, Point end)
    {
        switch (algorithm)
        {
            case "FindPath": return finder.FindPath(start, end);
            case "FindJumpPath": return finder.FindJumpPath(start, end);
            default: return finder.FindDepthFirstPath(start, end);
        }
    }

    [Theory]
    [InlineData("FindPath")]
    [InlineData("FindJumpPath")]
    [InlineData("FindDepthFirstPath")]
    public void EachSearchFindsAPathAroundAWall(string algorithm)
    {
        var finder = WalledBoard();
        // (0,0) and (6,0) sit on either side of the wall, so every path must go down to y = 6 and
        // back up.
        var result = Find(finder, algorithm, new Point(0, 0, 0), new Point(6, 0, 0));

        Assert.True(result.Found);
        Assert.Equal(new Point(0, 0, 0), result.Path.First());
        Assert.Equal(new Point(6, 0, 0), result.Path.Last());
        Assert.Contains(result.Path, p => p.GetY() == 6);
        Assert.DoesNotContain(result.Path, p => p.GetX() == 3 && p.GetY() < 6);
    }

    [Theory]
    [InlineData("FindPath")]
    [InlineData("FindJumpPath")]
    [InlineData("FindDepthFirstPath")]
    public void EachSearchReturnsDefaultForABlockedEnd(string algorithm)
    {
        // (3,2) lies inside the wall, so each search returns a default WorldState with a null
        // path.
        var result = Find(WalledBoard(), algorithm, new Point(0, 0, 0), new Point(3, 2, 0));

        Assert.Null(result.Path);
        Assert.False(result.Found);
    }

    [Fact]
    public void FindPathLowersTheCostOfACellStillWaitingForACheaperRoute()
    {
        // A 4x4 board where the search, run from the goal, first reaches (3,1) from (2,2) and
        // later more cheaply from (3,2).
        var walls = new[] { new Point(0, 1, 0), new Point(1, 1, 0), new Point(2, 1, 0), new Point(1, 3, 0) };
        var finder = BoardWithWalls(3, walls);
        var result = finder.FindPath(new Point(0, 0, 0), new Point(3, 3, 0));

        // The path ends (3,1), (3,2), (3,3), so (3,1) must keep the cheaper link through (3,2)
        // rather than through (2,2).
        Assert.Equal(new[] { new Point(0, 0, 0), new Point(1, 0, 0), new Point(2, 0, 0), new Point(3, 1, 0), new Point(3, 2, 0), new Point(3, 3, 0) }, result.Path);
    }

    [Fact]
    public void FindJumpPathTurnsAtAForcedNeighbourBeforeAWall()
    {
        // A 3x3 board: from the goal (2,2) the jump down stops at (2,1), in front of the wall at
        // (2,0), because the way on runs diagonally past the wall's end to (1,0).
        var walls = new[] { new Point(0, 1, 0), new Point(1, 1, 0), new Point(2, 0, 0) };
        var finder = BoardWithWalls(2, walls);
        var result = finder.FindJumpPath(new Point(0, 0, 0), new Point(2, 2, 0));

        Assert.True(result.Found);
        // (1,0) to (2,1) is the diagonal step past the wall cell at (2,0).
        Assert.Equal(new[] { new Point(0, 0, 0), new Point(1, 0, 0), new Point(2, 1, 0), new Point(2, 2, 0) }, result.Path);
    }

    [Fact]
    public void FindJumpPathInFourDirectionsTurnsOnOpenGround()
    {
        // A 15x15 board with no wall, whose ends share no row or column.
        var finder = BoardWithWalls(14, new Point[0]);
        // With diagonals off, every move and jump runs along a row or a column.
        finder.SetDiagonal(false);
        var result = finder.FindJumpPath(new Point(1, 2, 0), new Point(12, 11, 0));

        Assert.True(result.Found);
        Assert.Equal(new Point(1, 2, 0), result.Path.First());
        Assert.Equal(new Point(12, 11, 0), result.Path.Last());
        // Every pair of consecutive path points shares x or y, so no step is diagonal, even where
        // the search turns.
        Assert.All(result.Path.Zip(result.Path.Skip(1), (a, b) => a.GetX() == b.GetX() || a.GetY() == b.GetY()), Assert.True);
    }
}
