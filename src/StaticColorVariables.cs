/*
 * Holds the game's shared colour palette, some bare alpha values and the ping thresholds as public
 * static fields, plus two lookups that turn a ping number or a chat message type into one of those
 * colours. Every field is static and writable, so an assignment at runtime changes what every
 * later reader sees. A few fields are initialised from other fields; C# runs these initialisers
 * once, in textual order, when the class is first used. Because Color is a struct, such a field
 * holds its own copy and does not follow later changes to its source.
 */
using UnityEngine;

/// <summary>
/// There are no instance members, so callers reach everything as StaticColorVariables.fieldName.
/// </summary>
public class StaticColorVariables {
    // =========== COLORS, FROM TEAMS ===========
    public static Color teamColor_friendly = new Color(0.13333334f, 0.37254903f, 1);
    /// <summary>
    /// color_objective_captured_enemy copies this value further down, so changing this field at
    /// runtime leaves that copy unchanged.
    /// </summary>
    public static Color teamColor_enemy = Color.red;


    // =========== COLORS, NAMETAGS ===========
    public static Color teamColor_friendly_nameTag = new Color(0.3137255f, 0.7058824f, 1);
    /// <summary>
    /// The nametag colours are lighter than the team colours and are separate literals, so editing
    /// teamColor_friendly or teamColor_enemy does not reach the nametags.
    /// </summary>
    public static Color teamColor_enemy_nameTag = new Color(1, 0.3529412f, 0.3529412f);


    // =========== COLORS, FOR OBJECTIVES ===========

    // Objective
    public static float color_objective_circle_alpha = 0.39215687f;
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so this gray is opaque. The circle's
    /// transparency is held apart in color_objective_circle_alpha, which is a bare float with no
    /// RGB.
    /// </summary>
    public static Color color_objective_locked = new Color(0.39215687f, 0.39215687f, 0.39215687f);
    /// <summary>
    /// Neutral objectives use Unity's built-in pure opaque green.
    /// </summary>
    public static Color color_objective_neutral = Color.green;
    /// <summary>
    /// This copy works only because teamColor_friendly is declared earlier in the file. If this
    /// line moved above it, the initialiser would read the default all-zero value and give
    /// transparent black.
    /// </summary>
    public static Color color_objective_captured_friendly = teamColor_friendly;
    /// <summary>
    /// The same ordering rule applies here: teamColor_enemy must stay declared above this line. The
    /// value is copied once and is not linked.
    /// </summary>
    public static Color color_objective_captured_enemy = teamColor_enemy;

    // CaptureThePoint UI
    public static Color color_captureThePointUI_teamScoreArea_scoreText_neutral = new Color(1, 1, 1, 1);
    /// <summary>
    /// All three team score backgrounds share one partial alpha, while the score text colours are
    /// opaque. The text therefore stays solid over a see-through panel.
    /// </summary>
    public static Color color_captureThePointUI_teamScoreArea_background_neutral = new Color(0, 0, 0, 0.7058824f);
    /// <summary>
    /// The friendly background and the friendly score text share the same RGB and differ only in
    /// alpha. This blue is its own literal, not teamColor_friendly.
    /// </summary>
    public static Color color_captureThePointUI_teamScoreArea_background_friendly = new Color(0, 0.40784314f, 1, 0.7058824f);
    public static Color color_captureThePointUI_teamScoreArea_scoreText_friendly = new Color(0, 0.40784314f, 1, 1);
    /// <summary>
    /// The enemy background is pure red at the shared panel alpha, matching the RGB of the opaque
    /// enemy score text.
    /// </summary>
    public static Color color_captureThePointUI_teamScoreArea_background_enemy = new Color(1, 0, 0, 0.7058824f);
    public static Color color_captureThePointUI_teamScoreArea_scoreText_enemy = new Color(1, 0, 0, 1);

