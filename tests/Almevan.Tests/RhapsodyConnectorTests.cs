using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Services;
using Xunit;
using SSD = Almevan.Connectors.Rhapsody.Entity.SSD;

namespace Almevan.Tests
{
    public class RhapsodyConnectorTests
    {
        [Fact]
        public void SsdImport_ReadsValidationTableEntries()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ssd");
            File.WriteAllText(path,
                "<SSD><Version Stamp=\"3.10.0.17600\"/><ValidationTables>" +
                "<ValidationTable Name=\"HL70001\" Notes=\"Administrative Sex\">" +
                "<VTEntry Value=\"F\" Comment=\"Female\"/><VTEntry Value=\"M\" Comment=\"Male\"/>" +
                "</ValidationTable></ValidationTables></SSD>");
            try
            {
                // As RhapsodyProvider imports a .ssd file: read the SSD, then convert it.
                var ssd = new SSD.SSD();
                using (XmlReader reader = XmlReader.Create(path))
                {
                    ssd.ReadXml(reader);
                }
                BaseSpecificationDefinition specification = new ConvertSSDToSpecificationDefinitionService().ConvertSSDToSpecificationDefinition(ssd);

                BaseTableMetadata table = specification.GetTable("0001");
                Assert.NotNull(table);
                List<BaseTableEntry> entries = table.Table.Entries;
                Assert.Equal(new[] { "F", "M" }, entries.Select(e => e.Value).ToArray());
                Assert.Equal(new[] { "Female", "Male" }, entries.Select(e => e.Description).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
