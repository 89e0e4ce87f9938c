/*
 * Keeps one minimap marker per spacecraft engine, holding engines and markers in two parallel
 * lists where each index refers to the same pair. Markers are created only while MinimapManager is
 * active. Each is sorted by team under a self, friendly or enemy parent, and placed each frame
 * from the offset and pixel multiplier that MinimapManager publishes. The manager also reports
 * whether an enemy lies within radar range of any friendly or local ship, and re-sorts markers
 * when the team number changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Minimap_SpacecraftManager : MonoBehaviour
{
    [SerializeField] private MinimapManager minimapManager;


    [SerializeField] private GameObject pf_Minimap_UI_Spacecraft_object;



    [SerializeField] private Transform t_parentObject_self;
    [SerializeField] private Transform t_parentObject_enemies;
    [SerializeField] private Transform t_parentObject_friendlies;




    /// <summary>
    /// Parallel to list_Minimap_UI_Spacecraft_objects: adds and removes touch both lists at the
    /// same index, which remove_Minimap_UI_Spacecraft_object relies on.
    /// </summary>
    private List<ShipFixture_Engine> list_ShipFixture_Engine;
    private List<Minimap_UI_Spacecraft_Object> list_Minimap_UI_Spacecraft_objects;

    private void Awake()
    {
        list_ShipFixture_Engine = new List<ShipFixture_Engine>();
        list_Minimap_UI_Spacecraft_objects = new List<Minimap_UI_Spacecraft_Object>();
    }

    public void update_positions()
    {
        // Called by MinimapManager after it has computed this frame's offset, multiplier and
        // rotation.
        for (int i = 0; i < list_Minimap_UI_Spacecraft_objects.Count; i++)
        {
            if(list_Minimap_UI_Spacecraft_objects[i].getShipFixture_Engine() == null)
            {
                continue;
            }



            if (list_Minimap_UI_Spacecraft_objects[i].Get_is_show_Spacecraft_in_minimap() == false) continue;


            // Position is (engine world position - offset) * multiplier; with offset (100, 50),
            // multiplier 0.5 and the engine at (140, 50), the marker sits at (20, 0).
            list_Minimap_UI_Spacecraft_objects[i].transform.localPosition = new Vector2(
                (list_Minimap_UI_Spacecraft_objects[i].getShipFixture_Engine().transform.position.x - minimapManager.get_minimap_objects_position_offset().x) * minimapManager.get_minimap_objects_position_multiplier(),
                (list_Minimap_UI_Spacecraft_objects[i].getShipFixture_Engine().transform.position.y - minimapManager.get_minimap_objects_position_offset().y) * minimapManager.get_minimap_objects_position_multiplier());



            // Matching the position multiplier lets the radar circle scale with zoom and window
            // size exactly as distances between markers do; enemy markers are left unscaled.
            if (list_Minimap_UI_Spacecraft_objects[i].getMinimap_UI_Spacecraft_Object_TeamType() != Minimap_UI_Spacecraft_Object_TeamType.Enemy )
            {
                list_Minimap_UI_Spacecraft_objects[i].Get_rt_Spacecraft_Radar_Radius().localScale = new Vector2(
                (minimapManager.Get_rt_MinimapWindowMain().rect.width / minimapManager.getMapSize() * minimapManager.Get_Minimap_Zoom()) * 1f, //How many ship radar range radius circles to display visibly on the minimap
                (minimapManager.Get_rt_MinimapWindowMain().rect.width / minimapManager.getMapSize() * minimapManager.Get_Minimap_Zoom()) * 1f); //How many ship radar range radius circles to display visibly on the minimap
            }



            
        }
    }

    public void update_is_show_spacecraft_in_minimap()
    {
        for (int i = 0; i < list_Minimap_UI_Spacecraft_objects.Count; i++)
        {
            list_Minimap_UI_Spacecraft_objects[i].update_is_show_spacecraft_in_minimap();
        }
    }



    /// <summary>
    /// Returns true as soon as another Self or Friendly marker's engine lies within radar range of
    /// the enemy's engine. The range is the radius setting times its percentage, so 100 units at 50
    /// gives 50. A null enemy or enemy engine returns false, but only once a friendly marker is
    /// reached.
    /// </summary>
    public bool check_if_enemy_spacecraft_is_in_range_of_friendly_radar(Minimap_UI_Spacecraft_Object ENEMY_minimap_UI_Spacecraft_Object)
    {
        for (int i = 0; i < list_Minimap_UI_Spacecraft_objects.Count; i++)
        {
            if (list_Minimap_UI_Spacecraft_objects[i] == ENEMY_minimap_UI_Spacecraft_Object) continue;

            if (list_Minimap_UI_Spacecraft_objects[i].getMinimap_UI_Spacecraft_Object_TeamType() == Minimap_UI_Spacecraft_Object_TeamType.Friendly || list_Minimap_UI_Spacecraft_objects[i].getMinimap_UI_Spacecraft_Object_TeamType() == Minimap_UI_Spacecraft_Object_TeamType.Self)
            {
                if (ENEMY_minimap_UI_Spacecraft_Object == null) return false;
                if (ENEMY_minimap_UI_Spacecraft_Object.getShipFixture_Engine() == null) return false;
                if (ENEMY_minimap_UI_Spacecraft_Object.getShipFixture_Engine().transform == null) return false;
                // A friendly marker without an engine is skipped rather than ending the search.
                if (list_Minimap_UI_Spacecraft_objects[i].getShipFixture_Engine() == null) continue;

                if (Vector2.Distance(ENEMY_minimap_UI_Spacecraft_Object.getShipFixture_Engine().transform.position, list_Minimap_UI_Spacecraft_objects[i].getShipFixture_Engine().transform.position) <=
                    GameSettingsManager.getCurrentGameSettings().settings_Ship.ship_radar_range_radius_in_units * (GameSettingsManager.getCurrentGameSettings().settings_Ship.radar_range_percentage.value / 100f))
                {
                    return true;
                }


            }
        }

        return false;
    }
    public void Do_when_new_team_number_set()
    {
        for (int i = 0; i < list_Minimap_UI_Spacecraft_objects.Count; i++)
        {
            set_Minimap_UI_Spacecraft_object_Type(list_Minimap_UI_Spacecraft_objects[i]);
        }
    }


    public void add_all_active_spacecrafts()
    {
        // Players without an active ship or engine fixture get no marker.
        for (int i = 0; i < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; i++)
        {
            if(GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getActiveShip() == null)
            {
                continue;
            }

            if(GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getActiveShip().engineFixture == null)
            {
                continue;
            }

            add_Minimap_UI_Spacecraft_object(GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getActiveShip().engineFixture);
        }
    }
    public void remove_all_spacecrafts()
    {
        if (list_ShipFixture_Engine == null) return;
        if(list_ShipFixture_Engine.Count == 0) return;

        // Walks backwards because each removal shrinks both lists.
        for (int i = list_ShipFixture_Engine.Count-1; i >= 0; i--)
        {
            remove_Minimap_UI_Spacecraft_object(list_ShipFixture_Engine[i]);
        }
    }

    public void add_Minimap_UI_Spacecraft_object(ShipFixture_Engine shipFixture_Engine)
    {
        // Ignored while inactive, so MinimapManager must set its active flag before calling
        // add_all_active_spacecrafts.
        if(minimapManager.getIsMinimapActive() == false) return;

        Debug.Log("[Minimap_SpacecraftManager] add_Minimap_UI_Spacecraft_object()");
        // A duplicate engine is only logged; no second marker is made.
        if (list_ShipFixture_Engine.Contains(shipFixture_Engine) == true)
        {
            Debug.Log("[Minimap_SpacecraftManager] add_Minimap_UI_Spacecraft_object() - ALREADY EXIST, RETURNING.");
        }
        else
        {
            // Created under the self parent, then moved to its team parent by
            // set_Minimap_UI_Spacecraft_object_Type.
            GameObject gObj = Instantiate(pf_Minimap_UI_Spacecraft_object, t_parentObject_self);
            Minimap_UI_Spacecraft_Object minimap_UI_Spacecraft_Object_Script = gObj.GetComponent<Minimap_UI_Spacecraft_Object>();

            minimap_UI_Spacecraft_Object_Script.setMinimap_SpacecraftManager(this);
            minimap_UI_Spacecraft_Object_Script.setShipFixture_Engine(shipFixture_Engine);

            set_Minimap_UI_Spacecraft_object_Type(minimap_UI_Spacecraft_Object_Script);



            list_ShipFixture_Engine.Add(shipFixture_Engine);
            list_Minimap_UI_Spacecraft_objects.Add(minimap_UI_Spacecraft_Object_Script);
        }

        
    }

    public void remove_Minimap_UI_Spacecraft_object(ShipFixture_Engine shipFixture_Engine)
    {
        Debug.Log("[Minimap_SpacecraftManager] remove_Minimap_UI_Spacecraft_object()");
        // Engines without a marker are ignored; otherwise the marker object is destroyed and both
        // lists drop the same index.
        if (list_ShipFixture_Engine.Contains(shipFixture_Engine))
        {
            int index = list_ShipFixture_Engine.IndexOf(shipFixture_Engine);

            Destroy(list_Minimap_UI_Spacecraft_objects[index].gameObject);


            list_ShipFixture_Engine.RemoveAt(index);
            list_Minimap_UI_Spacecraft_objects.RemoveAt(index);
        }
    }

    private void set_Minimap_UI_Spacecraft_object_Type(Minimap_UI_Spacecraft_Object minimap_UI_spacecraft_object)
    {
        // The local player check comes first: Self, then Friendly if GameManager treats the team
        // number as friendly, else Enemy. Each case also reparents the marker under the matching
        // group.
        if (minimap_UI_spacecraft_object.getShipFixture_Engine().shipFixture.shipBody.ship.player.isPlayerLocal())
        {
            minimap_UI_spacecraft_object.setSpacecaftType(Minimap_UI_Spacecraft_Object_TeamType.Self);
            minimap_UI_spacecraft_object.transform.SetParent(t_parentObject_self);
        }
        else if (GameManager.isTeamNumberFriendly(minimap_UI_spacecraft_object.getShipFixture_Engine().shipFixture.shipBody.ship.player.getTeamNumber()))
        {
            minimap_UI_spacecraft_object.setSpacecaftType(Minimap_UI_Spacecraft_Object_TeamType.Friendly);
            minimap_UI_spacecraft_object.transform.SetParent(t_parentObject_friendlies);
        }
        else
        {
            minimap_UI_spacecraft_object.setSpacecaftType(Minimap_UI_Spacecraft_Object_TeamType.Enemy);
            minimap_UI_spacecraft_object.transform.SetParent(t_parentObject_enemies);
        }
    }

    public MinimapManager getMinimapManager()
    {
        return minimapManager;
    }
    public void Set_alpha_to_spacecraft_radar_range_circle(float alpha)
    {
        // Forwards the same alpha to every marker in the list, whatever its team.
        for (int i = 0; i < list_Minimap_UI_Spacecraft_objects.Count; i++)
        {
            list_Minimap_UI_Spacecraft_objects[i].Set_alpha_to_spacecraft_radar_range_circle(alpha);
        }
    }
}
