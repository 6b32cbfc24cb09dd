/*
 * Wraps the static HL7MessageReader. One method streams the messages of a file to an event
 * handler, and the other returns the MessagePointer list loaded from a file; arguments and results
 * pass through unchanged.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Adapters
{
	/// <summary>
	/// Adapter for Almevan.Shared.HL7.Message.HL7MessageReader, extracted to interface to facilitate unit testing
	/// </summary>
	public class HL7MessageReaderAdapter : IHL7MessageReaderAdapter
	{
		/// <summary>
		/// The delimiter patterns and loadSegment are forwarded as given; ConvertHL7ToXMLCommand
		/// passes null for all three patterns and true for loadSegment.
		/// </summary>
		public void ReadMessagesFromFile(string pathSource, string messageBeginningDelimiterRegex,
			string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment,
			EventHandler<HL7MessageEventArgs> messageReadDelegate)
		{
			HL7MessageReader.ReadMessagesFromFile(pathSource, messageBeginningDelimiterRegex, messageEndingDelimiterRegex,
				segmentEndingDelimiterRegex, loadSegment, messageReadDelegate);
		}

		public List<MessagePointer> LoadMessagePointersFromFile(string pathSource)
		{
			return HL7MessageReader.LoadMessagePointersFromFile(pathSource);
		}
	}
}
