/*
 * Models the result of a failover check as one of three cases: no action, switch to a secondary
 * identified by an integer index, or switch back to the primary. Each case is a nested subclass.
 * The two cases that carry no data are exposed as shared instances, and only the secondary case
 * holds a value. A case's rank comes from its runtime type. Ordering, equality and hashing first
 * compare that rank, and only two secondary-switch values go on to compare their indexes. The
 * nested proxy classes only shape how a debugger displays each case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using IComparable = System.IComparable;

namespace Pulsar.Client.Api;

/// <summary>
/// An abstract base for a closed set of cases: its constructor is internal, so only types inside
/// this assembly, such as the nested cases, can derive from it.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
internal abstract class AutoClusterDecision : IEquatable<AutoClusterDecision>, IStructuralEquatable,
    IComparable<AutoClusterDecision>,
    IComparable, IStructuralComparable
{
    /// <summary>
    /// Takes no data; each case's payload, if any, lives in its own subclass.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(AutoClusterDecision))]
    [DebuggerNonUserCode]
    internal AutoClusterDecision()
    {
    }

    /// <summary>
    /// Returns the same shared instance on every call instead of allocating a new one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal static AutoClusterDecision NoAction
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get => _unique_NoAction;
    }

    /// <summary>
    /// A runtime type test, so it holds for any _NoAction instance, shared or not.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsNoAction => this is _NoAction;

    /// <summary>
    /// Allocates a new instance on each call and accepts any index, including negative ones; two
    /// calls with the same index give distinct objects that still compare equal.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    internal static AutoClusterDecision NewSwitchToSecondary(int _index)
    {
        return new SwitchToSecondary(_index);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsSwitchToSecondary => this is SwitchToSecondary;

    /// <summary>
    /// Like NoAction, this is a shared instance created once during static initialization.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static AutoClusterDecision SwitchToPrimary
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        get => _unique_SwitchToPrimary;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsSwitchToPrimary => this is _SwitchToPrimary;

    /// <summary>
    /// The ranks are fixed: NoAction 0, SwitchToSecondary 1, SwitchToPrimary 2. CompareTo, Equals
    /// and the hash of the data-free cases all read them from here.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int Tag => this is _SwitchToPrimary ? 2 : this is SwitchToSecondary ? 1 : 0;

    /// <summary>
    /// Called through the DebuggerDisplay attribute; the format pads and limits the structured
    /// output for debugger views.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<AutoClusterDecision, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<AutoClusterDecision, string>, Unit, string, string, AutoClusterDecision>(
                "%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by case rank, then, within SwitchToSecondary, by index. For example,
    /// SwitchToSecondary 3 against SwitchToSecondary 1 compares the indexes and gives a positive
    /// result.
    /// </summary>
    public int CompareTo(AutoClusterDecision obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var thisTag = Tag;
                var thatTag = obj.Tag;
                if (thisTag == thatTag)
                {
                    // Equal ranks mean both sides are the same case, so casting the argument
                    // cannot fail here.
                    if (this is SwitchToSecondary)
                    {
                        var switchToSecondary1 = (SwitchToSecondary)this;
                        var switchToSecondary2 = (SwitchToSecondary)obj;
                        return LanguagePrimitives.GenericComparer.Compare(switchToSecondary1._index,
                            switchToSecondary2._index);
                    }

                    return 0;
                }

                // For different cases the rank difference is returned directly: NoAction against
                // SwitchToPrimary gives 0 - 2 = -2.
                return thisTag - thatTag;
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((AutoClusterDecision)obj);
    }

    /// <summary>
    /// Same rank-then-index logic as the typed CompareTo, but the indexes are compared through the
    /// supplied comparer; a non-matching object throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AutoClusterDecision)obj;
        if (this != null)
        {
            if (other != null)
            {
                var thisTag = Tag;
                var thatTag = other.Tag;
                if (thisTag == thatTag)
                {
                    if (this is SwitchToSecondary)
                    {
                        var switchToSecondary1 = (SwitchToSecondary)this;
                        var switchToSecondary2 = (SwitchToSecondary)other;
                        return comp.Compare(switchToSecondary1._index, switchToSecondary2._index);
                    }

                    return 0;
                }

                return thisTag - thatTag;
            }

            return 1;
        }

        if (other != null)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// SwitchToSecondary mixes rank 1 with the index. 1 &lt;&lt; 6 is 64 and 1 &gt;&gt; 2 is 0, so
    /// index 5 hashes to the constant plus 69. The other cases hash to their rank, 0 or 2.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            var num = 0;
            if (this is SwitchToSecondary)
            {
                var switchToSecondary = (SwitchToSecondary)this;
                num = 1;
                return -1640531527 + (switchToSecondary._index + ((num << 6) + (num >> 2)));
            }

            // Works for the data-free cases because every instance of one case shares the same
            // rank, which keeps the hash consistent with Equals.
            return Tag;
        }

        return 0;
    }

    public sealed override int GetHashCode()
    {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Two instances are equal when they have the same rank and, for SwitchToSecondary, the same
    /// index; the comparer argument is not used for the integer index.
    /// </summary>
    internal bool Equals(AutoClusterDecision obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var thisTag = Tag;
                var thatTag = obj.Tag;
                if (thisTag == thatTag)
                {
                    if (this is SwitchToSecondary)
                    {
                        var switchToSecondary1 = (SwitchToSecondary)this;
                        var switchToSecondary2 = (SwitchToSecondary)obj;
                        return switchToSecondary1._index == switchToSecondary2._index;
                    }

                    return true;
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
    /// Returns false for null or for any object that is not this type.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AutoClusterDecision obj2)
        {
            return Equals(obj2, comp);
        }

        return false;
    }

    /// <summary>
    /// Same result as the comparer version: rank match, plus index match only for
    /// SwitchToSecondary.
    /// </summary>
    public bool Equals(AutoClusterDecision obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var thisTag = Tag;
                var thatTag = obj.Tag;
                if (thisTag == thatTag)
                {
                    if (this is SwitchToSecondary)
                    {
                        var switchToSecondary1 = (SwitchToSecondary)this;
                        var switchToSecondary2 = (SwitchToSecondary)obj;
                        return switchToSecondary1._index == switchToSecondary2._index;
                    }

                    return true;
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
    /// Filters the argument by type first, then defers to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is AutoClusterDecision obj2)
        {
            return Equals(obj2);
        }

        return false;
    }

    /// <summary>
    /// The data-free case with rank 0; the shared instance in _unique_NoAction is the one normally
    /// handed out.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NoActionDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _NoAction : AutoClusterDecision
    {
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        internal _NoAction()
        {
        }
    }

    /// <summary>
    /// The only case that carries data: an integer index, with rank 1.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SwitchToSecondaryDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class SwitchToSecondary : AutoClusterDecision
    {
        /// <summary>
        /// Readonly, so an instance's index never changes after construction and its hash stays
        /// stable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _index;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        internal SwitchToSecondary(int _index)
        {
            this._index = _index;
        }

        /// <summary>
        /// Exposes the stored index read-only; the field index attribute marks it as the first
        /// value of case 1.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        internal int index => _index;
    }

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SwitchToPrimaryDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _SwitchToPrimary : AutoClusterDecision
    {
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        internal _SwitchToPrimary()
        {
        }
    }

    /// <summary>
    /// Debugger-only view objects: each wraps one case instance and shows only its fields; no logic
    /// depends on them.
    /// </summary>
    [SpecialName]
    internal class NoActionDebugTypeProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _NoAction _obj;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        public NoActionDebugTypeProxy(_NoAction obj)
        {
            _obj = obj;
        }
    }

    [SpecialName]
    internal class SwitchToSecondaryDebugTypeProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SwitchToSecondary _obj;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        public SwitchToSecondaryDebugTypeProxy(SwitchToSecondary obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Shows the wrapped index in the debugger view.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int index => _obj._index;
    }

    [SpecialName]
    internal class SwitchToPrimaryDebugTypeProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _SwitchToPrimary _obj;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(AutoClusterDecision))]
        [DebuggerNonUserCode]
        public SwitchToPrimaryDebugTypeProxy(_SwitchToPrimary obj)
        {
            _obj = obj;
        }
    }

    /// <summary>
    /// Initialized once with the type; the NoAction property hands out this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly AutoClusterDecision _unique_NoAction = new _NoAction();

    /// <summary>
    /// The SwitchToPrimary property hands out this instance; its rank is 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly AutoClusterDecision _unique_SwitchToPrimary = new _SwitchToPrimary();
}
