/*
 * Reads a log reference selection from XML by choosing a reader from the current element's Version
 * attribute; every value, missing included, yields the 3.7 reader.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public class LogReferenceSelectionReaderUtil
    {
        #region Constants

        public const string XML_ATTRIBUTE_VERSION = "Version";

        #endregion

        #region Read

        public static LogReferenceSelection ReadLogReferenceSelection(XmlReader reader)
        {
            return GetReader(reader).ReadLogReferenceSelection(reader);
        }

        #endregion

        #region Utilitaries

        private static ILogReferenceSelectionReader GetReader(XmlReader reader)
        {
            // The reader must sit on the element carrying Version, since the indexer reads
            // attributes of the current node.
            if (reader[XML_ATTRIBUTE_VERSION]=="3.7")
            {
                return new LogReferenceSelectionReader_v3_7();
            }
            else
            {
                return new LogReferenceSelectionReader_v3_7();
            }
        }

        #endregion
    }
}
