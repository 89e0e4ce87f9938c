using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Empty MonoBehaviour; the store prompt is handled by MultiplayerLobby_DEMO_APP_Manager.
    /// </summary>
    public class WishOnSteamButton : MonoBehaviour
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
