/*
 * A world-space circle whose trigger radius and visual scale are set together, placed by
 * MinimapManager at the followed transform.
 */
using UnityEngine;
using UnityEngine.UI;


public class MinimapWorldObject : MonoBehaviour
{
    [SerializeField] private CircleCollider2D circleCollider2D;
    [SerializeField] private Transform t_visual;


    public void setSize(float size)
    {
        circleCollider2D.radius = size;
        // Visual scale is one fifth of the radius.
        t_visual.localScale = new Vector2(0.2f * size, 0.2f * size);
    }

    public void setPosition(Vector2 position)
    {
        this.gameObject.transform.position = position;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        
    }
    

    private void OnTriggerExit2D(Collider2D collision)
    {
        
    }
}
