/*
 * Caches the object's SpriteRenderer on Awake, and detaches and deactivates the object on removal.
 */
using UnityEngine;

public class RectangleSprite : MonoBehaviour
{

    public SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
    }


    public void removeObject()
    {
        transform.SetParent(null);
        gameObject.SetActive(false);
    }

}
