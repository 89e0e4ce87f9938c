/*
 * Drives one player's card on the in-game scoreboard, showing name, ping, disconnect state, mute
 * icon and a preview image of the ship the player is flying. setPlayer fills every field from a
 * Player, and outside callers re-run single setters such as setClientPing or setPlayerDisconnected
 * when values change. Pointer handlers on the ship image show or hide a button that asks the ship
 * selector to respawn the local player with this ship, and Update eases that button's text colour
 * while hovered. The ship preview is drawn into a render texture owned by the card, redrawn only
 * when the shown owner or ship changes, and destroyed with the card.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirror;
using TMPro;

public class Scoreboard_PlayerCard : MonoBehaviour
{

    private Player player;
    public ulong playerID;

    public bool hasBeenChecked = false; // For when trying to locate server-disconnected playerCard


    private Image image_playerCardBackground;

    private RectTransform top_area;
    private Image image_top_area_background;
    private TMP_Text tmp_playerName;

    private RectTransform middle_area;
    private Image ship_background;
    private RawImage rawImage_ship;
    private Image image_disconnected;
    private Image image_respawnWithThisShip_background;
    private Button button_respawnWithThisShip;
    private Image image_button_respawnWithThisShip;
    private TMP_Text tmp_respawnWithThisShip_buttonText;

    private RectTransform bottom_area;
    private Image image_bottom_area_background;
    private TMP_Text tmp_playerScore;
    private TMP_Text tmp_playerPing;

    [SerializeField] private Image image_MuteIconBackground;
    private bool isMutedIconActive = false;

    private bool isPointerInsideShipTextureArea = false;
    private bool isPointerHovering_RespawnWithThisShipButton;

    /// <summary>
    /// Hover multiplier in 0..1 that sets the button text grey level; Update moves it from
    /// lerp_from_value to lerp_to_value as current_lerp_t goes from 0 to 1.
    /// </summary>
    private float respawnWithThisShipButton_multiplier_isHovered = 0f;
    private float respawnWithThisShipButton_current_lerp_t = 0f;
    private float respawnWithThisShipButton_lerp_from_value = 0f;
    private float respawnWithThisShipButton_lerp_to_value = 0f;

    /// <summary>
    /// Divides the frame time in updateLerp_time_respawnWithThisShipButton, so a whole 0-to-1
    /// transition takes this many real seconds.
    /// </summary>
    private float respawnWithThisShipButton_time_for_lerp_to_go_from_0_to_1 = 0.1f; // Time in seconds

    /// <summary>
    /// Owner and ship ID of the preview last drawn, sent with a respawn request; a playerID of 0
    /// means no ship is known, and setShowRespawnWithThisShipButton then keeps the button hidden.
    /// </summary>
    private SelectedShipStruct playerSelectedShipStruct;
    private void Awake()
    {

        // Every reference is found by child index, so the prefab must keep this order: background,
        // top area, middle area, bottom area, and under the ship background the ship image, button
        // background, then disconnected image.
        image_playerCardBackground = transform.GetChild(0).GetComponent<Image>();

        top_area = transform.GetChild(1).GetComponent<RectTransform>();
        image_top_area_background = top_area.transform.GetChild(0).GetComponent<Image>();
        tmp_playerName = image_top_area_background.transform.GetChild(0).GetComponent<TMP_Text>();

        middle_area = transform.GetChild(2).GetComponent<RectTransform>();
        ship_background = middle_area.transform.GetChild(0).GetComponent<Image>();
        rawImage_ship = ship_background.transform.GetChild(0).GetComponent<RawImage>();
        image_respawnWithThisShip_background = ship_background.transform.GetChild(1).GetComponent<Image>();
        button_respawnWithThisShip = image_respawnWithThisShip_background.transform.GetChild(0).GetComponent<Button>();
        image_button_respawnWithThisShip = button_respawnWithThisShip.transform.GetComponent<Image>();
        tmp_respawnWithThisShip_buttonText = button_respawnWithThisShip.transform.GetChild(0).GetComponent<TMP_Text>();
        image_disconnected = ship_background.transform.GetChild(2).GetComponent<Image>();

        bottom_area = transform.GetChild(3).GetComponent<RectTransform>();
        image_bottom_area_background = bottom_area.transform.GetChild(0).GetComponent<Image>();
        tmp_playerScore = image_bottom_area_background.transform.GetChild(0).GetComponent<TMP_Text>();
        tmp_playerPing = image_bottom_area_background.transform.GetChild(1).GetComponent<TMP_Text>();

        image_disconnected.enabled = false;
        // player is still null here, so this takes the hidden branch and deactivates the button
        // background.
        setShowRespawnWithThisShipButton(false);

        tmp_playerScore.text = "";

        tmp_playerPing.text = "";

        playerSelectedShipStruct = new SelectedShipStruct(0, 0);
    }

    #region DataSetters
    /// <summary>
    /// Stores the player and refreshes every displayed field. Real players get their mute state
    /// from the muted-players manager; bots lose the ping text and the mute icon. The local
    /// player's name gets its own colour.
    /// </summary>
    public void setPlayer(Player player)
    {
        this.player = player;
        setPlayerName();
        setPlayerScore();
        setPlayerActiveShipTexture2D();
        setPlayerDisconnected();
        setClientPing();

        if (player.Get_Player_Type() == ENUM_PLAYER_TYPE.REAL_PLAYER)
        {
            // Real Player Initialization

            // Get Player Muted state

            setPlayerMuted(GameMaster.GM.getMutedBannedPlayersManager().isPlayerMuted(player.getSyncVar_playerID()));
        }

        else
        {
            // BOT Player

            do_if_player_is_a_BOT();
        }

        // If Player is Local
        {
            if (player.isPlayerLocal())
            {
                tmp_playerName.color = StaticColorVariables.color_scoreboard_playerCard_localPlayerName;
            }
        }
    }

    private void do_if_player_is_a_BOT()
    {
        tmp_playerPing.enabled = false;
        image_MuteIconBackground.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (player != null)
        {
            if (player.syncVar_isDisconnected)
            {
                updateDisconnectedImageFlashingColor();
            }
        }

        // True until the multiplier reaches the end matching the hover state (1 while hovered, 0
        // otherwise), so the lerp runs only during a transition and stops once settled.
        if ((!isPointerHovering_RespawnWithThisShipButton || respawnWithThisShipButton_multiplier_isHovered != 1) &&
            (isPointerHovering_RespawnWithThisShipButton || respawnWithThisShipButton_multiplier_isHovered != 0))
        {
            updateLerp_time_respawnWithThisShipButton();
            respawnWithThisShipButton_multiplier_isHovered = Mathf.Lerp(respawnWithThisShipButton_lerp_from_value, respawnWithThisShipButton_lerp_to_value, respawnWithThisShipButton_current_lerp_t);

            updateHoveredLerpValues_respawnWithThisShipButton();
        }
    }

    public void updateLerp_time_respawnWithThisShipButton()
    {
        // At 60 fps, 0.0167 / 0.1 adds about 0.17 per frame, so the transition ends in about six
        // frames. Unscaled time keeps it running when the time scale is 0.
        respawnWithThisShipButton_current_lerp_t += Time.unscaledDeltaTime / respawnWithThisShipButton_time_for_lerp_to_go_from_0_to_1;
        if (respawnWithThisShipButton_current_lerp_t > 1) respawnWithThisShipButton_current_lerp_t = 1;
    }

    public void updateHoveredLerpValues_respawnWithThisShipButton()
    {
        // tmp_respawnWithThisShip - white when 0, black when 1 -> 1 - multiplier

        tmp_respawnWithThisShip_buttonText.color = new Color(1 - respawnWithThisShipButton_multiplier_isHovered, 1 - respawnWithThisShipButton_multiplier_isHovered, 1 - respawnWithThisShipButton_multiplier_isHovered, 1);
    }

    float disconnectedImageFlashingSpeed = 2;
    /// <summary>
    /// PingPong(2 * time, 1) runs from 0 to 1 and back each second, so with red fixed at 1 the
    /// image cycles between red and white.
    /// </summary>
    public void updateDisconnectedImageFlashingColor()
    {
        if (image_disconnected.enabled)
        {
            image_disconnected.color = new Color(1, Mathf.PingPong(disconnectedImageFlashingSpeed * Time.unscaledTime, 1), Mathf.PingPong(disconnectedImageFlashingSpeed * Time.unscaledTime, 1), 1);
        }
    }
    public void setPlayerName()
    {
        tmp_playerName.text = player.get_playerName();
    }

    public void setPlayerScore()
    {

    }
    /// <summary>
    /// Hides the ship image when there is no player, no active ship, no stored ship list for the
    /// ship's owner or no saved ship with that ID. The owner comes from the ship itself, so it may
    /// not be this card's player.
    /// </summary>
    public void setPlayerActiveShipTexture2D()
    {
        if (player == null || player.getActiveShip() == null)
        {
            rawImage_ship.enabled = false;
        }
        else
        {
            ulong shipOwnerPlayerID = player.getActiveShip().getShip_shipStorage_owner_playerID();
            ulong shipID = player.getActiveShip().getShipID();

            ShipStorage_Multiplayer ss_ms = GameMaster.GM.getGameManager().multiplayer_shipStorageManager.getShipStorageByPlayerID(shipOwnerPlayerID);
            if (ss_ms == null)
            {
                rawImage_ship.enabled = false;
                return;
            }

            ShipStorageSavedShip_Multiplayer savedLoadout = ss_ms.getShipByShipID(shipID);
            if (savedLoadout == null)
            {
                rawImage_ship.enabled = false;
                return;
            }

            // Render only when the owner/ship changes
            EnsureAndRenderShipPreview(shipOwnerPlayerID, shipID, savedLoadout.shipBlockIntArray);
            playerSelectedShipStruct = new SelectedShipStruct(shipOwnerPlayerID, shipID); // this is here in case refreshShowRespawnWithThisShipButton() is called from somewhere else other than set_PointerInside_ShipTextureArea(), thereby setting isPointerInsideShipTextureArea = false and causing isShowRespawnWithThisShipButton to not be set to false
            refreshShowRespawnWithThisShipButton();
        }
    }
    #endregion


    public Player getPlayer()
    {
        return player;
    }

	public void setPlayerDisconnected()
    {
        if (player != null)
        {
            if (player.syncVar_isDisconnected)
            {
                image_disconnected.enabled = true;
            }
            else
            {
                image_disconnected.enabled = false;
            }
        }
    }

    public void setClientPing()
    {
        if (player != null)
        {
            tmp_playerPing.text = player.get_syncVar_playerClientPing().ToString();
            tmp_playerPing.color = StaticColorVariables.getPingColor(player.get_syncVar_playerClientPing());
        }
    }

    bool isShowRespawnWithThisShipButton = true;
    public void setShowRespawnWithThisShipButton(bool isShow)
    {
        // The button stays hidden for a missing player, a player on neither team, a card with no
        // recorded ship, or a bot.
        if (player == null || (player.getTeamNumber() != FinalSettings.team1Number && player.getTeamNumber() != FinalSettings.team2Number) || playerSelectedShipStruct.playerID == 0 || player.Get_Player_Type() != ENUM_PLAYER_TYPE.REAL_PLAYER)
        {
            isShowRespawnWithThisShipButton = false;
        }

        else
        {
            // Disable the button if the local networkInGamePlayer has this as its SelectedShipStruct

            if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID == playerSelectedShipStruct.playerID && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID == playerSelectedShipStruct.shipID)
            {
                isShowRespawnWithThisShipButton = false;
            }

            else
            {
                isShowRespawnWithThisShipButton = isShow;
            }
        }

        if (isShowRespawnWithThisShipButton)
        {
            // On show the multiplier restarts at 0 and the text is repainted white right away, so
            // no hover colour from an earlier show remains.
            image_respawnWithThisShip_background.transform.gameObject.SetActive(true);
            respawnWithThisShipButton_multiplier_isHovered = 0;
            updateHoveredLerpValues_respawnWithThisShipButton();
        }
        else
        {
            // On hide the lerp points toward 0, so a later show without hover starts out settled.
            respawnWithThisShipButton_lerp_from_value = 1;
            respawnWithThisShipButton_lerp_to_value = 0;

            image_respawnWithThisShip_background.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Re-runs the checks with the current shown state as the request, but only while the pointer
    /// is over the ship image and the game has not ended.
    /// </summary>
    public void refreshShowRespawnWithThisShipButton()
    {
        if (isPointerInsideShipTextureArea)
        {
            if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
            {
                setShowRespawnWithThisShipButton(isShowRespawnWithThisShipButton);
            }
        }
    }

    public void set_PointerInside_RespawnWithThisShipButton(bool isPointerHovering_RespawnWithThisShipButton)
    {
        this.isPointerHovering_RespawnWithThisShipButton = isPointerHovering_RespawnWithThisShipButton;

        // Inverting t keeps the colour continuous when the direction flips mid-transition:
        // lerp(0,1,t) equals lerp(1,0,1-t). For example, entering reached t = 0.3 (multiplier
        // 0.3); on exit t becomes 0.7 and lerp(1,0,0.7) is still 0.3.
        respawnWithThisShipButton_current_lerp_t = 1 - respawnWithThisShipButton_current_lerp_t;

        if (isPointerHovering_RespawnWithThisShipButton)
        {
            // "Add" to current 

            respawnWithThisShipButton_lerp_from_value = 0;
            respawnWithThisShipButton_lerp_to_value = 1;
        }
        else
        {
            // "Remove" from current

            respawnWithThisShipButton_lerp_from_value = 1;
            respawnWithThisShipButton_lerp_to_value = 0;
        }
    }

    /// <summary>
    /// Entering shows the button unless the game has ended; leaving always hides it.
    /// </summary>
    public void set_PointerInside_ShipTextureArea(bool isPointerInsideShipTextureArea)
    {
        if (isPointerInsideShipTextureArea)
        {
            this.isPointerInsideShipTextureArea = true;

            if (!GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
            {
                setShowRespawnWithThisShipButton(true);
            }
        }
        else
        {
            this.isPointerInsideShipTextureArea = false;
            setShowRespawnWithThisShipButton(false);
        }
    }

    /// <summary>
    /// Sends the card's recorded owner and ship to the ship selector as a new spawn choice, and
    /// also passes them to goToShip when the selector menu is open.
    /// </summary>
    public void OnClick_RespawnWithThisShip()
    {
        if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().clientRequestToSelectNewShipToSpawnWith(playerSelectedShipStruct.playerID, playerSelectedShipStruct.shipID);

            if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().goToShip(playerSelectedShipStruct.playerID, playerSelectedShipStruct.shipID);
            }
        }
    }

    public void OnPointerEnter_ShipTextureArea()
    {
        set_PointerInside_ShipTextureArea(true);
    }

    public void OnPointerExit_ShipTextureArea()
    {
        set_PointerInside_ShipTextureArea(false);
    }

    public void OnPointerEnter_RespawnWithThisShipButton()
    {
        set_PointerInside_RespawnWithThisShipButton(true);
    }

    public void OnPointerExit_RespawnWithThisShipButton()
    {
        set_PointerInside_RespawnWithThisShipButton(false);
    }

    public void hideUIOnGameEnd()
    {
        setShowRespawnWithThisShipButton(false);
    }

    public bool getIsMutedIconActive()
    {
        return isMutedIconActive;
    }

    /// <summary>
    /// The stored flag is what getIsMutedIconActive reports; the icon object is toggled to match.
    /// Each call is logged.
    /// </summary>
    public void setPlayerMuted(bool isMuted)
    {
        Debug.Log("[Scoreboard_PlayerCard] setPlayerMuted: " + isMuted);
        isMutedIconActive = isMuted;

        if (isMuted)
        {
            image_MuteIconBackground.gameObject.SetActive(true);
        }
        else
        {
            image_MuteIconBackground.gameObject.SetActive(false);
        }
    }

    #region PlayerAction
    public void OnClick_PlayerCard(UnityEngine.EventSystems.BaseEventData data)
    {
        // The cast throws if the event data is not pointer data. Only a right click opens the
        // player actions menu, and the last argument is true for any non-real (bot) player.
        UnityEngine.EventSystems.PointerEventData pData = (UnityEngine.EventSystems.PointerEventData)data;

        if (pData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Right)
        {
            if (GameMaster.GM.getNetworkMaster().getClickPlayerActions() != null)
            {
                GameMaster.GM.getNetworkMaster().getClickPlayerActions().openPlayerActions(player.getSyncVar_playerID(), player.get_playerName(), player.Get_Player_Type() != ENUM_PLAYER_TYPE.REAL_PLAYER);
            }
        }
    }
    #endregion PlayerAction

    #region SetTexture
    /// <summary>
    /// Owner and ship of the last drawn preview; a new render happens only when the pair differs
    /// from these.
    /// </summary>
    private ulong lastPreviewOwnerPlayerID = 0;
    private ulong lastPreviewShipID = 0;

    /// <summary>
    /// An empty block array or a missing texture manager hides the image. The texture is square, 64
    /// pixels per cell of builder grid plus preview margin; if those two settings summed to 10,
    /// each side would be 640 pixels.
    /// </summary>
    private void EnsureAndRenderShipPreview(ulong shipOwnerPlayerID, ulong shipID, short[,] shipBlockIntArray)
    {
        if (StaticMethods.isShort_2DArray_empty(shipBlockIntArray))
        {
            rawImage_ship.enabled = false;

            return;
        }

        var texManager = GameMaster.GM.getManager_Texture2D();
        if (texManager == null)
        {
            Debug.LogError("[Scoreboard_PlayerCard] Texture2DManager is null.");
            rawImage_ship.enabled = false;
            return;
        }

        int renderTextureSize = (ClientSettings.SHIPBUILDER_SHIP_WIDTH_AND_HEIGHT + ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT) * 64;
        int renderTextureWidth = renderTextureSize;
        int renderTextureHeight = renderTextureSize;

        // A new texture is created only when none exists or the computed size differs; the old one
        // is released and destroyed first so it is not left allocated.
        bool needsNewRT = renderTexture_shipPreview == null
                          || renderTexture_shipPreview.width != renderTextureWidth
                          || renderTexture_shipPreview.height != renderTextureHeight;
        if (needsNewRT)
        {
            // Clean up old RT if any
            if (renderTexture_shipPreview != null)
            {
                renderTexture_shipPreview.Release();
                GameObject.Destroy(renderTexture_shipPreview);
            }

            renderTexture_shipPreview = texManager.CreatePreviewRenderTexture(renderTextureWidth, renderTextureHeight);
            // assign once; avoid get_texture() in RawImage
            rawImage_ship.texture = renderTexture_shipPreview;
        }

        // Render only when the owner/ship changes
        if (lastPreviewOwnerPlayerID != shipOwnerPlayerID || lastPreviewShipID != shipID)
        {
            // Deterministic seed from owner and ship
            int deterministicShipSeed = pelverio.SpacecraftTexture_Manager.ComputeDeterministicShipSeed(shipOwnerPlayerID, shipID);

            // Render into the pre-created RT (no allocations here)
            texManager.RenderShipPreviewInto(
                renderTexture_shipPreview,
                shipBlockIntArray,
                deterministicShipSeed
            );

            lastPreviewOwnerPlayerID = shipOwnerPlayerID;
            lastPreviewShipID = shipID;
        }

        rawImage_ship.enabled = true;
    }

    /// <summary>
    /// The card owns the render texture, so it is released and destroyed here along with the card.
    /// </summary>
    private void OnDestroy()
    {
        if (renderTexture_shipPreview != null)
        {
            renderTexture_shipPreview.Release();
            Destroy(renderTexture_shipPreview);
            renderTexture_shipPreview = null;
        }
    }

    private RenderTexture renderTexture_shipPreview;
    #endregion SetTexture
}
