/*
 * Checks the equality, hashing, ordering and text form of the client's record and union types
 * against exact expected values. Each test builds values through constructors or New factories,
 * then asserts Equal or NotEqual, CompareTo results, hash codes and ToString output. The tests are
 * independent and share only the Config helper. Reusing the same reference-typed arguments is what
 * makes field-wise equality observable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Pulsar.Client.Api;
using Pulsar.Client.Common;
using Pulsar.Client.Internal;
using Pulsar.Client.Transaction;
using pulsar.proto;
using Xunit;

public class ClientTests
{
    /// <summary>
    /// Builds a config from whole seconds, taking failover delay, switch-back delay and secondary
    /// count in that order.
    /// </summary>
    static AutoClusterConfig Config(int failover, int switchBack, int count) =>
        new AutoClusterConfig(TimeSpan.FromSeconds(failover), TimeSpan.FromSeconds(switchBack), count);

    [Fact]
    public void AutoClusterConfigComparesFieldByField()
    {
        Assert.Equal(Config(1, 2, 3), Config(1, 2, 3));
        Assert.Equal(Config(1, 2, 3).GetHashCode(), Config(1, 2, 3).GetHashCode());
        Assert.NotEqual(Config(1, 2, 3), Config(1, 2, 4));

        // Each pair first differs at one position, showing the fields are compared in declaration
        // order. A lower failover delay wins even against larger later fields.
        Assert.True(Config(1, 9, 9).CompareTo(Config(2, 0, 0)) < 0);
        Assert.True(Config(1, 2, 9).CompareTo(Config(1, 3, 0)) < 0);
        Assert.True(Config(1, 2, 3).CompareTo(Config(1, 2, 4)) < 0);
        Assert.Equal(0, Config(1, 2, 3).CompareTo(Config(1, 2, 3)));
        // Null sorts below any config and gives 1, while an argument of another type throws
        // InvalidCastException instead of returning a result.
        Assert.Equal(1, Config(1, 2, 3).CompareTo((object)null));
        Assert.Throws<InvalidCastException>(() => Config(1, 2, 3).CompareTo("other"));

        // Carriage returns are stripped so the expected multi-line text matches whatever newline
        // the platform emits.
        Assert.Equal("{ FailoverDelay = 00:00:01\n  SwitchBackDelay = 00:00:02\n  SecondaryCount = 3 }",
            Config(1, 2, 3).ToString().Replace("\r", ""));
    }

    [Fact]
    public void AutoClusterDecisionOrdersByCaseThenIndex()
    {
        var sorted = new List<AutoClusterDecision>
        {
            AutoClusterDecision.SwitchToPrimary, AutoClusterDecision.NewSwitchToSecondary(4),
            AutoClusterDecision.NoAction, AutoClusterDecision.NewSwitchToSecondary(1),
        };
        // The default comparer is expected to order by case first (NoAction, then
        // SwitchToSecondary, then SwitchToPrimary), and by the carried index within
        // SwitchToSecondary.
        sorted.Sort();
        Assert.Equal(new[]
        {
            AutoClusterDecision.NoAction, AutoClusterDecision.NewSwitchToSecondary(1),
            AutoClusterDecision.NewSwitchToSecondary(4), AutoClusterDecision.SwitchToPrimary,
        }, sorted);

        Assert.Equal(AutoClusterDecision.NewSwitchToSecondary(3), AutoClusterDecision.NewSwitchToSecondary(3));
        Assert.NotEqual(AutoClusterDecision.NewSwitchToSecondary(3), AutoClusterDecision.NewSwitchToSecondary(2));
        Assert.NotEqual(AutoClusterDecision.NoAction, AutoClusterDecision.SwitchToPrimary);
        // A freshly constructed _NoAction equals the shared NoAction value, so equality of
        // field-less cases does not rest on object identity.
        Assert.Equal(new AutoClusterDecision._NoAction(), AutoClusterDecision.NoAction);

        // The expected value equals the TxnId mixing step applied to field 3 with an accumulator
        // of 1: -1640531527 + (3 + (1 << 6) + (1 >> 2)) = -1640531460. Field-less cases are
        // expected to hash to the fixed numbers 0 and 2.
        Assert.Equal(-1640531460, AutoClusterDecision.NewSwitchToSecondary(3).GetHashCode());
        Assert.Equal(0, AutoClusterDecision.NoAction.GetHashCode());
        Assert.Equal(2, AutoClusterDecision.SwitchToPrimary.GetHashCode());
        Assert.Equal("SwitchToSecondary 3", AutoClusterDecision.NewSwitchToSecondary(3).ToString());
    }

    [Fact]
    public void BatchAddResponseIsEqualWithinItsCase()
    {
        // Messages<int> has no members, so NewBatchReady values are equal only when they carry the
        // very same instance.
        var messages = new Messages<int>();
        Assert.Equal(BatchAddResponse<int>.Expired, new BatchAddResponse<int>._Expired());
        Assert.Equal(BatchAddResponse<int>.Success, new BatchAddResponse<int>._Success());
        Assert.NotEqual(BatchAddResponse<int>.Expired, BatchAddResponse<int>.Success);
        Assert.NotEqual(BatchAddResponse<int>.NewBatchReady(messages), BatchAddResponse<int>.Expired);

        Assert.Equal(BatchAddResponse<int>.NewBatchReady(messages), BatchAddResponse<int>.NewBatchReady(messages));
        Assert.NotEqual(BatchAddResponse<int>.NewBatchReady(messages),
            BatchAddResponse<int>.NewBatchReady(new Messages<int>()));

        Assert.Equal(0, BatchAddResponse<int>.Expired.GetHashCode());
        Assert.Equal(2, BatchAddResponse<int>.Success.GetHashCode());
        // Comparing with a value of another type returns false rather than throwing.
        Assert.False(BatchAddResponse<int>.Success.Equals("Success"));
    }

    [Fact]
    public void ParseResultComparesContentsAndCases()
    {
        // Each value gets its own byte array, so equality here comes from array contents, not
        // references.
        var ok = ParseResult<string>.NewParseOk((new byte[] { 1, 2 }, "a"));
        var same = ParseResult<string>.NewParseOk((new byte[] { 1, 2 }, "a"));
        Assert.Equal(ok, same);
        Assert.Equal(ok.GetHashCode(), same.GetHashCode());
        Assert.Equal(0, ok.CompareTo(same));
        Assert.NotEqual(ok, ParseResult<string>.NewParseOk((new byte[] { 1, 3 }, "a")));
        Assert.NotEqual(ok, ParseResult<string>.NewParseOk((new byte[] { 1, 2 }, "b")));
        // The arrays differ at their second byte, 2 against 3, and the strings match, so the
        // result is negative.
        Assert.True(ok.CompareTo(ParseResult<string>.NewParseOk((new byte[] { 1, 3 }, "a"))) < 0);

        var first = ParseResult<string>.NewParseError(CommandAck.ValidationError.UncompressedSizeCorruption);
        var last = ParseResult<string>.NewParseError(CommandAck.ValidationError.DecryptionError);
        var high = ParseResult<string>.NewParseOk((new byte[] { 255, 255 }, "z"));
        // ParseOk is expected to sort before ParseError whatever its contents, even with the
        // highest bytes. Between errors, UncompressedSizeCorruption is expected to precede
        // DecryptionError.
        Assert.Equal(-1, high.CompareTo(first));
        Assert.Equal(1, first.CompareTo(high));
        Assert.Equal(-1, first.CompareTo(last));
        Assert.Equal(1, last.CompareTo(first));
        Assert.NotEqual(first, last);
        Assert.Equal(1, ok.CompareTo((object)null));
        Assert.Throws<InvalidCastException>(() => ok.CompareTo("other"));

        // The expected text prints the pair as an F# struct tuple with a byte-array literal.
        Assert.Equal("ParseOk struct ([|1uy; 2uy|], \"a\")", ok.ToString());
        Assert.Equal("ParseError DecryptionError", last.ToString());
    }

    [Fact]
    public void ConsumerTickTypeGoesByTag()
    {
        Assert.True(ConsumerTickType.StatTick.CompareTo(ConsumerTickType.ChunkTick) < 0);
        // new ConsumerTickType(1) is expected to equal ChunkTick, so the int argument selects the
        // case; each case also hashes to that number, StatTick 0 and ChunkTick 1.
        Assert.Equal(0, ConsumerTickType.ChunkTick.CompareTo(new ConsumerTickType(1)));
        Assert.Equal(ConsumerTickType.ChunkTick, new ConsumerTickType(1));
        Assert.NotEqual(ConsumerTickType.StatTick, ConsumerTickType.ChunkTick);
        Assert.Equal(0, ConsumerTickType.StatTick.GetHashCode());
        Assert.Equal(1, ConsumerTickType.ChunkTick.GetHashCode());
    }

    [Fact]
    public void BatchItemNeedsAllThreeFieldsToMatch()
    {
        var message = new MessageBuilder<int>();
        // All three fields take part in equality; the builder and option match only because the
        // same references are reused.
        var tcs = FSharpOption<TaskCompletionSource<MessageId>>.Some(new TaskCompletionSource<MessageId>());
        var item = new BatchItem<int>(message, tcs, 1);
        var same = new BatchItem<int>(message, tcs, 1);
        Assert.Equal(item, same);
        Assert.Equal(item.GetHashCode(), same.GetHashCode());
        Assert.NotEqual(item, new BatchItem<int>(new MessageBuilder<int>(), tcs, 1));
        // A null FSharpOption is None, which differs from Some.
        Assert.NotEqual(item, new BatchItem<int>(message, null, 1));
        Assert.NotEqual(item, new BatchItem<int>(message, tcs, 2));
    }

    [Fact]
    public void TransRequestTimeOrdersByTimeThenId()
    {
        Assert.True(new TransRequestTime(5, 9).CompareTo(new TransRequestTime(6, 0)) < 0);
        Assert.True(new TransRequestTime(5, 7).CompareTo(new TransRequestTime(5, 8)) < 0);
        // Only exactly 1 is accepted here; a result taken from the difference of long.MaxValue and
        // long.MinValue would overflow.
        Assert.Equal(1, new TransRequestTime(long.MaxValue, 0).CompareTo(new TransRequestTime(long.MinValue, 0)));
        // ulong.MaxValue must compare above 0, so request ids are compared unsigned.
        Assert.Equal(1, new TransRequestTime(5, ulong.MaxValue).CompareTo(new TransRequestTime(5, 0)));
        Assert.Equal(-1, new TransRequestTime(5, 0).CompareTo(new TransRequestTime(5, ulong.MaxValue)));

        Assert.Equal(new TransRequestTime(5, 7), new TransRequestTime(5, 7));
        // Swapping the two values breaks equality, so the fields are matched by position.
        Assert.NotEqual(new TransRequestTime(5, 7), new TransRequestTime(7, 5));
        Assert.Equal(new TransRequestTime(5, 7).GetHashCode(), new TransRequestTime(5, 7).GetHashCode());
        Assert.Equal("{ CreationTime = 5L\n  RequestId = 7UL }", new TransRequestTime(5, 7).ToString().Replace("\r", ""));
    }

    [Fact]
    public void TxnRequestComparesByTxnId()
    {
        // Requests built from distinct TxnId objects with the same halves are expected to be
        // equal, relying on TxnId's field-wise Equals and GetHashCode.
        var request = TxnRequest.NewNewTransaction(new TxnId(1, 2));
        var same = TxnRequest.NewNewTransaction(new TxnId(1, 2));
        Assert.Equal(request, same);
        Assert.Equal(request.GetHashCode(), same.GetHashCode());
        Assert.NotEqual(request, TxnRequest.NewNewTransaction(new TxnId(2, 1)));
        Assert.True(request.CompareTo(TxnRequest.NewNewTransaction(new TxnId(1, 3))) < 0);
        Assert.True(request.CompareTo(TxnRequest.NewNewTransaction(new TxnId(2, 0))) < 0);
        // (0, ulong.MaxValue) sorts first because mostSigBits decides before leastSigBits, as in
        // TxnId.CompareTo.
        Assert.True(TxnRequest.NewNewTransaction(new TxnId(0, ulong.MaxValue)).CompareTo(request) < 0);
        // Empty is expected to sort after every NewTransaction, even the one with the largest id.
        Assert.Equal(-1, TxnRequest.NewNewTransaction(new TxnId(ulong.MaxValue, ulong.MaxValue)).CompareTo(TxnRequest.Empty));
        Assert.Equal(1, TxnRequest.Empty.CompareTo(request));

        Assert.Equal(new TxnId(1, 2), TxnRequest.GetNewTransaction.Invoke(request));
        // GetNewTransaction is applied to the Empty case, where the test expects
        // InvalidCastException.
        Assert.Throws<InvalidCastException>(() => TxnRequest.GetNewTransaction.Invoke(TxnRequest.Empty));
        Assert.Equal("NewTransaction { MostSigBits = 1UL\n                 LeastSigBits = 2UL }",
            request.ToString().Replace("\r", ""));
        Assert.Equal("Empty", TxnRequest.Empty.ToString());
    }

    [Fact]
    public void TransactionCoordinatorMessageStartsMatchBySource()
    {
        var source = new TaskCompletionSource<FSharpResult<Unit, Exception>>();
        var start = TransactionCoordinatorMessage.NewStart(source);
        // Start values are equal only when they hold the same completion source object; a new
        // source does not match.
        Assert.Equal(start, TransactionCoordinatorMessage.NewStart(source));
        Assert.NotEqual(start, TransactionCoordinatorMessage.NewStart(new TaskCompletionSource<FSharpResult<Unit, Exception>>()));
        // Close is one shared instance, and comparing it with Start in either direction gives
        // false.
        Assert.Same(TransactionCoordinatorMessage.Close, TransactionCoordinatorMessage.Close);
        Assert.False(TransactionCoordinatorMessage.Close.Equals(start));
        Assert.False(start.Equals(TransactionCoordinatorMessage.Close));
        Assert.Equal("Close", TransactionCoordinatorMessage.Close.ToString());
        // The text of Start embeds the source's own ToString.
        Assert.Equal("Start " + source, start.ToString());
    }

    [Fact]
    public void TransactionCoordinatorStateFollowsTheLifecycle()
    {
        var states = new[]
        {
            TransactionCoordinatorState.NONE, TransactionCoordinatorState.STARTING, TransactionCoordinatorState.READY,
            TransactionCoordinatorState.CLOSING, TransactionCoordinatorState.CLOSED,
        };
        // Each state must compare below the next, fixing the lifecycle order NONE, STARTING,
        // READY, CLOSING, CLOSED.
        for (var i = 1; i < states.Length; i++)
        {
            Assert.True(states[i - 1].CompareTo(states[i]) < 0);
        }
        // The expected 3 is the distance between positions in that order, CLOSED at 4 minus
        // STARTING at 1, not just a sign.
        Assert.Equal(3, TransactionCoordinatorState.CLOSED.CompareTo(TransactionCoordinatorState.STARTING));
        Assert.Equal(1, TransactionCoordinatorState.NONE.CompareTo((object)null));
        // The int constructor picks the state by that position, so 2 gives READY.
        Assert.Equal(TransactionCoordinatorState.READY, new TransactionCoordinatorState(2));
        Assert.Equal("NONE STARTING READY CLOSING CLOSED", string.Join(" ", (object[])states));
    }
}
