/*
 * An empty behaviour with no fields, events or methods.
 */
using UnityEngine;

namespace pelverio
{
    public class GameEvents_Loading : MonoBehaviour
    {
    }
}
