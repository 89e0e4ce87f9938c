/*
 * Builds and keeps the rows of the Steam server list. Each lobby gets an entry prefab under
 * _content, kept only if its init succeeds. Entries live both in a list for ordered iteration and
 * in a dictionary keyed by lobby id. The paired add and remove methods keep the two in step.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using Steamworks;

public class ServerListCanvas_Steam : MonoBehaviour
{
    [Tooltip("Transform to spawn entries under.")]
    [SerializeField] Transform _content;
    [Tooltip("Prefab to spawn for a server entry.")]
    [SerializeField] ServerDetailsEntry_Steam _entryPrefab;
    List<ServerDetailsEntry_Steam> list_entries = new List<ServerDetailsEntry_Steam>();
    /// <summary>
    /// Keyed by raw Steam lobby id; holds the same entries as list_entries.
    /// </summary>
    Dictionary<ulong, ServerDetailsEntry_Steam> dictionary_entries = new Dictionary<ulong, ServerDetailsEntry_Steam>();
    
    void Start()
    {
    }

    void Update()
    {
    }
    
    private void DestroyEntries()
    {
        for(int i=0;i<list_entries.Count;i++)
            Destroy(list_entries[i].gameObject);
        list_entries.Clear();
    }
    
    public void addEntryToListAndDictionary(ServerDetailsEntry_Steam entry){
        list_entries.Add(entry);

        // Each lobby id may be added once, since Dictionary.Add throws on a duplicate key.
        dictionary_entries.Add(entry.getLobbyID(), entry);
    }
    public void destroy_and_removeEntryFromListAndDictionary(ulong lobbyId){
        for(int i=0;i<list_entries.Count;i++)
        {
            if(list_entries[i].getLobbyID()==lobbyId)
            {
                Destroy(list_entries[i].gameObject);
                list_entries.RemoveAt(i);
                // Only the first row with this id is destroyed; Remove on the dictionary does
                // nothing if the id is absent.
                break;
            }
        }
        dictionary_entries.Remove(lobbyId);
    }
    

    public void createServerListPrefabsFromList(List<LobbyData> list_lobbies){
        for(int i=0;i<list_lobbies.Count; i++)
        {
            Debug.Log("Creating lobby: " + list_lobbies[i].SteamId.m_SteamID.ToString() );
            ServerDetailsEntry_Steam entry = Instantiate(_entryPrefab, _content);
            // A false init, such as for a lobby that banned the local user, destroys the fresh row
            // instead of listing it.
            if(entry.init(list_lobbies[i]) == true){
                addEntryToListAndDictionary(entry);
            }else{
                Destroy(entry.gameObject);
            }
        }
    }

    public void updateLobbyData(LobbyData lobby){
        ulong lobbyId = lobby.SteamId.m_SteamID;
        
        for(int i=0;i<list_entries.Count;i++)
        {
            if(list_entries[i].getLobbyID()==lobbyId)
            {
                // Re-running init refills every field of the existing row from the new lobby data.
                list_entries[i].init(lobby);
            }
        }
    }
    

    public void updateAllEntriesPing(){
        for(int i=0;i<list_entries.Count;i++){
            // Recomputes each row's ping from its lobby's stored ping location.
            list_entries[i].setPing();
        }
    }




    /// <summary>
    /// Returns the live list and dictionary, so callers see and change this canvas's own state.
    /// </summary>
    public List<ServerDetailsEntry_Steam> getList_entries(){
        return list_entries;
    }

    public Dictionary<ulong, ServerDetailsEntry_Steam> getDictionary_entries(){
        return dictionary_entries;
    }
}
