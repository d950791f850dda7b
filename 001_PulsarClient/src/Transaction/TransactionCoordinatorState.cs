/*
 * Represents the lifecycle state of a transaction coordinator as one of five shared instances,
 * tagged 0 to 4 in the order NONE, STARTING, READY, CLOSING, CLOSED. Each static property returns
 * the same instance every time. Equality, hashing and ordering rest on the integer tag alone, so
 * states order by their position in that sequence.
 */
using System;
using System.Collections;

namespace Pulsar.Client.Transaction;

[Serializable]
internal sealed class TransactionCoordinatorState : IEquatable<TransactionCoordinatorState>, IStructuralEquatable, IComparable<TransactionCoordinatorState>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The tag is expected in 0..4. The constructor does not check it, and ToString prints any
    /// value other than 0 to 3 as CLOSED.
    /// </summary>
    private readonly int _tag;

    private static readonly TransactionCoordinatorState UniqueNone = new TransactionCoordinatorState(0);
    private static readonly TransactionCoordinatorState UniqueStarting = new TransactionCoordinatorState(1);
    private static readonly TransactionCoordinatorState UniqueReady = new TransactionCoordinatorState(2);
    private static readonly TransactionCoordinatorState UniqueClosing = new TransactionCoordinatorState(3);
    private static readonly TransactionCoordinatorState UniqueClosed = new TransactionCoordinatorState(4);

    /// <summary>
    /// An instance built here with an existing tag equals the matching static state, since Equals
    /// and GetHashCode look only at the tag.
    /// </summary>
    internal TransactionCoordinatorState(int tag)
    {
        _tag = tag;
    }

    internal static TransactionCoordinatorState NONE => UniqueNone;
    internal bool IsNONE => Tag == 0;

    internal static TransactionCoordinatorState STARTING => UniqueStarting;
    internal bool IsSTARTING => Tag == 1;

    internal static TransactionCoordinatorState READY => UniqueReady;
    internal bool IsREADY => Tag == 2;

    internal static TransactionCoordinatorState CLOSING => UniqueClosing;
    internal bool IsCLOSING => Tag == 3;

    internal static TransactionCoordinatorState CLOSED => UniqueClosed;
    internal bool IsCLOSED => Tag == 4;

    internal int Tag => _tag;

    public override string ToString()
    {
        switch (_tag)
        {
            case 0: return "NONE";
            case 1: return "STARTING";
            case 2: return "READY";
            case 3: return "CLOSING";
            default: return "CLOSED";
        }
    }

    public int CompareTo(TransactionCoordinatorState obj)
    {
        if (obj == null)
        {
            // Any state sorts after null.
            return 1;
        }
        int a = _tag;
        int b = obj._tag;
        if (a == b)
        {
            return 0;
        }
        // Returns the tag difference, not just -1 or 1. For example, READY (2) against NONE (0)
        // gives 2, so callers should rely only on the sign.
        return a - b;
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException for an object of another type. A null object
        // becomes a null state and yields 1.
        return CompareTo((TransactionCoordinatorState)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // The supplied comparer plays no part in the result.
        return CompareTo((TransactionCoordinatorState)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The tag itself is the hash, so the five states hash to 0 through 4.
        return _tag;
    }

    public override int GetHashCode()
    {
        return _tag;
    }

    internal bool Equals(TransactionCoordinatorState obj, IEqualityComparer comp)
    {
        return Equals(obj);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is TransactionCoordinatorState other && Equals(other, comp);
    }

    public bool Equals(TransactionCoordinatorState obj)
    {
        if (obj == null)
        {
            return false;
        }
        return _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is TransactionCoordinatorState other && Equals(other);
    }
}
