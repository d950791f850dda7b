/*
 * Round-trips protocol messages through protobuf-net to check how presence of optional fields is
 * tracked. Write serializes a message to a byte array and Read parses one back. Each test compares
 * exact bytes and the ShouldSerialize flags that the generated types expose.
 */
using System.IO;
using System.Linq;
using ProtoBuf;
using pulsar.proto;
using Xunit;

public class ProtoTests
{
    static byte[] Write<T>(T message)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        return stream.ToArray();
    }

    static T Read<T>(byte[] bytes) => Serializer.Deserialize<T>(new MemoryStream(bytes));

    [Fact]
    public void FeatureFlagsWritesOnlyFlagsThatWereSet()
    {
        Assert.Empty(Write(new FeatureFlags()));
        // 0x08 is the key for field 1 as a varint, (1 << 3) | 0, so a flag set to false is still
        // written.
        Assert.Equal(new byte[] { 0x08, 0x00 }, Write(new FeatureFlags { SupportsAuthRefresh = false }));

        // 0x20 is the key for field 4, which the reader records as SupportsTopicWatchers being
        // set; the Reset call clears that mark, so nothing is written afterwards.
        var read = Read<FeatureFlags>(new byte[] { 0x20, 0x00 });
        Assert.True(read.ShouldSerializeSupportsTopicWatchers());
        Assert.False(read.ShouldSerializeSupportsAuthRefresh());
        read.ResetSupportsTopicWatchers();
        Assert.Empty(Write(read));
    }

    [Fact]
    public void FeatureFlagsKeepsUndeclaredFields()
    {
        // Field 2 set to true, then field 9 (not declared) holding 5.
        var rewritten = Write(Read<FeatureFlags>(new byte[] { 0x10, 0x01, 0x48, 0x05 }));
        // The undeclared field 9 is kept and written back after the declared field, so rewriting
        // leaves the bytes unchanged.
        Assert.Equal(new byte[] { 0x10, 0x01, 0x48, 0x05 }, rewritten);
    }

    [Fact]
    public void BrokerEntryMetadataKeepsPresenceOfZero()
    {
        var bytes = Write(new BrokerEntryMetadata { Index = 0 });
        // Index is field 2 (key 0x10), and an explicit zero is still written because presence, not
        // value, decides.
        Assert.Equal(new byte[] { 0x10, 0x00 }, bytes);
        var read = Read<BrokerEntryMetadata>(bytes);
        Assert.True(read.ShouldSerializeIndex());
        Assert.False(read.ShouldSerializeBrokerTimestamp());
        Assert.Empty(Write(new BrokerEntryMetadata()));

        // The timestamp lies beyond the 32-bit range and both fields still round-trip as unsigned
        // 64-bit values.
        var both = Read<BrokerEntryMetadata>(Write(new BrokerEntryMetadata { BrokerTimestamp = 1700000000000, Index = 42 }));
        Assert.Equal(1700000000000UL, both.BrokerTimestamp);
        Assert.Equal(42UL, both.Index);
    }
}
