using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Empty MonoBehaviour; it adds no events or behaviour yet.
    /// </summary>
    public class GameEvents_System : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

    }
}
