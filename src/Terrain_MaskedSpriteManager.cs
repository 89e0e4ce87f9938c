/*
 * Gives each terrain object sprite masks so long-lasting impact effects render only over that
 * terrain's own sprites. Awake reserves two blocks of sorting orders from a shared static counter,
 * back first and then front. Start and the long-lasting-effects option event then create or
 * destroy the mask objects. The static STATIC_Create_Visual_Effect_On_Nearby_Terrain casts a
 * circle, finds the manager of each hit DynamicTerrainObject or SpawnArea, and asks it to spawn
 * the effect. Every effect goes into one static list shared by all managers, which is trimmed by
 * fading out the oldest entries once it passes 50.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Unity.Profiling;
using System.Linq;
using System;

public class Terrain_MaskedSpriteManager : MonoBehaviour
{
    /// <summary>
    /// Next free sorting order; each manager's Awake advances it by two blocks of
    /// STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT, 10 in total.
    /// </summary>
    public static int STATIC_TERRAIN_MASK_SORTING_ORDER = 20;
    // the number of sorting orders each of the terrain objects get
    public static int STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT = 5;
    private int _terrain_sprite_mask_sortingOrder_front;
    private int _terrain_sprite_mask_sortingOrder_back;
    [SerializeField] private float spriteMask_scale = 1f;
    private bool isGotBackgroundSprite = false;
    private float effect_scale_multiplier_on_back = .5f;

    [Header("Sprite renderers from terrain object")]
    [SerializeField] private List<SpriteRenderer> list_sprites_FRONT;
    [SerializeField] private List<SpriteRenderer> list_sprites_BACKGROUND;
    
    static int STATIC_max_number_of_sprites_allowed_before_starting_to_remove_oldest = 50;
    /// <summary>
    /// Shared by every manager and kept oldest-first, so index 0 is the next entry to be removed
    /// when the cap is exceeded.
    /// </summary>
    private static List<IMaskedSpriteOnTerrain> STATIC_list_MaskedSpriteOnTerrain = new();

    [Header("Sprite mask prefab")]
    [SerializeField] private SpriteMask prefab_Terrain_SpriteMask;

    [Header("Visual effect prefabs")]
    [SerializeField] private GameObject prefab_MaskedVisualEffect_Terrain_Explosion1;
    [SerializeField] private GameObject prefab_MaskedVisualEffect_Terrain_BurstLaserProjectileHitEffect;

    [Header("Parent transforms")]
    [SerializeField] private Transform t_spriteMaskParent;

    [SerializeField] private Transform t_visualEffectParent;

    private int _sortingLayerID_front;
    private int _sortingLayerID_back;


    /// <summary>
    /// Puts the counter back to 20 and drops all tracked effects, so managers created after this
    /// call start their sorting orders from 20 again.
    /// </summary>
    public static void RESET_STATIC_VALUES()
    {
        STATIC_TERRAIN_MASK_SORTING_ORDER = 20;
        STATIC_list_MaskedSpriteOnTerrain = new();
    }

    private void Awake()
    {
        // With the counter at 20, the first manager gets back 20 and front 25 and leaves the
        // counter at 30; the next manager gets back 30 and front 35.
        _terrain_sprite_mask_sortingOrder_back = STATIC_TERRAIN_MASK_SORTING_ORDER;
        STATIC_TERRAIN_MASK_SORTING_ORDER += STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;
        _terrain_sprite_mask_sortingOrder_front = STATIC_TERRAIN_MASK_SORTING_ORDER;
        STATIC_TERRAIN_MASK_SORTING_ORDER += STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;



    }


    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled manager no longer reacts to the
        // option changing.
        Options_Video_VisualEffects.OnToggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed += toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed;
    }



    void OnDisable()
    {
        Options_Video_VisualEffects.OnToggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed -= toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed;
    }

    /// <summary>
    /// Runs once from Start and again whenever the option changes; in the map-maker scene no masks
    /// are ever created or destroyed.
    /// </summary>
    void toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed()
    {
        // Create/destroy sprite mask objects

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) return;

        if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN == true)
        {
            create_SpriteMaskObjects_and_set_sortingOrders();
        }
        else
        {
            destroy_SpriteMaskObjects();
        }
    }

    void Start()
    {
        // Only read by the effect-creation methods, which check it before their background step.
        if (list_sprites_BACKGROUND.Count > 0)
        {
            isGotBackgroundSprite = true;
        }

        toggle_Enable_Long_Lasting_Visual_Effects_On_Terrain_Changed();
    }





    /// <summary>
    /// For the front list with front order 25, each terrain sprite is moved to order 20, and its
    /// mask is given the range 20 to 25 on the same layer. Effects are later placed at order 25,
    /// inside that range. Background sprites are handled the same way with the back order, so with
    /// back 20 they move to 15 and their masks span 15 to 20.
    /// </summary>
    private void create_SpriteMaskObjects_and_set_sortingOrders()
    {
        // FRONT

        if (list_sprites_FRONT != null)
        {
            for (int i = 0; i < list_sprites_FRONT.Count; i++)
            {



                 // The first sprite's layer is used for every front mask and later for every
                 // effect in init_effect_FRONT; with an empty list the field keeps its default of
                 // 0.
                 if (i == 0) _sortingLayerID_front = list_sprites_FRONT[i].sortingLayerID;

                list_sprites_FRONT[i].sortingOrder = getTerrain_sprite_mask_sortingOrder_front() - STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;

                SpriteMask sm = Instantiate(
                    prefab_Terrain_SpriteMask,
                    list_sprites_FRONT[i].transform.position,
                    list_sprites_FRONT[i].transform.rotation,
                    t_spriteMaskParent
                );
                sm.transform.localScale = new(spriteMask_scale, spriteMask_scale);
                // Each mask copies the sprite's shape, position and rotation, so effects are
                // clipped to that exact sprite outline.
                sm.sprite = list_sprites_FRONT[i].sprite;
                sm.backSortingLayerID = _sortingLayerID_front;
                sm.frontSortingLayerID = _sortingLayerID_front;
                sm.frontSortingOrder = getTerrain_sprite_mask_sortingOrder_front();
                sm.backSortingOrder = getTerrain_sprite_mask_sortingOrder_front() - STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;


            }
        }

        // BACKGROUND

        if (list_sprites_BACKGROUND != null)
        {
            for (int i = 0; i < list_sprites_BACKGROUND.Count; i++)
            {

                 if (i == 0) _sortingLayerID_back = list_sprites_BACKGROUND[i].sortingLayerID;
            
                list_sprites_BACKGROUND[i].sortingOrder = getTerrain_sprite_mask_sortingOrder_back() - STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;

                SpriteMask sm = Instantiate(
                    prefab_Terrain_SpriteMask,
                    list_sprites_BACKGROUND[i].transform.position,
                    list_sprites_BACKGROUND[i].transform.rotation,
                    t_spriteMaskParent
                );
                sm.transform.localScale = new(spriteMask_scale, spriteMask_scale);
                sm.sprite = list_sprites_BACKGROUND[i].sprite;
                sm.backSortingLayerID = _sortingLayerID_back;
                sm.frontSortingLayerID = _sortingLayerID_back;
                sm.frontSortingOrder = getTerrain_sprite_mask_sortingOrder_back();
                sm.backSortingOrder = getTerrain_sprite_mask_sortingOrder_back() - STATIC_NUMBER_OF_SORTING_ORDERS_PER_TERRAIN_OBJECT;

            }
        }
    }

    private void destroy_SpriteMaskObjects()
    {
        // Removes every child of the mask parent, which is all the masks this manager created
        // there.
        foreach (Transform child in t_spriteMaskParent)
        {
            Destroy(child.gameObject);
        }
    }

    public int getTerrain_sprite_mask_sortingOrder_front() { return _terrain_sprite_mask_sortingOrder_front; }
    public int getTerrain_sprite_mask_sortingOrder_back() { return _terrain_sprite_mask_sortingOrder_back; }











    // ------------------
    //
    // Create visual effects
    //

    public static void STATIC_Remove_MaskedSpriteOnTerrain_from_list(IMaskedSpriteOnTerrain maskedSpriteOnTerrain)
    {
        STATIC_list_MaskedSpriteOnTerrain.Remove(maskedSpriteOnTerrain);
    }


    /// <summary>
    /// Each pass either drops a destroyed entry at index 0 or calls startFadingOutAndDestroy on it.
    /// That call must take the entry out of the list before returning, or the loop never advances.
    /// </summary>
    public static void STATIC_RemoveOldestSpriteEntries()
    {
        while (STATIC_list_MaskedSpriteOnTerrain.Count > STATIC_max_number_of_sprites_allowed_before_starting_to_remove_oldest)
        {
            // The cast to UnityEngine.Object uses Unity's overloaded equality, which reports a
            // destroyed object as null even though the interface reference itself is not null.
            if (STATIC_list_MaskedSpriteOnTerrain[0] == null || (STATIC_list_MaskedSpriteOnTerrain[0] is UnityEngine.Object unityObj && unityObj == null))
            {
                // Das Objekt wurde bereits zerstört, entferne die Referenz aus der Liste
                STATIC_list_MaskedSpriteOnTerrain.RemoveAt(0);
            }
            else
            {
                // Objekt existiert noch
                STATIC_list_MaskedSpriteOnTerrain[0].startFadingOutAndDestroy();
            }
        }
    }

    public static void STATIC_DestroyAllSpriteObjects()
    {
        // Walks backwards so that removing entry i, here or inside destroySelf, does not shift the
        // entries still to be visited.
        for (int i = STATIC_list_MaskedSpriteOnTerrain.Count - 1; i >= 0; i--)
        {
            if (STATIC_list_MaskedSpriteOnTerrain[i] is UnityEngine.Object unityObj && unityObj == null)
            {
                STATIC_list_MaskedSpriteOnTerrain.RemoveAt(i);
                continue;
            }
            STATIC_list_MaskedSpriteOnTerrain[i].destroySelf();
        }
    }








    // This is run when a projectile causes an explosion on the terrain.
    public static void STATIC_Create_Visual_Effect_On_Nearby_Terrain(Vector2 position, float radius, MaskedSprite_VisualEffectType visualEffectType)
    {
        // With the option off, no cast is made and no effect is created on any terrain.
        if (ClientSettings.IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN == false) return;


        int layer = FinalSettings.layer_check_for_terrain_to_place_masked_sprite_visual_effect;


        // Sweeps a circle of the given radius a distance of radius toward (1, 1) on the terrain
        // layer mask. A terrain hit by several colliders is returned once per collider and gets
        // one effect per hit.
        RaycastHit2D[] aHits = Physics2D.CircleCastAll(position, radius, Vector2.one, radius, layer);

        for (int i = 0; i < aHits.Length; i++)
        {

            Terrain_MaskedSpriteManager terrain_MaskedSpriteManager = null;


            // INVESTIGATE HIT TYPE

            if (aHits[i].transform.gameObject.tag == StaticVariables.tag_DynamicTerrain)
            {
                DynamicTerrainObject dynamicTerrain = aHits[i].transform.GetComponent<DynamicTerrainObject>();

                if (dynamicTerrain != null && dynamicTerrain.getTerrain_MaskedSpriteManager() != null)
                {
                    terrain_MaskedSpriteManager = dynamicTerrain.getTerrain_MaskedSpriteManager();
                }
            }
            else if (aHits[i].transform.gameObject.tag == StaticVariables.tag_SpawnArea)
            {
                // Searches the hit object and its ancestors, so a collider on a child of the spawn
                // area still finds it.
                if (aHits[i].transform.GetComponentInParent<SpawnArea>() != null)
                {
                    SpawnArea spawnArea = aHits[i].transform.GetComponentInParent<SpawnArea>();

                    if (spawnArea != null && spawnArea.getTerrain_MaskedSpriteManager() != null)
                    {
                        terrain_MaskedSpriteManager = spawnArea.getTerrain_MaskedSpriteManager();
                    }
                }
            }


            // Continue loop if terrain type has not been investigated yet (because MaskedSpriteManager has not yet been found)
            if (terrain_MaskedSpriteManager == null)
            {
                continue;
            }


            // Create effect at hit position
            switch (visualEffectType)
            {
                // Effects are centred on the cast position and sized by the radius rather than
                // placed at each hit point; any other effect type creates nothing.
                case MaskedSprite_VisualEffectType.ExplosionFromMissileLauncherProjectile:
                    terrain_MaskedSpriteManager.createEffect_Explosion1(position, radius);
                    break;

                case MaskedSprite_VisualEffectType.BurstLaserProjectileHitEffect:
                    terrain_MaskedSpriteManager.createEffect_BurstLaserProjectileHitEffect(position, radius);
                    break;
            }
        }
    }


    public void createEffect_Explosion1(Vector2 worldPosition, float size)
    {
        // Each call creates a new effect object, which init_effect_FRONT then positions, parents
        // and registers.
        GameObject effect_front = Instantiate(prefab_MaskedVisualEffect_Terrain_Explosion1);

        init_effect_FRONT(effect_front, worldPosition, size);

        if (isGotBackgroundSprite == true)
        {
        }

        STATIC_RemoveOldestSpriteEntries();

    }

    public void createEffect_BurstLaserProjectileHitEffect(Vector2 worldPosition, float size)
    {
        GameObject effect_front = Instantiate(prefab_MaskedVisualEffect_Terrain_BurstLaserProjectileHitEffect);

        init_effect_FRONT(effect_front, worldPosition, size);

        if (isGotBackgroundSprite == true)
        {
        }

        STATIC_RemoveOldestSpriteEntries();

    }


    void init_effect_FRONT(GameObject obj_effect_front, Vector2 worldPosition, float size)
    {
        // z is set to 1 and a random spin around the view axis is applied so repeated impacts do
        // not look identical.
        obj_effect_front.transform.position = new Vector3(worldPosition.x, worldPosition.y, 1f);
        obj_effect_front.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0f, 360f));

        // Assigning parent this way keeps the world position set just above.
        obj_effect_front.transform.parent = t_visualEffectParent;

        IMaskedSpriteOnTerrain maskedSpriteOnTerrain = obj_effect_front.GetComponent<IMaskedSpriteOnTerrain>();
        maskedSpriteOnTerrain.setSize(size);
        maskedSpriteOnTerrain.setSortingLayerID(_sortingLayerID_front);
        // Using the front order puts the effect at the top of the front masks' range, for example
        // 25 for a range of 20 to 25, so it shows only where those masks cover.
        maskedSpriteOnTerrain.setSortingOrder(getTerrain_sprite_mask_sortingOrder_front());

        // Registered before init and before trimming, so the new effect counts toward the cap and
        // is last in line to be removed.
        STATIC_list_MaskedSpriteOnTerrain.Add(maskedSpriteOnTerrain);

       maskedSpriteOnTerrain.init(this);

        STATIC_RemoveOldestSpriteEntries();
    }
}
