// Stand-in for Mirror's NetworkWriter and Writer<T>: writes real bytes (little-endian numbers, length-prefixed strings, arrays and lists, a presence flag before nullable values).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Mirror
{
    /// <summary>The registry of writers per type; GeneratedNetworkCode.InitReadWriters fills it.</summary>
    public static class Writer<T>
    {
        public static Action<NetworkWriter, T> write;
    }

    public class NetworkWriter
    {
        byte[] buffer = new byte[1500];
        int position;

        static NetworkWriter() { BuiltInReadersWriters.Register(); }

        public int Position { get { return position; } set { EnsureCapacity(value); position = value; } }

        public void Reset() { position = 0; }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[position];
            Array.Copy(buffer, bytes, position);
            return bytes;
        }

        public ArraySegment<byte> ToArraySegment() { return new ArraySegment<byte>(buffer, 0, position); }

        void EnsureCapacity(int size)
        {
            if (buffer.Length < size) Array.Resize(ref buffer, Math.Max(size, buffer.Length * 2));
        }

        Span<byte> Take(int count)
        {
            EnsureCapacity(position + count);
            Span<byte> span = new Span<byte>(buffer, position, count);
            position += count;
            return span;
        }

        /// <summary>Writes through the registry entry for T; a type without one cannot be sent.</summary>
        public void Write<T>(T value)
        {
            Action<NetworkWriter, T> writeDelegate = Writer<T>.write;
            if (writeDelegate == null)
            {
                throw new InvalidOperationException("No writer registered for " + typeof(T));
            }
            writeDelegate(this, value);
        }

        public void WriteBytes(byte[] bytes, int offset, int count)
        {
            new ReadOnlySpan<byte>(bytes, offset, count).CopyTo(Take(count));
        }

        void WriteNullable<T>(T? value, Action<T> writeValue) where T : struct
        {
            WriteBool(value.HasValue);
            if (value.HasValue) writeValue(value.Value);
        }

        public void WriteByte(byte value) { Take(1)[0] = value; }
        public void WriteByteNullable(byte? value) { WriteNullable(value, WriteByte); }
        public void WriteSByte(sbyte value) { WriteByte((byte)value); }
        public void WriteSByteNullable(sbyte? value) { WriteNullable(value, WriteSByte); }
        public void WriteChar(char value) { WriteUShort(value); }
        public void WriteCharNullable(char? value) { WriteNullable(value, WriteChar); }
        public void WriteBool(bool value) { WriteByte((byte)(value ? 1 : 0)); }
        public void WriteBoolNullable(bool? value) { WriteNullable(value, WriteBool); }
        public void WriteShort(short value) { BinaryPrimitives.WriteInt16LittleEndian(Take(2), value); }
        public void WriteShortNullable(short? value) { WriteNullable(value, WriteShort); }
        public void WriteUShort(ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(Take(2), value); }
        public void WriteUShortNullable(ushort? value) { WriteNullable(value, WriteUShort); }
        public void WriteInt(int value) { BinaryPrimitives.WriteInt32LittleEndian(Take(4), value); }
        public void WriteIntNullable(int? value) { WriteNullable(value, WriteInt); }
        public void WriteUInt(uint value) { BinaryPrimitives.WriteUInt32LittleEndian(Take(4), value); }
        public void WriteUIntNullable(uint? value) { WriteNullable(value, WriteUInt); }
        public void WriteLong(long value) { BinaryPrimitives.WriteInt64LittleEndian(Take(8), value); }
        public void WriteLongNullable(long? value) { WriteNullable(value, WriteLong); }
        public void WriteULong(ulong value) { BinaryPrimitives.WriteUInt64LittleEndian(Take(8), value); }
        public void WriteULongNullable(ulong? value) { WriteNullable(value, WriteULong); }
        public void WriteFloat(float value) { BinaryPrimitives.WriteSingleLittleEndian(Take(4), value); }
        public void WriteFloatNullable(float? value) { WriteNullable(value, WriteFloat); }
        public void WriteDouble(double value) { BinaryPrimitives.WriteDoubleLittleEndian(Take(8), value); }
        public void WriteDoubleNullable(double? value) { WriteNullable(value, WriteDouble); }

        public void WriteDecimal(decimal value)
        {
            foreach (int part in decimal.GetBits(value)) WriteInt(part);
        }
        public void WriteDecimalNullable(decimal? value) { WriteNullable(value, WriteDecimal); }

        /// <summary>A uint prefix of 0 for null, else the UTF-8 byte count plus one, then the bytes.</summary>
        public void WriteString(string value)
        {
            if (value == null)
            {
                WriteUInt(0);
                return;
            }
            int count = Encoding.UTF8.GetByteCount(value);
            // The prefix here is a uint with no length limit, while Mirror writes it as a ushort
            // and throws for a string whose UTF-8 size exceeds its maximum string length.
            WriteUInt((uint)count + 1);
            Encoding.UTF8.GetBytes(value, Take(count));
        }

        /// <summary>Same prefix as strings: 0 for null, else the byte count plus one.</summary>
        public void WriteBytesAndSize(byte[] bytes)
        {
            if (bytes == null)
            {
                WriteUInt(0);
                return;
            }
            WriteUInt((uint)bytes.Length + 1);
            WriteBytes(bytes, 0, bytes.Length);
        }

        public void WriteArraySegmentAndSize(ArraySegment<byte> segment)
        {
            if (segment.Array == null)
            {
                WriteUInt(0);
                return;
            }
            WriteUInt((uint)segment.Count + 1);
            WriteBytes(segment.Array, segment.Offset, segment.Count);
        }

        /// <summary>An int count (-1 for null), then each element through Writer&lt;T&gt;.</summary>
        public void WriteList<T>(List<T> list)
        {
            if (list == null)
            {
                WriteInt(-1);
                return;
            }
            WriteInt(list.Count);
            for (int i = 0; i < list.Count; i++) Write(list[i]);
        }

        public void WriteVector2(Vector2 value) { WriteFloat(value.x); WriteFloat(value.y); }
        public void WriteVector2Nullable(Vector2? value) { WriteNullable(value, WriteVector2); }
        public void WriteVector3(Vector3 value) { WriteFloat(value.x); WriteFloat(value.y); WriteFloat(value.z); }
        public void WriteVector3Nullable(Vector3? value) { WriteNullable(value, WriteVector3); }
        public void WriteVector4(Vector4 value) { WriteFloat(value.x); WriteFloat(value.y); WriteFloat(value.z); WriteFloat(value.w); }
        public void WriteVector4Nullable(Vector4? value) { WriteNullable(value, WriteVector4); }
        public void WriteVector2Int(Vector2Int value) { WriteInt(value.x); WriteInt(value.y); }
        public void WriteVector2IntNullable(Vector2Int? value) { WriteNullable(value, WriteVector2Int); }
        public void WriteVector3Int(Vector3Int value) { WriteInt(value.x); WriteInt(value.y); WriteInt(value.z); }
        public void WriteVector3IntNullable(Vector3Int? value) { WriteNullable(value, WriteVector3Int); }
        public void WriteColor(Color value) { WriteFloat(value.r); WriteFloat(value.g); WriteFloat(value.b); WriteFloat(value.a); }
        public void WriteColorNullable(Color? value) { WriteNullable(value, WriteColor); }
        public void WriteColor32(Color32 value) { WriteByte(value.r); WriteByte(value.g); WriteByte(value.b); WriteByte(value.a); }
        public void WriteColor32Nullable(Color32? value) { WriteNullable(value, WriteColor32); }
        public void WriteQuaternion(Quaternion value) { WriteFloat(value.x); WriteFloat(value.y); WriteFloat(value.z); WriteFloat(value.w); }
        public void WriteQuaternionNullable(Quaternion? value) { WriteNullable(value, WriteQuaternion); }
        public void WriteRect(Rect value) { WriteFloat(value.x); WriteFloat(value.y); WriteFloat(value.width); WriteFloat(value.height); }
        public void WriteRectNullable(Rect? value) { WriteNullable(value, WriteRect); }
        public void WritePlane(Plane value) { WriteVector3(value.normal); WriteFloat(value.distance); }
        public void WritePlaneNullable(Plane? value) { WriteNullable(value, WritePlane); }
        public void WriteRay(Ray value) { WriteVector3(value.origin); WriteVector3(value.direction); }
        public void WriteRayNullable(Ray? value) { WriteNullable(value, WriteRay); }
        public void WriteLayerMask(LayerMask value) { WriteInt(value.value); }
        public void WriteLayerMaskNullable(LayerMask? value) { WriteNullable(value, WriteLayerMask); }

        public void WriteMatrix4x4(Matrix4x4 value)
        {
            for (int i = 0; i < 16; i++) WriteFloat(value[i]);
        }
        public void WriteMatrix4x4Nullable(Matrix4x4? value) { WriteNullable(value, WriteMatrix4x4); }

        public void WriteGuid(Guid value) { value.TryWriteBytes(Take(16)); }
        public void WriteGuidNullable(Guid? value) { WriteNullable(value, WriteGuid); }
        /// <summary>
        /// Mirror sends a DateTime as the double from ToOADate, which is eight bytes in another
        /// form; this stub writes the ToBinary long, which keeps the Kind and the full tick
        /// precision that an OLE date drops.
        /// </summary>
        public void WriteDateTime(DateTime value) { WriteLong(value.ToBinary()); }
        public void WriteDateTimeNullable(DateTime? value) { WriteNullable(value, WriteDateTime); }
        public void WriteUri(Uri value) { WriteString(value == null ? null : value.ToString()); }

        /// <summary>Objects go as their netId (0 for none); the reader looks the id up on its side.</summary>
        public void WriteNetworkIdentity(NetworkIdentity value) { WriteUInt(value == null ? 0 : value.netId); }

        public void WriteNetworkBehaviour(NetworkBehaviour value)
        {
            if (value == null || value.netIdentity == null)
            {
                WriteUInt(0);
                return;
            }
            WriteUInt(value.netId);
            WriteByte((byte)value.ComponentIndex);
        }

        public void WriteTransform(Transform value) { WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>()); }
        public void WriteGameObject(GameObject value) { WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>()); }
    }
}