    // Timer Timer Item Pickup Capture Area.
    public static Color color_item_pickup_capture_area_active = Color.white;
    /// <summary>
    /// This is the same white as the active state, so an area still counting down looks the same as
    /// an active one unless this value changes.
    /// </summary>
    public static Color color_item_pickup_capture_area_activating_after_countdown = Color.white;
    /// <summary>
    /// The friendly capture circle blue is a separate literal, so edits to the team colours do not
    /// reach it.
    /// </summary>
    public static Color color_item_pickup_capture_circle_friendly = new Color(0, 0.21568628f, 1);
    public static Color color_item_pickup_capture_circle_enemy = Color.red;
    public static Color color_item_pickup_capture_area_compassArrow_active = Color.white;
    /// <summary>
    /// Both compass arrow states are white, mirroring the two area colours above.
    /// </summary>
    public static Color color_item_pickup_capture_area_compassArrow_activating_after_countdown = Color.white;
    /// <summary>
    /// The three-argument constructor gives an opaque dark gray for the area that activates next.
    /// </summary>
    public static Color color_item_pickup_capture_area_will_activate_next = new Color(0.19607843f, 0.19607843f, 0.19607843f);

    // Shield Generator
    public static Color color_shieldGeneratorShield_friendly_outline = new Color(0.13333334f, 0.37254903f, 1, 1);
    /// <summary>
    /// The friendly outline, both glows and the hexagon grid repeat teamColor_friendly's RGB as
    /// literals with alpha 1. A new team colour therefore has to be written into each of them too.
    /// </summary>
    public static Color color_shieldGeneratorShield_friendly_glow_inner = new Color(0.13333334f, 0.37254903f, 1, 1);
    public static Color color_shieldGeneratorShield_friendly_glow_outer = new Color(0.13333334f, 0.37254903f, 1, 1);
    public static Color color_shieldGeneratorShield_friendly_hexagonGrid = new Color( 0.13333334f, 0.37254903f, 1, 1);
    public static Color color_shieldGeneratorShield_friendly_cracks = Color.white;
    /// <summary>
    /// The friendly cracks are white with a lighter blue blur.
    /// </summary>
    public static Color color_shieldGeneratorShield_friendly_cracks_blur = new Color(0.3764706f, 0.5529412f, 1, 1);
    /// <summary>
    /// The dissolve effect is white for both teams (see color_shieldDissolveEffect_enemy).
    /// </summary>
    public static Color color_shieldDissolveEffect_friendly = Color.white;

    /// <summary>
    /// Every enemy shield layer is Color.red, cracks and blur included. This differs from the
    /// friendly side, where the cracks are white.
    /// </summary>
    public static Color color_shieldGeneratorShield_enemy_outline = Color.red;
    public static Color color_shieldGeneratorShield_enemy_glow_inner = Color.red;
    public static Color color_shieldGeneratorShield_enemy_glow_outer = Color.red;
    public static Color color_shieldGeneratorShield_enemy_hexagonGrid = Color.red;
    public static Color color_shieldGeneratorShield_enemy_cracks = Color.red;
    public static Color color_shieldGeneratorShield_enemy_cracks_blur = Color.red;
    public static Color color_shieldDissolveEffect_enemy = Color.white;


    // Spawn Area Shield
    public static Color color_spawnAreaShield_neutral_gradientFill = new Color(1, 1, 1, 1);
    /// <summary>
    /// All three neutral spawn-shield layers are opaque white.
    /// </summary>
    public static Color color_spawnAreaShield_neutral_hexagonPattern = new Color(1, 1, 1, 1);
    public static Color color_spawnAreaShield_neutral_outline = new Color(1, 1, 1, 1);

    /// <summary>
    /// The friendly spawn-shield layers repeat the team colour's RGB as literals, with alpha 1.
    /// </summary>
    public static Color color_spawnAreaShield_friendly_gradientFill = new Color(0.13333334f, 0.37254903f, 1, 1);
    public static Color color_spawnAreaShield_friendly_hexagonPattern = new Color(0.13333334f, 0.37254903f, 1, 1);
    public static Color color_spawnAreaShield_friendly_outline = new Color(0.13333334f, 0.37254903f, 1, 1);

