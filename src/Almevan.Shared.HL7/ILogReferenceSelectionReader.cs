/*
 * Contract for reading a LogReferenceSelection from an XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface ILogReferenceSelectionReader
    {
        LogReferenceSelection ReadLogReferenceSelection(XmlReader reader);
    }
}
