/*
 * Sends a press of the server list escape action to the server list manager's OnClick_Back.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace pelverio
{
    public class Controls_ServerList : MonoBehaviour
    {
        public void OnServerList_EscapeButton(InputValue inputValue)
        {
            // Releases fall into the empty else and do nothing.
            if (inputValue.isPressed)
            {
                GameMaster.GM.getServerListManager().OnClick_Back();
            }
            else
            {

            }
        }
    }
}
