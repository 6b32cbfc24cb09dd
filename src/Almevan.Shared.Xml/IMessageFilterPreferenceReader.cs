/*
 * Contract for reading a message filter preference, along with its data filters and report fields,
 * from XML through an XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     Message filter preference reader.
    /// </summary>
    public interface IMessageFilterPreferenceReader
    {
        MessageFilterPreference ReadMessageFilterPreference(XmlReader reader);

        DataFilter ReadDataFilter(XmlReader reader);

        ReportField ReadReportField(XmlReader reader);
    }
}
