/*
 * Reads de-identification settings, fields and data types by choosing a version-specific reader
 * from the "Version" attribute of the reader's current node and handing the parse to it. The
 * values 3.3, 3.5 and 4.6 map to their own readers. Any other value, including a missing
 * attribute, raises UnknownVersionReading. The 4.6 reader is then used as a fallback unless a
 * handler sets Cancel, in which case each Read method returns null. Settings and fields are
 * post-processed with a reset call before they are returned.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationSettingsReaderUtil
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// Static, so subscriptions apply to every read in the process; a handler refuses an
        /// unknown version by setting Cancel on the shared args.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
        {
            var settingsReader = GetReader(reader);
            if (settingsReader != null)
            {
                var settings =  settingsReader.ReadDeIdentificationSettings(reader);
                // The reset runs only on this path, so code that calls a version reader directly
                // gets the object without it.
                settings.ResetNamesAndIds();
                return settings;
            }
            return null;
        }

        public static DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            var settingsReader = GetReader(reader);
            if (settingsReader != null)
            {
                var field = settingsReader.ReadDeIdentificationField(reader);
                field.ResetGeneratorAndVariableIds();
                return field;
            }
            return null;
        }

        public static DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            var settingsReader = GetReader(reader);
            if (settingsReader != null)
            {
                return settingsReader.ReadDeIdentificationDataType(reader);
            }
            return null;
        }

        /// <summary>
        /// Returns true when reading should go on; with no subscribers Cancel stays false, so the
        /// default is to continue with the fallback reader.
        /// </summary>
        protected static bool OnUnknownVersionReading()
        {
            var eventArgs = new CancelEventArgs();
            if (UnknownVersionReading != null)
            {
                UnknownVersionReading.Invoke(typeof(DeIdentificationSettingsReaderUtil), eventArgs);
            }

            return !eventArgs.Cancel;
        }

        /// <summary>
        /// Passing null makes the version an empty string, which matches no case, so this overload
        /// always goes through the unknown-version branch.
        /// </summary>
        private static IDeIdentificationSettingsReader GetReader()
        {
            return GetReader(null);
        }

        private static IDeIdentificationSettingsReader GetReader(XmlReader reader)
        {
            // The indexer reads an attribute of the current node, so the reader must still sit on
            // the element start tag; a missing attribute gives null, which also falls to default.
            var version = reader != null ? reader[XML_ATTRIBUTE_VERSION] : string.Empty;

            switch (version)
            {
                case "3.3":
                    return new DeIdentificationSettingsReader_v3_3();

                case "3.5":
                    return new DeIdentificationSettingsReader_v3_5();

                case "4.6":
                    return new DeIdentificationSettingsReader_v4_6();

                default:
                    // Unknown versions are parsed with the newest reader unless a handler
                    // cancelled.
                    if (OnUnknownVersionReading())
                    {
                        return new DeIdentificationSettingsReader_v4_6();
                    }
                    break;
            }

            return null;
        }
    }
}