    /// <summary>
    /// The enemy spawn-shield layers all use Unity's opaque red.
    /// </summary>
    public static Color color_spawnAreaShield_enemy_gradientFill = Color.red;
    public static Color color_spawnAreaShield_enemy_hexagonPattern = Color.red;
    public static Color color_spawnAreaShield_enemy_outline = Color.red;


    // Ship Spawn Point LED ( after Starting Ship Creation )
    public static Color color_shipSpawnPoint_neutral_circleGlowMain = new Color(1, 1, 1, 0.039215688f);
    /// <summary>
    /// All three neutral spawn-point layers share one very low alpha, so they are nearly
    /// transparent.
    /// </summary>
    public static Color color_shipSpawnPoint_neutral_hexagonPattern = new Color(1, 1, 1, 0.039215688f);
    public static Color color_shipSpawnPoint_neutral_circleOutline = new Color(1, 1, 1, 0.039215688f);

    /// <summary>
    /// The owner layers use exactly twice the neutral alpha. They are green-dominant and still
    /// mostly transparent.
    /// </summary>
    public static Color color_shipSpawnPoint_owner_circleGlowMain = new Color(0.74509805f, 1, 0.74509805f, 0.078431375f);
    public static Color color_shipSpawnPoint_owner_hexagonPattern = new Color(0.078431375f, 1, 0.11764706f, 0.078431375f);
    /// <summary>
    /// The outline repeats the hexagon pattern value; only circleGlowMain differs among the owner
    /// layers.
    /// </summary>
    public static Color color_shipSpawnPoint_owner_circleOutline = new Color(0.078431375f, 1, 0.11764706f, 0.078431375f);

    // Ship Spawn Point ( Map Preview, Starting Ship Creation + Arena Shields look )
    public static Color color_shipSpawnPoint_friendly_mapPreview = new Color(0.31764707f, 0.49803922f, 1, 1);
    /// <summary>
    /// Both map-preview spawn colours are opaque, unlike the faint in-game spawn-point layers.
    /// </summary>
    public static Color color_shipSpawnPoint_enemy_mapPreview = new Color(1, 0.23529412f, 0.23529412f, 1);


    // Compass Arrow
    public static float color_compassArrow_alpha = 0.5882353f;

    // Scoreboard
    public static Color color_scoreboard_playerCard_localPlayerName = new Color(1, 0.8901961f, 0, 1);

    // =========== PING COLORS ===========
    public static int ping_super = 50;
    /// <summary>
    /// getPingColor checks the thresholds from lowest to highest as exclusive upper bounds, so they
    /// must stay ascending. For example, if ping_good were set below ping_super, every ping under
    /// ping_super would return first and the good band could never be reached.
    /// </summary>
    public static Color ping_super_color = Color.green;
    /// <summary>
    /// A ping exactly on a threshold falls into the next, worse band. For example, 50 is not below
    /// ping_super, so it gets ping_good_color.
    /// </summary>
    public static int ping_good = 80;
    public static Color ping_good_color = new Color(0.7058824f, 1, 0, 1);
    public static int ping_OK = 120;
    /// <summary>
    /// This is the same yellow that getPingColor hard-codes for negative input, so an invalid ping
    /// looks like one in the 80 to 119 band under the defaults.
    /// </summary>
    public static Color ping_OK_color = Color.yellow;
    /// <summary>
    /// Pings from 120 to 159 get the orange-like colour below; 160 and above fall through to red.
    /// </summary>
    public static int ping_kindOfBadPing = 160;
    public static Color ping_kindOfBad_color = new Color(1, 0.54901963f, 0, 1);
    /// <summary>
    /// There is no upper threshold, so anything at or above ping_kindOfBadPing gets this red.
    /// </summary>
    public static Color ping_bad_color = Color.red;
    /// <summary>
    /// Returns a color that matches the ping.
    /// </summary>
    /// <param name="ping"></param>
    /// <returns></returns>
    public static Color getPingColor(int ping) {
        // Negative input is tested before any threshold and returns a hard-coded Color.yellow, not
        // ping_OK_color. Changing that field does not affect this case.
        if (ping < 0) {
            return Color.yellow;
        }
        else if (ping < ping_super) {
            // With the defaults, this covers 0 to 49.
            return ping_super_color;
        }
        else if (ping < ping_good) {
            // For example, 75 fails ping < 50, passes ping < 80, and returns here.
            return ping_good_color;
        }
        else if (ping < ping_OK) {
            // With the defaults, this covers 80 to 119.
            return ping_OK_color;
        }
        else if (ping < ping_kindOfBadPing) {
            // With the defaults, this covers 120 to 159.
            return ping_kindOfBad_color;
        }
        else {
            // For example, 200 fails all four comparisons and lands here.
            return ping_bad_color;
        }
    }

