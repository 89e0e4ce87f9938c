using UnityEngine;

/// <summary>
/// The local player's aiming cone on one weapon fixture: two outer lines at the barrel's cone
/// limits, an arc between them, and an aiming line along the barrel. The lines sit in the barrel
/// parent's space, where an angle a points along (sin a, -cos a), the frame
/// ShipFixture_WeaponBarrel measures its cone in. It shows only for a live weapon on the main body
/// that is not being changed.
/// </summary>
public class WeaponFixture_AimingCone_UI : MonoBehaviour
{
    [SerializeField] private LineRenderer lineRenderer_aimingLine;
    [SerializeField] private LineRenderer lineRenderer_outerLines;
    [SerializeField] private LineRenderer lineRenderer_arc;

    [SerializeField] private float cone_length = 6f;
    [SerializeField] private int number_of_arc_points = 16;

    private ShipFixture_Weapon shipFixture_Weapon;
    private WeaponFixture_WeaponAiming_UI_Manager weaponFixture_WeaponAiming_UI_Manager;
    private bool isShowAimingCone = false;

    public void init(ShipFixture_Weapon shipFixture_Weapon, WeaponFixture_WeaponAiming_UI_Manager weaponFixture_WeaponAiming_UI_Manager)
    {
        this.shipFixture_Weapon = shipFixture_Weapon;
        this.weaponFixture_WeaponAiming_UI_Manager = weaponFixture_WeaponAiming_UI_Manager;
        shipFixture_Weapon.weaponFixture_AimingCone_UI = this;

        transform.SetParent(shipFixture_Weapon.weaponBarrel.transform.parent, false);
        transform.localPosition = shipFixture_Weapon.weaponBarrel.transform.localPosition;
        transform.localRotation = Quaternion.identity;

        set_aimConeAngle();
        check_if_should_ShowAndUpdateAimingCone();
    }

    public void check_if_should_ShowAndUpdateAimingCone()
    {
        isShowAimingCone = weaponFixture_WeaponAiming_UI_Manager.getIsShowUI() &&
            shipFixture_Weapon != null && !shipFixture_Weapon.shipFixture.isDestroyed &&
            shipFixture_Weapon.shipFixture.shipBody.isMainShipBody &&
            shipFixture_Weapon.get_Selected_Weapon_ID() != FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID &&
            !shipFixture_Weapon.getIsChangingWeapon();

        lineRenderer_aimingLine.enabled = isShowAimingCone;
        lineRenderer_outerLines.enabled = isShowAimingCone;
        lineRenderer_arc.enabled = isShowAimingCone;

        if (isShowAimingCone)
        {
            transform.localPosition = shipFixture_Weapon.weaponBarrel.transform.localPosition;
            set_aimConeAngle();
        }
    }

    /// <summary>
    /// Redraws the outer lines and the arc from the barrel's current cone limits.
    /// </summary>
    public void set_aimConeAngle()
    {
        float aimAngleMinDegrees = shipFixture_Weapon.weaponBarrel.aimAngleMinDegrees;
        float aimAngleMaxDegrees = shipFixture_Weapon.weaponBarrel.aimAngleMaxDegrees;

        lineRenderer_outerLines.positionCount = 3;
        lineRenderer_outerLines.SetPosition(0, getConePoint(aimAngleMinDegrees));
        lineRenderer_outerLines.SetPosition(1, Vector3.zero);
        lineRenderer_outerLines.SetPosition(2, getConePoint(aimAngleMaxDegrees));

        lineRenderer_arc.positionCount = number_of_arc_points + 1;
        for (int i = 0; i <= number_of_arc_points; i++)
        {
            lineRenderer_arc.SetPosition(i, getConePoint(Mathf.Lerp(aimAngleMinDegrees, aimAngleMaxDegrees, (float)i / number_of_arc_points)));
        }
    }

    private Vector3 getConePoint(float angleInDegrees)
    {
        float radians = angleInDegrees * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(radians), -Mathf.Cos(radians), 0f) * cone_length;
    }

    /// <summary>
    /// The aiming line follows the barrel, whose local up is its firing direction.
    /// </summary>
    private void Update()
    {
        if (shipFixture_Weapon == null || shipFixture_Weapon.shipFixture.isDestroyed)
        {
            Destroy(gameObject);
            return;
        }

        if (!isShowAimingCone)
            return;

        lineRenderer_aimingLine.positionCount = 2;
        lineRenderer_aimingLine.SetPosition(0, Vector3.zero);
        lineRenderer_aimingLine.SetPosition(1, shipFixture_Weapon.weaponBarrel.transform.localRotation * Vector3.up * cone_length);
    }

    /// <summary>
    /// Alphas from 0 to 1 for the aiming line, the outer lines and the arc.
    /// </summary>
    public void setAlpha(float alpha_aimingLine, float alpha_outerLines, float alpha_arc)
    {
        setLineRendererAlpha(lineRenderer_aimingLine, alpha_aimingLine);
        setLineRendererAlpha(lineRenderer_outerLines, alpha_outerLines);
        setLineRendererAlpha(lineRenderer_arc, alpha_arc);
    }

    private static void setLineRendererAlpha(LineRenderer lineRenderer, float alpha)
    {
        Color color = lineRenderer.startColor;
        color.a = alpha;
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
    }

    private void OnDestroy()
    {
        if (shipFixture_Weapon != null && shipFixture_Weapon.weaponFixture_AimingCone_UI == this)
        {
            shipFixture_Weapon.weaponFixture_AimingCone_UI = null;
        }
    }
}
