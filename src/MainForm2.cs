using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Iterator that marks each in-bounds entity cell 5, then each in-bounds trail cell 4, in
    /// Maze.Cells and yields every write so the caller can redraw it. Cells are written lazily, so
    /// nothing changes until the sequence is enumerated.
    /// </summary>
    private sealed class CellChangeEnumerator : IEnumerable<CellChange>, IEnumerator<CellChange>
    {
        /// <summary>
        /// Values: -2 fresh enumerable, 0 ready to start, -1 finished or not yet holding an
        /// enumerator, -3 walking entities, -4 walking segments, 1 and 2 paused after yielding an
        /// entity or a segment.
        /// </summary>
        private int state;
        private readonly int initialThreadId;
        internal MainForm2 owner;
        private CellChange current;
        private uint width;
        private uint height;
        private Dictionary<ulong, SearchNode>.Enumerator entityEnumerator;
        private List<Point>.Enumerator segmentEnumerator;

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
                        // entity enumerator exists leaves Dispose nothing to release.
                        state = -1;
                        // Bounds are read once, so later size changes do not take effect
                        // mid-enumeration.
                        width = Maze.Width;
                        height = Maze.Height;
                        entityEnumerator = owner.CurrentResult.Entities.GetEnumerator();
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
                    while (entityEnumerator.MoveNext())
                    {
                        KeyValuePair<ulong, SearchNode> entry = entityEnumerator.Current;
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

                    // Entities are fully done before segments start, so a segment on an entity's
                    // cell overwrites its 5 with 4.
                    FinishEntities();
                    entityEnumerator = default(Dictionary<ulong, SearchNode>.Enumerator);
                    segmentEnumerator = owner.CurrentResult.Segments.GetEnumerator();
                    state = -4;
                }

                while (segmentEnumerator.MoveNext())
                {
                    Point segment = segmentEnumerator.Current;
                    if (segment.GetX() >= width || segment.GetY() >= height)
                        continue;

                    Maze.Cells[segment.GetX(), segment.GetY()] = 4;
                    current = new CellChange
                    {
                        CellValue = 4,
                        PositionX = segment.GetX(),
                        PositionY = segment.GetY()
                    };
                    state = 2;
                    handled = true;
                    return true;
                }

                FinishSegments();
                segmentEnumerator = default(List<Point>.Enumerator);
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

        private void FinishEntities()
        {
            state = -1;
            entityEnumerator.Dispose();
        }

        private void FinishSegments()
        {
            state = -1;
            segmentEnumerator.Dispose();
        }

        public void Dispose()
        {
            if (state == -3)
                FinishEntities();
            else if (state == -4)
                FinishSegments();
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
