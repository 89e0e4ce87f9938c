/// <summary>
/// Holds a whole bool grid, indexed [y, x], for network transfer.
/// </summary>
public class Bool_2DArray_Packet
{
    public bool[,] bool2DArray;

    public Bool_2DArray_Packet(bool[,] bool2DArray)
    {
        this.bool2DArray = bool2DArray;
    }
}
