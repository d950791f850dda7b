using System;
using System.Collections.Generic;
using System.IO;
using Pulsar.Client.Api;
using Pulsar.Client.Internal;
using Pulsar.Client.Transaction;
using pulsar.proto;

// Failover decisions, sorted by the order the library gives them.
var decisions = new List<AutoClusterDecision>
{
    AutoClusterDecision.SwitchToPrimary,
    AutoClusterDecision.NewSwitchToSecondary(4),
    AutoClusterDecision.NoAction,
    AutoClusterDecision.NewSwitchToSecondary(1),
};
decisions.Sort();
Console.WriteLine("decisions: " + string.Join(", ", decisions));

var config = new AutoClusterConfig(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(30), 2);
Console.WriteLine("config: " + config);

// A transaction request and the key it is filed under.
var request = TxnRequest.NewNewTransaction(new TxnId(1, 42));
Console.WriteLine("request: " + request);
Console.WriteLine("request id: " + TxnRequest.GetNewTransaction.Invoke(request).LeastSigBits);
Console.WriteLine("key: " + new TransRequestTime(5, 7));

// Two decode results of the same bytes, and a rejected one.
var ok1 = ParseResult<string>.NewParseOk((new byte[] { 1, 2 }, "hello"));
var ok2 = ParseResult<string>.NewParseOk((new byte[] { 1, 2 }, "hello"));
var error = ParseResult<string>.NewParseError(CommandAck.ValidationError.ChecksumMismatch);
Console.WriteLine($"decode results equal: {ok1.Equals(ok2)}; ok vs error: {ok1.CompareTo(error)}; error: {error}");

// A feature flags message written with protobuf-net and read back.
var flags = new FeatureFlags { SupportsAuthRefresh = true, SupportsTopicWatchers = false };
var stream = new MemoryStream();
ProtoBuf.Serializer.Serialize(stream, flags);
Console.WriteLine("flags bytes: " + Convert.ToHexString(stream.ToArray()));
stream.Position = 0;
var read = ProtoBuf.Serializer.Deserialize<FeatureFlags>(stream);
Console.WriteLine($"read back: auth refresh {read.SupportsAuthRefresh}, topic watchers set {read.ShouldSerializeSupportsTopicWatchers()}, partial producer set {read.ShouldSerializeSupportsPartialProducer()}");
