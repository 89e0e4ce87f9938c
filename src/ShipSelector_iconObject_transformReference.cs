/// <summary>
/// Child index of each image inside a ship preview weapon slot button, in the order the children
/// are drawn: the icon first, the frame over it, and the destroyed overlay on top.
/// </summary>
public enum ShipSelector_iconObject_transformReference
{
    shipPreview_weaponSlot_weaponIcon = 0,
    shipPreview_weaponSlot_frame = 1,
    shipPreview_weaponSlot_overlay_image__destroyed_overlay = 2
}
