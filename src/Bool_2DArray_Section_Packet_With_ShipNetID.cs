/// <summary>
/// Carries packed bools for one grid section, tagged with a ship network ID, with the section
/// bounds and the number of values packed.
/// </summary>
public class Bool_2DArray_Section_Packet_With_ShipNetID
{
    public uint shipNetID;
    public byte indexStartX;
    public byte indexStartY;
    public byte indexEndX;
    public byte indexEndY;

    /// <summary>
    /// Set by the creator to the count of bools gathered before packing, so it can differ from
    /// byteArray_length.
    /// </summary>
    public short numberOfBlocks;
    public byte byteArray_length;
    public byte[] byteArray_containing_boolArray;

    public Bool_2DArray_Section_Packet_With_ShipNetID(uint shipNetID, byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY, short numberOfBlocks, byte[] byteArray_containing_bool2DArray)
    {
        this.shipNetID = shipNetID;
        this.indexStartX = indexStartX;
        this.indexStartY = indexStartY;
        this.indexEndX = indexEndX;
        this.indexEndY = indexEndY;
        this.numberOfBlocks = numberOfBlocks;
        // Kept as one byte to match the single length byte the writer sends.
        this.byteArray_length = (byte)byteArray_containing_bool2DArray.Length;
        this.byteArray_containing_boolArray = byteArray_containing_bool2DArray;
    }
}
