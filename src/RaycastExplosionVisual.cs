/*
 * Spawns the particle effect, sound and terrain mark for one explosion, then removes itself after
 * five seconds. init records the explosion type and calls createExplosion, which picks a
 * prefab-specific spawner and audio clip for that type. Missile, high-explosive mine and
 * self-destruct blasts always play their sound and mark nearby terrain. Ship fixture blasts play
 * sound only while two static AudioManager counters are under their limits. When this object is
 * destroyed, OnDestroy gives back the concurrent-sound slot that createExplosion claimed.
 */
using UnityEngine;

public class RaycastExplosionVisual : MonoBehaviour
{
    

    /// <summary>
    /// Prefabs set in the Inspector; each spawner expects its prefab's first child to carry a
    /// ParticleSystem.
    /// </summary>
    public GameObject prefab_ExplosionEffect1;
    public GameObject prefab_ExplosionEffect_Thruster_Explode;
    public GameObject prefab_ExplosionEffect_Engine_Explode;
    public GameObject prefab_ExplosionEffect_ShieldGenerator_Explode;
    public GameObject prefab_ExplosionEffect_WeaponBlock_Explode;

    /// <summary>
    /// Set by init and read by createExplosion, the thruster spawner and OnDestroy, so init must
    /// run before any of them.
    /// </summary>
    private Enum_ExplosionType explosion_type;
    /// <summary>
    /// Fetched in Awake from this same GameObject; if that component is absent, GetComponent gives
    /// null and the first play call throws.
    /// </summary>
    private AudioSourceScript audioSourceScript;
    /// <summary>
    /// True only when this instance added one to AudioManager's concurrent fixture-sound counter,
    /// so OnDestroy subtracts exactly once and only for sounds it claimed.
    /// </summary>
    private bool isCountedAsPlayingSound;

    private void Awake()
    {
        audioSourceScript = GetComponent<AudioSourceScript>();
        
    }


    /// <summary>
    /// Entry point after spawning: the five-second self-destroy is also what holds a fixture sound
    /// slot, since the slot is released in OnDestroy.
    /// </summary>
    public void init(Enum_ExplosionType explosion_type, float explosionRadius)
    {
        this.explosion_type = explosion_type;
        createExplosion(explosionRadius);
        Destroy(gameObject, 5f);
    }

    /// <summary>
    /// The first type test stands alone and the rest form one else-if chain; each type matches at
    /// most one branch, and a type not listed spawns nothing and plays nothing.
    /// </summary>
    public void createExplosion(float explosionRadius)
    {
        if (explosion_type == Enum_ExplosionType.PROJECTILE_MISSILE)
        {
            createExplosion1(explosionRadius);
            audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Explosion1());
            audioSourceScript.play();
            Terrain_MaskedSpriteManager.STATIC_Create_Visual_Effect_On_Nearby_Terrain(transform.position, explosionRadius, MaskedSprite_VisualEffectType.ExplosionFromMissileLauncherProjectile);
        }

