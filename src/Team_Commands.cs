/*
 * Networked component with no members, which Team fetches and exposes.
 */
using Mirror;
using UnityEngine;

public class Team_Commands : NetworkBehaviour
{

}
