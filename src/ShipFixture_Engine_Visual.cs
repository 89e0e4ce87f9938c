/*
 * Colours and toggles an engine's particle effects. setParticleSystemColors walks from the engine
 * fixture to the owning player's team number and applies either the friendly or the enemy colour
 * set, while play and stop drive only the energy system.
 */
using Pathfinding;
using UnityEngine;

public class ShipFixture_Engine_Visual : MonoBehaviour {
    [SerializeField] ShipFixture_Engine shipFixture_Engine;
    
    [SerializeField] private ParticleSystem particleSystem_energy;
    [SerializeField] private ParticleSystem particleSystem_glow;
    [SerializeField] private ParticleSystem particleSystem_darkness;
    [SerializeField] private ParticleSystem particleSystem_trails;

    Color color_energy_friendly = new Color(0.0f, 0.2901961f, 1.0f,1f);
    Color color_glow_friendly = new Color(0.40392157f, 0.53333336f, 0.5686275f,1f);
    Color color_trails_friendly = new Color(0.0f, 0.23529412f, 1.0f,1f);
    
    Color color_energy_enemy = new Color(1.0f, 0.0f, 0.0f,1f);
    Color color_glow_enemy = new Color(0.99215686f, 0.3019608f, 0.26666668f,1f);
    Color color_trails_enemy = new Color(1.0f, 0.15686275f, 0.078431375f,1f);

    void Start() {
        // Scales the object by 1.5 relative to its current scale, so a local scale of 1 becomes
        // 1.5.
        transform.localScale = transform.localScale * 1.5f;
    }
    
    public void setParticleSystemColors() {
        // MainModule is a struct handle, yet setting startColor on these local copies still
        // changes the particle systems they come from.
        ParticleSystem.MainModule particleSystem_energy_main = particleSystem_energy.main;
        ParticleSystem.MainModule particleSystem_glow_main = particleSystem_glow.main;
        ParticleSystem.MainModule particleSystem_trails_main = particleSystem_trails.main;

        // A friendly team number picks the friendly set; any other team picks the enemy set.
        if (GameManager.isTeamNumberFriendly(shipFixture_Engine.shipFixture.shipBody.ship.player.getTeamNumber())) {
            particleSystem_energy_main.startColor = color_energy_friendly;
            particleSystem_glow_main.startColor = color_glow_friendly;
            particleSystem_trails_main.startColor = color_trails_friendly;
        }
        else {
            particleSystem_energy_main.startColor = color_energy_enemy;
            particleSystem_glow_main.startColor = color_glow_enemy;
            particleSystem_trails_main.startColor = color_trails_enemy;
        }
    }

    public void playParticleSystems() {
        // Only the energy system is played here; the glow and trail systems are not started by
        // this method.
        particleSystem_energy.Play();
    }
    
    public void stopParticleSystems() {
        particleSystem_energy.Stop();
    }
}
