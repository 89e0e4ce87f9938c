/// <summary>
/// Item IDs as the ship selector shows them. The first entry is the empty weapon slot, the same ID
/// as FinalSettings.weapon_NoWeapon_EmptyWeaponSlot_itemID.
/// </summary>
public enum ItemList_ID : ushort
{
    W0_InsufficientPartsToBuildWeapon = 0
}
