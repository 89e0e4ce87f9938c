/*
 * Mirror NetworkWriter and NetworkReader extension methods that serialize 2D short and bool grids,
 * grid sections, packed ship section packets and lists of those packets. Each Write method has a
 * matching Read method that must consume the same fields in the same order. Grids go out row by
 * row, with the first index as Y. Whole grids send their two dimensions as shorts, while sections
 * send four byte indices and let the reader derive the size. The grid readers and the fixture
 * reader call EnsureArrayFitsInReader before allocating, so a declared size larger than the bytes
 * left throws instead of allocating.
 */
using Mirror;
using Unity;
using UnityEngine;

public static class ReaderWriter_2DArrays
{
    /// <summary>
    /// Throws EndOfStreamException when either dimension is negative or when length0 × length1 ×
    /// elementSize exceeds reader.Remaining. The product is computed as long so that large
    /// dimensions cannot wrap past the check. Example: 10 × 20 shorts need 400 bytes, so with 300
    /// bytes remaining it throws before any allocation.
    /// </summary>
    private static void EnsureArrayFitsInReader(NetworkReader reader, int length0, int length1, int elementSize)
    {
        if (length0 < 0 || length1 < 0 || (long)length0 * length1 * elementSize > reader.Remaining)
        {
            throw new System.IO.EndOfStreamException("Array dimensions " + length0 + "x" + length1 + " exceed the remaining " + reader.Remaining + " bytes");
        }
    }

