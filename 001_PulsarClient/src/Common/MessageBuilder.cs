/*
 * Declares an empty generic class whose instances are equal only by reference.
 */
namespace Pulsar.Client.Common
{
    internal class MessageBuilder<T>
    {
    }
}
