/*
 * Mirror serialization for stored ship designs grouped by player. Each player entry is a ulong
 * player ID followed by a ship list. Each ship is a ulong ID, its block grid written with
 * Write_Short_2DArray, a name, a description, one int and one float. Player and ship counts are
 * single bytes. Write_NetworkedShipStorage_List writes the player fields inline instead of calling
 * the single-entry writer, but it produces the same bytes, so entries written by either path read
 * the same way.
 */
using Mirror;
using UnityEngine;

public static class ReaderWriter_ShipStorage
{
    public static void Write_NetworkedShipStoragePacketWithPlayerInfo(this NetworkWriter writer, NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        writer.WriteULong(networkedShipStoragePacketWithPlayerInfo.playerID);
        writer.Write_NetworkedShipPacket_List(networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket);
    }

    /// <summary>
    /// Reads the player ID first and then the ship list, the order
    /// Write_NetworkedShipStoragePacketWithPlayerInfo sends them.
    /// </summary>
    public static NetworkedShipStoragePacketWithPlayerInfo Read_NetworkedShipStoragePacketWithPlayerInfo(this NetworkReader reader)
    {
        ulong playerID = reader.ReadULong();
        System.Collections.Generic.List<NetworkedShipPacket> list_NetworkedShipPacket = reader.Read_NetworkedShipPacket_List();
        return new NetworkedShipStoragePacketWithPlayerInfo(playerID, list_NetworkedShipPacket);
    }

    public static void Write_NetworkedShipStorage_List(this NetworkWriter writer, System.Collections.Generic.List<NetworkedShipStoragePacketWithPlayerInfo> list_networkedShipPacketWithPlayerInfo)
    {
        // The count is one byte, so a list must hold 255 entries or fewer for the reader to stay
        // aligned.
        writer.WriteByte((byte)list_networkedShipPacketWithPlayerInfo.Count);
        for (int i = 0; i < list_networkedShipPacketWithPlayerInfo.Count; i++)
        {
            writer.WriteULong(list_networkedShipPacketWithPlayerInfo[i].playerID);
            writer.Write_NetworkedShipPacket_List(list_networkedShipPacketWithPlayerInfo[i].list_networkedShipPacket);
        }
    }

    public static System.Collections.Generic.List<NetworkedShipStoragePacketWithPlayerInfo> Read_NetworkedShipStorage_List(this NetworkReader reader)
    {
        System.Collections.Generic.List<NetworkedShipStoragePacketWithPlayerInfo> list_networkedShipStoragePacketWithPlayerInfo = new System.Collections.Generic.List<NetworkedShipStoragePacketWithPlayerInfo>();
        byte count = reader.ReadByte();
        // The loop counter is a byte like the count, and reading stops after exactly count
        // entries; a count of 0 reads nothing.
        for (byte i = 0; i < count; i++)
        {
            ulong playerID = reader.ReadULong();
            System.Collections.Generic.List<NetworkedShipPacket> list_networkedShipPacket = reader.Read_NetworkedShipPacket_List();
            list_networkedShipStoragePacketWithPlayerInfo.Add(new NetworkedShipStoragePacketWithPlayerInfo(playerID, list_networkedShipPacket));
        }
        return list_networkedShipStoragePacketWithPlayerInfo;
    }

    public static void Write_NetworkedShipPacket_List(this NetworkWriter writer, System.Collections.Generic.List<NetworkedShipPacket> list_ships)
    {
        writer.WriteByte((byte)list_ships.Count);
        for (int i = 0; i < list_ships.Count; i++)
        {
            // The fields are written in a fixed order that Read_NetworkedShipPacket_List repeats
            // field for field, so adding or moving one here needs the same change in the reader.
            writer.WriteULong(list_ships[i].shipID);
            writer.Write_Short_2DArray(list_ships[i].shipBlockIntArray);
            writer.WriteString(list_ships[i].shipName);
            writer.WriteString(list_ships[i].shipDescription);
            writer.WriteInt(list_ships[i].ship_optional_intValue1);
            writer.WriteFloat(list_ships[i].ship_optional_floatValue1);
        }
    }

    public static System.Collections.Generic.List<NetworkedShipPacket> Read_NetworkedShipPacket_List(this NetworkReader reader)
    {
        System.Collections.Generic.List<NetworkedShipPacket> list_ships = new System.Collections.Generic.List<NetworkedShipPacket>();
        byte count = reader.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            ulong shipID = reader.ReadULong();
            // The block grid carries its own short dimensions, so its reader knows where the name
            // string starts.
            Short_2DArray_Packet shipBlockIntArray = reader.Read_Short_2DArray();
            string shipName = reader.ReadString();
            string shipDescription = reader.ReadString();
            int ship_optional_intValue1 = reader.ReadInt();
            float ship_optional_floatValue1 = reader.ReadFloat();
            list_ships.Add(new NetworkedShipPacket(shipID, shipBlockIntArray, shipName, shipDescription, ship_optional_intValue1, ship_optional_floatValue1));
        }
        return list_ships;
    }
}

/// <summary>
/// One player's stored ships, keyed by a ulong player ID; the list is held by reference.
/// </summary>
public class NetworkedShipStoragePacketWithPlayerInfo
{
    public ulong playerID;
    public System.Collections.Generic.List<NetworkedShipPacket> list_networkedShipPacket;

    public NetworkedShipStoragePacketWithPlayerInfo(ulong playerID, System.Collections.Generic.List<NetworkedShipPacket> list_networkedShipPacket)
    {
        this.playerID = playerID;
        this.list_networkedShipPacket = list_networkedShipPacket;
    }
}

/// <summary>
/// One ship design as sent over the network: an ID, a block grid packet, two text fields, and two
/// extra values written as an int and a float.
/// </summary>
public class NetworkedShipPacket
{
    public ulong shipID;
    public Short_2DArray_Packet shipBlockIntArray;
    public string shipName;
    public string shipDescription;
    public int ship_optional_intValue1;
    public float ship_optional_floatValue1;

    public NetworkedShipPacket(ulong shipID, Short_2DArray_Packet shipBlockIntArray, string shipName, string shipDescription, int ship_optional_intValue1, float ship_optional_floatValue1)
    {
        this.shipID = shipID;
        this.shipBlockIntArray = shipBlockIntArray;
        this.shipName = shipName;
        this.shipDescription = shipDescription;
        this.ship_optional_intValue1 = ship_optional_intValue1;
        this.ship_optional_floatValue1 = ship_optional_floatValue1;
    }
}
