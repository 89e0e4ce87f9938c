/// <summary>
/// Carries a rectangular slice of a bool grid, with the inclusive start and end indices that place
/// it in the full grid.
/// </summary>
public class Bool_2DArray_Section_Packet
{
    public byte indexStartX;
    public byte indexStartY;
    public byte indexEndX;
    public byte indexEndY;
    public bool[,] bool2DArray;

    public Bool_2DArray_Section_Packet(byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY, bool[,] bool2DArray)
    {
        this.indexStartX = indexStartX;
        this.indexStartY = indexStartY;
        this.indexEndX = indexEndX;
        this.indexEndY = indexEndY;
        this.bool2DArray = bool2DArray;
    }
}
