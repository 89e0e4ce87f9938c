/*
 * Holds a player's cursor position and collider scale, which the networked aim cursor sets after
 * each camera update.
 */
using UnityEngine;

public class Player_AimCursor : MonoBehaviour
{
    [SerializeField]
    private Player player;

    private float startScale;
    private float minScale;
    private float maxScale;
    private float scalingValue;


    [SerializeField]
    private Transform t_collider;
    [SerializeField]
    private Transform t_visuals;





    public void setPosition(Vector2 position)
    {
        transform.position = position;
    }
    /// <summary>
    /// Scales only the collider child and recenters it; the visuals child is left as it is.
    /// </summary>
    public void setScale(Vector2 scale)
    {
        t_collider.localScale = scale;
        t_collider.localPosition = Vector2.zero;
    }


    public Player getPlayer()
    {
        return player;
    }
}
