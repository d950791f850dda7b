using ProtoBuf;

namespace pulsar.proto
{
    /// <summary>
    /// Holds only the reasons a received message is rejected; nothing here reads or writes the
    /// acknowledgement itself.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
  internal class CommandAck
  {
    [global::ProtoBuf.ProtoContract()]
    internal enum ValidationError
    {
      UncompressedSizeCorruption = 0,
      DecompressionError = 1,
      ChecksumMismatch = 2,
      BatchDeSerializeError = 3,
      DecryptionError = 4,
    }

  }

}
