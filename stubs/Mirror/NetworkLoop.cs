// Stand-in for Mirror's place in the frame loop: while a server runs, after each frame's updates the host client takes in newly spawned objects and SyncVar changes reach their hooks.
using UnityEngine;

namespace Mirror
{
    static class NetworkLoop
    {
        static bool running;

        internal static void Start()
        {
            if (running) return;
            running = true;
            EngineLoop.AfterUpdate += Update;
        }

        internal static void Stop()
        {
            if (!running) return;
            running = false;
            EngineLoop.AfterUpdate -= Update;
        }

        static void Update()
        {
            NetworkClient.ProcessHostSpawns();
            SyncVarHooks.CompareAll();
        }
    }
}