    // =========== COLORS FOR MAIN SCREEN BUTTONS =========== 
    // ship selector buttons (opened from the Ship Select button on the Main menu)
    public static Color color_button_shipSelector_shipInShipList_image_notSelected = new Color(1, 1, 1, 1);
    /// <summary>
    /// A selected ship's list image turns opaque pure green; unselected ones stay opaque white.
    /// </summary>
    public static Color color_button_shipSelector_shipInShipList_image_selected = new Color(0, 1, 0, 1);


    /// <summary>
    /// For buttons in the Main Screen.
    /// </summary>
    // Normal gray, for buttons like Quit, Back, and more.
    public static Color color_button_normal_gray_normal = new Color(
        0.23529412f,
        0.23529412f,
        0.23529412f,
        0.78431374f
    );
    /// <summary>
    /// Every button colour in the groups below shares one alpha, so all states of a button have the
    /// same transparency and only RGB changes between them.
    /// </summary>
    public static Color color_button_normal_gray_highlighted = new Color(
        0.39215687f,
        0.39215687f,
        0.39215687f,
        0.78431374f
    );
    /// <summary>
    /// Pressed is the brightest gray state.
    /// </summary>
    public static Color color_button_normal_gray_pressed = new Color(
        0.78431374f,
        0.78431374f,
        0.78431374f,
        0.78431374f
    );
    /// <summary>
    /// In this group, selected sits between highlighted and pressed in brightness.
    /// </summary>
    public static Color color_button_normal_gray_selected = new Color(
        0.50980395f,
        0.50980395f,
        0.50980395f,
        0.78431374f
    );
    /// <summary>
    /// The disabled dark gray is repeated exactly in the light gray, green and yellow groups, so
    /// disabled buttons look alike across every group.
    /// </summary>
    public static Color color_button_normal_gray_disabled = new Color(
        0.11764706f,
        0.11764706f,
        0.11764706f,
        0.78431374f
    );


    // Buttons that needs mostly white text.
    public static Color color_button_lightGray_normal = new Color(
        0.39215687f,
        0.39215687f,
        0.39215687f,
        0.78431374f
    );
    /// <summary>
    /// The light gray group's normal value equals color_button_normal_gray_highlighted. Every state
    /// here except disabled is brighter than its gray-group counterpart.
    /// </summary>
    public static Color color_button_lightGray_highlighted = new Color(
        0.47058824f,
        0.47058824f,
        0.47058824f,
        0.78431374f
    );
    /// <summary>
    /// Pressed is again the brightest state of the group.
    /// </summary>
    public static Color color_button_lightGray_pressed = new Color(
        0.8627451f,
        0.8627451f,
        0.8627451f,
        0.78431374f
    );
    /// <summary>
    /// Selected sits between highlighted and pressed, as in the gray group.
    /// </summary>
    public static Color color_button_lightGray_selected = new Color(
        0.5882353f,
        0.5882353f,
        0.5882353f,
        0.78431374f
    );
    /// <summary>
    /// This is the same shared disabled colour as the other groups.
    /// </summary>
    public static Color color_button_lightGray_disabled = new Color(
        0.11764706f,
        0.11764706f,
        0.11764706f,
        0.78431374f
    );

