/*
 * Packs booleans into bytes for network transfer and unpacks them again. Flags are stored eight
 * per byte, with the first flag in the most significant bit, and status values are stored four per
 * byte as two-bit pairs. The packers fill a reused eight-slot buffer, pad it with false at the end
 * of the input and pass it to ConvertBoolArrayToByte. The unpackers expand one byte at a time with
 * ConvertByteToBoolArray and move to the next byte only after its last slot has been read. The
 * bytes carry no length, so callers must give an unpacker the same count or dimensions used for
 * packing; CheckPackedLength rejects arrays too short for that count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class Bool_Byte_Converter
{

    /// <summary>
    /// With eight values the first element goes to bit 7. A shorter array is right-aligned:
    /// {true,false,true} starts placeholder at 5, sets bits 2 and 0 and returns 5. The packers
    /// below always pass an eight-slot buffer.
    /// </summary>
    public static byte ConvertBoolArrayToByte(bool[] bool_array) //8 bits     // Used when Converting 2DBoolArray to ByteArray
    {
        byte result = 0;

        int placeholder = 8-bool_array.Length;

        // This assumes the array never contains more than 8 elements!
        foreach(bool b in bool_array)
        {
            if (b) result |= (byte)(1 << (7-placeholder));
            placeholder++;
        }

        return result;
    }
    /// <summary>
    /// Inverse of ConvertBoolArrayToByte for eight values. Index 0 holds the most significant bit,
    /// so 5 (00000101) becomes five false values followed by true, false, true.
    /// </summary>
    public static bool[] ConvertByteToBoolArray(byte b) // Used when Converting ByteArray to 2DBoolArray
    {
        // prepare the return result
        bool[] result = new bool[8];

        // check each bit in the byte. if 1 set to true, if 0 set to false
        for (int i = 0; i < 8; i++)
            result[i] = (b & (1 << i)) == 0 ? false : true;

        // reverse array to make it the right way around
        Array.Reverse(result);

        return result;
    }

    // Used when converting ShipBlocks_BoolArray for the server, which is served via a List<bool>, to a ByteArray
    public static byte[] ConvertBoolList_to_ByteArray(List<bool> list_bools)
    {
        // The result holds ceil(count/8) bytes, so 10 flags give 2 bytes and an empty list gives
        // an empty array.
        int list_bools_count = list_bools.Count;
        byte[] result_byteArray = new byte[(int)Math.Ceiling(list_bools_count/ 8f)];
        bool[] bool_array = new bool[8];
        int placeholder = 0;
        int placeholder2 = 0;


        for (int i = 0; i < list_bools.Count; i++)
        {
            bool_array[placeholder] = list_bools[i];

            if (placeholder == 7 || i == list_bools.Count - 1) //if on the 8th array position or it's the last element. converts to 8-bit byte
            {
                // This padding is needed because bool_array is reused, so slots left from the
                // previous byte would otherwise leak into the final partial byte. With 10 flags
                // the last byte holds flags 8 and 9 in bits 7 and 6, with zeros below.
                if (i == list_bools.Count - 1)
                {
                    for (int j = placeholder+1; j < 8; j++)
                    {
                        bool_array[j] = false;
                    }
                }

                result_byteArray[placeholder2] = ConvertBoolArrayToByte(bool_array);

                placeholder2++;
                // Resetting starts filling again at the most significant bit of the next byte.
                placeholder = 0;
            }
            else
            {
                placeholder++;
            }
        }

        return result_byteArray;
    }

    // Used when converting 2DBoolArray from ShipStructure Class to a ByteArray, for sending as a network variable
    public static byte[] ConvertBool2DArray_to_ByteArray(bool[,] bool2DArray)
    {

        int bool2DArray_length = bool2DArray.GetLength(0) * bool2DArray.GetLength(1);
        byte[] result_byteArray = new byte[(int)System.Math.Ceiling(bool2DArray_length / 8f)]; // if bool2DArray.Length==32, result_byteArray = 4, 32/8 == 4
        bool[] bool_array = new bool[8];
        int placeholder=0;
        int placeholder2=0;


        // Cells are packed row by row, with the second index varying fastest. A 3x3 grid gives 2
        // bytes, and cell [2,2] lands in bit 7 of the second byte.
        for (int i=0; i<bool2DArray.GetLength(0); i++)
        {
            for (int j=0; j<bool2DArray.GetLength(1); j++)
            {
                bool_array[placeholder] = bool2DArray[i,j];

                if (placeholder==7 || (i == bool2DArray.GetLength(0)-1 && j == bool2DArray.GetLength(1)-1)) //if on the 8th array position or it's the last element. converts to 8-bit byte
                {
                    // Same padding as in the list version; it runs only once, on the final cell.
                    if (i == bool2DArray.GetLength(0)-1 && j == bool2DArray.GetLength(1)-1)
                    {
                        for (int k = placeholder+1; k < 8; k++)
                        {
                            bool_array[k] = false;
                        }
                    }

                    result_byteArray[placeholder2] = ConvertBoolArrayToByte(bool_array);

                    placeholder2++;
                    placeholder = 0;
                }
                else
                {
                    placeholder++;
                }
            }
        }

        return result_byteArray;
    }


    /// <summary>
    /// (bitCount + 7) / 8 is the integer ceiling of bitCount/8, so 9 bits need 2 bytes. A longer
    /// array is accepted and its extra bytes are ignored.
    /// </summary>
    private static void CheckPackedLength(byte[] byteArray, int bitCount)
    {
        if (byteArray == null) throw new ArgumentNullException(nameof(byteArray));
        if (bitCount < 0) throw new ArgumentOutOfRangeException(nameof(bitCount));
        if (byteArray.Length < (bitCount + 7) / 8)
            throw new ArgumentException("Byte array of length " + byteArray.Length + " is too short for " + bitCount + " bits.", nameof(byteArray));
    }

    /// <summary>
    /// Dimensions are bytes, so each side is at most 255, and their product is checked against the
    /// array length before anything is read.
    /// </summary>
    public static bool[,] ConvertByteArray_to_Bool2DArray(byte[] byteArray, byte bool2DArray_length0, byte bool2DArray_length1)
    {
        CheckPackedLength(byteArray, bool2DArray_length0 * bool2DArray_length1);

        bool[,] result_bool2DArray = new bool[bool2DArray_length0,bool2DArray_length1];

        int placeholder1 = 0;
        int placeholder2 = 0;

        // An empty byte array passes the check only when the grid has zero cells, and the zero
        // buffer keeps this line from indexing it.
        bool[] bool_array = byteArray.Length > 0 ? ConvertByteToBoolArray(byteArray[placeholder1]) : new bool[8];

        for (int i=0; i < result_bool2DArray.GetLength(0); i++)
        {
            for (int j=0; j < result_bool2DArray.GetLength(1); j++)
            {
                result_bool2DArray[i,j] = bool_array[placeholder2];

                // After the final cell the index must not advance. When the cells exactly fill the
                // bytes, loading the next byte would read past the array: a 4x4 grid uses bytes 0
                // and 1 and has no byte 2.
                if (i == result_bool2DArray.GetLength(0)-1 && j == result_bool2DArray.GetLength(1)-1)
                {
                    continue;
                }
                else
                {
                    // Slot 7 is the least significant bit, so the next cell comes from the most
                    // significant bit of the following byte.
                    if (placeholder2 == 7)
                    {
                        placeholder1++;
                        placeholder2 = 0;
                        bool_array = ConvertByteToBoolArray(byteArray[placeholder1]);
                    }
                    else
                    {
                        placeholder2++;
                    }
                }

            }
        }

        return result_bool2DArray;
    }


    /// <summary>
    /// Reads numberOfBlocks flags in the order ConvertBoolList_to_ByteArray wrote them. A negative
    /// count throws in CheckPackedLength before the array is allocated.
    /// </summary>
    public static bool[] ConvertByteArray_to_BoolArray(byte[] byteArray, short numberOfBlocks)
    {
        CheckPackedLength(byteArray, numberOfBlocks);

        Debug.Log("[Bool_Byte_Converter] ConvertByteArray_to_BoolArray - byteArray.Length: " + byteArray.Length + ", numberOfBlocks: " + numberOfBlocks);

        bool[] result_boolArray = new bool[numberOfBlocks];

        int placeholder1 = 0;
        int placeholder2 = 0;

        bool[] bool_array = byteArray.Length > 0 ? ConvertByteToBoolArray(byteArray[placeholder1]) : new bool[8];

        for (int i=0; i < result_boolArray.Length; i++)
        {
            result_boolArray[i] = bool_array[placeholder2];

            // As in the 2D reader, the last element stops before another byte is loaded.
            if (i == result_boolArray.Length-1)
            {
                continue;
            }
            else
            {
                if (placeholder2 == 7)
                {
                    placeholder1++;
                    placeholder2 = 0;
                    bool_array = ConvertByteToBoolArray(byteArray[placeholder1]);
                }
                else
                {
                    placeholder2++;
                }
            }
        } 

        return result_boolArray;
    }


    /// <summary>
    /// Each status value takes two slots: the first holds bit 0 of the value and the second holds
    /// bit 1. Four values therefore fit in a byte and the result has ceil(count/4) bytes. For
    /// example, {1,2,3,0} packs to 10011100, which is 156.
    /// </summary>
    public static byte[] Convert_ShipFixturesHealth_DamagedStatus_ByteList_to_ByteArray(List<byte> list_blocks_damaged_status_byte)
    {
        int list_bools_count = list_blocks_damaged_status_byte.Count*2;
        byte[] result_byteArray = new byte[(int)Math.Ceiling(list_bools_count/ 8f)];
        bool[] bool_array = new bool[8];
        int placeholder = 0;
        int placeholder2 = 0;


        for (int i = 0; i < list_blocks_damaged_status_byte.Count; i++)
        {
            if(list_blocks_damaged_status_byte[i] == 0)
            {
                bool_array[placeholder] = false;
                placeholder++;
                bool_array[placeholder] = false;
            }
            else if(list_blocks_damaged_status_byte[i] == 1)
            {
                bool_array[placeholder] = true;
                placeholder++;
                bool_array[placeholder] = false;
            }
            else if(list_blocks_damaged_status_byte[i] == 2)
            {
                bool_array[placeholder] = false;
                placeholder++;
                bool_array[placeholder] = true;
            }
            else if(list_blocks_damaged_status_byte[i] == 3)
            {
                bool_array[placeholder] = true;
                placeholder++;
                bool_array[placeholder] = true;
            }

            // After a pair, placeholder points at its second slot (1, 3, 5 or 7), so reaching 7
            // means four values fill the buffer. The else branch moves placeholder on to the first
            // slot of the next pair.
            if (placeholder == 7 || i == list_blocks_damaged_status_byte.Count - 1) //if on the 8th array position or it's the last element. converts to 8-bit byte
            {
                if (i == list_blocks_damaged_status_byte.Count - 1)
                {
                    for (int j = placeholder+1; j < 8; j++)
                    {
                        bool_array[j] = false;
                    }
                }

                result_byteArray[placeholder2] = ConvertBoolArrayToByte(bool_array);

                placeholder2++;
                placeholder = 0;
            }
            else
            {
                placeholder++;
            }
        }

        return result_byteArray;
    }



    /// <summary>
    /// Inverse of the status packer: it reads two slots per block at offsets 0, 2, 4 and 6 of each
    /// byte and returns one byte per block. Byte 156 with four blocks yields 1, 2, 3, 0.
    /// </summary>
    public static byte[] Convert_ByteArray_to_ShipFixturesHealth_DamagedStatus_ByteArray2(byte[] byteArray, short numberOfBlocks)
    {
        // Each block needs two bits, so 5 blocks require 2 bytes.
        CheckPackedLength(byteArray, numberOfBlocks * 2);

        byte[] result_byte2DArray = new byte[numberOfBlocks];

        int placeholder1 = 0;
        int placeholder2 = 0;

        bool[] bool_array = byteArray.Length > 0 ? ConvertByteToBoolArray(byteArray[placeholder1]) : new bool[8];

        for (int i=0; i < result_byte2DArray.Length; i++)
        {
            if(bool_array[placeholder2]==false && bool_array[placeholder2+1]==false)
            {
                result_byte2DArray[i] = 0;
            }
            else if(bool_array[placeholder2]==true && bool_array[placeholder2+1]==false)
            {
                result_byte2DArray[i] = 1;
            }
            else if(bool_array[placeholder2]==false && bool_array[placeholder2+1]==true)
            {
                result_byte2DArray[i] = 2;
            }
            else if(bool_array[placeholder2]==true && bool_array[placeholder2+1]==true)
            {
                result_byte2DArray[i] = 3;
            }

            // Skipping the advance after the last block avoids loading a byte beyond the array
            // when the blocks fill it exactly.
            if (i == result_byte2DArray.Length-1)
            {
                continue;
            }
            else
            {
                // Offset 6 is the last pair in a byte, so the next block starts at the top of the
                // following byte.
                if (placeholder2 == 6)
                {
                    placeholder1++;
                    placeholder2 = 0;
                    bool_array = ConvertByteToBoolArray(byteArray[placeholder1]);
                }
                else
                {
                    placeholder2+=2;
                }
            }
        }

        Debug.Log("Convert_ByteArray_to_ShipFixturesHealth_DamagedStatus_ByteArray2 result_byte2DArray.Length: " + result_byte2DArray.Length);

        return result_byte2DArray;
    }

}
