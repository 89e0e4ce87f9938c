/*
 * Places a player's name tag on screen over a ship's engine fixture and fades it in and out. init
 * stores the fixture, writes the name, sizes the background to fit and picks the friendly or enemy
 * colour. The lowercase update must be called by a manager each frame; it projects the engine to
 * screen space, eases the tag toward it while visible and moves alpha toward the target that
 * showNameTag or hideNameTag set. Every colour change multiplies the stored base colours' alpha by
 * the current alpha multiplier.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShipNameplate : MonoBehaviour
{
    // Text Tag Background
    [SerializeField] private Image img_tagBackground;
    private Color color_img_tagBackground;

    private float playerName_background_borderWidth = 6;

    // Text Tag
    [SerializeField] private TMP_Text tmp_playerName;
    private Color color_tmp_playerName;



    // Fading
    private float alphaMultiplier = 0;
    private float alphaFadeSpeed = 10;



    private float speed = 70;

    private ShipFixture_Engine shipEngineFixture;
    private Vector2 v2_engine_screenPos;


    private void Awake()
    {
        // The background's prefab colour is saved so the fade scales its original alpha rather
        // than an already faded one.
        color_img_tagBackground = img_tagBackground.color;

        hideNameTag(true);
    }

    public void init(ShipFixture_Engine shipEngineFixture)
    {
        this.shipEngineFixture = shipEngineFixture;

        setPlayerName_from_ShipFixture_Engine(shipEngineFixture);

        updateFriendlyEnemyColor();
    }

    public void update()
    {
        if (shipEngineFixture != null)
        {
            // Projection is skipped only when the mode is never-show and the tag is fully faded; a
            // tag still fading out keeps tracking.
            if (GameMaster.GM.getGameManager().inGameUIManager.getShipPlayerNameTagsManager().getSelected_NameTagViewMode() != ShipNameplateManager.static_NameplateMode_NeverShow || alphaMultiplier > 0)
            {
                v2_engine_screenPos = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(shipEngineFixture.transform.position);
            }

            if (alphaMultiplier > 0)
            {
                updatePosition(true);
            }
        }

        if ((isShowingNameTag && alphaMultiplier < 1) ||
            (!isShowingNameTag && alphaMultiplier > 0))
        {
            updateLerpAlpha_then_updateColors();
        }
    }

    public void setPlayerName_from_ShipFixture_Engine(ShipFixture_Engine shipFixture_Engine)
    {
        setPlayerName(shipEngineFixture.shipFixture.shipBody.ship.player.get_playerName());
    }

    public void setPlayerName(string playerName)
    {
        tmp_playerName.text = playerName;
        tmp_playerName.ForceMeshUpdate();
    
        float playerNameWidth = tmp_playerName.textBounds.size.x;
        // Background width is the measured text width plus a 6-pixel border on each side, so 120
        // pixels of text gives 132; the height is kept.
        img_tagBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(playerNameWidth + playerName_background_borderWidth * 2, img_tagBackground.GetComponent<RectTransform>().sizeDelta.y);
    }

    public void updateFriendlyEnemyColor()
    {
        if (shipEngineFixture != null)
        {
            if (GameManager.static_FriendlyTeamNumber == shipEngineFixture.shipFixture.shipBody.ship.shipTeamNumber)
            {
                color_tmp_playerName = StaticColorVariables.teamColor_friendly_nameTag;
            }

            else
            {
                color_tmp_playerName = StaticColorVariables.teamColor_enemy_nameTag;
            }

            updateColors();
        }
    }

    public void updateLerpAlpha_then_updateColors()
    {
        if (isShowingNameTag && alphaMultiplier < 1)
        {
            // Lerp only approaches its target, so values past 0.95 (or below 0.05 when hiding)
            // snap to the end and the fade stops. Each frame closes 10 * dt of the gap, about 17%
            // at 60 fps.
            if (alphaMultiplier > 0.95) alphaMultiplier = 1;

            alphaMultiplier = Mathf.Lerp(alphaMultiplier, 1, alphaFadeSpeed * Time.unscaledDeltaTime);

            if (alphaMultiplier > 1) alphaMultiplier = 1;
        }

        else if (!isShowingNameTag && alphaMultiplier > 0)
        {
            if (alphaMultiplier < 0.05) alphaMultiplier = 0;

            alphaMultiplier = Mathf.Lerp(alphaMultiplier, 0, alphaFadeSpeed * Time.unscaledDeltaTime);

            if (alphaMultiplier < 0) alphaMultiplier = 0;
        }

        updateColors();
    }

    public void updateColors()
    {
        img_tagBackground.color = new Color(color_img_tagBackground.r, color_img_tagBackground.g, color_img_tagBackground.b, color_img_tagBackground.a * alphaMultiplier);
        tmp_playerName.color = new Color(color_tmp_playerName.r, color_tmp_playerName.g, color_tmp_playerName.b, color_tmp_playerName.a * alphaMultiplier);
    }

    public void updatePosition(bool isLerpPosition)
    {
        if (isLerpPosition)
        {
            // Vector3.Lerp clamps its factor to 1, and 70 * 0.0167 is over 1 at 60 fps, so the tag
            // jumps straight to the target there; easing shows only at frame times under about 14
            // ms.
            transform.position = Vector3.Lerp(transform.position, v2_engine_screenPos, Time.unscaledDeltaTime * speed);
        }
        else
        {
            transform.position = v2_engine_screenPos;
        }
    }

    private bool isShowingNameTag = false;
    /// <summary>
    /// A tag that is already partly visible eases to the engine's position; a fully hidden one
    /// snaps there so it does not slide in from an old spot. Without isShowInstantly, update fades
    /// it in.
    /// </summary>
    public void showNameTag(bool isShowInstantly)
    {
        isShowingNameTag = true;

        if (alphaMultiplier > 0)
        {
            updatePosition(true);
        }
        else
        {
            updatePosition(false);
        }

        if (isShowInstantly)
        {
            alphaMultiplier = 1;

            updateColors();
        }
    }

    /// <summary>
    /// Without isHideInstantly, the tag fades out through update instead of vanishing.
    /// </summary>
    public void hideNameTag(bool isHideInstantly)
    {
        isShowingNameTag = false;

        if (isHideInstantly)
        {
            alphaMultiplier = 0;

            updateColors();
        }
    }

    public bool getIsShowingNameTag()
    {
        return isShowingNameTag;
    }

    public ShipFixture_Engine getShipFixture_Engine()
    {
        return shipEngineFixture;
    }

    public Vector2 getEngine_screenPos()
    {
        return v2_engine_screenPos;
    }
}
