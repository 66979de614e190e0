using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Iterator that marks each in-bounds tree cell 5, then each in-bounds path cell 4, in
    /// Maze.Cells and yields every write so the caller can redraw it. Cells are written lazily, so
    /// nothing changes until the sequence is enumerated.
    /// </summary>
    private sealed class CellChangeEnumerator : IEnumerable<CellChange>, IEnumerator<CellChange>
    {
        /// <summary>
        /// Values: -2 fresh enumerable, 0 ready to start, -1 finished or not yet holding an
        /// enumerator, -3 walking the tree, -4 walking the path, 1 and 2 paused after yielding a
        /// tree node or a path cell.
        /// </summary>
        private int state;
        private readonly int initialThreadId;
        internal MainForm2 owner;
        private CellChange current;
        private uint width;
        private uint height;
        private Dictionary<ulong, SearchNode>.Enumerator treeEnumerator;
        private List<Point>.Enumerator pathEnumerator;

        [DebuggerHidden]
        public CellChangeEnumerator(int state)
        {
            this.state = state;
            initialThreadId = Environment.CurrentManagedThreadId;
        }

        public CellChange Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return current; }
        }

        bool IEnumerator.MoveNext()
        {
            bool handled = false;
            try
            {
                // States 1 and 2 fall through to the loops below, so enumeration resumes right
                // after the last yielded item.
                switch (state)
                {
                    case 0:
                        // Held at -1 while the setup runs, so an exception thrown before the
                        // tree enumerator exists leaves Dispose nothing to release.
                        state = -1;
                        // Bounds are read once, so later size changes do not take effect
                        // mid-enumeration.
                        width = Maze.Width;
                        height = Maze.Height;
                        treeEnumerator = owner.CurrentResult.Tree.GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        break;
                    case 2:
                        state = -4;
                        break;
                    default:
                        handled = true;
                        return false;
                }

                if (state == -3)
                {
                    while (treeEnumerator.MoveNext())
                    {
                        KeyValuePair<ulong, SearchNode> entry = treeEnumerator.Current;
                        Point position = entry.Value.GetPosition();
                        // Out-of-range positions are skipped rather than clamped; the checks use
                        // the unsigned width and height.
                        if (position.GetX() >= width || position.GetY() >= height)
                            continue;

                        Maze.Cells[position.GetX(), position.GetY()] = 5;
                        current = new CellChange
                        {
                            CellValue = 5,
                            PositionX = position.GetX(),
                            PositionY = position.GetY()
                        };
                        state = 1;
                        handled = true;
                        return true;
                    }

                    // The tree is fully done before the path starts, so a path cell on a tree node's
                    // cell overwrites its 5 with 4.
                    FinishTree();
                    treeEnumerator = default(Dictionary<ulong, SearchNode>.Enumerator);
                    pathEnumerator = owner.CurrentResult.Path.GetEnumerator();
                    state = -4;
                }

                while (pathEnumerator.MoveNext())
                {
                    Point step = pathEnumerator.Current;
                    if (step.GetX() >= width || step.GetY() >= height)
                        continue;

                    Maze.Cells[step.GetX(), step.GetY()] = 4;
                    current = new CellChange
                    {
                        CellValue = 4,
                        PositionX = step.GetX(),
                        PositionY = step.GetY()
                    };
                    state = 2;
                    handled = true;
                    return true;
                }

                FinishPath();
                pathEnumerator = default(List<Point>.Enumerator);
                handled = true;
                return false;
            }
            finally
            {
                // Releases the active enumerator when an exception leaves MoveNext, for instance
                // when a dictionary or list changes during enumeration.
                if (!handled)
                    Dispose();
            }
        }

        private void FinishTree()
        {
            state = -1;
            treeEnumerator.Dispose();
        }

        private void FinishPath()
        {
            state = -1;
            pathEnumerator.Dispose();
        }

        public void Dispose()
        {
            if (state == -3)
                FinishTree();
            else if (state == -4)
                FinishPath();
        }

        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        public IEnumerator<CellChange> GetEnumerator()
        {
            // The first call on the creating thread reuses this object; any other call gets a
            // fresh copy, so separate loops keep separate positions.
            if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
            {
                state = 0;
                return this;
            }
            return new CellChangeEnumerator(0) { owner = owner };
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
