// Stand-in for the readers and writers Mirror registers for built-in types, so Write<T>/Read<T> work for them before GeneratedNetworkCode runs.
using System;
using UnityEngine;

namespace Mirror
{
    /// <summary>
    /// Sets Writer&lt;T&gt;.write and Reader&lt;T&gt;.read for built-in types on the first Register
    /// call. The registered flag makes later calls do nothing, and Add keeps any entry already set
    /// rather than replacing it.
    /// </summary>
    static class BuiltInReadersWriters
    {
        static bool registered;

        static void Add<T>(Action<NetworkWriter, T> write, Func<NetworkReader, T> read)
        {
            if (Writer<T>.write == null) Writer<T>.write = write;
            if (Reader<T>.read == null) Reader<T>.read = read;
        }

        /// <summary>Fills only entries that are still empty, so InitReadWriters' own entries stay.</summary>
        internal static void Register()
        {
            if (registered) return;
            registered = true;
            Add<byte>((w, v) => w.WriteByte(v), r => r.ReadByte());
            Add<sbyte>((w, v) => w.WriteSByte(v), r => r.ReadSByte());
            Add<char>((w, v) => w.WriteChar(v), r => r.ReadChar());
            Add<bool>((w, v) => w.WriteBool(v), r => r.ReadBool());
            Add<short>((w, v) => w.WriteShort(v), r => r.ReadShort());
            Add<ushort>((w, v) => w.WriteUShort(v), r => r.ReadUShort());
            Add<int>((w, v) => w.WriteInt(v), r => r.ReadInt());
            Add<uint>((w, v) => w.WriteUInt(v), r => r.ReadUInt());
            Add<long>((w, v) => w.WriteLong(v), r => r.ReadLong());
            Add<ulong>((w, v) => w.WriteULong(v), r => r.ReadULong());
            Add<float>((w, v) => w.WriteFloat(v), r => r.ReadFloat());
            Add<double>((w, v) => w.WriteDouble(v), r => r.ReadDouble());
            Add<decimal>((w, v) => w.WriteDecimal(v), r => r.ReadDecimal());
            Add<string>((w, v) => w.WriteString(v), r => r.ReadString());
            Add<byte[]>((w, v) => w.WriteBytesAndSize(v), r => r.ReadBytesAndSize());
            Add<ArraySegment<byte>>((w, v) => w.WriteArraySegmentAndSize(v), r => r.ReadArraySegmentAndSize());
            Add<Vector2>((w, v) => w.WriteVector2(v), r => r.ReadVector2());
            Add<Vector3>((w, v) => w.WriteVector3(v), r => r.ReadVector3());
            Add<Vector4>((w, v) => w.WriteVector4(v), r => r.ReadVector4());
            Add<Vector2Int>((w, v) => w.WriteVector2Int(v), r => r.ReadVector2Int());
            Add<Vector3Int>((w, v) => w.WriteVector3Int(v), r => r.ReadVector3Int());
            Add<Quaternion>((w, v) => w.WriteQuaternion(v), r => r.ReadQuaternion());
            Add<Color>((w, v) => w.WriteColor(v), r => r.ReadColor());
            Add<Color32>((w, v) => w.WriteColor32(v), r => r.ReadColor32());
            Add<Guid>((w, v) => w.WriteGuid(v), r => r.ReadGuid());
            Add<NetworkIdentity>((w, v) => w.WriteNetworkIdentity(v), r => r.ReadNetworkIdentity());
        }
    }
}
