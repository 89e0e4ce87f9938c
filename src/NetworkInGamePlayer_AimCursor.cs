/*
 * Places and tints a networked aim cursor and links it to its owning player. The owner's netId
 * arrives in a SyncVar, and a coroutine polls every frame until the network master's player
 * dictionary holds that id; then the cursor and the player reference each other. A separate sprite
 * object is made once per machine: by OnStartServer on the host, and by OnStartClient only on pure
 * clients. This transform carries the position and target scale, and the sprite eases toward it.
 * After every Cinemachine camera update the result is copied to the player's Player_AimCursor.
 */
using Cinemachine;
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkInGamePlayer_AimCursor : NetworkBehaviour, ISetNetIDReferencesAfterSpawning
{
    public GameObject prefab_Player_AimCursor_sprite;

    [SerializeField]
    private AimCursor_visuals aimCursor_visuals;

    public NetworkInGamePlayer networkInGamePlayer;
    /// <summary>
    /// The setup coroutine reads this id, and linking waits until the id is present in the player
    /// dictionary.
    /// </summary>
    [SyncVar]
    public uint syncVar_NetworkInGamePlayer_netId;


    public SpriteRenderer aimCursor_spriteObject;




    /// <summary>
    /// Lerp factor per second of unscaled time. At 60 frames per second, 10 * 0.0167 moves the
    /// sprite scale about 17% of the remaining gap each frame.
    /// </summary>
    private float spriteScaleLerpSpeed = 10f;


    // after spawning
    public bool hasSetUp_NetID_references_afterSpawning = false;





    public void setOwner_Player_netId(uint player_netId)
    {
        syncVar_NetworkInGamePlayer_netId = player_netId;
    }




    private void OnEnable()
    {
        // Removing first keeps a re-enable from subscribing the handler twice.
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraPositionUpdate);
    }
    private void OnDisable()
    {
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
    }
    /// <summary>
    /// Runs after the camera has updated, so the copy to the player's cursor uses the position set
    /// that frame.
    /// </summary>
    private void OnCameraPositionUpdate(CinemachineBrain cinemachineBrain)
    {
        update_Player_AimCursor();
    }





    float startScale;
    float minScale;
    float maxScale;
    float scalingValue;
    private void Awake()
    {
        startScale = GameSettingsManager.getCurrentGameSettings().aimCursor_startScale;
        minScale = GameSettingsManager.getCurrentGameSettings().aimCursor_minScale;
        maxScale = GameSettingsManager.getCurrentGameSettings().aimCursor_maxScale;
        scalingValue = GameSettingsManager.getCurrentGameSettings().aimCursor_scalingValue;
    }


    /// <summary>
    /// Sets a uniform scale from newValue; oldValue is ignored.
    /// </summary>
    public void setScale(float oldValue, float newValue)
    {
        transform.localScale = new Vector3(newValue, newValue, newValue);
    }



    void Start()
    {
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        // create locally for HOST
        createSpriteGameObject();

        // The server sets the start scale; pure clients skip this call.
        setScale(0, GameSettingsManager.getCurrentGameSettings().aimCursor_startScale);

        StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());

        Debug.Log("AimCursor OnStartServer");
    }

    public override void OnStartClient()
    {
        Debug.Log("AimCursor OnStartClient - netid: " + netId);

        base.OnStartClient();

        // On a host, OnStartServer has already made the sprite and started the coroutine, so
        // repeating them here would create both twice.
        if (!NetworkServer.active)
        {
            // create for client, but not for host
            createSpriteGameObject();
            StartCoroutine(Coroutine_trySettingUp_NetID_references_afterSpawning());
        }

        if (isOwned)
        {
        }
        else
        {
        }
    }


    public void createSpriteGameObject()
    {
        // The sprite is created unparented at the cursor's pose, so it does not follow by itself;
        // updateSpritePositionAndScale moves it and OnDestroy removes it.
        GameObject newObject = Instantiate(prefab_Player_AimCursor_sprite, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), this.transform.rotation);

        aimCursor_spriteObject = newObject.GetComponent<SpriteRenderer>();

        aimCursor_visuals = newObject.GetComponent<AimCursor_visuals>();

        // Requires the prefab to carry AimCursor_visuals, because Set_AimCursor_Color calls it
        // directly.
        Set_AimCursor_Color(ENUM_AIM_CURSOR_COLOR_STATE.NEUTRAL);
    }

    public void initGetComponents()
    {
    }

    public void updateAimCursorColor()
    {
        // Every link from the player down to the weapon manager is checked before use. A missing
        // link, a non-local player or a started self destruct falls back to the neutral color.
        if (networkInGamePlayer.getIsLocalPlayer() && networkInGamePlayer.getPlayer() != null && networkInGamePlayer.getPlayer().getActiveShip() != null && networkInGamePlayer.getPlayer().getActiveShip().weaponManager != null && !networkInGamePlayer.getPlayer().getActiveShip().syncVar_hasActivatedSelfDestructSequence)
        {
            if (networkInGamePlayer.getPlayer().getActiveShip().weaponManager.isGotWeaponWithinRangeOfAimCursor)
            {
                Set_AimCursor_Color(ENUM_AIM_CURSOR_COLOR_STATE.WEAPON_CAN_FIRE_AT_CURSOR);
            }
            else
            {
                Set_AimCursor_Color(ENUM_AIM_CURSOR_COLOR_STATE.NEUTRAL);
            }
        }
        else
        {
            Set_AimCursor_Color(ENUM_AIM_CURSOR_COLOR_STATE.NEUTRAL);
        }
    }
    private void Set_AimCursor_Color(ENUM_AIM_CURSOR_COLOR_STATE aim_cursor_state)
    {
        aimCursor_visuals.Set_Color_State(aim_cursor_state);

        if (aim_cursor_state == ENUM_AIM_CURSOR_COLOR_STATE.NEUTRAL)
        {
        }
        else if (aim_cursor_state == ENUM_AIM_CURSOR_COLOR_STATE.WEAPON_CAN_FIRE_AT_CURSOR)
        {
        }
        else if (aim_cursor_state == ENUM_AIM_CURSOR_COLOR_STATE.WEAPON_CAN_FIRE_AT_CURSOR_BUT_NO_AMMO_AVAILABLE)
        {
        }
    }


    private void update_Player_AimCursor()
    {
        // Dummy and bot players are skipped. For the rest, the position and this transform's scale
        // are pushed to the player's cursor, which applies the scale to its collider.
        if (networkInGamePlayer != null && networkInGamePlayer.getPlayer() != null && networkInGamePlayer.getPlayer().Get_Player_Type() != ENUM_PLAYER_TYPE.DUMMY_PLAYER && networkInGamePlayer.getPlayer().Get_Player_Type() != ENUM_PLAYER_TYPE.BOT_PLAYER)
        {
            networkInGamePlayer.getPlayer().aimCursor_lastKnownPosition_serverOnly = transform.position;
            networkInGamePlayer.getPlayer().getPlayer_AimCursor().setPosition(transform.position);
            networkInGamePlayer.getPlayer().getPlayer_AimCursor().setScale(transform.localScale);
        }
    }

    public void updateCursorPositionAndSpriteScale_others()
    {
        updateSpritePositionAndScale();
        updateAimCursorColor();
    }
    /// <summary>
    /// Moves the cursor first, so the sprite, the color check and the visuals all use the new
    /// position in the same call.
    /// </summary>
    public void updateCursorPositionAndSpriteScale_localPlayer(Vector2 newPosition)
    {
        this.transform.position = newPosition;

        updateSpritePositionAndScale();
        updateAimCursorColor();

        if (aimCursor_visuals != null)
        {
            aimCursor_visuals.update_visuals(aimCursor_spriteObject.transform.position, aimCursor_spriteObject.transform.localScale);
        }
    }
    public void updateSpritePositionAndScale()
    {
        // Uses unscaled time so the sprite still eases when the time scale is zero; the position
        // snaps without easing.
        aimCursor_spriteObject.transform.localScale = Vector3.Lerp(aimCursor_spriteObject.transform.localScale, transform.localScale, spriteScaleLerpSpeed * Time.unscaledDeltaTime);
        aimCursor_spriteObject.transform.position = this.transform.position;
    }


    /// <summary>
    /// Scales by the factor 1 ± scalingValue, then clamps on x. With scale 1 and scalingValue 0.1,
    /// enlarging gives 1.1 and shrinking gives 0.9; with maxScale 2, enlarging 1.9 gives 2.09,
    /// which is clamped to 2.
    /// </summary>
    public void scaleAimCursor(bool isEnlarge)
    {
        if (isEnlarge)
        {
            transform.localScale += transform.localScale * scalingValue;
        }
        else
        {
            transform.localScale -= transform.localScale * scalingValue;
        }


        if (transform.localScale.x > maxScale)
        {
            transform.localScale = new Vector3(maxScale, maxScale, maxScale);
        }
        else if (transform.localScale.x < minScale)
        {
            transform.localScale = new Vector3(minScale, minScale, minScale);
        }
    }



    // after spawning
    public bool getHasSetUp_NetID_references_afterSpawning()
    {
        return hasSetUp_NetID_references_afterSpawning;
    }
    /// <summary>
    /// Tries at once, then once per frame until linked, logging the netId on each failed frame.
    /// </summary>
    public IEnumerator Coroutine_trySettingUp_NetID_references_afterSpawning()
    {
        trySettingUp_NetID_references_afterSpawning();

        while (!getHasSetUp_NetID_references_afterSpawning())
        {
            Debug.Log("AimCursor trySettingUp_NetID_references_afterSpawning FAILED.Trying again next update. - NetworkInGamePlayer NETID: " + syncVar_NetworkInGamePlayer_netId);
            yield return null;

            trySettingUp_NetID_references_afterSpawning();
        }
    }
    public void trySettingUp_NetID_references_afterSpawning()
    {
        if (!hasSetUp_NetID_references_afterSpawning)
        {
            Debug.Log("AimCursor trySettingUp_NetID_references_afterSpawning - NetworkInGamePlayer NETID: " + syncVar_NetworkInGamePlayer_netId);

            if (GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().ContainsKey(syncVar_NetworkInGamePlayer_netId))
            {
                Debug.Log("AimCursor trySettingUp_NetID_references_afterSpawning SUCCESSFUL - NetworkInGamePlayer NETID: " + syncVar_NetworkInGamePlayer_netId);

                NetworkInGamePlayer targetNetworkInGamePlayer;
                // Links both ways. The done flag is set only here, so a failed lookup leaves the
                // coroutine running.
                if(GameMaster.GM.getNetworkMaster().getDictionary_NetworkInGamePlayers().TryGetValue(syncVar_NetworkInGamePlayer_netId, out targetNetworkInGamePlayer))
                {
                    networkInGamePlayer = targetNetworkInGamePlayer;
                    networkInGamePlayer.player_aimCursor = this;
                    Debug.Log("Assigning AimCursor to player");

                    hasSetUp_NetID_references_afterSpawning = true;
                }
            }
            else
            {

            }
        }
    }




    private void OnDestroy()
    {
        // The visuals sit on the unparented sprite object, so without this the sprite would
        // outlive the cursor.
        if (aimCursor_visuals != null && aimCursor_visuals.gameObject != null)
        {
            Debug.Log("Player_AimCursor OnDestroy()");

            Destroy(aimCursor_visuals.gameObject);
        }
    }
    /// <summary>
    /// Only the sprite renderer is turned off; the cursor and its updates keep running.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        aimCursor_spriteObject.enabled = false;
    }
}
