/// <summary>
/// Holds a whole short grid, indexed [y, x], for network transfer.
/// </summary>
public class Short_2DArray_Packet
{
    public short[,] short2DArray;

    public Short_2DArray_Packet(short[,] short2DArray)
    {
        this.short2DArray = short2DArray;
    }
}
