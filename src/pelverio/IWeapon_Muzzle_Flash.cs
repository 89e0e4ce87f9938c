/*
 * Play and stop contract for a weapon muzzle flash effect.
 */
namespace pelverio
{
    public interface IWeapon_Muzzle_Flash
    {
        void Play();
        void Stop();
    }
}
