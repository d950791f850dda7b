/*
 * A protobuf-net message carrying four optional boolean capability flags as fields 1 to 4. Each
 * flag keeps a nullable backing field, so an unset flag reads as false but stays distinct from an
 * explicit false. The serializer calls the matching ShouldSerialize method and writes only flags
 * that were assigned, and the Reset methods return a flag to unset. Wire fields this class does
 * not map go into the extension data.
 */
using ProtoBuf;
using System.ComponentModel;

namespace pulsar.proto
{
    [global::ProtoBuf.ProtoContract()]
  internal class FeatureFlags : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds unmapped wire fields so they can be written back out when the message is serialized
    /// again.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// The extension store is created lazily, and only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    private bool? __pbn__SupportsAuthRefresh;
    [global::ProtoBuf.ProtoMember(1, Name = @"supports_auth_refresh")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    internal bool SupportsAuthRefresh
    {
      // For example, a message that never carried field 1 reads false here, while
      // ShouldSerializeSupportsAuthRefresh still returns false.
      get { return __pbn__SupportsAuthRefresh ?? default(bool); }
      set { __pbn__SupportsAuthRefresh = value; }
    }
    /// <summary>
    /// Assigning false counts as set, so an explicit false is written to the wire.
    /// </summary>
    internal bool ShouldSerializeSupportsAuthRefresh() => __pbn__SupportsAuthRefresh != null;
    /// <summary>
    /// After a reset the flag reads false and is left out of the next serialization.
    /// </summary>
    internal void ResetSupportsAuthRefresh() => __pbn__SupportsAuthRefresh = null;

    private bool? __pbn__SupportsBrokerEntryMetadata;
    [global::ProtoBuf.ProtoMember(2, Name = @"supports_broker_entry_metadata")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    internal bool SupportsBrokerEntryMetadata
    {
      get { return __pbn__SupportsBrokerEntryMetadata ?? default(bool); }
      set { __pbn__SupportsBrokerEntryMetadata = value; }
    }
    internal bool ShouldSerializeSupportsBrokerEntryMetadata() => __pbn__SupportsBrokerEntryMetadata != null;
    internal void ResetSupportsBrokerEntryMetadata() => __pbn__SupportsBrokerEntryMetadata = null;

    private bool? __pbn__SupportsPartialProducer;
    [global::ProtoBuf.ProtoMember(3, Name = @"supports_partial_producer")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    internal bool SupportsPartialProducer
    {
      get { return __pbn__SupportsPartialProducer ?? default(bool); }
      set { __pbn__SupportsPartialProducer = value; }
    }
    internal bool ShouldSerializeSupportsPartialProducer() => __pbn__SupportsPartialProducer != null;
    internal void ResetSupportsPartialProducer() => __pbn__SupportsPartialProducer = null;

    private bool? __pbn__SupportsTopicWatchers;
    [global::ProtoBuf.ProtoMember(4, Name = @"supports_topic_watchers")]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    internal bool SupportsTopicWatchers
    {
      get { return __pbn__SupportsTopicWatchers ?? default(bool); }
      set { __pbn__SupportsTopicWatchers = value; }
    }
    /// <summary>
    /// Field 4 follows the same pattern: it is written only once a value has been assigned.
    /// </summary>
    internal bool ShouldSerializeSupportsTopicWatchers() => __pbn__SupportsTopicWatchers != null;
    internal void ResetSupportsTopicWatchers() => __pbn__SupportsTopicWatchers = null;

  }

}