        // Missile, high-explosive mine and self-destruct share one visual, one clip and one
        // terrain effect, and they skip the sound caps.
        if(explosion_type == Enum_ExplosionType.PROJECTILE_MINE_DEPLOYER_MINE_HE)
        {
            createExplosion1(explosionRadius);
            audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Explosion1());
            audioSourceScript.play();
            Terrain_MaskedSpriteManager.STATIC_Create_Visual_Effect_On_Nearby_Terrain(transform.position, explosionRadius, MaskedSprite_VisualEffectType.ExplosionFromMissileLauncherProjectile);
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_REACTOR_EXPLODING)
        {
            createExplosion_Engine_Explode(explosionRadius);
            // Both caps must have room: the number of fixture sounds alive now and the number
            // started during this fixed update. If either is full, the visual still appears but no
            // sound plays.
            if (AudioManager.numberOfShipFixtureExplosionSoundsPlaying < AudioManager.maxNumberOfShipFixtureExplosionSoundsPlayingAtTheSameTime && AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate < AudioManager.maxNumberOfShipFixtureExplosionSoundsBeingPlayedEachFixedUpdate)
            {
                audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Engine_Explosion());
                audioSourceScript.play();
                AudioManager.numberOfShipFixtureExplosionSoundsPlaying++;
                AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate++;
                // Marks the slot as owned so OnDestroy can release it; the per-update counter is
                // not decremented in this class.
                isCountedAsPlayingSound = true;
            }
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SMALL_THRUSTER_EXPLODING || explosion_type == Enum_ExplosionType.SHIP_FIXTURE_BIG_THRUSTER_EXPLODING)
        {
            createExplosion_Thruster_Explode(explosionRadius);
            if (AudioManager.numberOfShipFixtureExplosionSoundsPlaying < AudioManager.maxNumberOfShipFixtureExplosionSoundsPlayingAtTheSameTime && AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate < AudioManager.maxNumberOfShipFixtureExplosionSoundsBeingPlayedEachFixedUpdate)
            {
                // Both thruster sizes share the cap check and the slot bookkeeping; only the clip
                // chosen here differs.
                if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SMALL_THRUSTER_EXPLODING)
                {
                    audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_SmallThruster_Explosion());
                }
                else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_BIG_THRUSTER_EXPLODING)
                {
                    audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_BigThruster_Explosion());
                }
                audioSourceScript.play();
                AudioManager.numberOfShipFixtureExplosionSoundsPlaying++;
                AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate++;
                isCountedAsPlayingSound = true;
            }
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SHIELDGENERATOR_EXPLODING)
        {
            createExplosion_ShieldGenerator_Explode(explosionRadius);
            if (AudioManager.numberOfShipFixtureExplosionSoundsPlaying < AudioManager.maxNumberOfShipFixtureExplosionSoundsPlayingAtTheSameTime && AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate < AudioManager.maxNumberOfShipFixtureExplosionSoundsBeingPlayedEachFixedUpdate)
            {
                audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_ShieldGenerator_Explosion());
                audioSourceScript.play();
                AudioManager.numberOfShipFixtureExplosionSoundsPlaying++;
                AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate++;
                isCountedAsPlayingSound = true;
            }
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_WEAPONBLOCK_EXPLODING)
        {
            createExplosion_WeaponBlock_Explode(explosionRadius);
            if (AudioManager.numberOfShipFixtureExplosionSoundsPlaying < AudioManager.maxNumberOfShipFixtureExplosionSoundsPlayingAtTheSameTime && AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate < AudioManager.maxNumberOfShipFixtureExplosionSoundsBeingPlayedEachFixedUpdate)
            {
                audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_WeaponFixture_Explosion());
                audioSourceScript.play();
                AudioManager.numberOfShipFixtureExplosionSoundsPlaying++;
                AudioManager.numberOfShipFixtureExplosionSoundPlayedThisFixedUpdate++;
                isCountedAsPlayingSound = true;
            }
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_SELF_DESTRUCT)
        {
            // Same handling as the missile branch, sized by the caller's radius.
            createExplosion1(explosionRadius);
            audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Explosion1());
            audioSourceScript.play();
            Terrain_MaskedSpriteManager.STATIC_Create_Visual_Effect_On_Nearby_Terrain(transform.position, explosionRadius, MaskedSprite_VisualEffectType.ExplosionFromMissileLauncherProjectile);
        }

    }

    /// <summary>
    /// Scales by the ratio of the requested radius to the missile launcher's configured damage
    /// radius. If that setting is 4, a radius of 4 keeps the prefab scale and a radius of 8 doubles
    /// it.
    /// </summary>
    public void createExplosion1(float explosionRadius)
    {
        //Create explode visual effect
        GameObject explosionObject = Instantiate(prefab_ExplosionEffect1, transform.position, transform.rotation);

        //Scale explosion object based on user input explosionRadius
        explosionObject.transform.localScale *= (explosionRadius / GameSettingsManager.defaultGameSettings.getGameSettings().weapon_MissileLauncher.projectile_explosion_damage_radius.value);

        // Starts the effect by hand, so it relies on the prefab's first child holding the
        // ParticleSystem.
        explosionObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        // The spawned effect has no parent, so it lives its own five seconds whether or not this
        // object is gone.
        Destroy(explosionObject, 5f);
    }

    /// <summary>
    /// The radius argument is not used; the engine effect always shrinks to 0.6 of the prefab
    /// scale.
    /// </summary>
    public void createExplosion_Engine_Explode(float explosionRadius)
    {
        //Create explode visual effect
        GameObject explosionObject = Instantiate(prefab_ExplosionEffect_Engine_Explode, transform.position, transform.rotation);

        explosionObject.transform.localScale *= 0.6f;

        explosionObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        Destroy(explosionObject, 5f);
    }

    public void createExplosion_Thruster_Explode(float explosionRadius)
    {
        //Create explode visual effect
        GameObject explosionObject = Instantiate(prefab_ExplosionEffect_Thruster_Explode, transform.position, transform.rotation);

        // Big thrusters get 0.4 and small ones 0.2 of the prefab scale; any other type keeps the
        // prefab scale, and the radius is not used.
        if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_BIG_THRUSTER_EXPLODING)
            explosionObject.transform.localScale *= 0.4f;
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SMALL_THRUSTER_EXPLODING)
            explosionObject.transform.localScale *= 0.2f;

        explosionObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        Destroy(explosionObject, 5f);
    }

    public void createExplosion_ShieldGenerator_Explode(float explosionRadius)
    {
        //Create explode visual effect
        GameObject explosionObject = Instantiate(prefab_ExplosionEffect_ShieldGenerator_Explode, transform.position, transform.rotation);

        // Fixed 0.6 scale regardless of radius, the same as the engine and weapon-block effects.
        explosionObject.transform.localScale *= 0.6f;

        explosionObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        Destroy(explosionObject, 5f);
    }

    public void createExplosion_WeaponBlock_Explode(float explosionRadius)
    {
        //Create explode visual effect
        GameObject explosionObject = Instantiate(prefab_ExplosionEffect_WeaponBlock_Explode, transform.position, transform.rotation);

        // Fixed 0.6 scale; the radius argument has no effect here.
        explosionObject.transform.localScale *= 0.6f;

        explosionObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        Destroy(explosionObject, 5f);
    }

    /// <summary>
    /// Runs when init's five-second Destroy fires or when the object is removed earlier, freeing
    /// the slot so later fixture blasts can play sound again.
    /// </summary>
    private void OnDestroy()
    {
        // Blasts that were silenced by a cap, or that never use the cap, never claimed a slot, so
        // decrementing here would push the counter below its true value.
        if (!isCountedAsPlayingSound)
            return;

        // Only fixture branches set the flag, so each of these branches makes the same single
        // decrement.
        if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_REACTOR_EXPLODING)
        {
            AudioManager.numberOfShipFixtureExplosionSoundsPlaying--;
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SMALL_THRUSTER_EXPLODING || explosion_type == Enum_ExplosionType.SHIP_FIXTURE_BIG_THRUSTER_EXPLODING)
        {
            AudioManager.numberOfShipFixtureExplosionSoundsPlaying--;
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_SHIELDGENERATOR_EXPLODING)
        {
            AudioManager.numberOfShipFixtureExplosionSoundsPlaying--;
        }
        else if (explosion_type == Enum_ExplosionType.SHIP_FIXTURE_WEAPONBLOCK_EXPLODING)
        {
            AudioManager.numberOfShipFixtureExplosionSoundsPlaying--;
        }
    }
}
