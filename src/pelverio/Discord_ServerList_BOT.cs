/*
 * Empty MonoBehaviour with no fields or behavior of its own.
 */
using Mirror;
using UnityEngine;

namespace pelverio
{
    public class Discord_ServerList_BOT : MonoBehaviour
    {

    }
}
