/*
 * Declares an empty class with no members, so its instances use reference equality.
 */
namespace Pulsar.Client.Common
{
    internal class MessageId
    {
    }
}
