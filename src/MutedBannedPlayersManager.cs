/*
 * Keeps a record of mutes and bans per ulong player ID in a binary file in the process working
 * directory, and mirrors changes to the lobby and scoreboard UI. Construction loads the file, or
 * writes a new empty one, then drops expired entries and the local player's own entry and saves
 * again. Mute, ban, unmute and unban edit the shared dictionary, save unless a bulk call defers
 * saving to its end, and refresh the UI. Ban changes also update the Steam lobby kick list when
 * this client is the lobby host, and the code removes an entry once it is neither muted nor
 * banned.
 */
using Mirror;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MutedBannedPlayersManager
{
    /// <summary>
    /// Replaced wholesale on load or when a new storage is created; the other methods reach the
    /// dictionary through getMutedBannedPlayersStorage.
    /// </summary>
    MutedBannedPlayersStorage mutedBannedPlayersStorage;
    /// <summary>
    /// Static and rewritten by each init call, so all instances share the path most recently set.
    /// </summary>
    public static string filePath_MutedBannedPlayersStorage;
    string filePathName;

    public MutedBannedPlayersManager()
    {
        // Only the file name with a leading separator; init prefixes it with the full working
        // directory path, giving for example <working dir>/MutedBannedPlayersStorage.dat where the
        // separator is '/'.
        filePathName = System.IO.Path.DirectorySeparatorChar + "MutedBannedPlayersStorage" + ".dat";

        init();
    }

    public void init()
    {
        filePath_MutedBannedPlayersStorage = System.IO.Path.GetFullPath(".") + filePathName;


        // Loading comes first because the cleanup below iterates the loaded dictionary and then
        // saves it.
        load_MutedBannedPlayersStorage_FromFile_createNewIfDoesNotExist();


        checkAll_MutedBannedPlayers_and_remove_outdated_entried();
    }

    /// <summary>
    /// Overwrites the whole file on every call: File.Create truncates any existing file before the
    /// storage object is serialized into it.
    /// </summary>
    public void save_MutedBannedPlayersStorage_ToFile()
    {
        BinaryFormatter bf = new BinaryFormatter();
        System.IO.FileStream file = System.IO.File.Create(filePath_MutedBannedPlayersStorage);

        MutedBannedPlayersStorage pathStorage = mutedBannedPlayersStorage;

        bf.Serialize(file, pathStorage);
        file.Close();
    }
    void load_MutedBannedPlayersStorage_FromFile_createNewIfDoesNotExist()
    {
        // Read file
        if (System.IO.File.Exists(filePath_MutedBannedPlayersStorage))
        {


            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits deserialization to the types MutedBannedPlayersStorageBinder
            // accepts; a rejected type throws a SerializationException, which the catch below
            // turns into a fresh list.
            bf.Binder = new MutedBannedPlayersStorageBinder();
            System.IO.FileStream file = System.IO.File.Open(filePath_MutedBannedPlayersStorage, System.IO.FileMode.Open);
            MutedBannedPlayersStorage data = null;

            try
            {
                // Any exception here, including a rejected type or a cast to the wrong type,
                // leaves data null and is only logged.
                data = (MutedBannedPlayersStorage)bf.Deserialize(file);
            }
            catch (Exception e)
            {
                Debug.Log("[MutedBannedPlayersManager] Error reading " + filePath_MutedBannedPlayersStorage + ", starting a new list. Error: " + e);
            }
            finally
            {
                file.Close();
            }
            
            mutedBannedPlayersStorage = data;

            // An unreadable file is replaced by a new, empty list, written once the file is closed.
            if (data == null)
            {
                createNew_MutedBannedPlayersStorage();
            }
        }
        else
        {
            // File does not exist, create new storage
            createNew_MutedBannedPlayersStorage();
        }
    }
    /// <summary>
    /// Saving right away means the file exists after the first run even if nothing is ever muted or
    /// banned.
    /// </summary>
    void createNew_MutedBannedPlayersStorage()
    {
        MutedBannedPlayersStorage mutedBannedPlayersStorageTemp = new MutedBannedPlayersStorage();

        mutedBannedPlayersStorage = mutedBannedPlayersStorageTemp;
        

        save_MutedBannedPlayersStorage_ToFile();
    }

    public MutedBannedPlayersStorage getMutedBannedPlayersStorage()
    {
        return mutedBannedPlayersStorage;
    }

    /// <summary>
    /// Sets the mute flag and end time on the player's entry, creating the entry when it is
    /// missing, and refreshes the stored name; an existing ban on the entry is left as it is. Each
    /// call saves and updates the UI.
    /// </summary>
    public void mutePlayer(ulong playerID, string playerName, DateTime dateTime_muteUntil)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            Debug.Log("[MutedBannedPlayersManager] mutePlayer(), editing existing entry " + playerID.ToString() + ", " + playerName);
            // Entry exist, edit it
            mutedBannedPlayerValue.playerName = playerName;
            mutedBannedPlayerValue.isMuted = true;
            mutedBannedPlayerValue.date_mutedUntil = dateTime_muteUntil;
        }
        else
        {
            Debug.Log("[MutedBannedPlayersManager] mutePlayer(), creating entry " + playerID.ToString() + ", " + playerName);
            // Entry doesn't exist, create one and add it
            MutedBannedPlayer newEntry = new MutedBannedPlayer();

            newEntry.playerName = playerName;
            newEntry.isMuted = true;
            newEntry.date_mutedUntil = dateTime_muteUntil;

            getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Add(playerID, newEntry);
        }

        save_MutedBannedPlayersStorage_ToFile();

        mutedBannedStatusChangedForPlayer(playerID);
    }

    /// <summary>
    /// Follows the same pattern as mutePlayer for the ban fields, and also adds the ID to the Steam
    /// lobby kick list, but only when a lobby object exists and this client is its host.
    /// </summary>
    public void banPlayer(ulong playerID, string playerName, DateTime dateTime_banUntil)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            Debug.Log("[MutedBannedPlayersManager] banPlayer(), editing existing entry " + playerID.ToString() + ", " + playerName);
            // Entry exist, edit it
            mutedBannedPlayerValue.playerName = playerName;
            mutedBannedPlayerValue.isBanned = true;
            mutedBannedPlayerValue.date_bannedUntil = dateTime_banUntil;
        }
        else
        {
            Debug.Log("[MutedBannedPlayersManager] banPlayer(), creating entry " + playerID.ToString() + ", " + playerName);
            // Entry doesn't exist, create one and add it
            MutedBannedPlayer newEntry = new MutedBannedPlayer();

            newEntry.playerName = playerName;
            newEntry.isBanned = true;
            newEntry.date_bannedUntil = dateTime_banUntil;

            getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Add(playerID, newEntry);
        }

        save_MutedBannedPlayersStorage_ToFile();



        // If joined in lobby and also host, add player to steam lobby data
        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null &&
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().isHost)
        {
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().addPlayer_to_KickList(playerID);
        }

        mutedBannedStatusChangedForPlayer(playerID);
    }

    /// <summary>
    /// Lists IDs whose entry is flagged banned without checking date_bannedUntil; expired bans only
    /// disappear when checkAll_MutedBannedPlayers_and_remove_outdated_entried runs.
    /// </summary>
    public List<ulong> getList_All_Banned_PlayerIDs()
    {
        List<ulong> nameList = new List<ulong>();

        foreach (KeyValuePair<ulong, MutedBannedPlayer> pair in getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers())
        {
            if (pair.Value.isBanned)
            {
                nameList.Add(pair.Key);
            }
        }

        return nameList;
    }

    /// <summary>
    /// Clears isMuted and removes the whole entry unless the player is still banned. Passing
    /// isSaveAfter false lets a bulk caller save once at the end; an unknown ID only logs, skipping
    /// both the save and the UI refresh.
    /// </summary>
    public void unMutePlayer(ulong playerID, bool isSaveAfter)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            mutedBannedPlayerValue.isMuted = false;
            if (!mutedBannedPlayerValue.isBanned)
            {
                Debug.Log("[MutedBannedPlayersManager] unMutePlayer(), removing entry " + playerID.ToString() + ", " + mutedBannedPlayerValue.playerName);
                // Entry exist, remove it
                getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Remove(playerID);
            }
            else
            {
                Debug.Log("[MutedBannedPlayersManager] unMutePlayer(), unmuting entry, but player is also banned. " + playerID.ToString() + ", " + mutedBannedPlayerValue.playerName);
            }

            if (isSaveAfter)
            {
                save_MutedBannedPlayersStorage_ToFile();
            }

            mutedBannedStatusChangedForPlayer(playerID);
        }
        else
        {
            Debug.Log("[MutedBannedPlayersManager] unMutePlayer(), ENTRY NOT FOUND " + playerID.ToString());
        }
    }

    /// <summary>
    /// Mirrors unMutePlayer for bans, and also removes the ID from the host's Steam lobby kick
    /// list.
    /// </summary>
    public void unBanPlayer(ulong playerID, bool isSaveAfter)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            mutedBannedPlayerValue.isBanned = false;
            if (!mutedBannedPlayerValue.isMuted)
            {
                Debug.Log("[MutedBannedPlayersManager] unBanPlayer(), removing entry " + playerID.ToString() + ", " + mutedBannedPlayerValue.playerName);
                // Entry exist, remove it
                getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Remove(playerID);
            }
            else
            {
                Debug.Log("[MutedBannedPlayersManager] unBanPlayer(), unbanning entry, but player is also muted. " + playerID.ToString() + ", " + mutedBannedPlayerValue.playerName);
            }

            if (isSaveAfter)
            {
                save_MutedBannedPlayersStorage_ToFile();
            }


            if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null &&
                    GameMaster.GM.getSteamManager().getSteamLobby_Heathen().isHost)
            {
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().removePlayer_from_KickList(playerID);
            }


            mutedBannedStatusChangedForPlayer(playerID);
        }
        else
        {
            Debug.Log("[MutedBannedPlayersManager] unBanPlayer(), ENTRY NOT FOUND playerID: " + playerID.ToString());
        }
    }

    public void unBan_all_Players()
    {
        Debug.Log("[MutedBannedPlayersManager] unBan_all_Players()");

        List<ulong> bannedPlayerIDS = new List<ulong>();

        // IDs are collected first because unBanPlayer may remove entries, and removing from a
        // Dictionary while enumerating it throws an InvalidOperationException.
        foreach (KeyValuePair<ulong, MutedBannedPlayer> pair in getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers())
        {
            if (pair.Value.isBanned)
            {
                bannedPlayerIDS.Add(pair.Key);
            }
        }

        // Returning here skips the save and the kick list clear when nobody is banned.
        if (bannedPlayerIDS.Count == 0)
        {
            // No banned players
            return;
        }

        for (int i = 0; i < bannedPlayerIDS.Count; i++)
        {
            unBanPlayer(bannedPlayerIDS[i], false);
        }

        // One save covers all the unbans above, since each was called with isSaveAfter false.
        save_MutedBannedPlayersStorage_ToFile();


        if (GameMaster.GM.getSteamManager().getSteamLobby_Heathen() != null &&
                GameMaster.GM.getSteamManager().getSteamLobby_Heathen().isHost)
        {
            // Clears the whole kick list after each ID has already been removed one by one inside
            // unBanPlayer.
            GameMaster.GM.getSteamManager().getSteamLobby_Heathen().clear_KickList();
        }
    }

    /// <summary>
    /// Uses the same collect-then-unmute pattern as unBan_all_Players, with no Steam kick list step
    /// because mutes do not touch the kick list.
    /// </summary>
    public void unMute_all_Players()
    {
        Debug.Log("[MutedBannedPlayersManager] unMute_all_Players()");

        List<ulong> mutedPlayerIDS = new List<ulong>();

        foreach (KeyValuePair<ulong, MutedBannedPlayer> pair in getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers())
        {
            if (pair.Value.isMuted)
            {
                mutedPlayerIDS.Add(pair.Key);
            }
        }

        if (mutedPlayerIDS.Count == 0)
        {
            // No muted players
            return;
        }

        for (int i = 0; i < mutedPlayerIDS.Count; i++)
        {
            unMutePlayer(mutedPlayerIDS[i], false);
        }

        save_MutedBannedPlayersStorage_ToFile();
    }

    /// <summary>
    /// Counts flags, not entries: with entries A muted, B banned and C both muted and banned, the
    /// result is (bannedPlayers 2, mutedPlayers 2).
    /// </summary>
    public (int bannedPlayers, int mutedPlayers) getNumberOfMutedAndBannedPlayers()
    {
        int bannedPlayersInt = 0;
        int mutedPlayersInt = 0;

        foreach (KeyValuePair<ulong, MutedBannedPlayer> pair in getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers())
        {
            if (pair.Value.isBanned)
            {
                bannedPlayersInt++;
            }

            if (pair.Value.isMuted)
            {
                mutedPlayersInt++;
            }
        }

        return (bannedPlayersInt, mutedPlayersInt);
    }

    /// <summary>
    /// Runs on every init. It clears flags whose end time has passed and clears both flags on the
    /// local Steam user's own entry. Entries left with neither flag are collected, removed after
    /// the loop, and the storage is saved. Times are compared with DateTime.Now, so local clock
    /// time is used.
    /// </summary>
    public void checkAll_MutedBannedPlayers_and_remove_outdated_entried()
    {
        Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried");

        List<ulong> listOfPlayerIDsToRemoveDueToNotBannedOrMuted = new List<ulong>();


        foreach (KeyValuePair<ulong, MutedBannedPlayer> pair in getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers())
        {
            Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried player: " + pair.Key + ", " + pair.Value.playerName + ", isMuted: " + pair.Value.isMuted + ", isBanned: " + pair.Value.isBanned);


            // The local user's own ID never keeps a mute or ban; both flags are cleared so the
            // entry is removed below.
            if (pair.Key == Steamworks.SteamUser.GetSteamID().m_SteamID)
            {
                Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried, unmuting and umbanning player: " + pair.Key + ", " + pair.Value.playerName + ". PLAYER IS SELF");

                pair.Value.isMuted = false;
                pair.Value.isBanned = false;
            }


            if (pair.Value.isMuted)
            {
                // An end time equal to now is not yet expired; only a current time strictly later
                // than the end time clears the flag.
                if (DateTime.Now > pair.Value.date_mutedUntil)
                {
                    Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried, unmuting player: " + pair.Key + ", " + pair.Value.playerName);

                    pair.Value.isMuted = false;
                }
            }

            if (pair.Value.isBanned)
            {
                if (DateTime.Now > pair.Value.date_bannedUntil)
                {
                    Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried, unbanning player: " + pair.Key + ", " + pair.Value.playerName);

                    pair.Value.isBanned = false;
                }
            }


            if (!pair.Value.isMuted && !pair.Value.isBanned)
            {
                Debug.Log("[MutedBannedPlayersManager] checkAll_MutedBannedPlayers_and_remove_outdated_entried, player unmuted and unbanned, adding entry for removal: " + pair.Key + ", " + pair.Value.playerName);

                listOfPlayerIDsToRemoveDueToNotBannedOrMuted.Add(pair.Key);
            }
        }

        // Removal happens after the foreach because changing the dictionary during its enumeration
        // would throw.
        for (int i = 0; i < listOfPlayerIDsToRemoveDueToNotBannedOrMuted.Count; i++)
        {
            getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().Remove(listOfPlayerIDsToRemoveDueToNotBannedOrMuted[i]);
        }


        // Saves even when nothing changed, so each init rewrites the file.
        save_MutedBannedPlayersStorage_ToFile();
    }

    /// <summary>
    /// Reads only the flag, so a mute whose end time has passed still counts until the next
    /// cleanup.
    /// </summary>
    public bool isPlayerMuted(ulong playerID)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            if (mutedBannedPlayerValue.isMuted)
            {
                return true;
            }
        }

        return false;
    }

    public bool isPlayerBanned(ulong playerID)
    {
        if (getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers().TryGetValue(playerID, out MutedBannedPlayer mutedBannedPlayerValue))
        {
            if (mutedBannedPlayerValue.isBanned)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Pushes the player's current mute state to whichever UI the active scene shows: the lobby
    /// player list entry for that ID, or in the multiplayer game scene the player's scoreboard
    /// card. Other scenes are left untouched, and ban state is not shown here.
    /// </summary>
    public void mutedBannedStatusChangedForPlayer(ulong playerID)
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerLobby)
        {
            if (GameMaster.GM.getMultiplayerLobbyManager() != null &&
                GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() != null)
            {
                if (GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject().TryGetValue(playerID, out MultiplayerLobby_PlayerList_PlayerObject value))
                {
                    value.setMuted(isPlayerMuted(playerID));
                }
            }
        }
        else if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().playerManager != null)
            {
                for (int i = 0; i < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; i++)
                {
                    if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getSyncVar_playerID() == playerID)
                    {
                        // A player with a scoreboard card is updated there and the search stops;
                        // otherwise the unassigned-player object, if any, is updated and the loop
                        // keeps scanning the remaining players.
                        if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getScoreboard_playerCard() != null)
                        {
                            GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getScoreboard_playerCard().setPlayerMuted(isPlayerMuted(playerID));
                            return;
                        }
                        else if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getScoreboard_UnassignedPlayerObject() != null)
                        {
                            GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getScoreboard_UnassignedPlayerObject().setPlayerMuted(isPlayerMuted(playerID));
                        }
                    }
                }
            }
        }
    }
}

