/*
 * Scales a sprite background so it still fills the screen width when the window is wider than the
 * image. Awake records the starting scale and the sprite aspect, then applies the check. While the
 * component is enabled, the check runs again on GameMaster's resolution-change event.
 */
using UnityEngine;

public class MenuBackground : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sr_image;
    [SerializeField]
    private Vector2 starting_scale;
    private float image_aspectRatio_WidthHeight;
    private float current_screenResolutionAspectRatio;
    private void Awake()
    {
        this.starting_scale = new Vector2(transform.localScale.x, transform.localScale.y);
        this.image_aspectRatio_WidthHeight = sr_image.sprite.rect.width / sr_image.sprite.rect.height;
        this.updateWhenScreenResolutionAspectChanges();
    }
    private void OnEnable()
    {
        GameMaster.OnWindowResolutionChanged += new GameMaster.WindowResolutionChanged(this.updateWhenScreenResolutionAspectChanges);
    }
    private void OnDisable()
    {
        GameMaster.OnWindowResolutionChanged -= new GameMaster.WindowResolutionChanged(this.updateWhenScreenResolutionAspectChanges);
    }
    public void updateWhenScreenResolutionAspectChanges()
    {
        float currentScreenAspect = (float) Screen.width / (float) Screen.height;

        // Skips the work when the aspect is unchanged; the field starts at 0, so the first call
        // always applies a scale.
        if(this.current_screenResolutionAspectRatio == currentScreenAspect) return;

        float scaleModifier;
        if(currentScreenAspect > this.image_aspectRatio_WidthHeight)
        {
            // For example, a 16:9 image (1.78) on a 21:9 screen (2.33) gives 0.76, which enlarges
            // the starting scale about 1.31 times.
            scaleModifier = this.image_aspectRatio_WidthHeight / currentScreenAspect;
        }
        else
        {
            scaleModifier = 1; //No change needed
        }

        this.transform.localScale = new Vector2(this.starting_scale.x / scaleModifier, this.starting_scale.y / scaleModifier);
        this.current_screenResolutionAspectRatio = currentScreenAspect;
    }
}