    public static void Write_Short_2DArray(this NetworkWriter writer, Short_2DArray_Packet short2DArray_packet)
    {
        // Dimensions go first so the reader can size the array, and they must stay within short
        // range (at most 32767) to round-trip.
        writer.WriteShort((short)short2DArray_packet.short2DArray.GetLength(0));
        writer.WriteShort((short)short2DArray_packet.short2DArray.GetLength(1));
        // Elements follow in row-major order, all of row 0 and then row 1, matching the reader's
        // nested loops.
        for (int y_index = 0; y_index < short2DArray_packet.short2DArray.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < short2DArray_packet.short2DArray.GetLength(1); x_index++)
            {
                writer.WriteShort(short2DArray_packet.short2DArray[y_index, x_index]);
            }
        }
    }

    public static Short_2DArray_Packet Read_Short_2DArray(this NetworkReader reader)
    {
        // The lengths are read as shorts and widened to int, so a negative value reaches the check
        // below and throws there.
        int length0 = reader.ReadShort(), length1 = reader.ReadShort();
        // sizeof(short) is 2, so a 3 × 4 grid needs 24 bytes remaining.
        EnsureArrayFitsInReader(reader, length0, length1, sizeof(short));
        short[,] array = new short[length0, length1];
        for (int y_index = 0; y_index < array.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < array.GetLength(1); x_index++)
            {
                array[y_index, x_index] = reader.ReadShort();
            }
        }
        return new Short_2DArray_Packet(array);
    }

    /// <summary>
    /// No dimensions are written, so the array must be exactly (indexEndY - indexStartY + 1) rows
    /// by (indexEndX - indexStartX + 1) columns for the reader to consume the right number of
    /// shorts.
    /// </summary>
    public static void Write_Short_2DArray_Section(this NetworkWriter writer, Short_2DArray_Section_Packet short_2DArray_section_packet)
    {
        Debug.Log("Write_Short_2DArray_Section");
        writer.WriteByte(short_2DArray_section_packet.indexStartX);
        writer.WriteByte(short_2DArray_section_packet.indexStartY);
        writer.WriteByte(short_2DArray_section_packet.indexEndX);
        writer.WriteByte(short_2DArray_section_packet.indexEndY);
        for (int y_index = 0; y_index < short_2DArray_section_packet.short2DArray.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < short_2DArray_section_packet.short2DArray.GetLength(1); x_index++)
            {
                writer.WriteShort(short_2DArray_section_packet.short2DArray[y_index, x_index]);
            }
        }
    }

    /// <summary>
    /// Reads the four indices, derives the section size from them, then reads shorts in the same
    /// row-major order; the returned packet keeps the received indices unchanged.
    /// </summary>
    public static Short_2DArray_Section_Packet Read_Short_2DArray_Section(this NetworkReader reader)
    {
        Debug.Log("Read_Short_2DArray_Section");
        byte indexStartX = reader.ReadByte();
        byte indexStartY = reader.ReadByte();
        byte indexEndX = reader.ReadByte();
        byte indexEndY = reader.ReadByte();
        // The indices are bytes, so the subtraction happens in int: start 5 and end 3 give -1 rows
        // and the check throws, while start 0 and end 255 give 256 rows.
        EnsureArrayFitsInReader(reader, (indexEndY - indexStartY) + 1, (indexEndX - indexStartX) + 1, sizeof(short));
        short[,] array = new short[(indexEndY - indexStartY) + 1, (indexEndX - indexStartX) + 1];
        for (int y_index = 0; y_index < array.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < array.GetLength(1); x_index++)
            {
                array[y_index, x_index] = reader.ReadShort();
            }
        }
        return new Short_2DArray_Section_Packet(indexStartX, indexStartY, indexEndX, indexEndY, array);
    }

    public static void Write_Bool_2DArray(this NetworkWriter writer, Bool_2DArray_Packet bool2DArray_packet)
    {
        Debug.Log("Write_Bool_2DArray");
        // Uses the same header as the short grid, two short dimensions, followed by the values row
        // by row.
        writer.WriteShort((short)bool2DArray_packet.bool2DArray.GetLength(0));
        writer.WriteShort((short)bool2DArray_packet.bool2DArray.GetLength(1));
        for (int y_index = 0; y_index < bool2DArray_packet.bool2DArray.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < bool2DArray_packet.bool2DArray.GetLength(1); x_index++)
            {
                writer.WriteBool(bool2DArray_packet.bool2DArray[y_index, x_index]);
            }
        }
    }

    public static Bool_2DArray_Packet Read_Bool_2DArray(this NetworkReader reader)
    {
        Debug.Log("Read_Bool_2DArray");
        short length0 = reader.ReadShort(), length1 = reader.ReadShort();
        // Each bool is counted as one byte, matching the single byte WriteBool emits per value.
        EnsureArrayFitsInReader(reader, length0, length1, sizeof(byte));
        bool[,] array = new bool[length0, length1];
        for (int y_index = 0; y_index < array.GetLength(0); y_index++)
        {
            for (int x_index = 0; x_index < array.GetLength(1); x_index++)
            {
                array[y_index, x_index] = reader.ReadBool();
            }
        }
        return new Bool_2DArray_Packet(array);
    }

    /// <summary>
    /// Layout: uint ship ID, four index bytes, short block count, one length byte, then that many
    /// payload bytes.
    /// </summary>
    public static void Write_Bool_2DArray_Section_With_ShipNetID(this NetworkWriter writer, Bool_2DArray_Section_Packet_With_ShipNetID bool_2DArray_section_packet)
    {
        writer.WriteUInt(bool_2DArray_section_packet.shipNetID);
        writer.WriteByte(bool_2DArray_section_packet.indexStartX);
        writer.WriteByte(bool_2DArray_section_packet.indexStartY);
        writer.WriteByte(bool_2DArray_section_packet.indexEndX);
        writer.WriteByte(bool_2DArray_section_packet.indexEndY);
        writer.WriteShort(bool_2DArray_section_packet.numberOfBlocks);
        writer.WriteByte(bool_2DArray_section_packet.byteArray_length);
        // The loop runs to byteArray_length rather than the array's own Length, so the bytes
        // written match the length byte just sent.
        for (int byteIndex = 0; byteIndex < bool_2DArray_section_packet.byteArray_length; byteIndex++)
        {
            writer.WriteByte(bool_2DArray_section_packet.byteArray_containing_boolArray[byteIndex]);
        }
    }

    /// <summary>
    /// Reads the fields in the writer's exact order; numberOfBlocks is passed through without being
    /// compared with the byte count.
    /// </summary>
    public static Bool_2DArray_Section_Packet_With_ShipNetID Read_Bool_2DArray_Section_With_ShipNetID(this NetworkReader reader)
    {
        uint shipNetID = reader.ReadUInt();
        byte indexStartX = reader.ReadByte();
        byte indexStartY = reader.ReadByte();
        byte indexEndX = reader.ReadByte();
        byte indexEndY = reader.ReadByte();
        short numberOfBlocks = reader.ReadShort();
        // The length is a single byte, so this allocation is at most 255 bytes.
        byte byteArray_length = reader.ReadByte();
        byte[] byteArray_containing_boolArray = new byte[byteArray_length];
        for (int byteIndex = 0; byteIndex < byteArray_length; byteIndex++)
        {
            byteArray_containing_boolArray[byteIndex] = reader.ReadByte();
        }
        return new Bool_2DArray_Section_Packet_With_ShipNetID(shipNetID, indexStartX, indexStartY, indexEndX, indexEndY, numberOfBlocks, byteArray_containing_boolArray);
    }

    /// <summary>
    /// Same layout as the bool section writer, except the length is a short, which allows up to
    /// 32767 payload bytes.
    /// </summary>
    public static void Write_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(this NetworkWriter writer, Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet)
    {
        writer.WriteUInt(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.shipNetID);
        writer.WriteByte(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.indexStartX);
        writer.WriteByte(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.indexStartY);
        writer.WriteByte(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.indexEndX);
        writer.WriteByte(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.indexEndY);
        writer.WriteShort(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.numberOfBlocks);
        writer.WriteShort(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.byteArray_length);
        for (int byteIndex = 0; byteIndex < byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.byteArray_length; byteIndex++)
        {
            writer.WriteByte(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID_packet.byteArray_containing_bools_that_represent_damaged_status[byteIndex]);
        }
    }

    public static Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID Read_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(this NetworkReader reader)
    {
        uint shipNetID = reader.ReadUInt();
        byte indexStartX = reader.ReadByte();
        byte indexStartY = reader.ReadByte();
        byte indexEndX = reader.ReadByte();
        byte indexEndY = reader.ReadByte();
        short numberOfBlocks = reader.ReadShort();
        short byteArray_length = reader.ReadShort();
        // Checked as one row of byteArray_length bytes; a negative short length throws here rather
        // than at the array allocation.
        EnsureArrayFitsInReader(reader, 1, byteArray_length, sizeof(byte));
        byte[] byteArray_containing_boolArray = new byte[byteArray_length];
        for (int byteIndex = 0; byteIndex < byteArray_length; byteIndex++)
        {
            byteArray_containing_boolArray[byteIndex] = reader.ReadByte();
        }
        return new Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(shipNetID, indexStartX, indexStartY, indexEndX, indexEndY, numberOfBlocks, byteArray_containing_boolArray);
    }

    public static void Write_List_Bool_2DArray_Section_With_ShipNetID(this NetworkWriter writer, System.Collections.Generic.List<Bool_2DArray_Section_Packet_With_ShipNetID> list_Bool_2DArray_Section_Packet_With_ShipNetID)
    {
        // The list count goes first as a short, then each packet in list order through the
        // single-packet writer.
        short int16_totalCount = (short)list_Bool_2DArray_Section_Packet_With_ShipNetID.Count;
        writer.WriteShort(int16_totalCount);
        for (int i = 0; i < list_Bool_2DArray_Section_Packet_With_ShipNetID.Count; i++)
        {
            Write_Bool_2DArray_Section_With_ShipNetID(writer, list_Bool_2DArray_Section_Packet_With_ShipNetID[i]);
        }
    }

    public static System.Collections.Generic.List<Bool_2DArray_Section_Packet_With_ShipNetID> Read_List_Bool_2DArray_Section_With_ShipNetID(this NetworkReader reader)
    {
        System.Collections.Generic.List<Bool_2DArray_Section_Packet_With_ShipNetID> list_Bool_2DArray_Section_Packet_With_ShipNetID = new System.Collections.Generic.List<Bool_2DArray_Section_Packet_With_ShipNetID>();
        // Reads exactly totalCount packets; a count of zero or below returns an empty list without
        // reading further.
        short totalCount = reader.ReadShort();
        for (short i = 0; i < totalCount; i++)
        {
            Bool_2DArray_Section_Packet_With_ShipNetID bool_2DArray_Section_Packet_With_ShipNetID = Read_Bool_2DArray_Section_With_ShipNetID(reader);
            list_Bool_2DArray_Section_Packet_With_ShipNetID.Add(bool_2DArray_Section_Packet_With_ShipNetID);
        }
        return list_Bool_2DArray_Section_Packet_With_ShipNetID;
    }

    public static void Write_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(this NetworkWriter writer, System.Collections.Generic.List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID)
    {
        // Same count-then-items format as the bool section list, using the fixture packet writer
        // per item.
        short int16_totalCount = (short)list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.Count;
        writer.WriteShort(int16_totalCount);
        for (int i = 0; i < list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.Count; i++)
        {
            Write_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(writer, list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID[i]);
        }
    }

    public static System.Collections.Generic.List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> Read_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(this NetworkReader reader)
    {
        System.Collections.Generic.List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID> list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID = new System.Collections.Generic.List<Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>();
        short totalCount = reader.ReadShort();
        // As with the bool list, a count of zero or below yields an empty list.
        for (short i = 0; i < totalCount; i++)
        {
            Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID = Read_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(reader);
            list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID.Add(byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID);
        }
        return list_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID;
    }
}
