/*
 * Contract for reading a LogFilterSelectorPreference from XML, with one read method each for its
 * filter, order and distribution-field entries.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface ILogFilterSelectorPreferenceReader
    {
        LogFilterSelectorPreference ReadLogFilterSelectorPreference(XmlReader reader);
        DataFilter ReadDataFilter(XmlReader reader);
        DataOrder ReadDataOrder(XmlReader reader);
        DataDistributionField ReadDataDistributionField(XmlReader reader);
    }
}
