// Stand-in for Mirror's NetworkReader and Reader<T>: reads back the bytes NetworkWriter writes, and throws EndOfStreamException when they run out.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Mirror
{
    /// <summary>The registry of readers per type; GeneratedNetworkCode.InitReadWriters fills it.</summary>
    public static class Reader<T>
    {
        public static Func<NetworkReader, T> read;
    }

    public class NetworkReader
    {
        ArraySegment<byte> buffer;
        int position;

        static NetworkReader() { BuiltInReadersWriters.Register(); }

        public NetworkReader(byte[] bytes) : this(new ArraySegment<byte>(bytes)) { }

        public NetworkReader(ArraySegment<byte> segment)
        {
            buffer = segment;
        }

        public int Position { get { return position; } set { position = value; } }

        public int Remaining { get { return buffer.Count - position; } }

        ReadOnlySpan<byte> Take(int count)
        {
            if (count < 0 || count > Remaining)
            {
                throw new EndOfStreamException("Reading " + count + " bytes with only " + Remaining + " left");
            }
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(buffer.Array, buffer.Offset + position, count);
            position += count;
            return span;
        }

        /// <summary>Reads through the registry entry for T; a type without one cannot be received.</summary>
        public T Read<T>()
        {
            Func<NetworkReader, T> readDelegate = Reader<T>.read;
            if (readDelegate == null)
            {
                // Mirror logs an error and returns default(T) when no reader is registered, but
                // this stub throws.
                throw new InvalidOperationException("No reader registered for " + typeof(T));
            }
            return readDelegate(this);
        }

        public byte[] ReadBytes(int count) { return Take(count).ToArray(); }

        T? ReadNullable<T>(Func<T> readValue) where T : struct
        {
            return ReadBool() ? readValue() : (T?)null;
        }

        public byte ReadByte() { return Take(1)[0]; }
        public byte? ReadByteNullable() { return ReadNullable(ReadByte); }
        public sbyte ReadSByte() { return (sbyte)ReadByte(); }
        public sbyte? ReadSByteNullable() { return ReadNullable(ReadSByte); }
        public char ReadChar() { return (char)ReadUShort(); }
        public char? ReadCharNullable() { return ReadNullable(ReadChar); }
        public bool ReadBool() { return ReadByte() != 0; }
        public bool? ReadBoolNullable() { return ReadNullable(ReadBool); }
        public short ReadShort() { return BinaryPrimitives.ReadInt16LittleEndian(Take(2)); }
        public short? ReadShortNullable() { return ReadNullable(ReadShort); }
        public ushort ReadUShort() { return BinaryPrimitives.ReadUInt16LittleEndian(Take(2)); }
        public ushort? ReadUShortNullable() { return ReadNullable(ReadUShort); }
        public int ReadInt() { return BinaryPrimitives.ReadInt32LittleEndian(Take(4)); }
        public int? ReadIntNullable() { return ReadNullable(ReadInt); }
        public uint ReadUInt() { return BinaryPrimitives.ReadUInt32LittleEndian(Take(4)); }
        public uint? ReadUIntNullable() { return ReadNullable(ReadUInt); }
        public long ReadLong() { return BinaryPrimitives.ReadInt64LittleEndian(Take(8)); }
        public long? ReadLongNullable() { return ReadNullable(ReadLong); }
        public ulong ReadULong() { return BinaryPrimitives.ReadUInt64LittleEndian(Take(8)); }
        public ulong? ReadULongNullable() { return ReadNullable(ReadULong); }
        public float ReadFloat() { return BinaryPrimitives.ReadSingleLittleEndian(Take(4)); }
        public float? ReadFloatNullable() { return ReadNullable(ReadFloat); }
        public double ReadDouble() { return BinaryPrimitives.ReadDoubleLittleEndian(Take(8)); }
        public double? ReadDoubleNullable() { return ReadNullable(ReadDouble); }

        public decimal ReadDecimal() { return new decimal(new int[] { ReadInt(), ReadInt(), ReadInt(), ReadInt() }); }
        public decimal? ReadDecimalNullable() { return ReadNullable(ReadDecimal); }

        public string ReadString()
        {
            // Mirror uses a ushort prefix, holding the byte length plus one, and rejects lengths
            // above its maximum. This stub reads a uint prefix with no maximum: 0 gives null, 1 an
            // empty string, and 6 a five-byte string.
            uint prefix = ReadUInt();
            if (prefix == 0) return null;
            return Encoding.UTF8.GetString(Take(checked((int)(prefix - 1))));
        }

        public byte[] ReadBytesAndSize()
        {
            uint prefix = ReadUInt();
            return prefix == 0 ? null : ReadBytes(checked((int)(prefix - 1)));
        }

        /// <summary>The segment points into this reader's buffer; it is not copied.</summary>
        public ArraySegment<byte> ReadArraySegmentAndSize()
        {
            uint prefix = ReadUInt();
            if (prefix == 0) return default;
            int count = checked((int)(prefix - 1));
            Take(count);
            return new ArraySegment<byte>(buffer.Array, buffer.Offset + position - count, count);
        }

        public List<T> ReadList<T>()
        {
            int count = ReadInt();
            if (count < 0) return null;
            List<T> list = new List<T>(Math.Min(count, Remaining));
            for (int i = 0; i < count; i++) list.Add(Read<T>());
            return list;
        }

        public Vector2 ReadVector2() { return new Vector2(ReadFloat(), ReadFloat()); }
        public Vector2? ReadVector2Nullable() { return ReadNullable(ReadVector2); }
        public Vector3 ReadVector3() { return new Vector3(ReadFloat(), ReadFloat(), ReadFloat()); }
        public Vector3? ReadVector3Nullable() { return ReadNullable(ReadVector3); }
        public Vector4 ReadVector4() { return new Vector4(ReadFloat(), ReadFloat(), ReadFloat(), ReadFloat()); }
        public Vector4? ReadVector4Nullable() { return ReadNullable(ReadVector4); }
        public Vector2Int ReadVector2Int() { return new Vector2Int(ReadInt(), ReadInt()); }
        public Vector2Int? ReadVector2IntNullable() { return ReadNullable(ReadVector2Int); }
        public Vector3Int ReadVector3Int() { return new Vector3Int(ReadInt(), ReadInt(), ReadInt()); }
        public Vector3Int? ReadVector3IntNullable() { return ReadNullable(ReadVector3Int); }
        public Color ReadColor() { return new Color(ReadFloat(), ReadFloat(), ReadFloat(), ReadFloat()); }
        public Color? ReadColorNullable() { return ReadNullable(ReadColor); }
        public Color32 ReadColor32() { return new Color32(ReadByte(), ReadByte(), ReadByte(), ReadByte()); }
        public Color32? ReadColor32Nullable() { return ReadNullable(ReadColor32); }
        public Quaternion ReadQuaternion() { return new Quaternion(ReadFloat(), ReadFloat(), ReadFloat(), ReadFloat()); }
        public Quaternion? ReadQuaternionNullable() { return ReadNullable(ReadQuaternion); }
        public Rect ReadRect() { return new Rect(ReadFloat(), ReadFloat(), ReadFloat(), ReadFloat()); }
        public Rect? ReadRectNullable() { return ReadNullable(ReadRect); }
        public Plane ReadPlane() { return new Plane(ReadVector3(), ReadFloat()); }
        public Plane? ReadPlaneNullable() { return ReadNullable(ReadPlane); }
        public Ray ReadRay() { return new Ray(ReadVector3(), ReadVector3()); }
        public Ray? ReadRayNullable() { return ReadNullable(ReadRay); }
        public LayerMask ReadLayerMask() { LayerMask mask = new LayerMask(); mask.value = ReadInt(); return mask; }
        public LayerMask? ReadLayerMaskNullable() { return ReadNullable(ReadLayerMask); }

        public Matrix4x4 ReadMatrix4x4()
        {
            Matrix4x4 matrix = new Matrix4x4();
            for (int i = 0; i < 16; i++) matrix[i] = ReadFloat();
            return matrix;
        }
        public Matrix4x4? ReadMatrix4x4Nullable() { return ReadNullable(ReadMatrix4x4); }

        public Guid ReadGuid() { return new Guid(Take(16)); }
        public Guid? ReadGuidNullable() { return ReadNullable(ReadGuid); }
        /// <summary>
        /// Mirror reads a double through DateTime.FromOADate, but this stub reads a long through
        /// DateTime.FromBinary. The bytes differ, and the Kind and every tick come back.
        /// </summary>
        public DateTime ReadDateTime() { return DateTime.FromBinary(ReadLong()); }
        public DateTime? ReadDateTimeNullable() { return ReadNullable(ReadDateTime); }

        public Uri ReadUri()
        {
            string text = ReadString();
            return text == null ? null : new Uri(text);
        }

        /// <summary>Looks the netId up among the objects spawned on this side; null when it is not there.</summary>
        public NetworkIdentity ReadNetworkIdentity()
        {
            uint netId = ReadUInt();
            if (netId == 0) return null;
            // While a server is active, Mirror looks in NetworkServer.spawned and otherwise in
            // NetworkClient.spawned. This stub tries the client table first and then the server
            // table.
            if (NetworkClient.spawned.TryGetValue(netId, out NetworkIdentity identity)) return identity;
            NetworkServer.spawned.TryGetValue(netId, out identity);
            return identity;
        }

        public NetworkBehaviourSyncVar ReadNetworkBehaviourSyncVar()
        {
            uint netId = ReadUInt();
            return new NetworkBehaviourSyncVar(netId, netId == 0 ? (byte)0 : ReadByte());
        }

        public NetworkBehaviour ReadNetworkBehaviour()
        {
            NetworkBehaviourSyncVar reference = ReadNetworkBehaviourSyncVar();
            if (reference.netId == 0) return null;
            if (!NetworkClient.spawned.TryGetValue(reference.netId, out NetworkIdentity identity)
                && !NetworkServer.spawned.TryGetValue(reference.netId, out identity))
            {
                return null;
            }
            NetworkBehaviour[] behaviours = identity.NetworkBehaviours;
            return reference.componentIndex < behaviours.Length ? behaviours[reference.componentIndex] : null;
        }

        public Transform ReadTransform()
        {
            NetworkIdentity identity = ReadNetworkIdentity();
            return identity == null ? null : identity.transform;
        }

        public GameObject ReadGameObject()
        {
            NetworkIdentity identity = ReadNetworkIdentity();
            return identity == null ? null : identity.gameObject;
        }
    }
}
