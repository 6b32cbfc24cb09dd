/*
 * Chooses which versioned log-filter preference reader parses a document and forwards the read to
 * it. The whole-preference read picks its reader from the Version attribute on the reader's
 * current node. The single-item reads always use the 3.6 reader. An unrecognised version raises
 * UnknownVersionReading: unless a handler cancels, the 3.6 reader is used, and otherwise null is
 * returned.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared.HL7
{
	public class LogFilterSelectorPreferenceReaderUtil
	{
		private static string XML_ATTRIBUTE_VERSION = "Version";

		public static event EventHandler<CancelEventArgs> UnknownVersionReading;

		public static LogFilterSelectorPreference ReadLogFilterSelectorPreference(XmlReader reader)
		{
			var currentReader = GetReader(reader);

			if (currentReader != null)
			{
				return currentReader.ReadLogFilterSelectorPreference(reader);
			}

			return null;
		}

		public static DataFilter ReadDataFilter(XmlReader reader)
		{
			var currentReader = GetReader("3.6");

			if (currentReader != null)
			{
				return currentReader.ReadDataFilter(reader);
			}

			return null;
		}

		public static DataOrder ReadDataOrder(XmlReader reader)
		{
			var currentReader = GetReader("3.6");

			if (currentReader != null)
			{
				return currentReader.ReadDataOrder(reader);
			}

			return null;
		}

		public static DataDistributionField ReadDataDistributionField(XmlReader reader)
		{
			var currentReader = GetReader("3.6");

			if (currentReader != null)
			{
				return currentReader.ReadDataDistributionField(reader);
			}

			return null;
		}

		protected static bool OnUnknownVersionReading()
		{
			var e = new CancelEventArgs();

			// Sender is the class type because the event is static; with no subscribers Cancel
			// stays false, so unknown versions proceed.
			UnknownVersionReading?.Invoke(typeof(LogFilterSelectorPreferenceReaderUtil), e);

			return !e.Cancel;
		}

		private static ILogFilterSelectorPreferenceReader GetReader(XmlReader reader)
		{
			// The attribute comes from whatever node the reader is on now, so callers must
			// position it on the root element first; a null reader or an absent attribute maps to
			// the 3.0 reader.
			return GetReader(reader == null ? string.Empty : reader[XML_ATTRIBUTE_VERSION]);
		}

		private static ILogFilterSelectorPreferenceReader GetReader(string version)
		{
			switch (version)
			{
				case null:
				case "":
				case "3.0":
					return new LogFilterSelectorPreferenceReader_v3_0();
				case "3.6":
					return new LogFilterSelectorPreferenceReader_v3_6();
				default:
					// For example, Version "4.1" with no handler yields a 3.6 reader, while a
					// handler setting Cancel makes the public methods return null.
					if (OnUnknownVersionReading())
					{
						return new LogFilterSelectorPreferenceReader_v3_6();
					}

					break;
			}

			return null;
		}
	}
}
