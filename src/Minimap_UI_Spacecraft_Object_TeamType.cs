/// <summary>
/// A spacecraft's relation on the minimap to the viewer: self, friendly or enemy.
/// </summary>
public enum Minimap_UI_Spacecraft_Object_TeamType
{
    Self,
    Friendly,
    Enemy
}
