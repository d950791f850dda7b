/*
 * Holds a transaction id as two unsigned 64-bit halves and gives it the value equality, hashing
 * and ordering of an F# record. The object-typed overloads cast or type-test their argument and
 * forward to the typed members. Every path therefore ends in the same two field comparisons, so
 * ids that are equal always hash alike and compare as 0.
 */
namespace Pulsar.Client.Transaction;

/// <summary>
/// Id of a transaction, as the protocol carries it: the most significant 64 bits and the least
/// significant 64 bits. Equality, hashing and ordering use both halves, most significant first.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
internal sealed class TxnId : global::System.IEquatable<TxnId>, global::System.Collections.IStructuralEquatable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// Only the constructor assigns these fields; no member of this class writes them afterwards.
    /// </summary>
    internal ulong mostSigBits;

    internal ulong leastSigBits;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal ulong MostSigBits {
        get {
            return mostSigBits;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    internal ulong LeastSigBits {
        get {
            return leastSigBits;
        }
    }

    internal TxnId(ulong mostSigBits, ulong leastSigBits) {
        this.mostSigBits = mostSigBits;
        this.leastSigBits = leastSigBits;
    }

    /// <summary>
    /// Orders unsigned, by mostSigBits first and by leastSigBits only on a tie: (0, ulong.MaxValue)
    /// is less than (1, 2), and (1, 2) is less than (1, 3). A null argument sorts below any id and
    /// gives 1. An argument of another type makes the cast throw InvalidCastException. The comparer
    /// is never consulted.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        TxnId txnId = (TxnId)obj;
        if (this != null) {
            if (txnId != null) {
                if (mostSigBits != txnId.mostSigBits) {
                    return (mostSigBits > txnId.mostSigBits) ? 1 : (-1);
                }

                return (leastSigBits > txnId.leastSigBits) ? 1 : ((leastSigBits < txnId.leastSigBits) ? (-1) : 0);
            }

            return 1;
        }

        if (txnId != null) {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Starts from 0 and mixes leastSigBits, then mostSigBits, each truncated to int after
    /// XOR-folding. For leastSigBits 2 the first step gives -1640531527 + (2 ^ 0) + 0 =
    /// -1640531525. Under C#'s default unchecked arithmetic the sums and shifts wrap instead of
    /// throwing.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if (this != null) {
            int num = 0;
            // Each half is XOR-folded to 32 bits; the last field is mixed first.
            num = -1640531527 + ((((int)leastSigBits) ^ (int)(leastSigBits >> 32)) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((((int)mostSigBits) ^ (int)(mostSigBits >> 32)) + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    /// <summary>
    /// The comparer passed here is ignored by the overload, so both GetHashCode overloads return
    /// the same value.
    /// </summary>
    public override int GetHashCode() {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ignores the comparer and defers to the typed Equals.
    /// </summary>
    internal bool Equals(TxnId obj, global::System.Collections.IEqualityComparer comp) {
        return Equals(obj);
    }

    /// <summary>
    /// Returns false for null or for any non-TxnId, since the as-cast then yields null.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        TxnId txnId = obj as TxnId;
        if (txnId != null) {
            return Equals(txnId, comp);
        }

        return false;
    }

    /// <summary>
    /// Two ids are equal only when both halves match; a null argument never equals an existing
    /// instance.
    /// </summary>
    public bool Equals(TxnId obj) {
        if (this != null) {
            if (obj != null) {
                if (mostSigBits == obj.mostSigBits) {
                    return leastSigBits == obj.leastSigBits;
                }
                return false;
            }

            return false;
        }

        return obj == null;
    }

    public override bool Equals(object obj) {
        TxnId txnId = obj as TxnId;
        if (txnId != null) {
            return Equals(txnId);
        }

        return false;
    }
}
