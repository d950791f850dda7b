/*
 * Represents a transaction request as a closed two-case union: a NewTransaction case that carries
 * a TxnId, and an Empty case with no data whose one shared instance is reused. Callers build
 * values with NewNewTransaction or the Empty property, test the case with IsNewTransaction or
 * IsEmpty, and read the id through Item or the GetNewTransaction function value. Equality, hashing
 * and ordering all check Tag first and compare the TxnId payload only when both sides are
 * NewTransaction. As a result, two NewTransaction values match exactly when their ids match, and
 * every Empty equals every other Empty. Debugger displays and ToString use F# structured printing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Pulsar.Client.Transaction;

namespace Pulsar.Client.Internal
{
    /// <summary>
    /// The abstract base is only instantiated through its nested NewTransaction and _Empty
    /// subclasses, and the case tests rely on runtime type checks against those two classes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    internal abstract class TxnRequest : IEquatable<TxnRequest>, IStructuralEquatable, IComparable<TxnRequest>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Empty carries no data, so this single instance is handed out by the Empty property
        /// instead of allocating a new one each time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TxnRequest _unique_Empty = new TxnRequest._Empty();

        /// <summary>
        /// Function value that casts its argument to NewTransaction and returns the id. Passing an
        /// Empty value makes the cast throw InvalidCastException.
        /// </summary>
        private static readonly FSharpFunc<TxnRequest, TxnId> newTransactionGetter =
            FSharpFunc<TxnRequest, TxnId>.FromConverter(request => ((TxnRequest.NewTransaction) request).item);

        /// <summary>
        /// Returns null, which is how the F# unit value is represented at runtime, for any
        /// argument, including a NewTransaction.
        /// </summary>
        private static readonly FSharpFunc<TxnRequest, Unit> emptyGetter =
            FSharpFunc<TxnRequest, Unit>.FromConverter(request => null);

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof (TxnRequest))]
        [DebuggerNonUserCode]
        internal TxnRequest()
        {
        }

        /// <summary>
        /// Each call allocates a new NewTransaction. Equality between two results therefore depends
        /// on their ids, not on whether they are the same reference.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        internal static TxnRequest NewNewTransaction(TxnId item)
        {
            return new TxnRequest.NewTransaction(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsNewTransaction
        {
            [DebuggerNonUserCode] get { return this is TxnRequest.NewTransaction; }
        }

        /// <summary>
        /// Always returns the same shared _unique_Empty instance, so reference comparison between
        /// Empty values obtained here also holds.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static TxnRequest Empty
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            get { return TxnRequest._unique_Empty; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsEmpty
        {
            [DebuggerNonUserCode] get { return this is TxnRequest._Empty; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Tag
        {
            // CompareTo, Equals and GetHashCode read the case from here.
            [DebuggerNonUserCode] get { return !(this is TxnRequest._Empty) ? 0 : 1; }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Builds the debugger text with a bounded variant of the structured %A format used by
            // ToString.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TxnRequest, string>>(
                new PrintfFormat<FSharpFunc<TxnRequest, string>, Unit, string, string, string>(
                    "%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Prints the case name and, for NewTransaction, the id, using F# structured
            // formatting.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TxnRequest, string>>(
                new PrintfFormat<FSharpFunc<TxnRequest, string>, Unit, string, string, TxnRequest>(
                    "%+A")).Invoke(this);
        }

        public int CompareTo(TxnRequest obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Tags are compared before any payload. A NewTransaction is never cast against
                    // an Empty because the payload branch runs only when both tags match.
                    int thisTag = Tag;
                    int thatTag = obj.Tag;
                    if (thisTag == thatTag)
                    {
                        if (this is TxnRequest.NewTransaction)
                        {
                            TxnRequest.NewTransaction newTransaction1 = (TxnRequest.NewTransaction) this;
                            TxnRequest.NewTransaction newTransaction2 = (TxnRequest.NewTransaction) obj;
                            // Orders two NewTransaction values by their ids, using the generic F#
                            // comparer for any nested values.
                            return newTransaction1.item.CompareTo(newTransaction2.item,
                                LanguagePrimitives.GenericComparer);
                        }

                        return 0;
                    }

                    // Different cases order by tag. For example, NewTransaction (tag 0) against
                    // Empty (tag 1) gives -1, so new-transaction requests sort before Empty.
                    return thisTag - thatTag;
                }

                // A non-null value sorts after a null argument.
                return 1;
            }

            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            // The argument is cast directly. An object of another type throws
            // InvalidCastException, while null becomes a null TxnRequest and compares as 1.
            return this.CompareTo((TxnRequest) obj);
        }

        /// <summary>
        /// Follows the same tag-then-payload order as CompareTo(TxnRequest), but the ids are
        /// compared with the caller's comparer instead of the generic one. This is the path used by
        /// structural comparison.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            TxnRequest other = (TxnRequest) obj;
            if (this != null)
            {
                if (other != null)
                {
                    int thisTag = Tag;
                    int thatTag = other.Tag;
                    if (thisTag == thatTag)
                    {
                        if (this is TxnRequest.NewTransaction)
                        {
                            TxnRequest.NewTransaction newTransaction1 = (TxnRequest.NewTransaction) this;
                            TxnRequest.NewTransaction newTransaction2 = (TxnRequest.NewTransaction) other;
                            return newTransaction1.item.CompareTo(newTransaction2.item, comp);
                        }

                        return 0;
                    }

                    return thisTag - thatTag;
                }

                return 1;
            }

            if (other != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// The hash is computed so that values equal under the same comparer get the same hash,
        /// matching Equals(TxnRequest, IEqualityComparer).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num1 = 0;
                if (this is TxnRequest.NewTransaction)
                {
                    TxnRequest.NewTransaction newTransaction = (TxnRequest.NewTransaction) this;
                    // num1 is always 0 here, so both shifted terms add nothing and the result is
                    // the fixed constant plus the id's hash. For example, an id hash of 10 gives
                    // -1640531517.
                    return -1640531527 + (newTransaction.item.GetHashCode(comp) +
                                          ((num1 << 6) + (num1 >> 2)));
                }

                // Every Empty hashes to its tag, 1, which keeps the hash consistent with all Empty
                // values being equal.
                return Tag;
            }

            return 0;
        }

        /// <summary>
        /// Sealed, so both cases share this one definition. It delegates to the comparer overload
        /// with the generic F# equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-aware equality used through IStructuralEquatable. Different tags are never
        /// equal, equal Empty tags are always equal, and NewTransaction ids are compared with the
        /// supplied comparer.
        /// </summary>
        internal bool Equals(TxnRequest obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = Tag;
                    int thatTag = obj.Tag;
                    if (thisTag == thatTag)
                    {
                        if (this is TxnRequest.NewTransaction)
                        {
                            TxnRequest.NewTransaction newTransaction1 = (TxnRequest.NewTransaction) this;
                            TxnRequest.NewTransaction newTransaction2 = (TxnRequest.NewTransaction) obj;
                            return newTransaction1.item.Equals(newTransaction2.item, comp);
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// The as-cast turns an argument of any other type into null, which the overload then
        /// reports as unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return this.Equals(obj as TxnRequest, comp);
        }

        /// <summary>
        /// Exposes the case-field accessor as a function value for code that works with F#
        /// functions instead of the Item property.
        /// </summary>
        internal static FSharpFunc<TxnRequest, TxnId> GetNewTransaction
        {
            get { return TxnRequest.newTransactionGetter; }
        }

        internal static FSharpFunc<TxnRequest, Unit> GetEmpty
        {
            get { return TxnRequest.emptyGetter; }
        }

        /// <summary>
        /// Same tag-then-payload rules as the comparer overload, except that the ids are compared
        /// with TxnId's own Equals.
        /// </summary>
        public bool Equals(TxnRequest obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = Tag;
                    int thatTag = obj.Tag;
                    if (thisTag == thatTag)
                    {
                        if (this is TxnRequest.NewTransaction)
                        {
                            TxnRequest.NewTransaction newTransaction1 = (TxnRequest.NewTransaction) this;
                            TxnRequest.NewTransaction newTransaction2 = (TxnRequest.NewTransaction) obj;
                            return newTransaction1.item.Equals(newTransaction2.item);
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // A null or non-TxnRequest argument returns false here without reaching the typed
            // Equals.
            TxnRequest other = obj as TxnRequest;
            if (other != null)
                return this.Equals(other);
            return false;
        }

        /// <summary>
        /// Holds the request's TxnId in a readonly field that is set once by the constructor. The
        /// debugger shows it through NewTransactionDebugView.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof (TxnRequest.NewTransactionDebugView))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class NewTransaction : TxnRequest
        {
            /// <summary>
            /// The field is hidden from the debugger so that the id appears only once, through Item
            /// or the proxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TxnId item;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof (TxnRequest))]
            [DebuggerNonUserCode]
            internal NewTransaction(TxnId item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            internal TxnId Item
            {
                [DebuggerNonUserCode] get { return this.item; }
            }
        }

        /// <summary>
        /// The dataless case. It is normally reached through the shared Empty instance, though
        /// IsEmpty and Tag accept any _Empty object by type.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof (TxnRequest.EmptyDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        internal class _Empty : TxnRequest
        {
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof (TxnRequest))]
            [DebuggerNonUserCode]
            internal _Empty()
            {
            }
        }

        /// <summary>
        /// Debugger proxy that exposes the wrapped case's id as Item, in place of the raw field.
        /// </summary>
        [SpecialName]
        internal class NewTransactionDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TxnRequest.NewTransaction _obj;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof (TxnRequest))]
            [DebuggerNonUserCode]
            public NewTransactionDebugView(TxnRequest.NewTransaction obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public TxnId Item
            {
                [DebuggerNonUserCode] get { return this._obj.item; }
            }
        }

        /// <summary>
        /// Debugger proxy for Empty. It exposes no members because the case carries no data.
        /// </summary>
        [SpecialName]
        internal class EmptyDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TxnRequest._Empty _obj;

            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof (TxnRequest))]
            [DebuggerNonUserCode]
            public EmptyDebugView(TxnRequest._Empty obj)
            {
                this._obj = obj;
            }
        }
    }
}
