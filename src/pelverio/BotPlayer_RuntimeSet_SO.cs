/*
 * Scriptable object asset that keeps a runtime set of BotPlayer entries.
 */
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "BotPlayer_RuntimeSet_SO", menuName = "ScriptableObjects/RuntimeSet/BotPlayer_RuntimeSet_SO")]
    public class BotPlayer_RuntimeSet_SO : RuntimeSet_SO<BotPlayer>
    {

    }
}
