/*
 * Contract for reading HL7 messages from a file, either pushing them to a caller-supplied event
 * handler or returning a list of MessagePointer values.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Adapters
{
    public interface IHL7MessageReaderAdapter
    {
        /// <summary>
        /// Nothing is returned here, so messages read reach the caller only through
        /// messageReadDelegate; the three delimiters are passed as strings.
        /// </summary>
        void ReadMessagesFromFile(string pathSource, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment, EventHandler<HL7MessageEventArgs> messageReadDelegate);
        List<MessagePointer> LoadMessagePointersFromFile(string pathSource);
    }
}
