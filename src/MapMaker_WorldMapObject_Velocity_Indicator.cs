/*
 * Shows an editor object's start velocities with three arrow objects: a linear arrow, a spin
 * marker shown alongside it, and a spin-only marker. set_MapObject_Velocities caches the values,
 * hides all three, then shows the linear arrow, plus its spin marker when angular velocity is
 * nonzero, or, when linear velocity is zero, just the spin-only marker. Later rotation updates
 * reuse the cached values, and set_MapObject_Scale mirrors the indicator to the owner's scale
 * signs. Outside the map-maker scene the GameObject destroys itself in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapMaker_WorldMapObject_Velocity_Indicator : MonoBehaviour
{

    [SerializeField]
    private Transform t_LinearVelocity;
    [SerializeField]
    private Transform t_LinearVelocity_AngularVelocity;

    [SerializeField]
    private Transform t_AngularVelocity;

    private Transform t_to_follow;

    private Vector2 v2_linearVelocity;
    private float angularVelocity;

    private float linearVelocityArrow_angle;

    private void Awake()
    {
        if (SceneManager.GetActiveScene().name != FinalSettings.sceneName_mapMakerScene)
        {
            Destroy(gameObject);
        }
        else
            setAllIndicatorsToNotActive();
    }

    public void setAllIndicatorsToNotActive()
    {
        t_LinearVelocity.gameObject.SetActive(false);
        t_LinearVelocity_AngularVelocity.gameObject.SetActive(false);

        t_AngularVelocity.gameObject.SetActive(false);
    }

    // ------

    public void update_Velocity_Indicator_Rotation()
    {
        // The linear arrow takes priority; when only the spin-only marker is visible, its fixed
        // rotation is reapplied.
        if (t_LinearVelocity.gameObject.activeSelf)
        {
            setLinearVelocity_Arrow_rotation();
        }
        else if (t_AngularVelocity.gameObject.activeSelf)
        {
            setAngularVelocity_Arrow_Rotation();
        }
    }

    // ------

    public void set_MapObject_Scale(Vector2 scale)
    {
        // Only the signs of the owner's scale are used, with zero counting as negative, while the
        // indicator keeps its own magnitudes. Example: own scale (0.5, 0.5) with owner scale (-2,
        // 3) becomes (-0.5, 0.5).
        Vector2 v2 = new Vector2();

        if (scale.x > 0)
            v2.x = Mathf.Abs(transform.localScale.x);
        else
            v2.x = -Mathf.Abs(transform.localScale.x);

        if (scale.y > 0)
            v2.y = Mathf.Abs(transform.localScale.y);
        else
            v2.y = -Mathf.Abs(transform.localScale.y);


        transform.localScale = v2;
    }

    public void setLinearVelocity_Arrow_rotation()
    {
        // ------ LinearVelocity           
        linearVelocityArrow_angle = StaticMethods.getAngleFromVectorFloat(v2_linearVelocity) - 90; ;
        // Assigning eulerAngles sets the world rotation, so the arrow keeps pointing along the
        // cached velocity however the owner is rotated.
        t_LinearVelocity.eulerAngles = Vector3.forward * linearVelocityArrow_angle;
    }

    /// <summary>
    /// The sign of the x scale encodes spin direction: positive angular velocity gives +|x|, zero
    /// or negative gives -|x|.
    /// </summary>
    public void setLinearVelocity_AngularVelocity_Arrow_direction()
    {
        // ------ LinearVelocity_AngularVelocity            

        if (angularVelocity > 0)
            t_LinearVelocity_AngularVelocity.localScale = new Vector3(Mathf.Abs(t_LinearVelocity_AngularVelocity.localScale.x), t_LinearVelocity_AngularVelocity.localScale.y);
        else
            t_LinearVelocity_AngularVelocity.localScale = new Vector3(-Mathf.Abs(t_LinearVelocity_AngularVelocity.localScale.x), t_LinearVelocity_AngularVelocity.localScale.y);
    }

    public void setAngularVelocity_Arrow_Rotation()
    {
        // ------ AngularVelocity
        t_AngularVelocity.eulerAngles = Vector3.forward;
    }

    public void setAngularVelocity_Arrow_direction()
    {
        setAngularVelocity_Arrow_Rotation();

        // The magnitude is taken from t_LinearVelocity_AngularVelocity's scale, not from
        // t_AngularVelocity's own, with the same sign rule.
        if (angularVelocity > 0)
            t_AngularVelocity.localScale = new Vector3(Mathf.Abs(t_LinearVelocity_AngularVelocity.localScale.x), t_LinearVelocity_AngularVelocity.localScale.y);
        else
            t_AngularVelocity.localScale = new Vector3(-Mathf.Abs(t_LinearVelocity_AngularVelocity.localScale.x), t_LinearVelocity_AngularVelocity.localScale.y);
    }



    // ------

    public void set_MapObject_Velocities(Vector2 v2_linearVelocity, float angularVelocity)
    {
        this.v2_linearVelocity = v2_linearVelocity;
        this.angularVelocity = angularVelocity;

        // Everything is hidden first so arrows from earlier values never linger. Example: linear
        // (0, 0) with angular 5 shows only the spin-only marker, while (1, 0) with 0 shows only
        // the linear arrow.
        setAllIndicatorsToNotActive();

        // ------

        if (v2_linearVelocity != Vector2.zero)
        {
            t_LinearVelocity.gameObject.SetActive(true);
            setLinearVelocity_Arrow_rotation();

            if (angularVelocity != 0)
            {
                t_LinearVelocity_AngularVelocity.gameObject.SetActive(true);
                setLinearVelocity_AngularVelocity_Arrow_direction();
            }
        }
        else
        {
            if (angularVelocity != 0)
            {
                t_AngularVelocity.gameObject.SetActive(true);
                setAngularVelocity_Arrow_direction();
            }
        }
    }
}
