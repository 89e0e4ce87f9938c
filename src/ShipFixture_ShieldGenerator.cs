/*
 * Drives one shield generator fixture on a ship. Setup passes through to the attached shield, and
 * do_after_ship_has_been_created decides whether this client gets a UI visual and records the
 * generator's index in the ship's list. update and fixedUpdate run only when something calls them:
 * they advance the shield and fade the UI visual, and both are skipped when game settings disable
 * shields. Once the fixture's body stops being the main ship body it is marked disconnected, its
 * shield is broken and its UI visual removed, after which both per-frame methods return at once.
 */
using UnityEngine;
using Mirror;
using pelverio;

public class ShipFixture_ShieldGenerator : MonoBehaviour
{
    public GameObject prefab_ShieldGenerator_UI_Visual;
    public GameObject prefab_RaycastExplosion;

    [SerializeField]
    public ShipFixture shipFixture;


    public ShipShieldGeneratorManager shieldGeneratorManager;




    [SerializeField]
    public ShipFixture_ShieldGenerator_Shield shieldGeneratorShield;

    [SerializeField]
    public ShipFixture_ShieldGeneratorBlockSensor shieldGeneratorSensor;

    [SerializeField]
    public ShipFixture_ShieldGeneratorFixture_Visuals fixtureVisuals;


    public ShipFixture_ShieldGenerator_UI_Visual shieldGenerator_UI_Visual;



    /// <summary>
    /// Seconds the shield has stayed full with no recharge or cooldown; reset to zero whenever that
    /// stops holding.
    /// </summary>
    public float time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0f;
    /// <summary>
    /// After this many such seconds the UI visual is told to fade out.
    /// </summary>
    float time_withFullShieldNoCooldown_beforeFadingOut = 3f;

    public bool isFixtureDisconnectedFromMainShipBody;


    public bool doesHaveShieldGeneratorVisuals;

    bool isShouldFadeOutShieldGeneratorVisuals;
    bool isFadeInShieldGeneratorVisuals;

    /// <summary>
    /// Zero-based position of this generator in the ship's shield generator list, stored as a byte.
    /// </summary>
    public byte index_in_ship_shieldGenerator_list;





    public void Set_Up_After_Receiving_ServerSettings()
    {
        shieldGeneratorShield.Set_Up_After_Receiving_ServerSettings();
    }





    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
    {
        // Clearing the flag lets update and fixedUpdate work again after an earlier disconnection.
        isFixtureDisconnectedFromMainShipBody = false;

        fixtureVisuals.setParticleSystemColors();

        shieldGeneratorShield.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
    }



    public void do_after_ship_has_been_created()
    {
        setDoesHaveShieldGeneratorVisuals();

        // IndexOf gives -1 when the generator is not in the list, which the byte cast turns into
        // 255; positions above 255 wrap the same way.
        index_in_ship_shieldGenerator_list = (byte)shipFixture.shipBody.ship.shieldGeneratorManager.getList_ShipFixture_ShieldGenerators().IndexOf(this);

        // Visuals start here only if the ship's synced flag already says it is created and in
        // play.
        if (shipFixture.shipBody.ship.getSyncVar_hasShipBeenCreatedAndIsInPlay_OnServer())
        {
            startAllVisuals();
        }
    }






    public void initShieldGenerator_UI_Visuals()
    {
        // The UI visual spawns at the fixture's x and y with z set to 0, takes the fixture's
        // rotation and becomes its child, so it then moves with the fixture.
        GameObject temp = Instantiate(prefab_ShieldGenerator_UI_Visual,
            new Vector3(shipFixture.transform.position.x,
                            shipFixture.transform.position.y,
                            0),
                            shipFixture.transform.rotation,
                            shipFixture.transform);

        shieldGenerator_UI_Visual = temp.GetComponent<ShipFixture_ShieldGenerator_UI_Visual>();
        shieldGenerator_UI_Visual.init(this);


        bool needsFlipHorizontal = false;

        float width = (1f - (shieldGenerator_UI_Visual.frameHeight / 2f) / FinalSettings.PixelsPerMeter);

        // The last decimal digit of blockInt picks the orientation: 0 leaves it, 1 turns it 90
        // degrees, 2 mirrors it and 3 turns it 270; blockInt 42, for example, gives 2, and digits
        // above 3 leave it unrotated.
        if (shipFixture.blockInt % 10 == 0)
        {

        }

        else if (shipFixture.blockInt % 10 == 1)
        {
            shieldGenerator_UI_Visual.transform.localEulerAngles = Vector3.forward * 90;
        }

        else if (shipFixture.blockInt % 10 == 2)
        {
            needsFlipHorizontal = true;
        }

        else if (shipFixture.blockInt % 10 == 3)
        {
            shieldGenerator_UI_Visual.transform.localEulerAngles = Vector3.forward * 270;
        }


        if (needsFlipHorizontal)
        {
            // Scaling both x and y by -1 has the same effect as a 180 degree turn in the plane.
            shieldGenerator_UI_Visual.transform.localScale = new Vector3(-1, -1, 1);
        }
    }








