using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Fire and smoke shown on a damaged fixture. The particle systems are set on the prefab.
    /// </summary>
    public class ShipFixture_visuals_damaged_effects_controller : MonoBehaviour
    {
        [SerializeField] private ParticleSystem[] particleSystems_fire_and_smoke;

        public void Play_fire_and_smoke()
        {
            for (int i = 0; i < particleSystems_fire_and_smoke.Length; i++)
            {
                particleSystems_fire_and_smoke[i].Play();
            }
        }

        /// <summary>
        /// Stops emitting; particles already alive fade out on their own.
        /// </summary>
        public void Stop_all_particleSystems()
        {
            for (int i = 0; i < particleSystems_fire_and_smoke.Length; i++)
            {
                particleSystems_fire_and_smoke[i].Stop();
            }
        }
    }
}
