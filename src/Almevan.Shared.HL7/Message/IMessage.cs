/*
 * Shared view of a message: its Message object, its MessagePointer, its set of segment names and
 * an equality check.
 */
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Message
{
    public interface IMessage
    {
        Message GetMessageObject();
        MessagePointer GetMessagePointer();
        HashSet<string> GetSegmentNames();
        bool IMessageEquals(IMessage otherMessage);
    }
}
