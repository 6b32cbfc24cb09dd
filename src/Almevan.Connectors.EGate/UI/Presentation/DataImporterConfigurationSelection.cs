/*
 * Carries three logical names, for an IQ, a publisher and a message, as one selection object; each
 * property is settable and unchecked, so any of them may be null.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class DataImporterConfigurationSelection
    {
        public DataImporterConfigurationSelection()
        {

        }

        public DataImporterConfigurationSelection(string iqLogicalName, string publisherLogicalName, string messageLogicalName)
        {
            IQLogicalName = iqLogicalName;
            PublisherLogicalName = publisherLogicalName;
            MessageLogicalName = messageLogicalName;
        }

        public string IQLogicalName { get; set; }
        public string PublisherLogicalName { get; set; }
        public string MessageLogicalName { get; set; }
    }
}
