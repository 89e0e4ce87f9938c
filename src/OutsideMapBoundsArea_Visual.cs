/*
 * Draws the flashing red overlay for the parent OutsideMapBoundsArea using two child sprite
 * renderers, the blurred one at index 0 and the sharp one at index 1. init, called by the parent,
 * scales this object and sizes both sprites to the parent's collider. Update pulses the sprites'
 * alpha every frame.
 */
using UnityEngine;

public class OutsideMapBoundsArea_Visual : MonoBehaviour
{
    private OutsideMapBoundsArea outsideMapBoundsArea;
    private SpriteRenderer spriteRenderer_diagonalLines_blur;
    private SpriteRenderer spriteRenderer_diagonalLines;

    private float flashingSpeed = 1f;
    private float flashingFloat;

    private float spriteScale = 5f;

    private void Awake()
    {
        outsideMapBoundsArea = transform.parent.GetComponent<OutsideMapBoundsArea>();
        spriteRenderer_diagonalLines_blur = transform.GetChild(0).GetComponent<SpriteRenderer>();
        spriteRenderer_diagonalLines = transform.GetChild(1).GetComponent<SpriteRenderer>();
    }

    public void init()
    {
        setSpriteSizesAndPosition();
    }

    void Update()
    {
        updateColor();
    }

    public void updateColor()
    {
        if(spriteRenderer_diagonalLines != null && spriteRenderer_diagonalLines_blur != null)
        {
            // PingPong over unscaled time gives a triangle wave from 0 to 1 and back, one second
            // each way at speed 1. It keeps pulsing even when the time scale is 0. Sharp lines
            // range over alpha 0.3 to 0.4 and the blur over 0.6 to 0.9.
            flashingFloat = Mathf.PingPong(flashingSpeed * Time.unscaledTime, 1f);
            spriteRenderer_diagonalLines.color = new Color(1f, 0f, 0f, 0.3f + 0.1f * flashingFloat);
            spriteRenderer_diagonalLines_blur.color = new Color(1f, 0f, 0f, 0.6f + 0.3f * flashingFloat);
        }
    }

    public void setSpriteSizesAndPosition()
    {
        transform.localScale = new Vector3(spriteScale, spriteScale, 1f);
        // Dividing by the local scale cancels it out, so each sprite's drawn extent matches the
        // collider. For example, a 20 by 10 collider at scale 5 gives a sprite size of 4 by 2.
        spriteRenderer_diagonalLines_blur.size = new Vector2(outsideMapBoundsArea.boxCollider2D.size.x / transform.localScale.x, outsideMapBoundsArea.boxCollider2D.size.y / transform.localScale.y);
        spriteRenderer_diagonalLines.size = new Vector2(outsideMapBoundsArea.boxCollider2D.size.x / transform.localScale.x, outsideMapBoundsArea.boxCollider2D.size.y / transform.localScale.y);
    }
}