// Restricts what the storage file may deserialize to the storage's own data types
sealed class MutedBannedPlayersStorageBinder : System.Runtime.Serialization.SerializationBinder
{
    /// <summary>
    /// Resolves the type from the stream's assembly and type names, and throws for any type that
    /// fails to resolve or fails isAllowedType, which aborts the whole Deserialize call.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !isAllowedType(type))
        {
            throw new System.Runtime.Serialization.SerializationException("Type not allowed in MutedBannedPlayersStorage: " + typeName);
        }
        return type;
    }

    /// <summary>
    /// Works as a recursive allow-list. Arrays are judged by their element type, and primitives,
    /// enums, string, DateTime and TimeSpan pass, as does any type from the storage class's
    /// assembly. Generics pass only as Dictionary, KeyValuePair, List or the equality comparer
    /// named below, with every type argument allowed. Example: Dictionary&lt;ulong, T&gt; passes
    /// when T is from this assembly, while Dictionary&lt;string, object&gt; fails on object.
    /// </summary>
    static bool isAllowedType(Type type)
    {
        if (type.IsArray)
        {
            return isAllowedType(type.GetElementType());
        }

        if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(TimeSpan))
        {
            return true;
        }

        if (type.Assembly == typeof(MutedBannedPlayersStorage).Assembly)
        {
            return true;
        }

        if (type.IsGenericType)
        {
            Type definition = type.GetGenericTypeDefinition();
            // The comparer is matched by name because the generic equality comparer type is not
            // public, and a serialized Dictionary carries its comparer, such as the one for ulong
            // keys.
            if (definition != typeof(Dictionary<,>) && definition != typeof(KeyValuePair<,>) && definition != typeof(List<>) &&
                definition.FullName != "System.Collections.Generic.GenericEqualityComparer`1")
            {
                return false;
            }

            foreach (Type argument in type.GetGenericArguments())
            {
                if (!isAllowedType(argument))
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }
}

[Serializable]
public class MutedBannedPlayersStorage
{
    /// <summary>
    /// Created empty by the constructor; BinaryFormatter restores fields without running
    /// constructors, so a loaded storage gets its dictionary from the file.
    /// </summary>
    Dictionary<ulong, MutedBannedPlayer> dictionary_MutedBannedPlayers;


    public MutedBannedPlayersStorage()
    {
        dictionary_MutedBannedPlayers = new Dictionary<ulong, MutedBannedPlayer>();
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy; the manager edits it in place and then saves
    /// the whole storage.
    /// </summary>
    public Dictionary<ulong, MutedBannedPlayer> getDictionary_MutedBannedPlayers()
    {
        return dictionary_MutedBannedPlayers;
    }
}
