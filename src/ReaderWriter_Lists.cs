/*
 * Mirror writer and reader extensions for lists of Vector2, sent either bare or wrapped in
 * Vector2_List_Packet; both forms use a short count followed by each vector in list order.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;

public static class ReaderWriter_Lists
{
    public static void Write_Vector2_List(this NetworkWriter writer, List<Vector2> vector2_list)
    {
        // The short count means a list must hold 32767 entries or fewer to round-trip.
        writer.WriteShort((short)vector2_list.Count);
        for (int i = 0; i < vector2_list.Count; i++)
        {
            writer.WriteVector2(vector2_list[i]);
        }
    }

    public static List<Vector2> Read_Vector2_List(this NetworkReader reader)
    {
        // A count of zero or below returns an empty list without reading any vectors.
        short length0 = reader.ReadShort();
        List<Vector2> list_Vector2 = new List<Vector2>();
        for (int x_index = 0; x_index < length0; x_index++)
        {
            list_Vector2.Add(reader.ReadVector2());
        }
        return list_Vector2;
    }

    public static void Write_Vector2_List_Packet(this NetworkWriter writer, Vector2_List_Packet vector2_list_packet)
    {
        writer.WriteShort((short)vector2_list_packet.list_vector2.Count);
        for (int i = 0; i < vector2_list_packet.list_vector2.Count; i++)
        {
            writer.WriteVector2(vector2_list_packet.list_vector2[i]);
        }
    }

    public static Vector2_List_Packet Read_Vector2_List_Packet(this NetworkReader reader)
    {
        short length0 = reader.ReadShort();
        List<Vector2> list_Vector2 = new List<Vector2>();
        for (int x_index = 0; x_index < length0; x_index++)
        {
            list_Vector2.Add(reader.ReadVector2());
        }
        return new Vector2_List_Packet(list_Vector2);
    }
}

/// <summary>
/// Wraps a Vector2 list so it travels as its own type through Write_Vector2_List_Packet; the list
/// is kept by reference.
/// </summary>
public class Vector2_List_Packet
{
    public List<Vector2> list_vector2;

    public Vector2_List_Packet(List<Vector2> list_vector2)
    {
        this.list_vector2 = list_vector2;
    }
}
