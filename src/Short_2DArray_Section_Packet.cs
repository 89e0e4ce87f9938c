/// <summary>
/// Carries a rectangular slice of a short grid, with the inclusive start and end indices that place
/// it in the full grid.
/// </summary>
public class Short_2DArray_Section_Packet
{
    public byte indexStartX;
    public byte indexStartY;
    public byte indexEndX;
    public byte indexEndY;
    public short[,] short2DArray;

    public Short_2DArray_Section_Packet(byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY, short[,] short2DArray)
    {
        this.indexStartX = indexStartX;
        this.indexStartY = indexStartY;
        this.indexEndX = indexEndX;
        this.indexEndY = indexEndY;
        this.short2DArray = short2DArray;
    }
}
