/// <summary>
/// Holds an x and a y grid index as public, writable int fields.
/// </summary>
public class IndexInGrid
{
    public int index_x;
    public int index_y;

    public IndexInGrid(int index_x, int index_y)
    {
        this.index_x = index_x;
        this.index_y = index_y;
    }
}
