/*
 * Drives MainForm2 and Maze through their real code. One test clicks Start, runs the animation
 * tick handler by reflection until the timer stops, and checks the solved board and stats before
 * Stop restores the board. The other tests build boards with each generator and check walls,
 * endpoints and solvability. Field reads the form's private controls by name.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class MainForm2Tests
{
    static T Field<T>(MainForm2 form, string name)
    {
        return (T)typeof(MainForm2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static int Count(byte value)
    {
        // Cast flattens the 2-D array so every cell is counted.
        return Maze.Cells.Cast<byte>().Count(cell => cell == value);
    }

    [Fact]
    public void StartAnimatesTheSearchAndStopRestoresTheBoard()
    {
        using (var form = new MainForm2())
        {
            form.Show();
            Assert.Equal(39u, Maze.Width);
            Assert.Equal(39u, Maze.Height);
            var board = (byte[,])Maze.Cells.Clone();

            Field<Button>(form, "StartButton").PerformClick();
            var timer = Field<Timer>(form, "animationTimer");
            var tick = typeof(MainForm2).GetMethod("OnAnimationTick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Ticks are invoked directly until the animation disables the timer, so no real time
            // passes.
            while (timer.Enabled)
            {
                tick.Invoke(form, new object[] { null, null });
            }

            Assert.True(form.CurrentResult.Found);
            Assert.True(Count(4) > 0);
            Assert.True(Count(5) > 0);
            var stats = Field<RichTextBox>(form, "StatsBox").Text;
            Assert.Contains("Nodes Simulated: 39x39", stats);
            Assert.Contains("Actual: " + form.CurrentResult.Path.Count, stats);

            Field<Button>(form, "StopButton").PerformClick();
            // Stop must bring back the board as it was before Start, with no 4 or 5 cells left.
            Assert.Equal(board, Maze.Cells);
        }
    }

    [Fact]
    public void RandomAtZeroPercentHasNoWall()
    {
        Maze.Initialize(39, 39, 0, 0);

        Assert.Equal(0, Count(1));
        // With no wall, endpoints 0 puts start on (0,0), where x+y is 0, and goal on (38,38),
        // where x+y is 76.
        Assert.Equal(2, Maze.Cells[0, 0]);
        Assert.Equal(3, Maze.Cells[38, 38]);
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 0)]
    [InlineData(2, 1)]
    public void MazeAndWallsBoardsConnectStartAndGoal(int mode, int hop)
    {
        if (mode == 1)
            Maze.InitializeWithGenerator(39, 39, hop, 0);
        else
            Maze.InitializeWithWalls(39, 39, hop, 0);

        Assert.True(Count(1) > 0);
        // Best-first search with diagonals, the third heuristic, no jump, max step 1 and weight 1.
        Assert.True(Maze.Solve(1, true, 2, 0, 1, 1).Found);
    }

    [Fact]
    public void RandomEndpointsLandOnTwoDifferentOpenCells()
    {
        Maze.Initialize(13, 13, 50, 1);

        // Each endpoint value appears exactly once, so the two random picks never share a cell.
        Assert.Equal(1, Count(2));
        Assert.Equal(1, Count(3));
    }
}