    public void setShieldValuesFromPacket(byte new_shieldHealthPercentage, float angle_tookMostDamageFromAngle)
    {
    }






    public void update()
    {
        // Any of these guards skips both the shield and the UI update: shields disabled, fixture
        // disconnected, body not the main one, or fixture destroyed.
        if (GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields == false)
            return;

        if (isFixtureDisconnectedFromMainShipBody)
            return;

        if (shipFixture.shipBody.isMainShipBody == false)
            return;

        if (shipFixture.isDestroyed)
            return;


        shieldGeneratorShield.update();

        if (doesHaveShieldGeneratorVisuals)
        {
            // Only generators that this client chose to show have a UI visual to update.
            shieldGenerator_UI_Visual.update();
        }
    }


    public void fixedUpdate()
    {
        if (isFixtureDisconnectedFromMainShipBody)
            return;

        // On the main body and not destroyed, the fade check runs if shields are on and a UI
        // visual exists; a destroyed fixture still on the main body does nothing here.
        if (shipFixture.shipBody.isMainShipBody &&
            shipFixture.isDestroyed == false)
        {
            if (GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields)
            {
                if (doesHaveShieldGeneratorVisuals)
                {
                    updateShouldFadeOutShieldGeneratorVisuals();
                }
            }
        }
        else if (shipFixture.shipBody.isMainShipBody == false)
        {
            // Leaving the main body triggers the disconnection once, because the flag it sets
            // makes every later call return at the first check.
            setFixtureDisconnectedFromMainShipBody();
        }
    }






    /// <summary>
    /// These two methods set the fade flags in opposite ways, so through them only one flag is true
    /// at a time.
    /// </summary>
    public void setShouldFadeOutShieldGeneratorVisuals()
    {
        isShouldFadeOutShieldGeneratorVisuals = true;

        isFadeInShieldGeneratorVisuals = false;
    }


    public void setFadeInShieldGeneratorVisuals()
    {
        isFadeInShieldGeneratorVisuals = true;

        isShouldFadeOutShieldGeneratorVisuals = false;
    }


    public void updateShouldFadeOutShieldGeneratorVisuals()
    {
        // Once the visual is fading out, the timer is neither advanced nor reset.
        if (shieldGenerator_UI_Visual.isFadeVisualOut == false)
        {
            // only check to fade out shield generator visuals if it has full health and is not currently taking damage
            // and is not in cooldown
            // it will disable it if it starts taking damage or it gets cooldown

            if (shieldGeneratorShield != null &&
                shieldGeneratorShield.isShieldFullHealth &&
                shieldGeneratorShield.isShieldRecharging == false &&
                shieldGeneratorShield.is_shield_recharge_on_cooldown_after_taking_damage == false)
            {
                // At a 0.02-second step, 150 consecutive calls with the shield full and idle reach
                // the 3-second limit; a single call failing the conditions starts the count over.
                time_elapsed_no_cooldowns_and_not_hovered_by_cursor += Time.deltaTime;

                if (time_elapsed_no_cooldowns_and_not_hovered_by_cursor >= time_withFullShieldNoCooldown_beforeFadingOut)
                {
                    shieldGenerator_UI_Visual.setFadeVisualOut();
                }
            }
            else
            {
                time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;
            }
        }
    }










