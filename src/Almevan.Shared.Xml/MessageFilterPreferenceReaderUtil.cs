/*
 * Reads message filter preferences, data filters and report fields by choosing a reader from the
 * "Version" attribute. Only 3.2 is a known value. Any other value raises UnknownVersionReading and
 * uses the 3.2 reader unless a handler sets Cancel, in which case null is returned. ReadDataFilter
 * and ReadReportField call the parameterless GetReader, which supplies no version. Those two
 * methods therefore always pass through the unknown-version branch and raise the event on each
 * call.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class MessageFilterPreferenceReaderUtil
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// Static, so handlers apply process-wide; setting Cancel makes the Read methods return
        /// null.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static MessageFilterPreference ReadMessageFilterPreference(XmlReader reader)
        {
            var settingsReader = GetReader(reader);
            if (settingsReader != null)
            {
                return settingsReader.ReadMessageFilterPreference(reader);
            }
            return null;
        }

        public static DataFilter ReadDataFilter(XmlReader reader)
        {
            // No reader is passed here, so the event fires on every call and a cancelling handler
            // makes this return null even for well-formed input.
            var settingsReader = GetReader();
            if (settingsReader != null)
            {
                return settingsReader.ReadDataFilter(reader);
            }
            return null;
        }

        public static ReportField ReadReportField(XmlReader reader)
        {
            var settingsReader = GetReader();
            if (settingsReader != null)
            {
                return settingsReader.ReadReportField(reader);
            }
            return null;
        }

        /// <summary>
        /// Returns true unless a handler set Cancel; with no subscribers the fallback is used.
        /// </summary>
        protected static bool OnUnknownVersionReading()
        {
            var eventArgs = new CancelEventArgs();
            if (UnknownVersionReading != null)
            {
                UnknownVersionReading.Invoke(typeof(MessageFilterPreferenceReaderUtil), eventArgs);
            }

            return !eventArgs.Cancel;
        }

        private static IMessageFilterPreferenceReader GetReader()
        {
            return GetReader(null);
        }

        private static IMessageFilterPreferenceReader GetReader(XmlReader reader)
        {
            // The attribute is read from the current node; when absent it is null, which matches
            // no case.
            var version = reader != null ? reader[XML_ATTRIBUTE_VERSION] : string.Empty;

            switch (version)
            {
                case "3.2":
                    return new MessageFilterPreferenceReader_v3_2();

                default:
                    if (OnUnknownVersionReading())
                    {
                        // Unknown or missing versions are parsed as 3.2.
                        return new MessageFilterPreferenceReader_v3_2();
                    }
                    break;
            }

            return null;
        }
    }
}
