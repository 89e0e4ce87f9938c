/// <summary>
/// Carries bytes converted from per-fixture damage states for one grid section, tagged with a ship
/// network ID and the section bounds; unlike the bool section packet, its byte length is kept as a
/// short.
/// </summary>
public class Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID
{
    public uint shipNetID;
    public byte indexStartX;
    public byte indexStartY;
    public byte indexEndX;
    public byte indexEndY;

    /// <summary>
    /// Set by the creator to the number of fixture entries before conversion.
    /// </summary>
    public short numberOfBlocks;
    public short byteArray_length;
    public byte[] byteArray_containing_bools_that_represent_damaged_status;

    public Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(uint shipNetID, byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY, short numberOfBlocks, byte[] byteArray_containing_bools_that_represent_damaged_status)
    {
        this.shipNetID = shipNetID;
        this.indexStartX = indexStartX;
        this.indexStartY = indexStartY;
        this.indexEndX = indexEndX;
        this.indexEndY = indexEndY;
        this.numberOfBlocks = numberOfBlocks;
        // A short length allows arrays longer than 255 bytes, and the writer also sends this
        // length as a short.
        this.byteArray_length = (short)byteArray_containing_bools_that_represent_damaged_status.Length;
        this.byteArray_containing_bools_that_represent_damaged_status = byteArray_containing_bools_that_represent_damaged_status;
    }
}
