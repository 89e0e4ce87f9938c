/*
 * Controls one thruster fixture's flame and its destruction. Setup aligns the flame with the
 * thruster and sizes and places it by thruster kind, taken from blockInt divided by 10. Every
 * physics step, FixedUpdate plays or stops the flame to match isPoweredOn. Destruction stops the
 * flame, powers the thruster off and can spawn an explosion chosen by kind. Thrust power is stored
 * and returned through its setter and getter.
 */
using UnityEngine;
using Mirror;
using pelverio;

public class ShipFixture_Thruster : MonoBehaviour
{
    [SerializeField]
    public ShipFixture shipFixture;

    public Ship_Thruster_Manager ship_Thruster_Manager;

    public GameObject prefab_RaycastExplosion;

    [SerializeField]
    private GameObject shipThrusterFlame;

    [SerializeField]
    private ParticleSystem ps_thrusterFlame;

    [SerializeField]
    private ParticleSystem ps_thrusterTrail;

    public bool isPoweredOn = false;

    public bool isLocked = false;

    




    public bool isPoweredOnByExternalPowerSource = false;

    public bool isCanPowerForward = false;
    public bool isCanPowerReverse = false;
    public bool isCanPowerStrafeRight = false;
    public bool isCanPowerStrafeLeft = false;
    public bool isCanPowerRotateRight = false;
    public bool isCanPowerRotateLeft = false;

    private float thrusterPower;


    public Vector2 thrusterPositionFromCenterOfMass;


    /// <summary>
    /// Base sizes are cached once because set_ThrusterFlame_scale_and_position overwrites
    /// startSize; read again after a big thruster's setup, a base of 1 would already be 2 and the
    /// big size would become 4.
    /// </summary>
    bool hasSetThrusterScales = false;
    float scale_smallThrusterFlame;
    float scale_bigThrusterFlame;
    void setThrusterScales()
    {
        if (hasSetThrusterScales)
            return;

        var main_ps_thrusterFlame_temp = ps_thrusterFlame.main;

        scale_smallThrusterFlame = main_ps_thrusterFlame_temp.startSize.constant;
        // Big thrusters use twice the prefab's constant start size; small ones keep it.
        scale_bigThrusterFlame = main_ps_thrusterFlame_temp.startSize.constant * 2;

        hasSetThrusterScales = true;
    }











    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
    {
        // The flame takes the thruster's world rotation before being sized and placed.
        shipThrusterFlame.transform.rotation = transform.rotation;

        set_ThrusterFlame_scale_and_position();
    }


    private void set_ThrusterFlame_scale_and_position()
    {
        setThrusterScales();

        

        // Unity's MainModule is a struct that writes through to its particle system, so assigning
        // startSize on these local copies changes the systems.
        var main_ps_thrusterFlame = ps_thrusterFlame.main;
        var main_ps_thrusterTrail = ps_thrusterTrail.main;

        // Integer division drops the last digit, so blockInt 42 compares 4 with the block
        // constants. Flame and trail share one size, and kinds matching neither constant are left
        // unchanged.
        if (shipFixture.blockInt / 10 == BlockSettings.smallThruster)
        {
            main_ps_thrusterFlame.startSize = scale_smallThrusterFlame;
            main_ps_thrusterTrail.startSize = scale_smallThrusterFlame;

            shipThrusterFlame.transform.localPosition = new Vector3(0, -0.9f, shipThrusterFlame.transform.position.z);
        }
        else if (shipFixture.blockInt / 10 == BlockSettings.bigThruster_baseLeft_main)
        {
            main_ps_thrusterFlame.startSize = scale_bigThrusterFlame;
            main_ps_thrusterTrail.startSize = scale_bigThrusterFlame;

            // Big thrusters place the flame further back than small ones, at -1.45 against -0.9 on
            // local y.
            shipThrusterFlame.transform.localPosition = new Vector3(0, -1.45f, shipThrusterFlame.transform.position.z);
        }
    }












    private void FixedUpdate()
    {
        // isPlaying is checked so Play and Stop fire only on a change instead of restarting the
        // flame every physics step.
        if (getIsPoweredOn())
        {
            if (ps_thrusterFlame.isPlaying == false)
            {
                ps_thrusterFlame.Play();
            }
        }
        else
        {
            if (ps_thrusterFlame.isPlaying)
            {
                ps_thrusterFlame.Stop();
            }
        }
    }






    public void fixtureDestroyed(bool isPlayParticleEffect_and_createExplosions)
    {
        // The flame stops at once, and power is switched off so the next FixedUpdate does not
        // start it again.
        ps_thrusterFlame.Stop();

        setPoweredOn(false);


        if (isPlayParticleEffect_and_createExplosions)
        {
            create_explosion();
        }
    }


    // EXPLOSION

    public void create_explosion()
    {
        // Only big and small thrusters explode, each with its own settings; any other kind spawns
        // nothing.
        if (shipFixture.blockInt / 10 == BlockSettings.bigThruster_baseLeft_main)
        {
            GameObject raycastExplosion_temp = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
            raycastExplosion_temp.GetComponent<RaycastExplosion>().initExplosion(
                NetworkServer.active == false,
                Enum_ExplosionType.SHIP_FIXTURE_BIG_THRUSTER_EXPLODING,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_big_destroyed_explosion_damage,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_big_destroyed_explosion_damageRadius,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_big_destroyed_explosion_impulsePower,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_big_destroyed_explosion_impulseRadius,
                302ul,
                shipFixture.shipBody.ship.shipTeamNumber
                );


            if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_SHIPS)
            {
                shipFixture.shipBody.getShipBody_MaskedSpritesManager().createEffect_Explosion1(transform.localPosition, new Vector2(1.2f, 1.2f));
            }
        }

        // small thruster
        else if (shipFixture.blockInt / 10 == BlockSettings.smallThruster)
        {
            GameObject raycastExplosion_temp = Instantiate(prefab_RaycastExplosion, transform.position, Quaternion.identity);
            raycastExplosion_temp.GetComponent<RaycastExplosion>().initExplosion(
                NetworkServer.active == false,
                Enum_ExplosionType.SHIP_FIXTURE_SMALL_THRUSTER_EXPLODING,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_small_destroyed_explosion_damage,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_small_destroyed_explosion_damageRadius,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_small_destroyed_explosion_impulsePower,
                GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_small_destroyed_explosion_impulseRadius,
                302ul,
                shipFixture.shipBody.ship.shipTeamNumber
                );


            if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_SHIPS)
            {
                // Small thrusters get a long-lasting effect half the size of a big thruster's, 0.6
                // against 1.2.
                shipFixture.shipBody.getShipBody_MaskedSpritesManager().createEffect_Explosion1(transform.localPosition, new Vector2(0.6f, 0.6f));
            }
        }
    }











    /// <summary>
    /// The value is only stored for Get_thrusterPower; nothing in this class applies it.
    /// </summary>
    public void setThrusterPower(float thrusterPower)
    {
        this.thrusterPower = thrusterPower;
    }


    public void setPoweredOn(bool isPowerOn)
    {
        isPoweredOn = isPowerOn;
    }


    public bool getIsPoweredOn()
    {
        return isPoweredOn;
    }





    public float Get_thrusterPower()
    {
        return thrusterPower;
    }
}
