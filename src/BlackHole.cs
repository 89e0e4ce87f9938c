using UnityEngine;

/// <summary>
/// What a black hole bomb turns into. Every machine makes its own; only the server's does harm:
/// ship fixtures inside the damage collider (tag BlackHole_DamageCollider) lose health each physics
/// step (ShipFixture.OnTriggerStay2D), and ship bodies inside the pull radius are drawn to the
/// centre (BlackHole_Pull_RigidBody). It lasts for the blackHole_duration setting.
/// </summary>
public class BlackHole : MonoBehaviour
{
    /// <summary>
    /// Health a fixture inside the damage radius loses every physics step.
    /// </summary>
    public static float STATIC_BlackHole_Damage_negative_number = -1f;

    [SerializeField] private CircleCollider2D circleCollider2D_damage;
    [SerializeField] private CircleCollider2D circleCollider2D_pull;

    private ulong ownerPlayerID;
    private float pull_power;
    private float pull_power_massMultiplier;
    private float pull_radius;
    private float time_remaining;

    public void init(ulong ownerPlayerID)
    {
        Struct_Settings_Weapon_BlackHoleBomb settings = GameSettingsManager.getCurrentGameSettings().weapon_BlackHoleBomb;

        this.ownerPlayerID = ownerPlayerID;
        pull_power = settings.blackHole_pull_power.value;
        pull_power_massMultiplier = settings.blackHole_pull_power_massMultiplier;
        pull_radius = settings.blackHole_pull_radius.value;
        time_remaining = settings.blackHole_duration.value;

        circleCollider2D_damage.radius = settings.blackHole_damage_radius.value;
        circleCollider2D_pull.radius = pull_radius;

        ProjectileManager.list_active_BlackHoles.Add(this);
    }

    private void FixedUpdate()
    {
        time_remaining -= Time.deltaTime;
        if (time_remaining <= 0f)
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (ProjectileManager.list_active_BlackHoles != null)
        {
            ProjectileManager.list_active_BlackHoles.Remove(this);
        }
    }

    /// <summary>
    /// Pulls the body toward the centre, harder the closer it is: full power at the centre, none
    /// at the pull radius. The mass multiplier adds pull for heavy bodies.
    /// </summary>
    public void pull_RigidBody2D(Rigidbody2D rigidBody)
    {
        Vector2 towardsCentre = (Vector2)(transform.position - rigidBody.transform.TransformPoint(rigidBody.centerOfMass));
        float distance = towardsCentre.magnitude;
        if (distance >= pull_radius || distance <= 0f)
            return;

        float pull = (pull_power + rigidBody.mass * pull_power_massMultiplier) * (1f - distance / pull_radius);
        rigidBody.AddForce(towardsCentre / distance * pull);
    }

    public ulong getOwnerPlayerID()
    {
        return ownerPlayerID;
    }
}
