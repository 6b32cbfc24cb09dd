using System;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Defines an helper class for reading the De-Identifications files
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "System", Scope = "namespaceanddescendants", Target = "Almevan.Shared.HL7")]
    public class DeIdentificationRulesReaderUtil
    {
        #region Events

        /// <summary>
        /// Occurs when the version of the loaded De-Identifications file is unknown, so that a
        /// event handler can resolve it by using a specific reader.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;
        #endregion

        #region Methods : Helpers

        /// <summary>
        /// Reads a De-Identifications file from the specified location.
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the <see cref="DeIdentificationRules"/>.</param>
        public static DeIdentificationRules ReadDeIdentificationRules(XmlReader reader)
        {
            IDeIdentificationRulesReader docReader = GetReader(reader);

            if (docReader != null)
            {
                return docReader.ReadDeIdentificationRules(reader);
            }

            return null;
        }

        /// <summary>
        /// Reads a <see cref="DeIdentificationField"/> from the specified reader.
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the <see cref="DeIdentificationField"/>.</param>
        public static DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            IDeIdentificationRulesReader docReader = GetReader();

            if (docReader != null)
            {
                return docReader.ReadDeIdentificationField(reader);
            }

            return null;
        }

        /// <summary>
        /// Reads a <see cref="DeIdentificationDataType"/> from the specified reader.
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the <see cref="DeIdentificationDataType"/>.</param>
        public static DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            IDeIdentificationRulesReader docReader = GetReader();

            if (docReader != null)
            {
                return docReader.ReadDeIdentificationDataType(reader);
            }

            return null;
        }

        /// <summary>
        /// Occurs when the version of the loaded De-Identifications file is unknown, so that a
        /// event handler can resolve it by using a specific reader.
        /// </summary>
        protected static bool OnUnknownVersionReading()
        {
            CancelEventArgs e = new CancelEventArgs();

            if (UnknownVersionReading != null)
            {
                UnknownVersionReading(typeof(DeIdentificationRulesReaderUtil), e);
            }

            // The UnknownVersionReading event handler could cancel the method, otherwise try with a known version
            return !e.Cancel;
        }

       
        #endregion

        #region Methods : Internal

        private static IDeIdentificationRulesReader GetReader()
        {
            return GetReader(null);
        }

        private static IDeIdentificationRulesReader GetReader(XmlReader reader)
        {
            string strVersion = reader != null ? reader["Version"] : string.Empty;

            switch (strVersion)
            {
                // No version defined : let's try with the 2.8 reader
                case null:
                case "":
                case "2.8":
                    return new DeIdentificationRulesReader_v2_8();
                case "2.9":
                    return new DeIdentificationRulesReader_v2_9();
                case "3.0":
                    return new DeIdentificationRulesReader_v3_0();
                case "3.1":
                    return new DeIdentificationRulesReader_v3_1();
                case "3.5":
                    return new DeIdentificationRulesReader_v3_5();
                default:
                    // Unknown version : let's ask for help
                    if (OnUnknownVersionReading())
                    {
                        // The UnknownVersionReading event handler did not cancelled
                        return new DeIdentificationRulesReader_v3_5();
                    }
                    break;
            }

            return null;
        }

        #endregion
    }
}
