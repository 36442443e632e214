/// <summary>
/// Maps index = x * 10 + y both ways, so index 47 gives x 4, y 7 and back.
/// </summary>
public struct CellIndex
{
    public readonly int index;
    public readonly int x;
    public readonly int y;

    public CellIndex(int index)
    {
        this.index = index;
        x = index / 10;
        y = index % 10;
    }

    public CellIndex(int x, int y)
    {
        this.x = x;
        this.y = y;
        index = x * 10 + y;
    }
}
