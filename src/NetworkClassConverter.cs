/*
 * Converts ship storages between the local ShipStorage_Multiplayer form and the packet types sent
 * over the network, in both directions. Outgoing conversions copy each saved ship's ID, name,
 * description and two optional values into a NetworkedShipPacket, wrapping the short block grid in
 * a Short_2DArray_Packet. Incoming conversions unwrap the grid through its short2DArray field and
 * add a ShipStorageSavedShip_Multiplayer for each packet to a new storage. The variants differ in
 * where the player ID comes from and in whether ships are checked against server settings.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NetworkClassConverter
{
    /// <summary>
    /// Create list of NetworkedShipStoragePacketWithPlayerInfos from a list of Multiplayer ship storages
    /// </summary>
    public static List<NetworkedShipStoragePacketWithPlayerInfo> create_NetworkedShipStorage_List_from_MultiplayerShipStorages(List<ShipStorage_Multiplayer> list_shipStorage_multiplayer)
    {
        // One packet is made per storage, in input order, so an empty list yields an empty list.
        List<NetworkedShipStoragePacketWithPlayerInfo> list_networkedShipStorages = new List<NetworkedShipStoragePacketWithPlayerInfo>();

        for (int i=0; i < list_shipStorage_multiplayer.Count; i++)
        {
            list_networkedShipStorages.Add(create_NetworkedShipStorage_from_MultiplayerShipStorage(list_shipStorage_multiplayer[i]));
        }

        return list_networkedShipStorages;
    }

    /// <summary>
    /// Create Networked Ship Storage with playerInfo from a single Multiplayer Ship Storage
    /// </summary>
    public static NetworkedShipStoragePacketWithPlayerInfo create_NetworkedShipStorage_from_MultiplayerShipStorage(ShipStorage_Multiplayer shipStorage_Multiplayer)
    {
        List<NetworkedShipPacket> list_networkedShipPacket = new List<NetworkedShipPacket>();

        // Packets follow the order of getShipList(), and none is filtered out here.
        for (int i=0; i < shipStorage_Multiplayer.getShipList().Count; i++)
        {
            list_networkedShipPacket.Add(new NetworkedShipPacket(shipStorage_Multiplayer.getShipList()[i].shipID, new Short_2DArray_Packet(shipStorage_Multiplayer.getShipList()[i].shipBlockIntArray), shipStorage_Multiplayer.getShipList()[i].shipName, shipStorage_Multiplayer.getShipList()[i].shipDescription, shipStorage_Multiplayer.getShipList()[i].ship_optional_intValue1, shipStorage_Multiplayer.getShipList()[i].ship_optional_floatValue1));
        }

        // The player ID comes from the storage's own owner_playerID.
        return new NetworkedShipStoragePacketWithPlayerInfo(shipStorage_Multiplayer.owner_playerID, list_networkedShipPacket);
    }

    /// <summary>
    /// Create Networked Ship Storage from local ShipStorage_Multiplayer with supplied playerID
    /// </summary>
    public static NetworkedShipStoragePacketWithPlayerInfo create_NetworkedShipStorage_from_LocalShipStorage(ShipStorage_Multiplayer local_shipStorage, ulong playerID, string playerName)
    {
        List<NetworkedShipPacket> list_networkedShipPacket = new List<NetworkedShipPacket>();

        for (int i=0; i < local_shipStorage.getShipList().Count; i++)
        {
            list_networkedShipPacket.Add(new NetworkedShipPacket(local_shipStorage.getShipList()[i].shipID, new Short_2DArray_Packet(local_shipStorage.getShipList()[i].shipBlockIntArray), local_shipStorage.getShipList()[i].shipName, local_shipStorage.getShipList()[i].shipDescription, local_shipStorage.getShipList()[i].ship_optional_intValue1, local_shipStorage.getShipList()[i].ship_optional_floatValue1));
        }

        // Unlike the method above, the owner ID comes from the playerID argument rather than from
        // the storage.
        return new NetworkedShipStoragePacketWithPlayerInfo(playerID, list_networkedShipPacket);
    }


    /// <summary>
    /// Create ShipStorage_Multiplayer from NetworkedShipStoragePacketWithPlayerInfo
    /// </summary>
    public static ShipStorage_Multiplayer create_ShipStorage_Multiplayer_from_NetworkedShipStorage(NetworkedShipStoragePacketWithPlayerInfo networkedShipStoragePacketWithPlayerInfo)
    {
        // The storage is built with the packet's playerID, and each ship packet is added in order
        // with true as the last constructor argument.
        ShipStorage_Multiplayer shipStorage_Multiplayer = new ShipStorage_Multiplayer(networkedShipStoragePacketWithPlayerInfo.playerID);

        for (int i=0; i < networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket.Count; i++)
        {
            shipStorage_Multiplayer.addShipToList(new ShipStorageSavedShip_Multiplayer(networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipID, networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipBlockIntArray.short2DArray, networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipName, networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].shipDescription, networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].ship_optional_intValue1, networkedShipStoragePacketWithPlayerInfo.list_networkedShipPacket[i].ship_optional_floatValue1, true));
        }

        return shipStorage_Multiplayer;
    }
    
    

    /// <summary>
    /// Creates a list of NetworkedShipPackets from a local ShipStorage_Multiplayer
    /// </summary>
    public static List<NetworkedShipPacket> create_List_NetworkedShipPackets_from_local_ShipStorage(ShipStorage_Multiplayer local_ShipStorage)
    {
        List<NetworkedShipPacket> list_ships = new List<NetworkedShipPacket>();

        for (int i=0; i < local_ShipStorage.getShipList().Count; i++)
        {
            // Ships whose block grid fails
            // StaticMethods.does_Ship_Short_2DArray_match_Server_Settings are left out without
            // notice. The returned list can therefore be shorter than the storage, and its indices
            // need not match the storage's.
            if (StaticMethods.does_Ship_Short_2DArray_match_Server_Settings(local_ShipStorage.getShipList()[i].shipBlockIntArray))
            {
                list_ships.Add(new NetworkedShipPacket(local_ShipStorage.getShipList()[i].shipID, new Short_2DArray_Packet(local_ShipStorage.getShipList()[i].shipBlockIntArray), local_ShipStorage.getShipList()[i].shipName, local_ShipStorage.getShipList()[i].shipDescription, local_ShipStorage.getShipList()[i].ship_optional_intValue1, local_ShipStorage.getShipList()[i].ship_optional_floatValue1));
            }
        }

        return list_ships;
    }


    /// <summary>
    /// Creates ShipStorage_Multiplayer from List of incoming NetworkedShipPackets
    /// </summary>
    public static ShipStorage_Multiplayer create_MultiplayerShipStorage_from_List_NetworkedShipPackets(List<NetworkedShipPacket> list_ships, ulong playerID)
    {
        // This uses the parameterless constructor and then sets owner_playerID, whereas
        // create_ShipStorage_Multiplayer_from_NetworkedShipStorage passes the ID to the
        // constructor. Incoming ships are not checked against server settings here.
        ShipStorage_Multiplayer clientShipStorage = new ShipStorage_Multiplayer();
        clientShipStorage.owner_playerID = playerID;

        for (int i=0; i < list_ships.Count; i++)
        {
            clientShipStorage.addShipToList(new ShipStorageSavedShip_Multiplayer(list_ships[i].shipID,list_ships[i].shipBlockIntArray.short2DArray, list_ships[i].shipName, list_ships[i].shipDescription, list_ships[i].ship_optional_intValue1, list_ships[i].ship_optional_floatValue1, true));
        }

        return clientShipStorage;
    }
}
