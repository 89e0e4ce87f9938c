// Stand-in for Cinemachine: the virtual camera keeps its follow target and lens; the brain puts its camera on the live virtual camera and announces each update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_Follow;
        public Transform m_LookAt;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 10f };
        public int m_Priority = 10;
    }

    /// <summary>Shifts the virtual camera's output by a world offset.</summary>
    public class CinemachineCameraOffset : MonoBehaviour
    {
        public Vector3 m_Offset;
    }

    public class CinemachineOrbitalTransposer : MonoBehaviour
    {
    }

    public static class CinemachineCore
    {
        /// <summary>Raised by each brain once it has moved its camera for the frame.</summary>
        public static CinemachineBrain.BrainEvent CameraUpdatedEvent = new CinemachineBrain.BrainEvent();
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public enum UpdateMethod { FixedUpdate = 0, LateUpdate = 1, SmartUpdate = 2 }

        public UpdateMethod m_UpdateMethod = UpdateMethod.SmartUpdate;

        public class BrainEvent
        {
            readonly List<Action<CinemachineBrain>> m_Listeners = new List<Action<CinemachineBrain>>();
            public void AddListener(Action<CinemachineBrain> call) => m_Listeners.Add(call);
            public void RemoveListener(Action<CinemachineBrain> call) => m_Listeners.RemoveAll(l => l.Equals(call));
            public void Invoke(CinemachineBrain brain) { foreach (Action<CinemachineBrain> l in m_Listeners.ToArray()) l(brain); }
        }

        void FixedUpdate()
        {
            if (m_UpdateMethod == UpdateMethod.FixedUpdate) UpdateCamera();
        }

        void LateUpdate()
        {
            if (m_UpdateMethod != UpdateMethod.FixedUpdate) UpdateCamera();
        }

        /// <summary>
        /// Takes the state of the live virtual camera (the active one of highest priority): the followed
        /// target's position in the plane plus the camera offset, the target's rotation, and the lens size.
        /// </summary>
        void UpdateCamera()
        {
            CinemachineVirtualCamera live = null;
            foreach (CinemachineVirtualCamera vcam in FindObjectsOfType<CinemachineVirtualCamera>())
                if (vcam.enabled && (live == null || vcam.m_Priority > live.m_Priority)) live = vcam;
            if (live != null)
            {
                if (live.m_Follow != null)
                {
                    CinemachineCameraOffset offset = live.GetComponent<CinemachineCameraOffset>();
                    Vector3 target = live.m_Follow.position + (offset != null && offset.enabled ? offset.m_Offset : Vector3.zero);
                    transform.position = new Vector3(target.x, target.y, transform.position.z);
                    transform.rotation = live.m_Follow.rotation;
                }
                Camera outputCamera = GetComponent<Camera>();
                if (outputCamera != null) outputCamera.orthographicSize = live.m_Lens.OrthographicSize;
            }
            CinemachineCore.CameraUpdatedEvent.Invoke(this);
        }
    }
}

namespace Cinemachine.Utility
{
    /// <summary>Files import Cinemachine's utility namespace without using anything from it.</summary>
    internal static class NamespaceHolder
    {
    }
}
