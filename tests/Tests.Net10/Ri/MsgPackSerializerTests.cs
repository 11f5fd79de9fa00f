/*
 * Writes a nil and then one value of each supported primitive type into a single MessagePack
 * buffer with MsgPackSerializer. It reads them back in the same order and checks every value plus
 * that the reader ends exactly at the last byte.
 */
using System;
using System.Buffers;
using MessagePack;
using Ri.Serialization;
using Xunit;

namespace Tests.RiRpc
{
    public class MsgPackSerializerTests
    {
        [Fact]
        public void NilAndEachPrimitiveRoundTripInOrder()
        {
            var guid = Guid.NewGuid();
            var buffer = new ArrayBufferWriter<byte>();
            var writer = new MessagePackWriter(buffer);
            MsgPackSerializer.SerializeNil(ref writer);
            MsgPackSerializer.Serialize(ref writer, true);
            MsgPackSerializer.Serialize(ref writer, (byte)200);
            MsgPackSerializer.Serialize(ref writer, -123456);
            MsgPackSerializer.Serialize(ref writer, 4000000000u);
            MsgPackSerializer.Serialize(ref writer, long.MinValue);
            MsgPackSerializer.Serialize(ref writer, 1.25);
            MsgPackSerializer.Serialize(ref writer, "text");
            // A null string must come back as null, checked through n.
            MsgPackSerializer.Serialize(ref writer, (string)null);
            MsgPackSerializer.Serialize(ref writer, guid);
            // Flush commits the writer's buffered bytes into the ArrayBufferWriter; without it
            // WrittenMemory could be incomplete.
            writer.Flush();

            var reader = new MessagePackReader(buffer.WrittenMemory);
            // The first call finds the nil and consumes it. The second finds the bool, returns
            // false and must leave it in place for the bool read that follows.
            Assert.True(MsgPackSerializer.IsNilRead(ref reader));
            Assert.False(MsgPackSerializer.IsNilRead(ref reader));
            MsgPackSerializer.Deserialize(ref reader, out bool b);
            byte by = 0;
            // The byte read uses a ref overload, so the variable needs a value first.
            MsgPackSerializer.Deserialize(ref reader, ref by);
            MsgPackSerializer.Deserialize(ref reader, out int i);
            MsgPackSerializer.Deserialize(ref reader, out uint u);
            MsgPackSerializer.Deserialize(ref reader, out long l);
            MsgPackSerializer.Deserialize(ref reader, out double d);
            MsgPackSerializer.Deserialize(ref reader, out string s);
            MsgPackSerializer.Deserialize(ref reader, out string n);
            MsgPackSerializer.Deserialize(ref reader, out Guid g);
            Assert.Equal((true, (byte)200, -123456, 4000000000u, long.MinValue, 1.25, "text", (string)null, guid), (b, by, i, u, l, d, s, n, g));
            // End being true proves that every written value was consumed.
            Assert.True(reader.End);
        }
    }
}
