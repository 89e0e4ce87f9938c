/*
 * Runtime set asset of IBotEntity items that also carries a team number, defaulting to 0.
 */
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "IBotEntity_RuntimeSet_SO", menuName = "ScriptableObjects/RuntimeSet/IBotEntity_RuntimeSet_SO")]
    public class IBotEntity_RuntimeSet_SO : RuntimeSet_SO<IBotEntity>
    {
        public int Team_Number = 0;
    }
}
