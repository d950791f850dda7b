/*
 * Holds a creation time paired with a request id, with value equality and an ordering that
 * compares creation time first and request id second. Equals, CompareTo and GetHashCode read only
 * these two fields, so instances holding the same pair are equal, compare as 0 and hash alike.
 * ToString renders the record through F# structured formatting.
 */
namespace Pulsar.Client.Internal;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
internal sealed class TransRequestTime : global::System.IEquatable<TransRequestTime>, global::System.Collections.IStructuralEquatable, global::System.IComparable<TransRequestTime>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// Primary sort key; exposed read-only through CreationTime and mixed into the hash last.
    /// </summary>
    internal long creationTime;

    /// <summary>
    /// Secondary sort key, compared as unsigned, so values above long.MaxValue still sort after
    /// smaller ones.
    /// </summary>
    internal ulong requestId;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal long CreationTime {
        get {
            return creationTime;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    internal ulong RequestId {
        get {
            return requestId;
        }
    }

    internal TransRequestTime(long creationTime, ulong requestId) {
        this.creationTime = creationTime;
        this.requestId = requestId;
    }

    public override string ToString() {
        // The "%+A" format prints both named fields in F# record style.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<TransRequestTime, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<TransRequestTime, string>, global::Microsoft.FSharp.Core.Unit, string, string, TransRequestTime>("%+A")).Invoke(this);
    }

    public int CompareTo(TransRequestTime obj) {
        if (this != null) {
            if (obj != null) {
                // Builds -1, 0 or 1 from two comparisons instead of subtracting, so extreme long
                // values cannot overflow; creationTime 5 against 3 gives 1 - 0 = 1.
                int num = creationTime > obj.creationTime ? 1 : 0;
                num = num - (creationTime < obj.creationTime ? 1 : 0);
                if (num < 0) {
                    return num;
                }
                if (num > 0) {
                    return num;
                }
                // Creation times tie, so requestId decides: 2 against 7 returns -1.
                return (requestId > obj.requestId) ? 1 : ((requestId < obj.requestId) ? (-1) : 0);
            }
            // A non-null instance sorts after null.
            return 1;
        }
        if (obj != null) {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj) {
        // The cast throws InvalidCastException for a non-TransRequestTime argument; a null
        // argument reaches the typed overload and yields 1.
        return CompareTo((TransRequestTime)obj);
    }

    /// <summary>
    /// The supplied comparer is never consulted; the result matches CompareTo(TransRequestTime).
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        TransRequestTime transRequestTime = (TransRequestTime)obj;
        if (this != null) {
            if (transRequestTime != null) {
                int num = ((creationTime > transRequestTime.creationTime) ? 1 : 0);
                num -= ((creationTime < transRequestTime.creationTime) ? 1 : 0);
                if (num < 0) {
                    return num;
                }

                if (num > 0) {
                    return num;
                }

                return (requestId > transRequestTime.requestId) ? 1 : ((requestId < transRequestTime.requestId) ? (-1) : 0);
            }

            return 1;
        }

        if (transRequestTime != null) {
            return -1;
        }

        return 0;
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if (this != null) {
            int num = 0;
            // Folds each 64-bit field to 32 bits by XORing its low and high halves, then adds a
            // fixed constant and shifted copies of the running value; requestId is mixed in first,
            // so swapping field values changes the hash.
            num = -1640531527 + ((((int)requestId) ^ (int)(requestId >> 32)) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((((int)creationTime) ^ (int)(creationTime >> 32)) + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public override int GetHashCode() {
        // Uses the same hashing as the comparer overload, keeping GetHashCode consistent with
        // Equals.
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    internal bool Equals(TransRequestTime obj, global::System.Collections.IEqualityComparer comp) {
        if (this != null) {
            if (obj != null) {
                if (creationTime == obj.creationTime) {
                    return requestId == obj.requestId;
                }
                return false;
            }

            return false;
        }

        return obj == null;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        // A null or differently typed argument fails the as-cast and returns false; the comparer
        // is otherwise passed along unused.
        TransRequestTime transRequestTime = obj as TransRequestTime;
        if (transRequestTime != null) {
            return Equals(transRequestTime, comp);
        }

        return false;
    }

    public bool Equals(TransRequestTime obj) {
        if (this != null) {
            if (obj != null) {
                if (creationTime == obj.creationTime) {
                    return requestId == obj.requestId;
                }
                return false;
            }

            return false;
        }

        return obj == null;
    }

    public override bool Equals(object obj) {
        // Same pattern as the comparer overload: anything that is not a TransRequestTime,
        // including null, is unequal.
        TransRequestTime transRequestTime = obj as TransRequestTime;
        if (transRequestTime != null) {
            return Equals(transRequestTime);
        }

        return false;
    }
}
