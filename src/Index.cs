/// <summary>
/// A cell of a bubble grid.
/// </summary>
public struct Index
{
    public int row;
    public int col;

    public Index(int row, int col)
    {
        this.row = row;
        this.col = col;
    }
}
