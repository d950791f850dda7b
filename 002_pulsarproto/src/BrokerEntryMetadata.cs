/*
 * Maps a protobuf message with two optional unsigned 64-bit fields, tags 1 and 2, for
 * protobuf-net; nullable backing fields record whether each was set, so unset ones are left out
 * when serializing.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace pulsar.proto
{
    [global::ProtoBuf.ProtoContract()]
    internal class BrokerEntryMetadata : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields with unrecognised tags so they survive a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ulong? __pbn__BrokerTimestamp;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"broker_timestamp")]
        internal ulong BrokerTimestamp
        {
            // Reads as 0 when unset, so ShouldSerializeBrokerTimestamp is what tells an explicit 0
            // from absence.
            get => __pbn__BrokerTimestamp.GetValueOrDefault();
            set => __pbn__BrokerTimestamp = value;
        }
        internal bool ShouldSerializeBrokerTimestamp() => __pbn__BrokerTimestamp != null;
        internal void ResetBrokerTimestamp() => __pbn__BrokerTimestamp = null;

        private ulong? __pbn__Index;
        [global::ProtoBuf.ProtoMember(2, Name = @"index")]
        internal ulong Index
        {
            get => __pbn__Index.GetValueOrDefault();
            set => __pbn__Index = value;
        }
        internal bool ShouldSerializeIndex() => __pbn__Index != null;
        /// <summary>
        /// Clears presence, so Index is omitted again and reads as 0.
        /// </summary>
        internal void ResetIndex() => __pbn__Index = null;
    }
}