    public void fixtureDestroyed(bool isPlayParticleEffect_and_createExplosions)
    {
        // A UI visual can exist only if this client has visuals, so both are checked before
        // destroying it.
        if (doesHaveShieldGeneratorVisuals && shieldGenerator_UI_Visual != null)
        {
            shieldGenerator_UI_Visual.destroyObject();
        }

        // The shield is told of the destruction before any explosion is spawned.
        shieldGeneratorShield.shieldGeneratorDestroyed();


        if (isPlayParticleEffect_and_createExplosions)
        {
            create_explosion();
        }
    }




    

    // explosion

    public void create_explosion()
    {
        // Same explosion setup as other fixtures but with shield generator settings, spawned at
        // the generator's own position; the first argument is true when not running as a server.
        GameObject raycastExplosion_temp = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
        raycastExplosion_temp.GetComponent<RaycastExplosion>().initExplosion(
            NetworkServer.active == false,
            Enum_ExplosionType.SHIP_FIXTURE_SHIELDGENERATOR_EXPLODING,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_destroyed_explosion_damage,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_destroyed_explosion_damageRadius,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_destroyed_explosion_impulsePower,
            GameSettingsManager.getCurrentGameSettings().settings_Ship.shieldGenerator_destroyed_explosion_impulseRadius,
            303ul,
            shipFixture.shipBody.ship.shipTeamNumber
            );


        // The longer-lasting explosion effect is drawn on the ship body at the fixture's local
        // position only when the client setting enables it.
        if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_SHIPS)
        {
            shipFixture.shipBody.getShipBody_MaskedSpritesManager().createEffect_Explosion1(transform.localPosition, new Vector2(1.2f, 1.2f));
        }
    }










    /// <summary>
    /// No visual when shields are disabled or the ship's self-destruct flag is set; otherwise, if
    /// settings show visuals for all ships, every main-body generator gets one, and if not, only
    /// those on the local player's main body do.
    /// </summary>
    public void setDoesHaveShieldGeneratorVisuals()
    {
        // if game settings has disabled shield generator shields
        if (GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields == false)
        {
            doesHaveShieldGeneratorVisuals = false;
        }
        else
        {
            if (shipFixture.shipBody.ship.syncVar_hasActivatedSelfDestructSequence)
            {
                doesHaveShieldGeneratorVisuals = false;
            }


            else if (GameSettingsManager.getCurrentGameSettings().isShowWeaponBlockVisualsForAllShips)
            {
                if (shipFixture.shipBody.isMainShipBody)
                {
                    doesHaveShieldGeneratorVisuals = true;
                }
                else
                {
                    doesHaveShieldGeneratorVisuals = false;
                }
            }
            else if (GameSettingsManager.getCurrentGameSettings().isShowWeaponBlockVisualsForAllShips == false)
            {
                if (shipFixture.shipBody.ship.player.isPlayerLocal() && shipFixture.shipBody.isMainShipBody)
                {
                    doesHaveShieldGeneratorVisuals = true;
                }
                else
                {
                    doesHaveShieldGeneratorVisuals = false;
                }
            }



            // The UI visual is then made to match the decision: destroyed when no longer wanted,
            // created when wanted but not yet present.
            if (doesHaveShieldGeneratorVisuals == false &&
                    shieldGenerator_UI_Visual != null)
            {
                shieldGenerator_UI_Visual.destroyObject();
            }
            else if (doesHaveShieldGeneratorVisuals)
            {
                if (shieldGenerator_UI_Visual == null)
                {
                    initShieldGenerator_UI_Visuals();
                }
            }
        }
    }







    public void setFixtureDisconnectedFromMainShipBody()
    {
        // From now on update and fixedUpdate return immediately for this fixture.
        isFixtureDisconnectedFromMainShipBody = true;

        shieldGeneratorShield.setBreakShield(true);

        if (doesHaveShieldGeneratorVisuals && shieldGenerator_UI_Visual != null)
        {
            shieldGenerator_UI_Visual.destroyObject();
        }
    }









    public void startAllVisuals()
    {
        // Nothing starts while shields are disabled in the game settings.
        if (GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_shield_generator_shields == false)
            return;



        if (fixtureVisuals != null)
        {
            fixtureVisuals.startParticleSystems();
        }


        // Shield visuals are enabled only when both the shield and its visuals are assigned.
        if (shieldGeneratorShield != null &&
            shieldGeneratorShield.shieldVisuals != null)
        {
            shieldGeneratorShield.shieldVisuals.setEnableShieldVisuals(true);
        }
    }
}
