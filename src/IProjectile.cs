/// <summary>
/// Lets a projectile be told, through one method, that its weapon fixture has been set.
/// </summary>
public interface IProjectile
{
    void Do_when_weapon_fixture_has_been_set();
}
