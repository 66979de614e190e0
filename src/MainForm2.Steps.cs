using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// The animation's steps: the explored cells, then the path, written to Maze.Cells one at a
    /// time by CellChangeEnumerator.
    /// </summary>
    private IEnumerable<CellChange> CreateSteps()
    {
        return new CellChangeEnumerator(-2) { owner = this };
    }

    private sealed partial class DrawState
    {
        /// <summary>
        /// Fills the step's cell in OnPaint's colour for its value: 4 path, 5 explored.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            graphics.FillRectangle(Change.CellValue == 4 ? Brushes.DarkGreen : Brushes.LightGreen, Bounds);
        }
    }
}
