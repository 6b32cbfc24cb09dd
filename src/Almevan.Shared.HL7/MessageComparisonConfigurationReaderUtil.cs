/*
 * Reads message comparison settings (whole configuration, identification, identification field,
 * filter and filter entry) from XML by choosing a version-specific reader from the current
 * element's Version attribute and delegating to it. Each read call repeats that choice, so an
 * element without its own Version falls back to the 3.6 reader. Known versions get their own
 * reader, and unknown ones raise UnknownVersionReading, whose handlers can cancel the read so the
 * caller gets null.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared.HL7
{
    public class MessageComparisonConfigurationReaderUtil
    {
        #region Constants

        private static string XML_ATTRIBUTE_VERSION = "Version";

        #endregion

        #region Events & Invocators

        /// <summary>
        /// Raised for an unrecognised Version; a handler that sets Cancel makes the read methods
        /// return null instead of using the 3.7 reader.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        #endregion

        #region Read Configuration

        public static MessageComparisonConfiguration ReadMessageComparisonConfiguration(XmlReader reader)
        {
            IMessageComparisonConfigurationReader _reader = GetReader(reader);
            // Null here means an unknown version whose reading was cancelled by a handler.
            if (_reader != null)
            {
                return _reader.ReadMessageComparisonConfiguration(reader);
            }
            return null;
        }

        public static HL7MessageComparisonIdentification ReadMessageComparisonIdentification(XmlReader reader)
        {
            IMessageComparisonConfigurationReader _reader = GetReader(reader);
            if (_reader != null)
            {
                return _reader.ReadMessageComparisonIdentification(reader);
            }
            return null;
        }

        public static HL7MessageComparisonIdentificationField ReadMessageComparisonIdentificationField(XmlReader reader)
        {
            IMessageComparisonConfigurationReader _reader = GetReader(reader);
            if (_reader != null)
            {
                return _reader.ReadMessageComparisonIdentificationField(reader);
            }
            return null;
        }

        public static HL7MessageComparisonFilter ReadMessageComparisonFilter(XmlReader reader)
        {
            IMessageComparisonConfigurationReader _reader = GetReader(reader);
            if (_reader != null)
            {
                return _reader.ReadMessageComparisonFilter(reader);
            }
            return null;
        }

        public static HL7MessageComparisonFilterEntry ReadMessageComparisonFilterEntry(XmlReader reader)
        {
            IMessageComparisonConfigurationReader _reader = GetReader(reader);
            if (_reader != null)
            {
                return _reader.ReadMessageComparisonFilterEntry(reader);
            }
            return null;
        }

        #endregion

        #region Utilitaries

        protected static bool OnUnknownVersionReading()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (UnknownVersionReading != null)
            {
                UnknownVersionReading(typeof(LogFilterSelectorPreferenceReaderUtil), e);
            }
            // With no subscribers Cancel stays false, so unknown versions go ahead by default.
            return !e.Cancel;
        }

        private static IMessageComparisonConfigurationReader GetReader(XmlReader reader)
        {
            // A null reader maps to an empty string and thus to the 3.6 reader; a missing
            // attribute gives null, with the same result.
            return GetReader(reader != null ? reader[XML_ATTRIBUTE_VERSION] : string.Empty);
        }

        private static IMessageComparisonConfigurationReader GetReader(string version)
        {
            // If no version available -> MessageComparisonConfigurationReader_v3_6
            // else if version not supported -> OnUnknownVersionReading()

            switch (version)
            {
                case null:
                case "":
                    return new MessageComparisonConfigurationReader_v3_6();
                case "3.6.23":
                    return new MessageComparisonConfigurationReader_v3_6_23();
                case "3.6.25":
                    return new MessageComparisonConfigurationReader_v3_6_25();
                case "3.7":
                    return new MessageComparisonConfigurationReader_v3_7();
                default:
                    // For example, Version "3.8" lands here and uses the 3.7 reader unless a
                    // handler cancels.
                    if (OnUnknownVersionReading())
                    {
                        return new MessageComparisonConfigurationReader_v3_7();
                    }
                    return null;
            }
        }

        #endregion
    }
}
