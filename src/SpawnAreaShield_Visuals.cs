/*
 * Draws a spawn area shield as three stacked child sprites (gradient fill, hexagon pattern,
 * outline) and keeps their width, placement and tint in step with the parent SpawnAreaShield.
 * Awake caches the renderers and the parent, and Start lays them out and tints them once.
 * updateSize relays later width changes to the layout. setAlphaAndColors reruns whenever the
 * friendly team number changes, choosing neutral, friendly or enemy colors and a higher alpha in
 * the map maker scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnAreaShield_Visuals : MonoBehaviour
{
    /// <summary>
    /// Target width of the shield in the parent's local units; updateSize overwrites it.
    /// </summary>
    [SerializeField] private float textureWidth = 1;
    /// <summary>
    /// Uniform scale given to every child sprite; sprite sizes are divided by it so the scaled
    /// result still matches textureWidth.
    /// </summary>
    private float spriteScale = 5;

    /// <summary>
    /// Alphas used outside the map maker scene; setAlphaAndColors copies them into the _current
    /// fields.
    /// </summary>
    private float rendering_gradientFill_alpha = 0.078431375f;
    private float rendering_hexagonPattern_alpha = 0.156862751f;
    private float rendering_shieldOutline_alpha = 0.1960784314f;

    private SpawnAreaShield spawnAreaShield;
    private Transform spawnAreaShield_visuals;
    private SpriteRenderer sprite_gradientFill;
    private SpriteRenderer sprite_hexagonPattern;
    private SpriteRenderer sprite_shieldOutline;

    private Color color_gradientFill;
    private Color color_hexagonPattern;
    private Color color_shieldOutline;

    private float rendering_gradientFill_alpha_current;
    private float rendering_hexagonPattern_alpha_current;
    private float rendering_shieldOutline_alpha_current;



    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed object from
    /// being recolored by the static event.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnFriendlyTeamNumberChanged += setAlphaAndColors;
    }

    void OnDisable()
    {
        GameManager.OnFriendlyTeamNumberChanged -= setAlphaAndColors;
    }

    void Awake()
    {
        // Children must be ordered gradient fill, hexagon pattern, outline; any other order gives
        // colors and positions to the wrong sprite.
        sprite_gradientFill = this.transform.GetChild(0).transform.GetComponent<SpriteRenderer>();
        sprite_hexagonPattern = this.transform.GetChild(1).transform.GetComponent<SpriteRenderer>();
        sprite_shieldOutline = this.transform.GetChild(2).transform.GetComponent<SpriteRenderer>();

        // Found by searching upward, so the visuals must sit under a SpawnAreaShield;
        // setAlphaAndColors reads its team number.
        spawnAreaShield = this.transform.GetComponentInParent<SpawnAreaShield>();
    }

    void Start()
    {
        setSpriteSizesAndPosition();
        setAlphaAndColors();
    }

    public void updateSize(float width)
    {
        textureWidth = width;
        setSpriteSizesAndPosition();
    }

    public void setSpriteSizesAndPosition()
    {
        // Scale is set before sizing because the width math below divides by it.
        sprite_gradientFill.transform.localScale = new Vector3(spriteScale, spriteScale, 1);
        sprite_hexagonPattern.transform.localScale = new Vector3(spriteScale, spriteScale, 1);
        sprite_shieldOutline.transform.localScale = new Vector3(spriteScale, spriteScale, 1);

        // Dividing by the scale keeps the drawn width at textureWidth: with textureWidth 100 and
        // scale 5 the sprite size becomes 20, drawn as 100. Height keeps its current value. All
        // three divide by the gradient fill's scale, which equals the others' after the lines
        // above.
        sprite_gradientFill.size = new Vector2(textureWidth / sprite_gradientFill.transform.localScale.x, sprite_gradientFill.size.y);
        sprite_hexagonPattern.size = new Vector2(textureWidth / sprite_gradientFill.transform.localScale.x, sprite_hexagonPattern.size.y);
        sprite_shieldOutline.size = new Vector2(textureWidth / sprite_gradientFill.transform.localScale.x, sprite_shieldOutline.size.y);

        // Shifting down by half the scaled height puts the top edge of the fill and pattern at the
        // origin; the outline instead sits 0.8 units (0.16 × 5) above it.
        sprite_gradientFill.transform.localPosition = new Vector2(0, -sprite_gradientFill.size.y * spriteScale / 2);
        sprite_hexagonPattern.transform.localPosition = new Vector2(0, -sprite_hexagonPattern.size.y * spriteScale / 2);
        sprite_shieldOutline.transform.localPosition = new Vector2(0, 0.16f * spriteScale);
    }

    public void setAlphaAndColors()
    {
        // set the alpha for the renderers
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            rendering_gradientFill_alpha_current = 100 / 255f;
            rendering_hexagonPattern_alpha_current = 200 / 255f;
            rendering_shieldOutline_alpha_current = 200 / 255f;
        }
        else
        {
            rendering_gradientFill_alpha_current = rendering_gradientFill_alpha;
            rendering_hexagonPattern_alpha_current = rendering_hexagonPattern_alpha;
            rendering_shieldOutline_alpha_current = rendering_shieldOutline_alpha;
        }


        // set the sprite colors according to team number
        if (spawnAreaShield.getTeamNumber() == 0)
        {
            color_gradientFill = StaticColorVariables.color_spawnAreaShield_neutral_gradientFill;
            color_hexagonPattern = StaticColorVariables.color_spawnAreaShield_neutral_hexagonPattern;
            color_shieldOutline = StaticColorVariables.color_spawnAreaShield_neutral_outline;
        }
        else if (GameManager.isTeamNumberFriendly(spawnAreaShield.getTeamNumber()))
        {
            color_gradientFill = StaticColorVariables.color_spawnAreaShield_friendly_gradientFill;
            color_hexagonPattern = StaticColorVariables.color_spawnAreaShield_friendly_hexagonPattern;
            color_shieldOutline = StaticColorVariables.color_spawnAreaShield_friendly_outline;
        }
        else
        {
            color_gradientFill = StaticColorVariables.color_spawnAreaShield_enemy_gradientFill;
            color_hexagonPattern = StaticColorVariables.color_spawnAreaShield_enemy_hexagonPattern;
            color_shieldOutline = StaticColorVariables.color_spawnAreaShield_enemy_outline;
        }
        // Color is a struct, so the palette colors were copied above and setting alpha here leaves
        // the shared static colors unchanged.
        color_gradientFill.a = rendering_gradientFill_alpha_current;
        color_hexagonPattern.a = rendering_hexagonPattern_alpha_current;
        color_shieldOutline.a = rendering_shieldOutline_alpha_current;

        sprite_gradientFill.color = color_gradientFill;
        sprite_hexagonPattern.color = color_hexagonPattern;
        sprite_shieldOutline.color = color_shieldOutline;
    }
}
