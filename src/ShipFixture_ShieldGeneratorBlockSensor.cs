/*
 * Watches a radius-3 trigger circle around a shield generator. It stops colliding with other
 * generators' sensors. On each physics step that the local player's aim cursor stays inside, it
 * asks the generator's UI visual to fade in, if the generator has one.
 */
using UnityEngine;

public class ShipFixture_ShieldGeneratorBlockSensor : MonoBehaviour
{

    [SerializeField]
    private ShipFixture_ShieldGenerator shieldGeneratorFixture;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<CircleCollider2D>().radius = 3f;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag(StaticVariables.tag_ShieldGeneratorBlockSensor)){
            // IgnoreCollision stops further trigger calls between these two sensor colliders after
            // their first contact.
            Physics2D.IgnoreCollision(this.gameObject.GetComponent<Collider2D>(), collision.gameObject.GetComponent<Collider2D>());
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag(StaticVariables.tag_PlayerAimCursor)){

            Player_AimCursor player_AimCursor = collision.gameObject.GetComponentInParent<Player_AimCursor>();
            if(player_AimCursor != null && player_AimCursor.getPlayer() != null && player_AimCursor.getPlayer().isPlayerLocal())
            {

                if(shieldGeneratorFixture.doesHaveShieldGeneratorVisuals)
                {
                    shieldGeneratorFixture.shieldGenerator_UI_Visual.setFadeVisualIn();
                }
            }
        }
    }
}
