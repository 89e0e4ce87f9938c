/*
 * Scriptable object asset that keeps a runtime set of Collider2D components in its list.
 */
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "Collider2D_RuntimeSet_SO", menuName = "ScriptableObjects/RuntimeSet/Collider2D_RuntimeSet_SO")]
    public class Collider2D_RuntimeSet_SO : RuntimeSet_SO<Collider2D>
    {

    }
}
