/*
 * Declares an empty generic class; two instances are equal only when they are the same object.
 */
namespace Pulsar.Client.Common
{
    internal class Messages<T>
    {
    }
}