    // For green buttons like ClickToPlay
    public static Color color_button_green_normal = new Color(
        0f,
        0.5882353f,
        0f,
        0.78431374f
    );
    /// <summary>
    /// Only the green channel changes across the normal, highlighted, pressed and selected states;
    /// red and blue stay at 0.
    /// </summary>
    public static Color color_button_green_highlighted = new Color(
        0f,
        0.7058824f,
        0f,
        0.78431374f
    );
    /// <summary>
    /// Pressed is the brightest green.
    /// </summary>
    public static Color color_button_green_pressed = new Color(
        0f,
        0.78431374f,
        0f,
        0.78431374f );
    /// <summary>
    /// In this group, selected is dimmer than highlighted, unlike the gray groups where selected is
    /// brighter.
    /// </summary>
    public static Color color_button_green_selected = new Color(
        0f,
        0.627451f,
        0f,
        0.78431374f
    );
    /// <summary>
    /// Disabled drops the green tint and uses the shared dark gray.
    /// </summary>
    public static Color color_button_green_disabled = new Color(
        0.11764706f,
        0.11764706f,
        0.11764706f,
        0.78431374f
    );

    // For yellow buttons
    public static Color color_button_yellow_normal = new Color(
        1f,
        0.8627451f,
        0f,
        0.78431374f
    );
    /// <summary>
    /// Red stays at 1 while green and blue rise from normal to highlighted to pressed, paling the
    /// yellow.
    /// </summary>
    public static Color color_button_yellow_highlighted = new Color(
        1f,
        0.89411765f,
        0.18431373f,
        0.78431374f
    );
    public static Color color_button_yellow_pressed = new Color(
        1f,
        0.92156863f,
        0.37254903f,
        0.78431374f
    );
    /// <summary>
    /// Selected repeats color_button_yellow_normal exactly, so a selected yellow button looks the
    /// same as an idle one.
    /// </summary>
    public static Color color_button_yellow_selected = new Color(
        1f,
        0.8627451f,
        0f,
        0.78431374f
    );
    /// <summary>
    /// This is the same shared disabled gray.
    /// </summary>
    public static Color color_button_yellow_disabled = new Color(
        0.11764706f,
        0.11764706f,
        0.11764706f,
        0.78431374f );

    // Ship Selector in Shipbuilder
    public static Color color_button_shipSelector_weaponSlot_weaponIcon_background = new Color(0f, 0f, 0f, 0.78431374f );
    /// <summary>
    /// With alpha 0, an empty slot has no visible icon background; a filled slot gets the partly
    /// transparent black above.
    /// </summary>
    public static Color color_button_shipSelector_weaponSlot_weaponIcon_background_noWeapon = new Color(0f, 0f, 0f, 0f);
    public static Color color_button_shipSelector_weaponSlot_weaponIcon_frame = new Color(0f, 1f, 0f, 1f);
    /// <summary>
    /// The frame is yellow for an empty slot and opaque green when a weapon is assigned.
    /// </summary>
    public static Color color_button_shipSelector_weaponSlot_weaponIcon_frame_noWeapon = new Color(1f, 1f, 0f, 1f );

    public static Color color_button_shipSelector_weaponInInventory_weaponIcon_frame = new Color(0f, 1f, 0f, 1f);
    /// <summary>
    /// The inventory frame turns red when no weapons of that kind are available.
    /// </summary>
    public static Color color_button_shipSelector_weaponInInventory_weaponIcon_frame_noWeaponsAvailable = new Color(1f, 0f, 0f, 1f);
    /// <summary>
    /// This is identical to the normal inventory frame green, so super weapons are not marked by
    /// frame colour.
    /// </summary>
    public static Color color_button_shipSelector_weaponInInventory_weaponIcon_frame_superWeapon = new Color(0f, 1f, 0f, 1f );


