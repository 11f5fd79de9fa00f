/*
 * Thin overloads over the MessagePack writer and reader, one per primitive type, so code can pick
 * Serialize or Deserialize by argument type. Each call writes or reads exactly one MessagePack
 * value, and values follow one another with no enclosing array. A Guid travels as a 16-byte binary
 * value and is checked for length on the way back.
 */
using System;
using System.Buffers;
using MessagePack;

namespace Ri.Serialization
{
    /// <summary>
    /// The primitive values the generated stubs, proxies and serializers pass, each as one
    /// MessagePack value. A null reference travels as nil.
    /// </summary>
    public static class MsgPackSerializer
    {
        /// <summary>
        /// Pairs with IsNilRead, which lets a reader detect a null before reading the value type.
        /// </summary>
        public static void SerializeNil(ref MessagePackWriter writer) => writer.WriteNil();

        /// <summary>Consumes a nil and returns true; leaves any other value unread.</summary>
        public static bool IsNilRead(ref MessagePackReader reader) => reader.TryReadNil();

        public static void Serialize(ref MessagePackWriter writer, bool value) => writer.Write(value);
        public static void Serialize(ref MessagePackWriter writer, byte value) => writer.Write(value);
        /// <summary>
        /// The writer chooses the smallest integer encoding, so an int of 5 takes one byte and a
        /// long of 5 takes the same one byte.
        /// </summary>
        public static void Serialize(ref MessagePackWriter writer, int value) => writer.Write(value);
        public static void Serialize(ref MessagePackWriter writer, uint value) => writer.Write(value);
        public static void Serialize(ref MessagePackWriter writer, long value) => writer.Write(value);
        public static void Serialize(ref MessagePackWriter writer, double value) => writer.Write(value);
        /// <summary>
        /// A null string is written as nil; ReadString at the matching Deserialize returns null for
        /// it.
        /// </summary>
        public static void Serialize(ref MessagePackWriter writer, string value) => writer.Write(value);
        /// <summary>
        /// The byte order is that of Guid.ToByteArray, which new Guid(byte[]) in Deserialize
        /// reverses, so a value round-trips.
        /// </summary>
        public static void Serialize(ref MessagePackWriter writer, Guid value) => writer.Write(value.ToByteArray());

        public static void Deserialize(ref MessagePackReader reader, out bool value) => value = reader.ReadBoolean();
        // Bytes are read into a variable the caller reuses (011's generated list reader).
        public static void Deserialize(ref MessagePackReader reader, ref byte value) => value = reader.ReadByte();
        /// <summary>
        /// Any integer encoding is accepted; a stored value outside the Int32 range throws an
        /// overflow error instead of being truncated.
        /// </summary>
        public static void Deserialize(ref MessagePackReader reader, out int value) => value = reader.ReadInt32();
        /// <summary>
        /// A negative stored value throws rather than wrapping around.
        /// </summary>
        public static void Deserialize(ref MessagePackReader reader, out uint value) => value = reader.ReadUInt32();
        public static void Deserialize(ref MessagePackReader reader, out long value) => value = reader.ReadInt64();
        public static void Deserialize(ref MessagePackReader reader, out double value) => value = reader.ReadDouble();
        public static void Deserialize(ref MessagePackReader reader, out string value) => value = reader.ReadString();

        public static void Deserialize(ref MessagePackReader reader, out Guid value)
        {
            // ReadBytes returns null for nil, so a nil Guid is rejected below instead of becoming
            // Guid.Empty.
            var bytes = reader.ReadBytes();
            if (bytes == null || bytes.Value.Length != 16)
                throw new MessagePackSerializationException("A Guid must be 16 bytes.");
            // ToArray joins a sequence that may span several segments into the single array the
            // Guid constructor needs.
            value = new Guid(bytes.Value.ToArray());
        }
    }
}
