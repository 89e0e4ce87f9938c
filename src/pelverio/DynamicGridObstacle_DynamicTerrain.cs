/*
 * At Awake, adds a Pathfinding DynamicGridObstacle to this object and copies the three settings
 * into it, except in the map maker scene, where the component removes itself and adds nothing.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace pelverio
{
    public class DynamicGridObstacle_DynamicTerrain : MonoBehaviour
    {
        public float updateError = 1;

        public float checkTime = 0.2f;

        public bool resetPenaltyOnPhysics = false;

        private Pathfinding.DynamicGridObstacle dynamicGridObstacle;

        private void Awake()
        {
            if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
            {
                Destroy(this);
                return;
            }

            // The settings are copied once here, so later edits to these fields do not reach the
            // obstacle.
            dynamicGridObstacle = gameObject.AddComponent<Pathfinding.DynamicGridObstacle>();

            dynamicGridObstacle.updateError = updateError;
            dynamicGridObstacle.checkTime = checkTime;
            dynamicGridObstacle.resetPenaltyOnPhysics = resetPenaltyOnPhysics;

        }


    }

}
