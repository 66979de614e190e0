using System;
using System.Windows.Forms;

internal sealed partial class Program
{
    /// <summary>
    /// With no argument the program opens its first form, the password window. With any argument
    /// it runs the console demo.
    /// </summary>
    [STAThread]
    internal static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            RunDemo(args);
            return;
        }
        Application.Run(new LoginForm());
    }

    private sealed partial class Scenario
    {
        /// <summary>
        /// The demo's block check: a cell whose value is 1 is a wall.
        /// </summary>
        public bool IsBlocked(Point point)
        {
            return Cells[point.GetX()][point.GetY()] == 1;
        }
    }
}
