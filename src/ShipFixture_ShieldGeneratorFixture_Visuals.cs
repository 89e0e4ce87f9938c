/*
 * Tints and runs three particle systems on a shield-generator fixture. setParticleSystemColors
 * picks a blue friendly set or a red enemy set from the owning player's team. The shield stops the
 * systems when it breaks and starts them when a charge restores health.
 */
using UnityEngine;

public class ShipFixture_ShieldGeneratorFixture_Visuals : MonoBehaviour
{

    [SerializeField] private ShipFixture_ShieldGenerator shieldGenerator;


    [SerializeField] private ParticleSystem particleSystem_1;
    [SerializeField] private ParticleSystem particleSystem_2;
    [SerializeField] private ParticleSystem particleSystem_3;
    float colorIntensity = 3f;
    
    /// <summary>
    /// Channels are 0..255 values divided by 255, with full alpha.
    /// </summary>
    Color color_friendly_1 = new(16f/255f, 93f/255f, 255f/255f, 1f);
    Color color_friendly_2 = new(43f/255f, 145f/255f, 255f/255f, 1f);
    Color color_friendly_3 = new(18f/255f, 97f/255f, 255f/255f, 1f);
    
    Color color_enemy_1 = new(255/255f, 20/255f, 0, 1f);
    Color color_enemy_2 = new(253/255f, 30/255f, 30/255f, 1f);
    Color color_enemy_3 = new(255/255f, 50/255f, 50/255f, 1f);
    // Start is called before the first frame update
    void Start()
    {
    }

    public void setParticleSystemColors(){


        // MainModule is a handle onto its particle system, so setting startColor through these
        // locals changes the systems. The new color applies to particles emitted afterwards.
        var particleSystem_1_main = particleSystem_1.main;
        var particleSystem_2_main = particleSystem_2.main;
        var particleSystem_3_main = particleSystem_3.main;

        if(GameManager.isTeamNumberFriendly(shieldGenerator.shipFixture.shipBody.ship.player.getTeamNumber())){
            particleSystem_1_main.startColor = color_friendly_1;
            particleSystem_2_main.startColor = color_friendly_2;
            particleSystem_3_main.startColor = color_friendly_3;
        }else{
            particleSystem_1_main.startColor = color_enemy_1;
            particleSystem_2_main.startColor = color_enemy_2;
            particleSystem_3_main.startColor = color_enemy_3;
        }
        
    }

    public void startParticleSystems(){
        particleSystem_1.Play();
        particleSystem_2.Play();
        particleSystem_3.Play();
    }

    /// <summary>
    /// By default Stop only halts emission, so particles already emitted play out.
    /// </summary>
    public void stopParticleSystems(){
        particleSystem_1.Stop();
        particleSystem_2.Stop();
        particleSystem_3.Stop();
    }
}
