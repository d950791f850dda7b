/*
 * Models a closed result with three cases: Expired, BatchReady carrying a Messages<T> value, and
 * Success. Values come only from the static Expired and Success properties and the NewBatchReady
 * factory, since every constructor is internal. Code tells the cases apart with IsExpired,
 * IsBatchReady, IsSuccess or Tag. The two cases without data are single shared instances for each
 * T, while BatchReady allocates a new object per call. Equality, hashing and text output are
 * structural and use FSharp.Core helpers, and nested proxy classes decide what a debugger shows
 * for each case.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Pulsar.Client.Common;

namespace Pulsar.Client.Api
{
    /// <summary>
    /// Abstract base of the union; the three nested subclasses are the only cases, and case tests
    /// are type checks against them rather than stored flags. The DebuggerDisplay attribute routes
    /// the debugger's one-line summary through __DebugDisplay.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
    internal abstract class BatchAddResponse<T> : global::System.IEquatable<global::Pulsar.Client.Api.BatchAddResponse<T>>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Created once per closed generic type, for example once for
        /// BatchAddResponse&lt;string&gt;, so every Expired value for that T is this same object.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly BatchAddResponse<T> _unique_Expired = new BatchAddResponse<T>._Expired();
        /// <summary>
        /// Shared Success instance for this T, built the same way as the Expired one.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly BatchAddResponse<T> _unique_Success = new BatchAddResponse<T>._Success();
        /// <summary>
        /// DynamicDependency keeps the listed fields, properties and nested types of the generic
        /// type when the assembly is trimmed, so reflection-based printing and equality can still
        /// reach them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BatchAddResponse() {
        }
        /// <summary>
        /// Returns the cached instance rather than a new one, so repeated reads are reference-equal
        /// and allocate nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Pulsar.Client.Api.BatchAddResponse<T> Expired {
            [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return global::Pulsar.Client.Api.BatchAddResponse<T>._unique_Expired; }
        }
        /// <summary>
        /// A type test, so it is true for the cached instance and for any other _Expired object
        /// alike.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool IsExpired {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return this is global::Pulsar.Client.Api.BatchAddResponse<T>._Expired; }
        }
        /// <summary>
        /// Each call wraps its argument in a new BatchReady. The item is stored as given and never
        /// checked, so a null Messages&lt;T&gt; is kept as is.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal static global::Pulsar.Client.Api.BatchAddResponse<T> NewBatchReady(global::Pulsar.Client.Common.Messages<T> item) {
            return new global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady(item);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool IsBatchReady {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return this is global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady; }
        }
        /// <summary>
        /// Like Expired, this hands back the single cached instance for T.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Pulsar.Client.Api.BatchAddResponse<T> Success {
            [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return global::Pulsar.Client.Api.BatchAddResponse<T>._unique_Success; }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool IsSuccess {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return this is global::Pulsar.Client.Api.BatchAddResponse<T>._Success; }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()][System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int Tag {
            // Numbering must stay Expired 0, BatchReady 1, Success 2 to match the case indices on
            // the factory members. Equals and GetHashCode read the case from here.
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get { return this is global::Pulsar.Client.Api.BatchAddResponse<T>._Success ? 2 : this is global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady ? 1 : 0; }
        }
        /// <summary>
        /// Supplies the text named by DebuggerDisplay. It uses F# printf structured formatting (%A)
        /// with a format string separate from ToString's, so the debugger summary and ToString may
        /// not match.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Pulsar.Client.Api.BatchAddResponse<T>,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Pulsar.Client.Api.BatchAddResponse<T>,string>,global::Microsoft.FSharp.Core.Unit,string,string,string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Formats the value with F# structured printing, which prints the case name and, for
        /// BatchReady, the contained item.
        /// </summary>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Pulsar.Client.Api.BatchAddResponse<T>,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Pulsar.Client.Api.BatchAddResponse<T>,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Pulsar.Client.Api.BatchAddResponse<T>>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Hash used with an explicit comparer. Data-less cases hash to their Tag, so Expired gives
        /// 0 and Success gives 2. BatchReady mixes in its item's hash through the comparer.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
            if (this == null)
                return 0;
            // Only BatchReady has data, so only this branch reaches the comparer; the other cases
            // fall through to the Tag return.
            if (this is global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) {
                int num = 0;
                global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady batchReady = (global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) this;
                num = 1;
                // With num set to 1, the mix term is (1 << 6) + (1 >> 2) = 64 + 0 = 64. An item
                // hashing to 10 therefore gives -1640531527 + 10 + 64 = -1640531453. Because of
                // this item term, two BatchReady values with equal items hash alike, as Equals
                // requires.
                return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Pulsar.Client.Common.Messages<T>>(comp, batchReady.item) + ((num << 6) + (num >> 2));
            }
            // Reached only for Expired and Success, whose hash is their case number.
            return Tag;
        }
        /// <summary>
        /// Sealed so no case can override it, and it uses F#'s generic equality comparer so the
        /// plain hash agrees with the plain Equals below.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares in the same order as the other Equals overloads: null handling, then Tag, and
        /// only when both are BatchReady, the items. A matching Tag is what makes the two casts
        /// below valid. Any two Expired or any two Success values are equal here even if they are
        /// different objects.
        /// </summary>
        internal bool Equals(global::Pulsar.Client.Api.BatchAddResponse<T> obj, global::System.Collections.IEqualityComparer comp) {
            if (this == null)
                return obj == null;
            else if (obj == null)
                return false;
            else if (Tag == obj.Tag) {
                // Tags are equal at this point, so if this is BatchReady then obj is too, and
                // casting both cannot fail.
                if (this is global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) {
                    global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady batchReady = (global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) this;
                    global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady batchReady2 = (global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) obj;
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Pulsar.Client.Common.Messages<T>>(comp, batchReady.item, batchReady2.item);
                }
                else
                    return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Non-generic form used through IStructuralEquatable. Anything that is not a
        /// BatchAddResponse&lt;T&gt;, including null or a BatchAddResponse of another T, gives
        /// false.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
            global::Pulsar.Client.Api.BatchAddResponse<T> batchAddResponse = obj as global::Pulsar.Client.Api.BatchAddResponse<T>;
            if (batchAddResponse != null)
                return Equals(batchAddResponse, comp);
            else
                return false;
        }
        /// <summary>
        /// Follows the same steps as the comparer overload, but with no comparer supplied. Item
        /// equality here uses F#'s equivalence-relation generic equality instead.
        /// </summary>
        public bool Equals(global::Pulsar.Client.Api.BatchAddResponse<T> obj) {
            if (this == null)
                return obj == null;
            else if (obj == null)
                return false;
            else if (Tag == obj.Tag) {
                if (this is global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) {
                    global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady batchReady = (global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) this;
                    global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady batchReady2 = (global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady) obj;
                    // Two BatchReady values are equal only when their Messages<T> items are equal
                    // under F# generic equality, not when they are the same object.
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Pulsar.Client.Common.Messages<T>>(batchReady.item, batchReady2.item);
                }
                else
                    return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Sealed override that narrows obj to BatchAddResponse&lt;T&gt; and sends it to the typed
        /// Equals, so object.Equals and IEquatable&lt;T&gt;.Equals give the same answer.
        /// </summary>
        public sealed override bool Equals(object obj) {
            global::Pulsar.Client.Api.BatchAddResponse<T> batchAddResponse = obj as global::Pulsar.Client.Api.BatchAddResponse<T>;
            if (batchAddResponse != null)
                return Equals(batchAddResponse);
            else
                return false;
        }
        /// <summary>
        /// Case 0 has no data. Its constructor is internal, but the Expired property returns the
        /// single cached instance.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName][System.Diagnostics.DebuggerTypeProxy(typeof(global::Pulsar.Client.Api.BatchAddResponse<>.ExpiredDebugProxy))][System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Expired : global::Pulsar.Client.Api.BatchAddResponse<T> {
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _Expired() {
            }
        }
        /// <summary>
        /// Case 1, the only case with a payload. The payload is read-only once built, which keeps
        /// the hash stable while the value sits in a hashed collection, provided the
        /// Messages&lt;T&gt; itself is not changed.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName][System.Diagnostics.DebuggerTypeProxy(typeof(global::Pulsar.Client.Api.BatchAddResponse<>.BatchReadyDebugProxy))][System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class BatchReady : global::Pulsar.Client.Api.BatchAddResponse<T> {
            /// <summary>
            /// Hidden from the debugger so the value is shown once, through the Item property or
            /// the proxy, and not twice.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Pulsar.Client.Common.Messages<T> item;
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BatchReady(global::Pulsar.Client.Common.Messages<T> item) {
                this.item = item;
            }
            /// <summary>
            /// The CompilationMapping data marks this as field 0 of union case 1, which F#
            /// reflection and printing use to find the payload.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal global::Pulsar.Client.Common.Messages<T> Item { 
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.item; }
            }
        }
        /// <summary>
        /// Case 2 has no data and, like Expired, is normally reached through its single cached
        /// instance.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName][System.Diagnostics.DebuggerTypeProxy(typeof(global::Pulsar.Client.Api.BatchAddResponse<>.SuccessDebugProxy))][System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Success : global::Pulsar.Client.Api.BatchAddResponse<T> {
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _Success() {
            }
        }
        /// <summary>
        /// Debugger view for Expired. It exposes nothing, so an expanded Expired value shows no
        /// members.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ExpiredDebugProxy {
            [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Pulsar.Client.Api.BatchAddResponse<T>._Expired _obj;
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ExpiredDebugProxy(global::Pulsar.Client.Api.BatchAddResponse<T>._Expired obj) {
                this._obj = obj;
            }
        }
        /// <summary>
        /// Debugger view for BatchReady. It shows only the wrapped item, read straight from the
        /// case's field.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class BatchReadyDebugProxy {
            [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady _obj;
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BatchReadyDebugProxy(global::Pulsar.Client.Api.BatchAddResponse<T>.BatchReady obj) {
                this._obj = obj;
            }
            /// <summary>
            /// Reads _obj.item directly, so inspecting a BatchReady value in the debugger shows the
            /// same Messages&lt;T&gt; that Equals and GetHashCode use.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Pulsar.Client.Common.Messages<T> Item {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this._obj.item; }
            }
        }
        /// <summary>
        /// Debugger view for Success. Like the Expired proxy, it holds the instance but shows no
        /// members.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class SuccessDebugProxy {
            [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Pulsar.Client.Api.BatchAddResponse<T>._Success _obj;
            [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Pulsar.Client.Api.BatchAddResponse<>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SuccessDebugProxy(global::Pulsar.Client.Api.BatchAddResponse<T>._Success obj) {
                this._obj = obj;
            }
        }
    }
}
