// Stand-in for Mirror's Transport and TelepathyTransport: components that name a transport; nothing here reaches another machine.
using UnityEngine;

namespace Mirror
{
    public abstract class Transport : MonoBehaviour
    {
        /// <summary>The transport of the running NetworkManager.</summary>
        public static Transport active;
    }

    public class TelepathyTransport : Transport { }
}
