// Stand-in for Steamworks.NET's callback structs and Callback<T>: handlers registered in this process.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public struct LobbyDataUpdate_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDMember;
        public byte m_bSuccess;
    }

    public struct SteamInventoryStartPurchaseResult_t
    {
        public EResult m_result;
        public ulong m_ulOrderID;
        public ulong m_ulTransID;
    }

    /// <summary>
    /// A registered handler for callbacks of type T. Registrations are held weakly, as a dropped
    /// Callback stops receiving; a handler whose Unity object was destroyed is skipped.
    /// </summary>
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        static readonly List<WeakReference<Callback<T>>> registered = new List<WeakReference<Callback<T>>>();

        readonly DispatchDelegate func;

        Callback(DispatchDelegate func)
        {
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            registered.Add(new WeakReference<Callback<T>>(callback));
            return callback;
        }

        /// <summary>Delivers a callback to every live registration (the work Steam's callback pump does).</summary>
        internal static void Dispatch(T param)
        {
            registered.RemoveAll(r => !r.TryGetTarget(out _));
            foreach (WeakReference<Callback<T>> reference in registered.ToArray())
            {
                if (!reference.TryGetTarget(out Callback<T> callback)) continue;
                if (callback.func.Target is UnityEngine.Object owner && owner == null) continue;
                callback.func(param);
            }
        }

        internal static void Clear()
        {
            registered.Clear();
        }
    }
}
