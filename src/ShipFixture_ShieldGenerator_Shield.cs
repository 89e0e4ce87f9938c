/*
 * Keeps the health, break, repair and recharge state of a ship's shield-generator bubble and its
 * circular EdgeCollider2D. Setup runs in two steps, each skipped when shields are disabled in the
 * game settings: first the collider and glow are sized, then the team layer, health, timings and
 * colors are set. On the server, damageShield changes health and passes the percentage and hit
 * angle to the ship's networked systems. setShieldValuesFromPacket rebuilds health from a received
 * percentage. A break is deferred through a flag to the next update call, which also runs the
 * downtime and the charge-by-charge recharge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.Serialization;

public class ShipFixture_ShieldGenerator_Shield : MonoBehaviour
{

    public GameObject prefab_ShieldGeneratorShield_ShieldVisual;

    [SerializeField] public ShipFixture_ShieldGenerator shieldGeneratorFixture;
    [SerializeField] public ShieldGeneratorShield_ShieldVisual shieldVisuals;
    

    public EdgeCollider2D edgeCollider;
    
    public bool isShieldActive = true;
    public bool isShieldBroken = false;
    /// <summary>
    /// Set on every hit and cleared once shield_time_elapsed_since_taken_damage reaches
    /// recharge_waitTimeAfterTakingDamage; recharge waits while it is set.
    /// </summary>
    public bool is_shield_recharge_on_cooldown_after_taking_damage = false;
    public bool isShieldRecharging = false;
    /// <summary>
    /// Goes false whenever health drops below max, and back to true only when a charge fills the
    /// shield; recharge runs only while it is false.
    /// </summary>
    public bool isShieldFullHealth = true;
    /// <summary>
    /// While set, updateShieldRepairAndRecharge returns first, so all timers stop and even a queued
    /// break waits.
    /// </summary>
    private bool is_prevent_shield_from_repairing_and_recharging_health = false;

    public float radius;
    public int max_health;
    public float recharge_waitTimeAfterTakingDamage;
    public float recharge_timeToRepairShieldAfterBreaking;
    public float rechargeTime;
    public int recharge_number_of_charges_to_full_hp;

    public uint recharge_health_per_charge;

    public float shield_current_health;
    public float shield_time_elapsed_since_shield_broke;
    public float shield_time_elapsed_since_taken_damage;
    public float shield_time_elapsed_recharge;

    /// <summary>
    /// Ranges 0..100; the visual reads it every frame for its smoothing.
    /// </summary>
    public float shieldHealthPercentage;



    /// <summary>
    /// Set when health reaches 0 and consumed by the next updateShieldRepairAndRecharge, which then
    /// calls setBreakShield(true).
    /// </summary>
    private bool isBreakShieldThisFixedUpdate;
    
    void Awake(){
        edgeCollider = this.gameObject.GetComponent<EdgeCollider2D>();
    }

    public void Set_Up_After_Receiving_ServerSettings(){

        // With shields disabled, the radius and the collider points are left unchanged.
        if(!GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields){
            return;
        }
        radius = GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_shield_radius;
        generateCircleShaped_EdgeCollider(new Vector2(0,0), radius, GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_shield_numberOfFixtureCorners);
        shieldVisuals.Set_Up_After_Receiving_ServerSettings();
    }

    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set(){

        if (!GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields)
        {
            return;
        }


        int setLayer = -1;

        if(shieldGeneratorFixture.shipFixture.shipBody.ship.player.getTeamNumber() == FinalSettings.team1Number)
        {
            setLayer = FinalSettings.layer_Team1_Shield;
        }
        else if(shieldGeneratorFixture.shipFixture.shipBody.ship.player.getTeamNumber() == FinalSettings.team2Number)
        {
            setLayer = FinalSettings.layer_Team2_Shield;
        }
        else {
            Debug.Log("[ERROR] [ShipFixture_ShieldGenerator_Shield] - cant assign shield layer");
        }

        this.gameObject.layer = setLayer;

        // Settings come before colors because setAlphaAndColorSettings reads max_health.
        setShieldSettings();
        shieldVisuals.setAlphaAndColorSettings();

        

        // setBreakShield(false) only clears isShieldBroken, so the collider is re-enabled here
        // explicitly.
        if(shield_current_health > 0){
            setBreakShield(false);
            edgeCollider.enabled = true;
        }

    }





    public void setShieldSettings(){

        if(shieldGeneratorFixture.shipFixture.shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER)
        {

            if(shieldGeneratorFixture.shipFixture.shipBody.ship.player.Get_BOT_Entity_Type() == pelverio.ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                // Drones take the configured health times their difficulty multiplier, truncated
                // to an int: 100 × 1.5 gives 150.
                max_health = (int)(GameSettingsManager.getCurrentGameSettings().settings_Bots.bot_drone_energy_shield_health.value * pelverio.Static_Bot_Settings.Get_Bot_Difficulty_Settings(shieldGeneratorFixture.shipFixture.shipBody.ship.player.Get_BOT_Difficulty_Setting()).bot_drone_shield_generator_health_multiplier);
            }

        }else{
            max_health = GameSettingsManager.getCurrentGameSettings().settings_Ship.shield_generator_shield_max_health.value;
        }

        

        recharge_waitTimeAfterTakingDamage = GameSettingsManager.getCurrentGameSettings().settings_Ship.shield_generator_shield_downtime_after_taking_damage.value;
        recharge_timeToRepairShieldAfterBreaking = GameSettingsManager.getCurrentGameSettings().settings_Ship.shield_generator_shield_downtime_when_breaking.value;
        rechargeTime = GameSettingsManager.getCurrentGameSettings().settings_Ship.shield_generator_shield_recharge_time.value;
        
        recharge_number_of_charges_to_full_hp = GameSettingsManager.getCurrentGameSettings().settings_Ship.shield_generator_shield_number_of_recharges_to_full_health.value;
        // This is integer division: max 100 with 3 charges gives 33 per charge, so a refill from 0
        // takes 4 charges, the last one clamped at 100.
        recharge_health_per_charge = (uint)(max_health/recharge_number_of_charges_to_full_hp);
        


        shield_current_health =  max_health;
        setShieldHealthPercentage();

    }    

    public void update(){
        updateShieldRepairAndRecharge();
    }

    public void updateShieldRepairAndRecharge(){
        if(is_prevent_shield_from_repairing_and_recharging_health){
            
            return;
        }
        
        if(isBreakShieldThisFixedUpdate){
            
            setBreakShield(true);
            isBreakShieldThisFixedUpdate = false;
        }

        if(is_shield_recharge_on_cooldown_after_taking_damage){
            
            shield_time_elapsed_since_taken_damage += Time.deltaTime;
            if(shield_time_elapsed_since_taken_damage >= recharge_waitTimeAfterTakingDamage){
                is_shield_recharge_on_cooldown_after_taking_damage = false;
            }
        }

        if(isShieldBroken){
            shield_time_elapsed_since_shield_broke += Time.deltaTime;
            // After the downtime only isShieldBroken is cleared, while health stays 0 and
            // isShieldFullHealth stays false. Once the cooldown has ended the recharge branch
            // runs. Its first charge calls rechargeShieldHealth, which plays the shield-up sound
            // and re-enables the collider and visuals.
            if(shield_time_elapsed_since_shield_broke >= recharge_timeToRepairShieldAfterBreaking){
                Debug.Log("aaa updateShieldRepairAndRecharge");
                setBreakShield(false);
            }
        }else if(!isShieldFullHealth && !is_shield_recharge_on_cooldown_after_taking_damage){
            
            isShieldRecharging = true;
            shield_time_elapsed_recharge += Time.deltaTime;
            // A charge lands each time rechargeTime accumulates. With 1 s and 33 per charge,
            // health goes from 0 to 99 after 3 s and to 100 after 4 s.
            if(shield_time_elapsed_recharge >= rechargeTime){
                rechargeShieldHealth(recharge_health_per_charge);
                shield_time_elapsed_recharge = 0;
            }
        }else{
            // When the shield is full or cooling down, partial charge progress is dropped, so the
            // next recharge waits a full interval.
            shield_time_elapsed_recharge = 0;
        }
    }

    public void damageShield(float damage_negativeNumber,ulong takingDamageFromPlayerID, Vector2 v2_takingDamageFromWorldPosition)
    {

        // Only the server applies damage; NetworkServer.active is false on a client-only peer.
        if(!NetworkServer.active){
            return;
        }


        if(!ShipFixture.static_getIsTakeDamage_from_player(shieldGeneratorFixture.shipFixture.shipBody.ship.shipTeamNumber, takingDamageFromPlayerID)) {
            return;
        }



        // Only negative values count as damage: they restart the cooldown and discard charge
        // progress. Positive values add health without touching the timers.
        if(damage_negativeNumber < 0)
        {
            shield_time_elapsed_since_taken_damage = 0.0f;
            is_shield_recharge_on_cooldown_after_taking_damage = true;
            shield_time_elapsed_recharge = 0;
            

            if(shieldGeneratorFixture.doesHaveShieldGeneratorVisuals)
            {
                shieldGeneratorFixture.shieldGenerator_UI_Visual.setShowVisualInstant();
            }
        }


        shield_current_health += damage_negativeNumber;

        if(shield_current_health < max_health){
            isShieldFullHealth = false;
        }
        // Health is clamped to 0 and the break is queued rather than applied, so the effect check
        // below sees the pending flag and skips the hit effect.
        if(shield_current_health <= 0){
            setBreakShieldThisFixedUpdate();
            shield_current_health = 0;
        }

        setShieldHealthPercentage();
        // The visual negates this negative value into a positive hit boost.
        shieldVisuals.addTo_justDamaged_alphaOffsetMultiplier(damage_negativeNumber);
        
        
        float angle_tookMostDamageFrom = calculate_angle_tookMostDamageFrom(v2_takingDamageFromWorldPosition);
            

        // The health percentage is truncated to a byte for the network entry: 66.7 becomes 66.
        if(shieldGeneratorFixture != null && shieldGeneratorFixture.shipFixture != null && !shieldGeneratorFixture.shipFixture.isDestroyed && shieldGeneratorFixture.shipFixture.shipBody != null && !shieldGeneratorFixture.shipFixture.shipBody.isDestroyed){
            shieldGeneratorFixture.shipFixture.shipBody.ship.getShip_Systems_Networked().addNewShieldGeneratorHealthStruct(
                shieldGeneratorFixture.index_in_ship_shieldGenerator_list, 
                (byte)shieldHealthPercentage,
                true,
                angle_tookMostDamageFrom
            );
        }

        // create some effects effects
        if( shield_current_health>0 &&
            !isShieldBroken &&
            !isBreakShieldThisFixedUpdate)
        {
            createDamageEffectFromAngle(damage_negativeNumber, angle_tookMostDamageFrom);
        }
        
    }


    private void createDamageEffectFromAngle(float damage_negativeNumber, float angle_tookMostDamageFrom){
        shieldVisuals.getShieldGeneratorShield_Visual_DamageEffectFromPosition().damageShieldFromAngle(damage_negativeNumber, angle_tookMostDamageFrom);
    }



    private float calculate_angle_tookMostDamageFrom(Vector2 v2_takingDamageFromWorldPosition){

        // vector from player to this position.
        float angle_tookMostDamageFrom_local;

        // A zero world position is treated as having no direction and gives angle 0. Otherwise the
        // point is moved into the shield's local space, so the angle is relative to the shield's
        // rotation.
        if(v2_takingDamageFromWorldPosition.Equals(Vector2.zero)){
            angle_tookMostDamageFrom_local = 0;
        }else{
            Vector2 v2_takingDamageFromLocalPosition = transform.InverseTransformPoint(v2_takingDamageFromWorldPosition);
    

            angle_tookMostDamageFrom_local = StaticMethods.getAngleFromVectorFloat(v2_takingDamageFromLocalPosition);
        }

        return angle_tookMostDamageFrom_local;
    }




    /// <summary>
    /// Health is rebuilt from a whole percentage, so precision is lost: max 150 at 66% gives 99.
    /// The hit effect's size is the difference from the previous health.
    /// </summary>
    public void setShieldValuesFromPacket(byte new_shieldHealthPercentage, bool did_take_damage, float angle_tookMostDamageFromAngle){

        
        
        if(did_take_damage){
            shield_time_elapsed_since_taken_damage = 0.0f;
            is_shield_recharge_on_cooldown_after_taking_damage = true;
            shield_time_elapsed_recharge = 0;
            
            if(shieldGeneratorFixture.doesHaveShieldGeneratorVisuals)
            {
                shieldGeneratorFixture.shieldGenerator_UI_Visual.setShowVisualInstant();
            }
        }
        
        float previous_current_health = shield_current_health;
        
        shield_current_health = (max_health * new_shieldHealthPercentage) / 100f;

        if(shield_current_health < max_health){
            isShieldFullHealth = false;
        }
        if(shield_current_health <= 0){
            setBreakShieldThisFixedUpdate();
            shield_current_health = 0;
            
        }else{
            // run when shield didnt break.
            if(did_take_damage){
                float damage_negativeNumber = shield_current_health - previous_current_health;
                createDamageEffectFromAngle(damage_negativeNumber, angle_tookMostDamageFromAngle);
            }

        }

        setShieldHealthPercentage();

        //opacity changes
        if(shield_current_health - previous_current_health < 0){
            
            shieldVisuals.addTo_justDamaged_alphaOffsetMultiplier(shield_current_health - previous_current_health);
        }

        
    }
    
    public void setBreakShieldThisFixedUpdate(){
        isBreakShieldThisFixedUpdate = true;
    }

    /// <summary>
    /// Breaking an already broken shield is ignored. Passing false only clears the flag; the
    /// collider, visuals and particles come back through rechargeShieldHealth or setup.
    /// </summary>
    public void setBreakShield(bool isBreakShield){
        if(isBreakShield && isShieldBroken){
            return;
        }

        isShieldBroken = isBreakShield;
        if(isShieldBroken){

            edgeCollider.enabled = false;

            shieldVisuals.setEnableShieldVisuals(false);
            shieldGeneratorFixture.fixtureVisuals.stopParticleSystems();
            shieldVisuals.playAudio_shieldGenerator_shieldDown();

            shield_current_health = 0;
            shield_time_elapsed_since_shield_broke = 0;
        }
    }




    public void rechargeShieldHealth(float healthAmount){
        // Coming up from 0 plays the shield-up sound on every ship; later charges play the
        // recharge sound only on the local player's ship.
        if(shield_current_health <= 0){
            shieldVisuals.playAudio_shieldGenerator_shieldUp();
        }else if(shieldGeneratorFixture.shipFixture.shipBody.ship.player.isPlayerLocal()){
            shieldVisuals.playAudio_shieldGenerator_shieldRecharge();
        }

        shield_current_health += healthAmount;

        if(shield_current_health >= max_health){
            shield_current_health = max_health;
            isShieldFullHealth = true;
            isShieldRecharging = false;
        }

        // This runs on every charge that leaves health above 0, so the fade-in and particle start
        // are requested again each time, not only after a break.
        if(shield_current_health > 0){
            edgeCollider.enabled = true;
            shieldVisuals.setEnableShieldVisuals(true);
            shieldGeneratorFixture.fixtureVisuals.startParticleSystems();
        }
        setShieldHealthPercentage();
    }

    


    //cirlce shaped collider
    public void generateCircleShaped_EdgeCollider(Vector2 position, float circleRadius, int numberOfPoints){

        //create an array for all points
        Vector2[] points = new Vector2[numberOfPoints + 1]; 
        
        //set the local variables
        float x = 0f;
        float y = 0f;
        
        for (int i = 0; i < numberOfPoints; i++){

            //find angle that will be used in the circle equation
            float angle = (2 * Mathf.PI / numberOfPoints) * i;
            
            //circle equation
            x = (circleRadius * Mathf.Cos(angle) + position.x);
            y = (circleRadius * Mathf.Sin(angle) + position.y);

            //apply to array
            points[i] = new Vector2(x, y);
        }
        //llot the last index at equal to the first just so that my math doesnt have to flip when running low.
        points[points.Length-1] = points[0];
        
        //apply to the collider
        edgeCollider.points = points;

    }

    /// <summary>
    /// 40 of 120 health gives 33.33.
    /// </summary>
    public void setShieldHealthPercentage(){
        shieldHealthPercentage = shield_current_health / max_health * 100f;
    }


    /// <summary>
    /// Breaks the shield and detaches it from the generator while the visual dissolves; the
    /// coroutine reattaches it at the local origin after 2.1 s.
    /// </summary>
    public void shieldGeneratorDestroyed(){

        setBreakShield(true);
        transform.parent = null;
        StartCoroutine(coroutine_shieldGeneratorDestroyed_set_parent_after_x_seconds());
        //dissolve shield
    }

    IEnumerator coroutine_shieldGeneratorDestroyed_set_parent_after_x_seconds(){
        shieldVisuals.shieldGeneratorDestroyed_dissolveAndDestroy();
        yield return new WaitForSeconds(2.1f);
        transform.parent = shieldGeneratorFixture.transform;
        transform.localPosition = Vector2.zero;
    }

    public void Set_is_prevent_shield_from_repairing_and_recharging_health(bool is_prevent_shield_from_repairing_and_recharging_health){
        this.is_prevent_shield_from_repairing_and_recharging_health = is_prevent_shield_from_repairing_and_recharging_health;
    }


    
    

}