    // Shipbuilder ( In-Game )
    public static Color color_shipBuilder_inventoryGroup_background_normal = new Color( 1, 1, 1, 0);
    /// <summary>
    /// Only hovering adds a faint white background over the transparent normal state.
    /// </summary>
    public static Color color_shipBuilder_inventoryGroup_background_hovered = new Color(1, 1, 1, 0.039215688f);
    public static Color color_shipBuilder_inventoryGroup_background_selected = new Color(1, 1, 1, 0.27450982f);
    /// <summary>
    /// Disabled matches normal, both fully transparent, so the background does not show the
    /// disabled state.
    /// </summary>
    public static Color color_shipBuilder_inventoryGroup_background_disabled = new Color(1, 1, 1, 0 );

    /// <summary>
    /// Frame alpha rises from normal to hovered to selected.
    /// </summary>
    public static Color color_shipBuilder_inventoryGroup_frame_normal = new Color(1, 1, 1, 0.39215687f);
    public static Color color_shipBuilder_inventoryGroup_frame_hovered = new Color(1, 1, 1, 0.47058824f);
    /// <summary>
    /// The three-argument constructor gives opaque white here.
    /// </summary>
    public static Color color_shipBuilder_inventoryGroup_frame_selected = new Color(1, 1, 1);
    /// <summary>
    /// The disabled frame is fainter than the normal one.
    /// </summary>
    public static Color color_shipBuilder_inventoryGroup_frame_disabled = new Color(1, 1, 1, 0.196078435f);
    public static Color color_shipBuilder_inventoryGroup_outline = new Color(1, 1, 1, 0.7058824f );

    // Shipbuilder - ShipSelector ( In-Game )
    public static Color color_shipBuilder_shipSelector_shipListButton_selected_normal = new Color(0.05490196f, 0.05490196f, 0.05490196f);
    /// <summary>
    /// Selected buttons reuse the plain normal and highlighted values, so selection does not change
    /// these list button colours.
    /// </summary>
    public static Color color_shipBuilder_shipSelector_shipListButton_selected_highlighted = new Color(1, 1, 1);
    public static Color color_shipBuilder_shipSelector_shipListButton_normal = new Color(0.05490196f, 0.05490196f, 0.05490196f);
    /// <summary>
    /// Highlighted is opaque white for both selected and unselected list buttons.
    /// </summary>
    public static Color color_shipBuilder_shipSelector_shipListButton_highlighted = new Color(1, 1, 1);

    // Weapon visual effects
    public static Color color_weaponVisual_LaserGun_BarrelHeatColorFading_burstLaser = new Color(1, 0.078431375f, 0, 1 );


    // =========== TextMessages Colors ===========
    public static Color color_textMessage_system = Color.yellow;
    /// <summary>
    /// Messages to all players are orange-like, and team messages are cyan.
    /// </summary>
    public static Color color_textMessage_all = new Color(1, 0.3529412f, 0, 1);
    public static Color color_textMessage_team = new Color(0, 1, 1, 1);
    /// <summary>
    /// The timestamp text is partly transparent, and its underline image is fainter still.
    /// </summary>
    public static Color color_textMessage_timestamp = new Color(1, 1, 1, 0.78431374f);
    public static Color color_textMessage_timestamp_underlineImage = new Color(1, 1, 1, 0.39215687f);


    // Get Color
    public static Color getTextMessageColor(Enum_TextChat_MessageType messageType) {
        // System_TextOnly shares the system colour, so both show readable yellow text.
        if (messageType == Enum_TextChat_MessageType.System || messageType == Enum_TextChat_MessageType.System_TextOnly) {
            // Both system types land here through the combined check above.
            return color_textMessage_system;
        }
        else if (messageType == Enum_TextChat_MessageType.Chat_All) {
            return color_textMessage_all;
        }
        else if (messageType == Enum_TextChat_MessageType.Chat_Team) {
            return color_textMessage_team;
        }
        else if (messageType == Enum_TextChat_MessageType.Chat_Timestamp) {
            return color_textMessage_timestamp;
        }
        else {
            // Any other enum value, including an integer cast to the enum outside its named
            // members, gets opaque black.
            return Color.black;
        }
    }
}
