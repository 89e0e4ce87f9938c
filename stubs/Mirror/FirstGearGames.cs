// Stand-in for the FirstGearGames add-ons for Mirror (ReactivePhysicsObject and its transform and quaternion helpers).
using Mirror;
using UnityEngine;

namespace FirstGearGames.Mirrors.Assets.ReactivePhyics
{
    /// <summary>Physics sync for an object; on a host the server's body is the one shown, so there is nothing to smooth.</summary>
    public class ReactivePhysicsObject : NetworkBehaviour
    {
        /// <summary>The next jump in position is taken at once rather than smoothed; nothing is smoothed here.</summary>
        public void AllowTeleport() { }
    }
}

namespace FirstGearGames.Utilities.Objects
{
    public static class Transforms
    {
        public static Vector3 GetPosition(Transform transform) { return transform.position; }
        public static Quaternion GetRotation(Transform transform) { return transform.rotation; }
    }
}

namespace FirstGearGames.Utilities.Maths
{
    public static class Quaternions
    {
        /// <summary>True when the two rotations differ by at most tolerance degrees.</summary>
        public static bool Near(Quaternion a, Quaternion b, float tolerance) { return Quaternion.Angle(a, b) <= tolerance; }
    }
}
