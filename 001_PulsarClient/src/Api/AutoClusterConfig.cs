/*
 * Holds three failover settings: two time spans and one integer count. It gives them structural
 * equality, ordering and hashing, so two instances with the same values compare equal, sort
 * together and hash alike. CompareTo and Equals both check the fields in a fixed order: failover
 * delay, then switch-back delay, then secondary count. They stop at the first field that decides
 * the result. The hash walks the same three fields in reverse order. Once built, a value is only
 * read; no shown member writes the fields after the constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Pulsar.Client.Api;

/// <summary>
/// An immutable record with structural comparison and hashing, so instances can be used as
/// dictionary keys or sorted without a custom comparer.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
internal sealed class AutoClusterConfig : IEquatable<AutoClusterConfig>, IStructuralEquatable,
    IComparable<AutoClusterConfig>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Stores the arguments exactly as given, with no checks: a negative or zero delay and a zero
    /// or negative count are kept unchanged.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(AutoClusterConfig))]
    internal AutoClusterConfig(TimeSpan failoverDelay, TimeSpan switchBackDelay, int secondaryCount)
    {
        _failoverDelay = failoverDelay;
        _switchBackDelay = switchBackDelay;
        _secondaryCount = secondaryCount;
    }

    /// <summary>
    /// The field indexes 0, 1 and 2 on these properties match the order in which CompareTo and
    /// Equals check the fields.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    internal TimeSpan FailoverDelay => _failoverDelay;

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    internal TimeSpan SwitchBackDelay => _switchBackDelay;

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    internal int SecondaryCount => _secondaryCount;

    /// <summary>
    /// Uses the FSharp.Core "%+A" structured formatter, so the result lists each field name with
    /// its value instead of the type name.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<AutoClusterConfig, string>, Unit, string, string, AutoClusterConfig>(
                "%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order: the first field that differs decides the sign. For example, a failover
    /// delay of 5s against 10s gives a negative result at once, and the other two fields are never
    /// read.
    /// </summary>
    public int CompareTo(AutoClusterConfig obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                    LanguagePrimitives.GenericComparer, _failoverDelay, obj._failoverDelay);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                var num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                    LanguagePrimitives.GenericComparer, _switchBackDelay, obj._switchBackDelay);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                return LanguagePrimitives.GenericComparer.Compare(_secondaryCount, obj._secondaryCount);
            }

            // A non-null instance sorts after a null one.
            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an object of another type; a null argument passes
    /// through and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((AutoClusterConfig)obj);
    }

    /// <summary>
    /// Same field order and null rules as the typed CompareTo, but every field comparison goes
    /// through the supplied comparer instead of the default one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var obj2 = (AutoClusterConfig)obj;
        if (this != null)
        {
            if (obj2 != null)
            {
                var num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _failoverDelay, obj2._failoverDelay);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                var num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _switchBackDelay, obj2._switchBackDelay);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                return comp.Compare(_secondaryCount, obj2._secondaryCount);
            }

            return 1;
        }

        if (obj2 != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Folds the fields into one value, starting from 0, count first: each step computes the
    /// constant plus the field hash plus (num &lt;&lt; 6) plus (num &gt;&gt; 2). With a count of 3,
    /// the first step gives the constant plus 3. That result is then shifted and mixed into the
    /// switch-back delay hash, and then the failover delay hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            var num = 0;
            num = -1640531527 + (_secondaryCount + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _switchBackDelay) +
                                 ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _failoverDelay) +
                                 ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    /// <summary>
    /// Routes through the comparer-based hash with the default equality comparer, so equal
    /// instances always produce equal hashes.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Short-circuits on the first unequal field, and compares time spans through the given
    /// comparer.
    /// </summary>
    internal bool Equals(AutoClusterConfig obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _failoverDelay, obj._failoverDelay))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _switchBackDelay, obj._switchBackDelay))
                    {
                        return _secondaryCount == obj._secondaryCount;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        if (obj != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false for null or for any object that is not this type; it does not throw.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AutoClusterConfig obj2)
        {
            return Equals(obj2, comp);
        }

        return false;
    }

    /// <summary>
    /// Same field order as the comparer version, but it uses the default equality for the time
    /// spans.
    /// </summary>
    public bool Equals(AutoClusterConfig obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_failoverDelay, obj._failoverDelay))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_switchBackDelay, obj._switchBackDelay))
                    {
                        return _secondaryCount == obj._secondaryCount;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        if (obj != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handles a non-matching or null argument as not equal, then defers to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is AutoClusterConfig obj2)
        {
            return Equals(obj2);
        }

        return false;
    }

    /// <summary>
    /// These backing fields are internal and not readonly, yet in the shown code only the
    /// constructor assigns them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TimeSpan _failoverDelay;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TimeSpan _switchBackDelay;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _secondaryCount;
}
