/*
 * Bundles a message builder, an optional task completion source for a MessageId and a long
 * sequence id into one immutable value. The constructor sets the three fields once, and the
 * properties only read them. Equality and hashing compare all three fields by value through F#
 * core helpers. ToString prints the fields by name.
 */
using System;
using Microsoft.FSharp.Core;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Pulsar.Client.Common
{
    /// <summary>
    /// The record mapping, together with the Field indices 0, 1 and 2 on the properties, lets F#
    /// reflection see this type as a record whose fields are Message, Tcs and SequenceId, in that
    /// order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class BatchItem<T> : IEquatable<BatchItem<T>>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MessageBuilder<T> message;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<TaskCompletionSource<MessageId>> tcs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal long sequenceId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        internal MessageBuilder<T> Message
        {
            [DebuggerNonUserCode]
            get => message;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        internal FSharpOption<TaskCompletionSource<MessageId>> Tcs
        {
            [DebuggerNonUserCode]
            get => tcs;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        internal long SequenceId
        {
            [DebuggerNonUserCode]
            get => sequenceId;
        }

        /// <summary>
        /// Keeps every field and property of the open generic type from being trimmed, so
        /// reflection-based code such as the printing in ToString can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BatchItem<>))]
        internal BatchItem(MessageBuilder<T> message, FSharpOption<TaskCompletionSource<MessageId>> tcs, long sequenceId)
        {
            this.message = message;
            this.tcs = tcs;
            this.sequenceId = sequenceId;
        }

        public override string ToString()
        {
            // The "%+A" format prints the record structurally, with each field name shown beside
            // its value.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BatchItem<T>, string>>(
                new PrintfFormat<FSharpFunc<BatchItem<T>, string>, Unit, string, string, BatchItem<T>>("%+A"))
                .Invoke(this);
        }

        /// <summary>
        /// Folds the fields in the order sequenceId, tcs, message, each step computing -1640531527
        /// + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). With num starting at 0 and
        /// sequenceId 5, the first step gives -1640531527 + 5 = -1640531522.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // XORs the low and high 32 bits of the long, so a sequenceId of 1L << 32
                // contributes the same value, 1, as a sequenceId of 1.
                num = -1640531527 + ((((int)sequenceId) ^ ((int)(sequenceId >> 32))) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tcs) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, message) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses the generic equality comparer, so the hash follows the same rules as the Equals
            // overloads that take no comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        internal bool Equals(BatchItem<T> obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Compares message first, then tcs, then sequenceId, and returns false at the
                    // first mismatch. A null obj gives false.
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, message, obj.message))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, tcs, obj.tcs))
                        {
                            return sequenceId == obj.sequenceId;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Any object that is not a BatchItem<T>, including null, is unequal.
            BatchItem<T> batchItem = obj as BatchItem<T>;
            if (batchItem != null)
            {
                return Equals(batchItem, comp);
            }
            return false;
        }

        public bool Equals(BatchItem<T> obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // This overload ignores any comparer and compares message and tcs with F#
                    // equivalence-relation equality.
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(message, obj.message))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tcs, obj.tcs))
                        {
                            return sequenceId == obj.sequenceId;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // Non-BatchItem<T> arguments give false; otherwise this hands over to the typed
            // Equals.
            BatchItem<T> batchItem = obj as BatchItem<T>;
            if (batchItem != null)
            {
                return Equals(batchItem);
            }
            return false;
        }
    }
}
