/*
 * Gives a spawn area's shield a team. On Awake it finds the SpawnArea above it, and on Start it
 * copies that area's team number. Setting the team picks the physics layer and, when present,
 * starts the pathfinding graph update with that team; in the map maker scene it also refreshes the
 * visuals. setWidth changes the collider's x size and the visuals together, and getWidth reads the
 * value back from the collider.
 */
using UnityEngine;

public class SpawnAreaShield : MonoBehaviour {

    public SpawnArea spawnArea;

    [SerializeField] public SpawnAreaShield_Visuals spawnAreaShield_visuals;

    [SerializeField] public BoxCollider2D boxCollider2D;

    private short teamNumber;

    [Header("Pathfinding")]
    [SerializeField] private pelverio.GraphUpdateScene_Extension graphUpdateScene_ext;



    void Awake() {
        spawnArea = transform.GetComponentInParent<SpawnArea>();
    }
    void Start() {
        if(spawnArea != null) {
            setTeamNumber(spawnArea.getSpawnArea_teamNumber());
        }
    }




    public void setTeamNumber(short teamNumber) {
        this.teamNumber = teamNumber;
        setLayer();

        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene) {
            spawnAreaShield_visuals.setAlphaAndColors();
        }

        
        if(graphUpdateScene_ext != null) {
            graphUpdateScene_ext.init(teamNumber);
        }
        

    }

    public void setLayer() {
        // Team numbers other than the two known ones leave the layer unchanged.
        if(teamNumber == FinalSettings.team1Number) transform.gameObject.layer = FinalSettings.layer_Team1_SpawnAreaShield;
        else if(teamNumber == FinalSettings.team2Number) transform.gameObject.layer = FinalSettings.layer_Team2_SpawnAreaShield;
    }


    public void setWidth( float width ) {
        boxCollider2D.size = new Vector2(width, boxCollider2D.size.y);
        spawnAreaShield_visuals.updateSize(width);
    }
    public float getWidth() {
        return boxCollider2D.size.x;
    }

    public short getTeamNumber() {
        return teamNumber;
    }

}
