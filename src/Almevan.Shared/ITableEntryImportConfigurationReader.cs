/*
 * Reads a table-entry import configuration from XML, and separately its nested attribute-indexes
 * configuration.
 */
using Almevan.Shared.Entity;
using System.Xml;

namespace Almevan.Shared {
  public interface ITableEntryImportConfigurationReader {
    TableEntryImportConfiguration ReadTableEntryImportConfiguration(XmlReader reader);
    TableEntryImportConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader);
  }
}
