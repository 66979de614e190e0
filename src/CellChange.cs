public struct CellChange
{
    /// <summary>
    /// The value written to the maze: 5 for an entity, 4 for a trail segment.
    /// </summary>
    public int CellValue;
    public int PositionX;
    public int PositionY;
}
