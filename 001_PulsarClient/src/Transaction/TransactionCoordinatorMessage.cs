/*
 * Defines the two messages a transaction coordinator can receive. Start carries a task completion
 * source whose result reports success as unit or failure as an exception, and Close carries
 * nothing and is one shared instance. Equality and hashing are structural: two messages match when
 * their Tag agrees and, for Start, when their completion sources are equal by object.Equals.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Pulsar.Client.Transaction;

[Serializable]
internal abstract class TransactionCoordinatorMessage : IEquatable<TransactionCoordinatorMessage>, IStructuralEquatable
{
    /// <summary>
    /// The Close property returns this one instance every time.
    /// </summary>
    private static readonly TransactionCoordinatorMessage UniqueClose = new _Close();

    internal TransactionCoordinatorMessage() {}

    internal static TransactionCoordinatorMessage NewStart(TaskCompletionSource<FSharpResult<Unit, Exception>> item)
    {
        return new Start(item);
    }

    internal bool IsStart => this is Start;

    internal static TransactionCoordinatorMessage Close => UniqueClose;

    internal bool IsClose => this is _Close;

    /// <summary>
    /// Tag is 0 for Start and 1 for Close. Equals checks it first, so the later cast to Start only
    /// runs when both sides are Start.
    /// </summary>
    internal int Tag => this is _Close ? 1 : 0;

    public override string ToString()
    {
        if (this is Start start)
        {
            return $"Start {start.Item}";
        }
        return "Close";
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this is Start start)
        {
            int itemHash = start.item == null ? 0 : start.item.GetHashCode();
            // Adds a fixed constant to the item's hash in unchecked arithmetic, so overflow wraps
            // instead of throwing; a null item hashes to the constant alone.
            return unchecked(-1640531527 + itemHash);
        }
        // Close hashes to its Tag, which is 1.
        return Tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(null);
    }

    internal bool Equals(TransactionCoordinatorMessage obj, IEqualityComparer comp)
    {
        // The comparer is ignored, and equality falls back to the plain Equals below.
        return Equals(obj);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is TransactionCoordinatorMessage other && Equals(other, comp);
    }

    public bool Equals(TransactionCoordinatorMessage obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (Tag != obj.Tag)
        {
            return false;
        }
        if (this is Start thisStart)
        {
            Start otherStart = (Start)obj;
            // Equal tags mean obj is also a Start here. Two null items count as equal.
            return object.Equals(thisStart.item, otherStart.item);
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        return obj is TransactionCoordinatorMessage other && Equals(other);
    }

    [Serializable]
    internal class Start : TransactionCoordinatorMessage
    {
        internal readonly TaskCompletionSource<FSharpResult<Unit, Exception>> item;

        internal Start(TaskCompletionSource<FSharpResult<Unit, Exception>> item)
        {
            this.item = item;
        }

        internal TaskCompletionSource<FSharpResult<Unit, Exception>> Item => item;
    }

    [Serializable]
    internal class _Close : TransactionCoordinatorMessage
    {
        internal _Close() {}
    }
}
