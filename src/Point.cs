/// <summary>
/// A cell of the path-finding grid with the kind the search gives it (10 + direction index for a
/// move). Add, Subtract, Offset and WithKind return a new point and leave this one as it was.
/// Equality and the hash use x and y only, so a point with a kind equals the same plain cell.
/// </summary>
public struct Point
{
    int x, y;
    byte kind;

    public Point(int x, int y, byte kind) {
        this.x = x;
        this.y = y;
        this.kind = kind;
    }

    public int GetX() {
        return x; }
    public void SetX(int value) {
        x = value; }
    public int GetY() {
        return y; }
    public void SetY(int value) {
        y = value; }
    public byte GetKind() {
        return kind; }
    public void SetKind(byte value) {
        kind = value; }

    public Point WithKind(byte value) {
        return new Point(x, y, value); }
    public Point Add(Point other) {
        return new Point(x + other.x, y + other.y, kind); }
    public Point Subtract(Point other) {
        return new Point(x - other.x, y - other.y, kind); }
    public Point Offset(int dx, int dy) {
        return new Point(x + dx, y + dy, kind); }

    public ulong ToKey() {
        return new PackedPair(x, y).Pack(); }

    public override bool Equals(object obj) {
        return obj is Point other && other.x == x && other.y == y; }
    public override int GetHashCode() {
        return x * 397 ^ y; }
}
