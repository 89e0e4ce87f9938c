/*
 * Recolors the three sprite renderers of a ship spawn point (glow, hexagon pattern, outline) to
 * one of four preset palettes from StaticColorVariables. Each setColor_ method first stores the
 * chosen colors in the private fields, then applies them to the renderers, so after any call the
 * fields hold the last palette applied. Start does nothing, so the renderers keep their prefab
 * colors until one of these methods is called.
 */
using UnityEngine;

public class ShipSpawnPoint_Visuals : MonoBehaviour
{
    /// <summary>
    /// All three renderers must be assigned in the inspector, because every setColor_ method writes
    /// to each of them and would throw if one were left unassigned.
    /// </summary>
    [SerializeField] private SpriteRenderer circleGlowMain;
    [SerializeField] private SpriteRenderer hexagonPattern;
    [SerializeField] private SpriteRenderer circleOutline;

    private Color color_circleGlowMain;
    private Color color_hexagonPattern;
    private Color color_circleOutline;

    // Start is called before the first frame update
    void Start()
    {

    }


    public void setColor_neutral()
    {
        color_circleGlowMain = StaticColorVariables.color_shipSpawnPoint_neutral_circleGlowMain;
        color_hexagonPattern = StaticColorVariables.color_shipSpawnPoint_neutral_hexagonPattern;
        color_circleOutline = StaticColorVariables.color_shipSpawnPoint_neutral_circleOutline;

        circleGlowMain.color = color_circleGlowMain;
        hexagonPattern.color = color_hexagonPattern;
        circleOutline.color = color_circleOutline;
    }

    public void setColor_owner()
    {
        color_circleGlowMain = StaticColorVariables.color_shipSpawnPoint_owner_circleGlowMain;
        color_hexagonPattern = StaticColorVariables.color_shipSpawnPoint_owner_hexagonPattern;
        color_circleOutline = StaticColorVariables.color_shipSpawnPoint_owner_circleOutline;

        circleGlowMain.color = color_circleGlowMain;
        hexagonPattern.color = color_hexagonPattern;
        circleOutline.color = color_circleOutline;
    }

    /// <summary>
    /// Reuses the friendly spawn-area shield colors rather than spawn-point colors, so the point
    /// matches that shield's look.
    /// </summary>
    public void setColor_blue()
    {
        color_circleGlowMain = StaticColorVariables.color_spawnAreaShield_friendly_gradientFill;
        color_hexagonPattern = StaticColorVariables.color_spawnAreaShield_friendly_hexagonPattern;
        color_circleOutline = StaticColorVariables.color_spawnAreaShield_friendly_outline;

        circleGlowMain.color = color_circleGlowMain;
        hexagonPattern.color = color_hexagonPattern;
        circleOutline.color = color_circleOutline;
    }

    public void setColor_red()
    {
        color_circleGlowMain = StaticColorVariables.color_spawnAreaShield_enemy_gradientFill;
        color_hexagonPattern = StaticColorVariables.color_spawnAreaShield_enemy_hexagonPattern;
        color_circleOutline = StaticColorVariables.color_spawnAreaShield_enemy_outline;

        circleGlowMain.color = color_circleGlowMain;
        hexagonPattern.color = color_hexagonPattern;
        circleOutline.color = color_circleOutline;
    }

}
