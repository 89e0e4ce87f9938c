/*
 * Registers this object with the terrain manager as its ship-area start position, retrying from
 * Start through a coroutine once per fixed update until the map and terrain managers exist. While
 * it waits, its transform stays in the GameMaster's not-finished-setting-up list, and it leaves
 * that list once registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateShipAreaStartPosition : MonoBehaviour
{
    private bool hasAddedSelfToTerrainManager = false;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Coroutine_addSelfToTerrainManager());
    }

    private IEnumerator Coroutine_addSelfToTerrainManager() {
        while (!hasAddedSelfToTerrainManager) {
            if (GameMaster.GM.getMapManager() != null && GameMaster.GM.getMapManager().getTerrainManager() != null) { // have to add manually
                GameMaster.GM.getMapManager().getTerrainManager().setCreateShipAreaStartPosition(this);

                hasAddedSelfToTerrainManager = true;
                if (GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Remove(transform);
            }

            if (!hasAddedSelfToTerrainManager) {
                // The Contains check keeps the transform from being added twice across retries.
                if (!GameMaster.GM.getList_transforms_not_finished_setting_up().Contains(transform)) GameMaster.GM.getList_transforms_not_finished_setting_up().Add(transform);
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
