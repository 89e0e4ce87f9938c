/*
 * Schedules powerup capture areas from the server and shows the timing on every client through
 * Mirror. Areas register through add_ItemPickupCaptureArea_to_list; the first batch comes from a
 * temporary list held by the game objective manager. This manager then calls each area's update
 * and fixedUpdate. In each FixedUpdate the time since the last activation, or since game start, is
 * worked out from NetworkTime. Before the next spawn, the server picks a random group and
 * announces it by RPC so those areas can be highlighted. Once the first-spawn delay or the spawn
 * interval has passed, it activates every area in that group with a random powerup. Countdown
 * integers for the item pickup UI are refreshed on both sides.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;

public class ItemPickupManager : NetworkBehaviour
{

    


    /// <summary>
    /// Every registered area; their per-frame and fixed-step ticks come from this manager.
    /// </summary>
    List<ItemPickupCaptureArea> list_itemPickupCaptureArea;




    /// <summary>
    /// NetworkTime of the last activation. 0 means none yet, so elapsed time is measured from game
    /// start instead. The hook resets the activation countdown.
    /// </summary>
    [SyncVar(hook = nameof(hook_gameTime_last_ItemPickup_activation_changed))] double syncVar_gameTime_last_ItemPickup_activation;
    [SyncVar] bool syncVar_has_activated_itemPickupAreas_first_time_after_game_starts; //this is to keep track of the wait time before the first item pickup appears
    /// <summary>
    /// Seconds since the last activation, or since game start before the first one; recomputed each
    /// FixedUpdate.
    /// </summary>
    float time_elapsed_since_last_activation;
    /// <summary>
    /// Whole-second copies of the countdowns; the UI is refreshed only when one of these integers
    /// changes.
    /// </summary>
    int int_time_until_nextItemPickupActivation_UI_text;
    int int_time_until_itemPickupDeactivation_UI_text;
    /// <summary>
    /// Group chosen for the next activation; set to
    /// FinalSettings.ITEM_PICKUP_AREA_GROUP_NUMBER_NONE right after each activation.
    /// </summary>
    [SyncVar] byte syncVar_itemPickupArea_groupNumber_to_activate_next;

    /// <summary>
    /// Distinct group numbers of registered areas; filled only on the server, where the random
    /// choice is made.
    /// </summary>
    List<byte> list_powerupArea_groupNumbers;

    /// <summary>
    /// Seconds left until the next activation. It can go below zero between ticks.
    /// </summary>
    float time_until_next_powerUp_spawning;

    /// <summary>
    /// Server-side latch so the next group is picked once per cycle; cleared in
    /// activateItemPickupCaptureAreas.
    /// </summary>
    bool hasSet_next_itemPickupArea_groupNumber_to_activate;



    void Awake()
    {
        // Created in Awake so registrations made from OnStartClient or from the objective manager
        // find the lists ready.
        list_itemPickupCaptureArea = new List<ItemPickupCaptureArea>();
        list_powerupArea_groupNumbers = new List<byte>();
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        // The server registers itself with the objective manager.
        GameMaster.GM.getGameManager().gameObjectiveManager.setItemPickupManager(this);
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        // On a host the server callback has already registered this manager, so only pure clients
        // do it here.
        if(!NetworkServer.active){
            GameMaster.GM.getGameManager().gameObjectiveManager.setItemPickupManager(this);
        }

        // Picks up areas that were spawned before this manager existed.
        fetch_and_remove_ItemPickupCaptureAreas_from_temporary_list_when_set_up();

        // Seeds the activation countdown for a client that joins mid-game: the full interval if a
        // spawn has already happened, otherwise the first-spawn delay. The per-tick update
        // corrects it once the game has started.
        if(syncVar_has_activated_itemPickupAreas_first_time_after_game_starts){
            setInt_time_until_nextItemPickupActivation_UI_text(GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value);
        } else {
            setInt_time_until_nextItemPickupActivation_UI_text(GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.first_powerup_spawn_time.value);
        }


    }

    void Update()
    {
        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){
            list_itemPickupCaptureArea[i].update();
        }
    }


    void FixedUpdate(){
        // Nothing to time without areas. This also means the server's group list is never empty
        // when set_random_itemPickupArea_groupNumber_to_activate_next runs, because each server
        // registration adds its group.
        if(list_itemPickupCaptureArea.Count == 0) return;

        // Order matters: elapsed time first, then time remaining, then the server's decisions, so
        // every step in this tick uses the same values.
        update_time_elapsed_since_last_activation();

        updateTimeUntilNextPowerUpSpawning();

        // Only the server decides activations and groups; clients follow the SyncVars and the RPC.
        if(NetworkServer.active){
            update_should_activate_item_pickup_areas();

            check_if_server_need_to_set_next_itemPickupArea_groupNumber_to_activate();
        } else {
            
        }


        // Areas tick after the server's decisions, so they see any activation made in this same
        // step.
        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){
            list_itemPickupCaptureArea[i].fixedUpdate();
        }


        update_time_until_nextItemPickupActivation_UI_text();
        update_time_until_itemPickupDeactivation_UI_text();

    }


    [Server]
    /* This function pre-determines what group of item areas need to be activated during the next powerup spawning event 
    (this is so the players have a chance to see what areas that needs to be activated, which would be in the time range between
    the powerups) */
    public void check_if_server_need_to_set_next_itemPickupArea_groupNumber_to_activate(){
        // No group decisions before the game starts or after it ends.
        if(!GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted() || GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()){
            return;
        }

        if(!hasSet_next_itemPickupArea_groupNumber_to_activate){
            // Example: with interval 30 s and decision time 10 s, the group is picked on the first
            // tick where 10 s or less remain, about 20 s after the last activation.
            if(time_until_next_powerUp_spawning <= GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.time_to_decide_itemPickupAreaGroups_before_they_go_active){
                set_random_itemPickupArea_groupNumber_to_activate_next();
                hasSet_next_itemPickupArea_groupNumber_to_activate = true;
                
            } else if(time_elapsed_since_last_activation == 0) {
                setItemPickupArea_groupNumber_to_activate_next(FinalSettings.ITEM_PICKUP_AREA_GROUP_NUMBER_NONE);
            }

        }
    }


    public void update_time_elapsed_since_last_activation(){
        if(GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted()){
            // No activation has happened yet, so the first spawn is timed from game start.
            if(syncVar_gameTime_last_ItemPickup_activation == 0){
            time_elapsed_since_last_activation = (float)(NetworkTime.time - GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_gameTime_gameStarted());
            } else {
                // Example: last activation at 100.0, NetworkTime 112.5 gives 12.5 s elapsed.
                time_elapsed_since_last_activation = (float)(NetworkTime.time - syncVar_gameTime_last_ItemPickup_activation);
            }
        }
    }


    [Server]
    public void update_should_activate_item_pickup_areas(){
        if(!GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted() || GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded()){
            return;
        }



        if(!syncVar_has_activated_itemPickupAreas_first_time_after_game_starts){
            // The first spawn waits first_powerup_spawn_time seconds after game start.
            if(time_elapsed_since_last_activation >= GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.first_powerup_spawn_time.value){
                // Set before activating so that updateTimeUntilNextPowerUpSpawning inside
                // activateItemPickupCaptureAreas already uses the regular interval.
                syncVar_has_activated_itemPickupAreas_first_time_after_game_starts = true;

                activateItemPickupCaptureAreas();

            }

        } else {


            // After the first spawn, activations repeat every powerup_spawn_interval seconds.
            if(time_elapsed_since_last_activation >= GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value) {

                activateItemPickupCaptureAreas();

            }

        }

    }

    [Server]
    public void activateItemPickupCaptureAreas(){
        // Reset first so the countdown recomputed next is the full interval.
        time_elapsed_since_last_activation = 0;

        updateTimeUntilNextPowerUpSpawning();



        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){

            // Only areas in the announced group are activated; with the NONE group, an area is
            // activated only if its own group number equals NONE.
            if(list_itemPickupCaptureArea[i].getItemPickupArea_groupNumber() == getSyncVar_ItemPickupArea_groupNumber_to_activate_next()){

                // Random.Range with int arguments excludes the upper bound, so every index is
                // valid; each matching area rolls its own powerup.
                byte itemID = GameMaster.GM.getGameManager().list_weapons_that_are_powerups[UnityEngine.Random.Range(0, GameMaster.GM.getGameManager().list_weapons_that_are_powerups.Count)];
                Debug.Log("activateItemPickupCaptureAreas, itemID: " + itemID);

                // The area stays active for one spawn interval.
                list_itemPickupCaptureArea[i].setActive(true, itemID, GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value);


            }

        }

        // Allows a group to be picked for the next cycle.
        hasSet_next_itemPickupArea_groupNumber_to_activate = false;

        // Assigned last; the SyncVar carries the time to clients, and elapsed time is measured
        // from it from the next tick on.
        syncVar_gameTime_last_ItemPickup_activation = NetworkTime.time;

    }

    public void hook_gameTime_last_ItemPickup_activation_changed(double old_value, double new_value){
        // Any new activation time restarts the displayed countdown at the full interval.
        setInt_time_until_nextItemPickupActivation_UI_text(GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value);
    }

    /// <summary>
    /// Runs on every connected client.
    /// </summary>
    [Server][ClientRpc]
    public void Rpc_set_powerupArea_groupNumber_to_activate_next(byte new_value){
            Debug.Log("Rpc_set_powerupArea_groupNumber_to_activate_next: " + new_value);

        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){

            // Every area is set true or false, so areas from the previous group lose their
            // highlight; the NONE value clears every area whose group differs from it.
            if(list_itemPickupCaptureArea[i].getItemPickupArea_groupNumber() == new_value){

                list_itemPickupCaptureArea[i].setIsItemPickupArea_to_activate_next(true);
            
            } else {

                list_itemPickupCaptureArea[i].setIsItemPickupArea_to_activate_next(false);

            }

        }
    }



    public void updateTimeUntilNextPowerUpSpawning(){
        if(!syncVar_has_activated_itemPickupAreas_first_time_after_game_starts){
            // Example: first spawn at 20 s with 5 s elapsed gives 15 s left.
            time_until_next_powerUp_spawning = GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.first_powerup_spawn_time.value - time_elapsed_since_last_activation;
        } else {
            time_until_next_powerUp_spawning = GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value - time_elapsed_since_last_activation;
        }
    }


    public void update_time_until_nextItemPickupActivation_UI_text(){
        // Runs only where the item pickup UI exists.
        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI() != null){ //update UI one client only

            // The int cast truncates toward zero, so 14.7 gives 14 and -0.5 gives 0.
            if((int)time_until_next_powerUp_spawning != int_time_until_nextItemPickupActivation_UI_text){
                setInt_time_until_nextItemPickupActivation_UI_text((int)time_until_next_powerUp_spawning);
            } 

        }
    }
    public void setInt_time_until_nextItemPickupActivation_UI_text(int int_time_until_nextItemPickupActivation_UI_text){
        this.int_time_until_nextItemPickupActivation_UI_text = int_time_until_nextItemPickupActivation_UI_text;
        // The activation countdown never shows below 0.
        if(this.int_time_until_nextItemPickupActivation_UI_text < 0) this.int_time_until_nextItemPickupActivation_UI_text = 0;

        if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI() != null){
            // The same UI refresh method is used for both countdowns.
            GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI().update_time_until_itemPickupActivation_Text();
        }
    }

    public void update_time_until_itemPickupDeactivation_UI_text(){
        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI() != null){ //update UI one client only

            // Example: with interval 30, updates stop once elapsed passes 32. Elapsed 31.5 gives
            // (int)(-1.5) = -1, and elapsed 32 gives -2, which the setter clamps to -1.
            if(time_elapsed_since_last_activation <= GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value + 2){
                if((int)(GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value - time_elapsed_since_last_activation) != int_time_until_itemPickupDeactivation_UI_text){
                    setInt_time_until_itemPickupDeactivation_UI_text((int)(GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.powerup_spawn_interval.value - time_elapsed_since_last_activation));
                }
            }
            

        }
    }
    public void setInt_time_until_itemPickupDeactivation_UI_text(int int_time_until_itemPickupDeactivation_UI_text){
        this.int_time_until_itemPickupDeactivation_UI_text = int_time_until_itemPickupDeactivation_UI_text;
        // The deactivation countdown never goes below -1.
        if(this.int_time_until_itemPickupDeactivation_UI_text < -1) this.int_time_until_itemPickupDeactivation_UI_text = -1;
        
        if(GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI() != null){
            GameMaster.GM.getGameManager().inGameUIManager.getItemPickupUI().update_time_until_itemPickupActivation_Text();
        }
    }

    public void fetch_and_remove_ItemPickupCaptureAreas_from_temporary_list_when_set_up(){
        Debug.Log("[ItemPickupManager] fetch_and_remove_ItemPickupCaptureAreas_from_temporary_list_when_set_up. Count: " + GameMaster.GM.getGameManager().gameObjectiveManager.getList_ItemPickupCaptureAreas_temporary_until_ItemPickupCaptureAreaManager_has_set_up().Count);

        // Moves every area that registered before this manager existed.
        for(int i = 0; i < GameMaster.GM.getGameManager().gameObjectiveManager.getList_ItemPickupCaptureAreas_temporary_until_ItemPickupCaptureAreaManager_has_set_up().Count; i++){
            add_ItemPickupCaptureArea_to_list(GameMaster.GM.getGameManager().gameObjectiveManager.getList_ItemPickupCaptureAreas_temporary_until_ItemPickupCaptureAreaManager_has_set_up()[i]);
        }

        // Emptied so no area is added twice.
        GameMaster.GM.getGameManager().gameObjectiveManager.getList_ItemPickupCaptureAreas_temporary_until_ItemPickupCaptureAreaManager_has_set_up().Clear();

    }

    public void add_ItemPickupCaptureArea_to_list(ItemPickupCaptureArea itemPickupCaptureArea){

        list_itemPickupCaptureArea.Add(itemPickupCaptureArea);
        // Gives the area a link back to this manager.
        itemPickupCaptureArea.setItemPickupManager(this);


        if(NetworkServer.active){
            // Keeps each group once, so the random pick weighs all groups equally, whatever number
            // of areas each one has.
            if(!list_powerupArea_groupNumbers.Contains(itemPickupCaptureArea.getItemPickupArea_groupNumber())){
                Debug.Log("[ItemPickupManager] list_powerupArea_groupNumbers ADD: " + itemPickupCaptureArea.getItemPickupArea_groupNumber());
                list_powerupArea_groupNumbers.Add(itemPickupCaptureArea.getItemPickupArea_groupNumber());
            }
        }
    }

    public void check_list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup_for_all_areas(){
        Debug.Log("[ItemPickupManager] check_list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup_for_all_areas()");
        for(int i = 0; i < list_itemPickupCaptureArea.Count; i ++){
            // Repeats the carried-item check for every registered area.
            list_itemPickupCaptureArea[i].check_list_shipFixture_Engines_in_capturing_area_player_already_carrying_itemPickup();
        }
    }



    //getters and setters
    public int getInt_time_until_nextItemPickupActivation_UI_text(){
        return int_time_until_nextItemPickupActivation_UI_text;
    }
    public int getInt_time_until_itemPickupDeactivation_UI_text(){
        return int_time_until_itemPickupDeactivation_UI_text;
    }
    public bool getIsOneOrMoreIteamPickupAreasActive(){
        // True as soon as any area reports itself active.
        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){
            if(list_itemPickupCaptureArea[i].getSyncVar_isAreaActive()){
                return true;
            }
        }
        return false;
    }

    [Server]
    public void setItemPickupArea_groupNumber_to_activate_next(byte itemPickupArea_groupNumber_to_activate_next){
        // The SyncVar keeps the value for later reads, and the RPC makes connected clients update
        // their highlights now.
        syncVar_itemPickupArea_groupNumber_to_activate_next = itemPickupArea_groupNumber_to_activate_next;

        Debug.Log("[ItemPickupManager] setItemPickupArea_groupNumber_to_activate_next: " + itemPickupArea_groupNumber_to_activate_next);

        Rpc_set_powerupArea_groupNumber_to_activate_next(syncVar_itemPickupArea_groupNumber_to_activate_next);
    }

    public byte getSyncVar_ItemPickupArea_groupNumber_to_activate_next(){
        return syncVar_itemPickupArea_groupNumber_to_activate_next;
    }

    public void set_random_itemPickupArea_groupNumber_to_activate_next(){
        // Uniform over the distinct groups; the upper bound of Random.Range is exclusive.
        byte itemPickupArea_groupNumber_to_activate_next = list_powerupArea_groupNumbers[UnityEngine.Random.Range(0, list_powerupArea_groupNumbers.Count)];
        setItemPickupArea_groupNumber_to_activate_next(itemPickupArea_groupNumber_to_activate_next);
    }

    public List<ItemPickupCaptureArea> getList_itemPickupCaptureArea(){
        // Returns the live list itself, so changes made by the caller affect this manager.
        return list_itemPickupCaptureArea;
    }

    public float getTime_until_next_powerUp_spawning(){
        // Can be negative just before an activation.
        return time_until_next_powerUp_spawning;
    }

    public void remove_Engine_from_all_CapturePoints(ShipFixture_Engine shipFixture_Engine){
        for(int i = 0; i < list_itemPickupCaptureArea.Count; i++){
            // Removes the engine from every area's list.
            list_itemPickupCaptureArea[i].removeShipFixture_Engine_from_list(shipFixture_Engine);
        }
    }
}
