/*
 * Shows the visuals of the weapon selected on a ship fixture. setWeaponID destroys the previous
 * visual object and instantiates, as a child, the prefab the weapon library returns for the new
 * ID. It then initializes the child's IWeaponVisuals component, caches the child's first two
 * sprite renderers as base and barrel, and moves it to the mount-dependent offset. Each frame, the
 * barrel sprite copies the local rotation of the fixture's barrel. Charging, firing, disconnection
 * and weapon-change calls are forwarded to the active IWeaponVisuals. All of them except the
 * change-out call need setWeaponID to have run first.
 */
using UnityEngine;

public class WeaponVisuals : MonoBehaviour
{
    private GameObject current_active_weaponVisual_gameObject;
    private IWeaponVisuals current_active_weaponVisual;
    private Vector2 positionOffset;

    [SerializeField] private ShipFixture_Weapon shipFixture_Weapon;
    private SpriteRenderer sprite_weaponBase;
    private SpriteRenderer sprite_weaponBarrel;
    private bool isTopMountedWeapon;

    private short weaponID;
    public short Get_Weapon_ID()
    {
        return weaponID;
    }

    private void Update()
    {
        update_WeaponBarrel_rotation();
    }

    private void update_WeaponBarrel_rotation()
    {
        // Nothing rotates while the slot holds the empty-weapon ID or before a barrel renderer has
        // been cached.
        if (weaponID == FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID) return;

        if (sprite_weaponBarrel == null)
            return;
            
        sprite_weaponBarrel.transform.localRotation = shipFixture_Weapon.weaponBarrel.transform.localRotation;
    }

    public void setWeaponID(short new_weaponID)
    {
        if (current_active_weaponVisual_gameObject != null)
        {
            // Unity defers Destroy to the end of the frame, so the old object still exists
            // alongside the new one for the rest of this frame.
            Destroy(current_active_weaponVisual_gameObject);
        }

        weaponID = new_weaponID;
        current_active_weaponVisual_gameObject = Instantiate(GameMaster.GM.Get_SO_WeaponLibrary().Get_SO_WeaponBase_by_Weapon_ID(weaponID).Get_pf_WeaponVisuals(), this.transform);

        // The prefab root must carry an IWeaponVisuals; otherwise this is null and the init call
        // throws.
        current_active_weaponVisual = current_active_weaponVisual_gameObject.transform.GetComponent<IWeaponVisuals>();
        current_active_weaponVisual.init(this);

        setWeaponSpriteRenderers();
        setPositionOffset(new_weaponID);
    }

    public GameObject Get_current_active_weaponVisual_gameObject()
    {
        return current_active_weaponVisual_gameObject;
    }

    public void setPositionOffset(short weaponID)
    {
        positionOffset = StaticWeaponSettings.getWeapon_base_and_barrel_position_offset(weaponID, shipFixture_Weapon.getIsTopMountedWeapon());

        current_active_weaponVisual_gameObject.transform.localPosition = positionOffset;
    }

    public void setWeaponSpriteRenderers()
    {
        // Depends on the prefab's child order, with child 0 as the base and child 1 as the barrel;
        // a prefab with fewer than two children throws here.
        sprite_weaponBase = current_active_weaponVisual_gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
        sprite_weaponBarrel = current_active_weaponVisual_gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>();
    }

    public void setProjectileFired()
    {
        current_active_weaponVisual.setProjectileFired();
    }

    public void startChargingProjectile()
    {
        current_active_weaponVisual.startChargingProjectile();
    }

    public void stopChargingProjectile()
    {
        current_active_weaponVisual.stopChargingProjectile();
    }

    public void setWeaponDisconnectedFromMainBody()
    {
        current_active_weaponVisual.setWeaponDisconnectedFromMainBody();
    }

    public void setChangingWeapon_In_over_time(float fadeTime)
    {
        current_active_weaponVisual.setChangingWeapon_In_over_time(fadeTime);
    }

    public void setChangingWeapon_Out_over_time(float fadeTime)
    {
        // The only forward that checks for null, so it can run before any weapon visual exists.
        if (current_active_weaponVisual != null)
        {
            current_active_weaponVisual.setChangingWeapon_Out_over_time(fadeTime);
        }
        // After a change-out starts, and again once a change-in finishes, the aiming cone UI, if
        // present, rechecks whether it should be shown.
        if (shipFixture_Weapon.weaponFixture_AimingCone_UI != null)
        {
            shipFixture_Weapon.weaponFixture_AimingCone_UI.check_if_should_ShowAndUpdateAimingCone();
        }
    }
    public void setWeaponChangingInFinished()
    {
        current_active_weaponVisual.setChangingWeapon_In_Finished();
        if (shipFixture_Weapon.weaponFixture_AimingCone_UI != null)
        {
            shipFixture_Weapon.weaponFixture_AimingCone_UI.check_if_should_ShowAndUpdateAimingCone();
        }
    }

    public ShipFixture_Weapon getShipFixture_Weapon()
    {
        return shipFixture_Weapon;
    }

}
