/*
 * Routes reading of a TableEntryImportConfiguration, or of its AttributeIndexesConfiguration, to a
 * versioned reader chosen from the current element's Version attribute. Only "4.0" is recognized.
 * Any other value, including an absent attribute, raises UnknownVersionReading. The 4.0 reader is
 * still used unless a handler sets Cancel, in which case both read methods return null.
 */
using Almevan.Shared.Entity;
using System;
using System.Security;
using System.Xml;
using System.ComponentModel;

namespace Almevan.Shared
{
    [SecurityCritical()]
    public class TableEntryImportConfigurationReaderUtil
    {
        /// <summary>
        /// Static and separate from the same-named event on RegexCriteriaReaderUtil; handlers
        /// receive the type, not an instance, as sender.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static TableEntryImportConfiguration ReadTableEntryImportConfiguration(XmlReader reader)
        {
            var writer = GetReader(reader);

            return writer?.ReadTableEntryImportConfiguration(reader);
        }

        public static TableEntryImportConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader)
        {
            var writer = GetReader(reader);

            return writer?.ReadAttributeIndexesConfiguration(reader);
        }

        protected static bool OnUnknownVersionReading()
        {
            var args = new CancelEventArgs();
            UnknownVersionReading?.Invoke(typeof(TableEntryImportConfigurationReaderUtil), args);
            return !args.Cancel;
        }

        #region Methods - GetReader

        private static ITableEntryImportConfigurationReader GetReader(XmlReader reader)
        {
            // A null reader or a missing attribute becomes an empty string, which never equals
            // "4.0".
            string version = reader?["Version"] ?? string.Empty;

            if (version == "4.0")
            {
                return new TableEntryImportConfigurationReader_v4_0();
            }

            // A handler that sets Cancel stops the read here, and the public methods pass the null
            // on through their ?. calls.
            if (!OnUnknownVersionReading()) return null;

            // If the reading was not cancelled by the user, use the latest reader
            // to try to read the file.
            return new TableEntryImportConfigurationReader_v4_0();

        }

        #endregion
    }
}
