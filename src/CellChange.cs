public struct CellChange
{
    /// <summary>
    /// The value written to the maze: 5 for an explored cell, 4 for a path cell.
    /// </summary>
    public int CellValue;
    public int PositionX;
    public int PositionY;
}
