/*
 * Chooses a versioned regex-criteria reader from the Version attribute of the element the
 * XmlReader is on. It then hands reading of a RegexCriteriaManager or a single RegexCriterion to
 * that reader. An absent or empty attribute counts as version 3.6. Any other version raises the
 * static UnknownVersionReading event: unless a handler cancels, the 3.6 reader is still used, and
 * if one does cancel, both read methods return null.
 */
using System.Security;
using System.Xml;
using System.ComponentModel;
using System;

namespace Almevan.Shared
{
    [SecurityCritical()]
    public class RegexCriteriaReaderUtil
    {
        public const string VERSION = "3.6";

        public const string XML_ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// Reads the RegexCriteriaManager from the provided XmlReader.
        /// </summary>
        public static RegexCriteriaManager ReadRegexCriteriaManager(XmlReader reader)
        {
            // The attribute is read from the current node without MoveToContent, so the reader
            // must already be on the element; for example, Version="" falls back to "3.6".
            var writer = GetReader(!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_VERSION])
                ? reader[XML_ATTRIBUTE_VERSION] : VERSION);

            return writer?.ReadRegexCriteriaManager(reader);
        }

        /// <summary>
        /// Reads the RegexCriterion from the provided XmlReader.
        /// </summary>
        public static RegexCriterion ReadRegexCriterion(XmlReader reader)
        {
            var writer = GetReader(!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_VERSION])
                ? reader[XML_ATTRIBUTE_VERSION] : VERSION);

            return writer?.ReadRegexCriterion(reader);
        }

        /// <summary>
        /// Static, so a subscription affects every call in the process; a handler sets Cancel to
        /// true to refuse an unknown version.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        protected static bool OnUnknownVersionReading()
        {
            var args = new CancelEventArgs();
            // With no subscribers, Cancel stays false, so unknown versions are read with the 3.6
            // reader.
            UnknownVersionReading?.Invoke(typeof(RegexCriteriaReaderUtil), args);
            return !args.Cancel;
        }

        #region Methods - GetReader

        private static IRegexCriteriaReader GetReader(XmlReader reader)
        {
            // Passes the raw attribute, so a missing Version arrives as null, which differs from
            // VERSION and takes the unknown-version path.
            return GetReader(reader[XML_ATTRIBUTE_VERSION]);
        }

        private static IRegexCriteriaReader GetReader(string version)
        {
            // Exact string comparison: "3.6" matches, while "3.60" or " 3.6" count as unknown.
            if (version == VERSION)
            {
                return new RegexCriteriaReader_v3_6();
            }

            if (OnUnknownVersionReading())
            {
                // If the reading was not cancelled by the user, use the latest reader
                // to try to read the file.
                return new RegexCriteriaReader_v3_6();
            }

            return null;
        }

        #endregion
    }
}
