/*
 * Defines two closed union types for the Pulsar client API. ParseResult<T> holds either a
 * successfully parsed pair of raw bytes and a value, or a CommandAck.ValidationError.
 * ConsumerTickType is a payload-free choice between a stat tick and a chunk tick. ParseResult
 * models each case as a nested subclass and derives its tag from the runtime type, while
 * ConsumerTickType stores an integer tag and hands out two shared instances. Equality, hashing and
 * ordering for both look at the case first and then, for ParseResult, at that case's payload, and
 * their text forms come from the F# core's printf structured formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Pulsar.Client.Api
{
    /// <summary>
    /// Abstract base of a two-case union marked as a sum type for the F# core. Values are built
    /// only through NewParseOk or NewParseError, which create a ParseOk or ParseError subclass
    /// instance. Callers branch on Tag, IsParseOk or IsParseError and then cast to the nested case
    /// class to read its item.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    internal abstract class ParseResult<T> : IEquatable<ParseResult<T>>, IStructuralEquatable,
                                   IComparable<ParseResult<T>>, IComparable,
                                   IStructuralComparable
    {
        /// <summary>
        /// Only the nested case classes call this constructor. The DynamicDependency attribute asks
        /// the .NET trimmer to keep the fields, nested types and properties of ParseResult&lt;&gt;
        /// even when nothing references them statically.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                          | DynamicallyAccessedMemberTypes.NonPublicFields
                          | DynamicallyAccessedMemberTypes.PublicNestedTypes
                          | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                          | DynamicallyAccessedMemberTypes.PublicProperties
                          | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult<>))]
        [DebuggerNonUserCode]
        internal ParseResult() : base() { }

        /// <summary>
        /// Wraps a (bytes, value) pair in the Ok case. The tuple is copied as a struct, but its
        /// byte array reference is shared with the caller rather than cloned.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        internal static ParseResult<T> NewParseOk(
            ValueTuple<byte[], T> item) {
            return new ParseResult<T>.ParseOk(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsParseOk => this is ParseResult<T>.ParseOk;

        /// <summary>
        /// Wraps a ValidationError in the error case, with no bytes or parsed value kept alongside
        /// it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        internal static ParseResult<T> NewParseError(
            pulsar.proto.CommandAck.ValidationError item) {
            return new ParseResult<T>.ParseError(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsParseError => this is ParseResult<T>.ParseError;

        /// <summary>
        /// Comes from a type test rather than a stored field: ParseError maps to 1 and anything
        /// else, including ParseOk, maps to 0. These numbers drive the case-first ordering in
        /// CompareTo.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Tag => this is ParseResult<T>.ParseError ? 1 : 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            // Debugger text built with the F# core's structured %A formatting, using different
            // flags from ToString.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ParseResult<T>, string>, Unit, string, string, string>("%+0.8A")
            ).Invoke(this);
        }

        /// <summary>
        /// Renders the case name and payload through F# structured printing, so the output follows
        /// that library's layout rather than a custom format.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ParseResult<T>, string>, Unit, string, string, ParseResult<T>>("%+A")
            ).Invoke(this);
        }

        public int CompareTo(ParseResult<T> obj) {
            if (this == null) {
                return (obj == null) ? 0 : -1;
            } else {
              if (obj == null) {
                return 1;
              } else {
                // Cases are ordered before payloads are looked at: Ok (tag 0) against an error
                // (tag 1) gives 0 - 1 = -1, so every Ok value sorts before every error.
                int index1 = this.Tag;
                int index2 = obj.Tag;
                if (index1 == index2) {
                    if (this is ParseResult<T>.ParseOk) {
                        var item1 = ((ParseResult<T>.ParseOk)this).item;
                        var item2 = ((ParseResult<T>.ParseOk)obj).item;
                        // Ok payloads are compared as whole (bytes, value) tuples through the F#
                        // core's default generic comparer.
                        return LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, item1, item2);
                    } else {
                        var item1 = ((ParseResult<T>.ParseError)this).item;
                        var item2 = ((ParseResult<T>.ParseError)obj).item;
                        // Turns the two enum values into -1, 0 or 1. For example, underlying
                        // values 3 and 5 give 0 - 1 = -1.
                        return (item1 > item2 ? 1 : 0) - (item1 < item2 ? 1 : 0);
                    }
                } else {
                    return index1 - index2;
                }
              }
            }
        }

        /// <summary>
        /// A non-ParseResult argument makes the cast throw InvalidCastException. A null argument
        /// passes through the cast and the typed overload returns 1 for it.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((ParseResult<T>)obj);
        }

        /// <summary>
        /// Same ordering as the typed overload, except that Ok payloads go through the supplied
        /// comparer. The error branch never consults comp.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var objTyped = (ParseResult<T>)obj;
            if (this == null) {
                return (objTyped == null) ? 0 : -1;
            } else {
              if (objTyped == null) {
                return 1;
              } else {
                int index1 = this.Tag;
                int index2 = objTyped.Tag;
                if (index1 == index2) {
                    if (this is ParseResult<T>.ParseOk) {
                        var item1 = ((ParseResult<T>.ParseOk)this).item;
                        var item2 = ((ParseResult<T>.ParseOk)objTyped).item;
                        return LanguagePrimitives.GenericComparisonWithComparer(comp, item1, item2);
                    } else {
                        var item1 = ((ParseResult<T>.ParseError)this).item;
                        var item2 = ((ParseResult<T>.ParseError)objTyped).item;
                        return (item1 > item2 ? 1 : 0) - (item1 < item2 ? 1 : 0);
                    }
                } else {
                    return index1 - index2;
                }
              }
            }
        }

        /// <summary>
        /// Mixes the case index into the payload hash: (num &lt;&lt; 6) + (num &gt;&gt; 2) adds 0
        /// for Ok and 64 + 0 = 64 for errors, and a fixed constant is then added. Sums wrap on
        /// overflow in C#'s default unchecked context. For example, an error whose value converts
        /// to 2 hashes to -1640531527 + 2 + 64 = -1640531461.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this == null) { return 0; }
            if (this is ParseResult<T>.ParseOk) {
                var parseOk = (ParseResult<T>.ParseOk)this;
                int num = 0;
                // Ok hashes the whole tuple with the supplied comparer, so equal tuples under that
                // comparer give equal hashes.
                return -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, parseOk.item) + ((num << 6) + (num >> 2)));
            } else {
                var parseError = (ParseResult<T>.ParseError)this;
                int num = 1;
                // The enum is cast to its integer value before mixing, so two errors hash alike
                // exactly when their values match.
                return -1640531527 + ((int)parseError.item + ((num << 6) + (num >> 2)));
            }
        }

        /// <summary>
        /// Sealed so case subclasses cannot override it. It routes through the structural overload
        /// with the F# core's generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Values of different cases are never equal. Same-case Ok payloads are compared with the
        /// supplied comparer, and error payloads with plain enum equality.
        /// </summary>
        internal bool Equals(ParseResult<T> obj, System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else {
                if (obj == null) {
                    return false;
                } else {
                    int index1 = this.Tag;
                    int index2 = obj.Tag;
                    if (index1 == index2) {
                        if (this is ParseResult<T>.ParseOk) {
                            var item1 = ((ParseResult<T>.ParseOk)this).item;
                            var item2 = ((ParseResult<T>.ParseOk)obj).item;
                            return LanguagePrimitives.GenericEqualityWithComparer(comp, item1, item2);
                        } else {
                            var item1 = ((ParseResult<T>.ParseError)this).item;
                            var item2 = ((ParseResult<T>.ParseError)obj).item;
                            return item1 == item2;
                        }
                    } else {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for null or for any argument that is not a ParseResult&lt;T&gt;, where
        /// CompareTo(object) would throw instead.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            var objTyped = obj as ParseResult<T>;
            if (objTyped == null) {
                return false;
            } else {
                return Equals(objTyped, comp);
            }
        }

        /// <summary>
        /// Same case rules as the comparer overload, but Ok payloads use the F# core's
        /// equivalence-relation equality instead of a caller-supplied comparer.
        /// </summary>
        public bool Equals(ParseResult<T> obj) {
            if (this == null) {
                return obj == null;
            } else {
                if (obj == null) {
                    return false;
                } else {
                    int index1 = this.Tag;
                    int index2 = obj.Tag;
                    if (index1 == index2) {
                        if (this is ParseResult<T>.ParseOk) {
                            var item1 = ((ParseResult<T>.ParseOk)this).item;
                            var item2 = ((ParseResult<T>.ParseOk)obj).item;
                            return LanguagePrimitives.GenericEqualityER(item1, item2);
                        } else {
                            var item1 = ((ParseResult<T>.ParseError)this).item;
                            var item2 = ((ParseResult<T>.ParseError)obj).item;
                            return item1 == item2;
                        }
                    } else {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Sealed, and it defers to the typed Equals, so callers that go through object get the
        /// same answer as the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var other = obj as ParseResult<T>;
            if (other == null) {
                return false;
            } else {
                return Equals(other);
            }
        }

        /// <summary>
        /// Success case carrying the raw bytes together with the value parsed from them. The tuple
        /// is readonly and set once in the constructor.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ParseResult<>.ParseOkDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class ParseOk : ParseResult<T> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ValueTuple<byte[], T> item;
            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                              | DynamicallyAccessedMemberTypes.NonPublicFields
                              | DynamicallyAccessedMemberTypes.PublicProperties
                              | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult<>))]
            internal ParseOk(ValueTuple<byte[], T> item) : base() {
                this.item = item;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            internal ValueTuple<byte[], T> Item { [DebuggerNonUserCode] get { return this.item; } }
        }

        /// <summary>
        /// Failure case carrying only the ValidationError; instances are built through
        /// NewParseError.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ParseResult<>.ParseErrorDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class ParseError : ParseResult<T> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly pulsar.proto.CommandAck.ValidationError item;
            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                              | DynamicallyAccessedMemberTypes.NonPublicFields
                              | DynamicallyAccessedMemberTypes.PublicProperties
                              | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult<>))]
            internal ParseError(pulsar.proto.CommandAck.ValidationError item) : base() {
                this.item = item;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            internal pulsar.proto.CommandAck.ValidationError Item { [DebuggerNonUserCode] get { return this.item; } }
        }

        /// <summary>
        /// Shown by the debugger in place of ParseOk, surfacing the hidden item field through the
        /// Item property.
        /// </summary>
        [SpecialName]
        internal class ParseOkDebugTypeProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ParseResult<T>.ParseOk _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                              | DynamicallyAccessedMemberTypes.NonPublicFields
                              | DynamicallyAccessedMemberTypes.PublicProperties
                              | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult<>))]
            [DebuggerNonUserCode]
            public ParseOkDebugTypeProxy(ParseResult<T>.ParseOk obj) {
                _obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public ValueTuple<byte[], T> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
        }

        /// <summary>
        /// Shown by the debugger in place of ParseError, surfacing the hidden item field through
        /// the Item property.
        /// </summary>
        [SpecialName]
        internal class ParseErrorDebugTypeProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ParseResult<T>.ParseError _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                              | DynamicallyAccessedMemberTypes.NonPublicFields
                              | DynamicallyAccessedMemberTypes.PublicProperties
                              | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseResult<>))]
            [DebuggerNonUserCode]
            public ParseErrorDebugTypeProxy(ParseResult<T>.ParseError obj) {
                _obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public pulsar.proto.CommandAck.ValidationError Item { [DebuggerNonUserCode] get { return this._obj.item; } }
        }
    }

    /// <summary>
    /// Sealed two-case union without payloads. Each case is a shared static instance told apart by
    /// _tag, and every comparison, equality check and hash reads only that integer.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class ConsumerTickType : IEquatable<ConsumerTickType>, IStructuralEquatable,
                                   IComparable<ConsumerTickType>, IComparable,
                                   IStructuralComparable
    {
        /// <summary>
        /// Holds 0 for StatTick and 1 for ChunkTick, and is fixed at construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                          | DynamicallyAccessedMemberTypes.NonPublicFields
                          | DynamicallyAccessedMemberTypes.PublicNestedTypes
                          | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                          | DynamicallyAccessedMemberTypes.PublicProperties
                          | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ConsumerTickType))]
        [DebuggerNonUserCode]
        internal ConsumerTickType(int _tag) {
            this._tag = _tag;
        }

        /// <summary>
        /// Shared StatTick instance: the StatTick property returns this object on every call, so
        /// callers never allocate one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConsumerTickType _unique_StatTick = new ConsumerTickType(0);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static ConsumerTickType StatTick {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get { return _unique_StatTick; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsStatTick => (_tag == 0);

        /// <summary>
        /// Shared ChunkTick instance with tag 1, returned by the ChunkTick property on every call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConsumerTickType _unique_ChunkTick = new ConsumerTickType(1);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static ConsumerTickType ChunkTick {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            get { return _unique_ChunkTick; }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsChunkTick => (_tag == 1);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Tag => _tag;

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ConsumerTickType, string>, Unit, string, string, string>("%+0.8A")
            ).Invoke(this);
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ConsumerTickType, string>, Unit, string, string, ConsumerTickType>("%+A")
            ).Invoke(this);
        }

        /// <summary>
        /// Orders by tag alone, so StatTick sorts before ChunkTick (0 - 1 = -1) and any two
        /// instances with the same tag compare as 0.
        /// </summary>
        public int CompareTo(ConsumerTickType obj) {
            if (this == null) {
                return (obj == null) ? 0 : -1;
            } else {
              if (obj == null) {
                return 1;
              } else {
                int index1 = this._tag;
                int index2 = obj._tag;
                if (index1 == index2) {
                    return 0;
                } else {
                    return index1 - index2;
                }
              }
            }
        }

        /// <summary>
        /// Throws InvalidCastException for a non-ConsumerTickType argument; null goes on to the
        /// typed overload, which returns 1.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((ConsumerTickType)obj);
        }

        /// <summary>
        /// The comparer argument is never read, because the cases carry no payload to compare.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var objTyped = (ConsumerTickType)obj;
            if (this == null) {
                return (objTyped == null) ? 0 : -1;
            } else {
              if (objTyped == null) {
                return 1;
              } else {
                int index1 = this._tag;
                int index2 = objTyped._tag;
                if (index1 == index2) {
                    return 0;
                } else {
                    return index1 - index2;
                }
              }
            }
        }

        /// <summary>
        /// The hash is the tag itself, 0 or 1, and comp is not consulted.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this == null) { return 0; }
            return this._tag;
        }

        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal exactly when the tags match, so two distinct objects with the same tag count as
        /// equal even though the usual path hands out one shared instance per case.
        /// </summary>
        internal bool Equals(ConsumerTickType obj, System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else {
                if (obj == null) {
                    return false;
                } else {
                    int index1 = this._tag;
                    int index2 = obj._tag;
                    if (index1 == index2) {
                        return true;
                    } else {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for null or any other type, then defers to the tag comparison.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            var objTyped = obj as ConsumerTickType;
            if (objTyped == null) {
                return false;
            } else {
                return Equals(objTyped, comp);
            }
        }

        /// <summary>
        /// Same tag-only rule as the comparer overload.
        /// </summary>
        public bool Equals(ConsumerTickType obj) {
            if (this == null) {
                return obj == null;
            } else {
                if (obj == null) {
                    return false;
                } else {
                    int index1 = this._tag;
                    int index2 = obj._tag;
                    if (index1 == index2) {
                        return true;
                    } else {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Sealed and routed to the typed Equals, so object callers and typed callers agree.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var other = obj as ConsumerTickType;
            if (other == null) {
                return false;
            } else {
                return Equals(other);
            }
        }
    }
}
