/*
 * Fades a tinted barrel-heat sprite after each shot. setWeaponJustFired sets the multiplier to 1
 * and restarts the lerp. Update then lowers it to 0 over time_for_lerp_to_go_from_1_to_0 and sets
 * the sprite's alpha to maxColor_alphaValue times the multiplier. setValues swaps the sprite,
 * color and timing and hides the overlay.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class WeaponVisual_BarrelHeatColorFading : MonoBehaviour {
    private SpriteRenderer spriteRenderer_barrelHeat;
    private float lerpMultiplier = 0; // set to 0 by default in the variable declaration

    private float time_for_lerp_to_go_from_1_to_0 = 0.3f;
    private Color color;
    private float current_lerp_t;
    private float maxColor_alphaValue = 0.33f;

    public void setValues(Sprite sprite, Color color, float time_for_lerp_to_go_from_1_to_0, float maxColor_alphaValue) {
        spriteRenderer_barrelHeat.sprite = sprite;
        this.color = color;
        this.time_for_lerp_to_go_from_1_to_0 = time_for_lerp_to_go_from_1_to_0;
        this.maxColor_alphaValue = maxColor_alphaValue;
        lerpMultiplier = 0;
        updateLerpValues();
    }

    private void Awake() {
        spriteRenderer_barrelHeat = transform.GetComponent<SpriteRenderer>();
    }

    private void Start() {
        color = Color.red; // set to red by default in Start()
        updateLerpValues();
    }

    private void Update() {
        // When t reaches 1, Lerp(1, 0, 1) gives exactly 0. From then on Update no longer touches
        // the renderer until the next shot.
        if(lerpMultiplier > 0) {
            updateLerp_time();
            lerpMultiplier = Mathf.Lerp(1, 0, current_lerp_t);
            updateLerpValues();
        }
    }

    private void updateLerp_time() {
        // Uses unscaled time, so the fade runs even when the time scale is 0. With a duration of
        // 0.3 and a 0.1 frame, t rises by about 0.333.
        current_lerp_t += Time.unscaledDeltaTime / time_for_lerp_to_go_from_1_to_0;
        if(current_lerp_t > 1) { current_lerp_t = 1; }
    }

    private void updateLerpValues() {
        // For example, a max alpha of 0.33 and a multiplier of 0.5 give an alpha of 0.165, with
        // the RGB of color unchanged.
        spriteRenderer_barrelHeat.color = new Color(color.r, color.g, color.b, maxColor_alphaValue * lerpMultiplier);
    }

    public void setWeaponJustFired() {
        lerpMultiplier = 1;
        current_lerp_t= 0; 
    }
}
