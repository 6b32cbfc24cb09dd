/*
 * Loads and saves a MessageComparisonConfiguration as XML through XmlUtil, and lets a caller veto
 * a load when the reader reports an unknown version. For the length of one deserialization, the
 * loader attaches a temporary handler to the static UnknownVersionReading event, then removes it.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
	public static class MessageComparisonConfigurationUtil
	{
		public static MessageComparisonConfiguration LoadMessageComparisonConfiguration(string pathSource)
		{
			return LoadMessageComparisonConfiguration(pathSource, null);
		}

		public static MessageComparisonConfiguration LoadMessageComparisonConfiguration(string pathSource, Action<CancelEventArgs> unknownVersionCallback)
		{
			var loadCancelled = false;
			EventHandler<CancelEventArgs> unknownVersionCallbackEventHandler = (sender, args) =>
				{
					if (unknownVersionCallback != null)
					{
						unknownVersionCallback(args);
					}
					// Records the Cancel flag after the caller's callback has run. With no
					// callback, the flag keeps whatever value the event raiser set.
					loadCancelled = args.Cancel;
				};
			try
			{
				MessageComparisonConfigurationReaderUtil.UnknownVersionReading += unknownVersionCallbackEventHandler;
				var messageComparisonConfigurationTemp = XmlUtil.Deserialize<MessageComparisonConfiguration>(pathSource, null, true);
				// A vetoed load returns null even though deserialization produced an object.
				return loadCancelled ? (MessageComparisonConfiguration)null : messageComparisonConfigurationTemp;
			}
			finally
			{
				// Unsubscribing in finally stops the static event from keeping this closure after
				// the load, including when deserialization throws.
				MessageComparisonConfigurationReaderUtil.UnknownVersionReading -= unknownVersionCallbackEventHandler;
			}

		}

		public static void SaveMessageComparisonConfiguration(string pathDestination, MessageComparisonConfiguration messageComparisonConfiguration)
		{
			XmlUtil.Serialize<MessageComparisonConfiguration>(pathDestination, messageComparisonConfiguration);
		}
	}
}
