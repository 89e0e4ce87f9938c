// Stand-in for the FirstGearGames utilities that src calls: reading a transform's pose, comparing rotations, and the reactive physics object's teleport permit.
using UnityEngine;

namespace FirstGearGames.Utilities.Objects
{
    public static class Transforms
    {
        public static Vector3 GetPosition(this Transform transform) => transform.position;
        public static Quaternion GetRotation(this Transform transform) => transform.rotation;
    }
}

namespace FirstGearGames.Utilities.Maths
{
    public static class Quaternions
    {
        /// <summary>True when the two rotations are at most <paramref name="tolerance"/> degrees apart.</summary>
        public static bool Near(this Quaternion a, Quaternion b, float tolerance) => Quaternion.Angle(a, b) <= tolerance;
    }
}
