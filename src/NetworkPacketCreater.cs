/*
 * Builds network packets from sections of full ship grids, each section bounded by inclusive start
 * and end indices, with grids indexed [y, x]. One method copies a plain rectangular bool slice.
 * The other two walk the section row by row and keep a value only for cells that hold a block or a
 * live fixture, then hand that list to Bool_Byte_Converter for packing. Positions are not sent, so
 * the packed values follow only the order of the Y-then-X walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkPacketCreater
{
    public static Bool_2DArray_Section_Packet createBool2DArraySectionPacket_from_bool2DArray(bool[,] bool2DArray, byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY)
    {
        Debug.Log("createBool2DArraySectionPacket_from_bool2DArray");
        // Both ends are inclusive: start (2,3) and end (4,3) give a section of 1 row by 3 columns.
        bool[,] bool2DArray_section = new bool[1 + (indexEndY - indexStartY), 1 + (indexEndX - indexStartX)];
        for (short y_index = 0; y_index < bool2DArray_section.GetLength(0); y_index++)
        {
            for (short x_index = 0; x_index < bool2DArray_section.GetLength(1); x_index++)
            {
                bool2DArray_section[y_index, x_index] = bool2DArray[indexStartY + y_index, indexStartX + x_index];
            }
        }

        return new Bool_2DArray_Section_Packet(indexStartX, indexStartY, indexEndX, indexEndY, bool2DArray_section);
    }

    public static Bool_2DArray_Section_Packet_With_ShipNetID createBool2DArraySectionPacket_withShipNetID_from_bool2DArray(short[,] shipBlockInt2DArray_original_only_read, uint shipNetID, bool[,] bool2DArray, byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY)
    {
        List<bool> list_bool = new List<bool>();
        for (short indexY = 0; indexY <= indexEndY - indexStartY; indexY++)
        {
            for (short indexX = 0; indexX <= indexEndX - indexStartX; indexX++)
            {
                // The cell's stored value divided by 10 (integer division) is tested, so 57 and 52
                // both test as 5; cells that test as empty or as filler add no bool.
                if (shipBlockInt2DArray_original_only_read[indexY + indexStartY, indexX + indexStartX] / 10 != BlockSettings.empty && !BlockSettings.isBlockIDFillerBlock(shipBlockInt2DArray_original_only_read[indexY + indexStartY, indexX + indexStartX] / 10))
                {
                    list_bool.Add(bool2DArray[indexY + indexStartY, indexX + indexStartX]);
                }
            }
        }

        // numberOfBlocks is the number of bools kept before packing, and it can be smaller than
        // the section's area.
        return new Bool_2DArray_Section_Packet_With_ShipNetID(shipNetID, indexStartX, indexStartY, indexEndX, indexEndY, (short)list_bool.Count, Bool_Byte_Converter.ConvertBoolList_to_ByteArray(list_bool));
    }

    public static Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID createByte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(ShipFixture[,] shipFixtures2DArray, uint shipNetID, byte[,] byte2DArray_fixtureHealthDamagedStatus, byte indexStartX, byte indexStartY, byte indexEndX, byte indexEndY)
    {
        List<byte> list_byte = new List<byte>();
        for (int indexY = 0; indexY <= indexEndY - indexStartY; indexY++)
        {
            for (int indexX = 0; indexX <= indexEndX - indexStartX; indexX++)
            {
                // Null cells and fixtures flagged destroyed add no byte, so the list can be
                // shorter than the section area.
                if (shipFixtures2DArray[indexY + indexStartY, indexX + indexStartX] != null && !shipFixtures2DArray[indexY + indexStartY, indexX + indexStartX].isDestroyed)
                {
                    list_byte.Add(shipFixtures2DArray[indexY + indexStartY, indexX + indexStartX].getBlockDamagedState());
                }
            }
        }

        Debug.Log("Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID PACKET CREATED: numberOfBlocks: " + list_byte.Count);
        // The short cast holds the entry count as long as it stays at or below 32767.
        return new Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID(shipNetID, indexStartX, indexStartY, indexEndX, indexEndY, (short)list_byte.Count, Bool_Byte_Converter.Convert_ShipFixturesHealth_DamagedStatus_ByteList_to_ByteArray(list_byte));
    }
}
