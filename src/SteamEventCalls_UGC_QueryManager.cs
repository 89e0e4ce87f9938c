/*
 * Logs the events of a Steam Workshop query: how many items came back, that a query was prepared,
 * and that a result was updated. Nothing is stored, so the handlers can fire in any order.
 */
using UnityEngine;

using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.Events;
using System.Collections.Generic;

public class SteamEventCalls_UGC_QueryManager : MonoBehaviour
{
    public void OnResultsReturned(List<WorkshopItem> list)
    {
        Debug.Log("[SteamEventCalls_UserGeneratedContentQueryManager] SteamEventCalls_UGC_QueryManager - OnResultsReturned() list.Count: " + list.Count);
    }

    public void OnQueryPrepared(UgcQuery query)
    {
        Debug.Log("[SteamEventCalls_UserGeneratedContentQueryManager] SteamEventCalls_UGC_QueryManager - OnQueryPrepared()");
    }

    public void OnResultUpdated()
    {
        Debug.Log("[SteamEventCalls_UserGeneratedContentQueryManager] SteamEventCalls_UGC_QueryManager - OnResultUpdated()");
    }
}
