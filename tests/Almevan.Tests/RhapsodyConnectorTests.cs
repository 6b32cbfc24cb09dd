using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Services;
using Xunit;
using SSD = Almevan.Connectors.Rhapsody.Entity.SSD;

namespace Almevan.Tests
{
    [Collection(FormsCollection.Name)]
    public class RhapsodyConnectorTests
    {
        [Fact]
        public void ProfileExportedFromTheHub_ThenImported_GivesBothMessages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rhapsody-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                using (ConformanceProfileReportTests.OpenWorkgroupLibrary(folder, true))
                {
                    // Export Specification > Rhapsody... with both messages ticked in the filter dialog: an SSD file.
                    ConformanceProfileReportTests.ExportWithConnector("Rhapsody", folder);
                    XDocument ssd = XDocument.Load(Path.Combine(folder, "adt.ssd"));
                    Assert.Equal(new[] { "ADT_A01", "ADT_A03" }, ssd.Root.Element("MessageInfo").Elements("Item").Select(e => (string)e.Attribute("Name")).ToArray());
                    Assert.Equal(new[] { "MSH", "PID" }, ssd.Root.Element("SegmentInfo").Elements("Item").Select(e => (string)e.Attribute("Name")).ToArray());

                    // New profile with connector > Rhapsody, the SSD file picked.
                    var imported = ConformanceProfileReportTests.ImportWithConnector("Rhapsody", (ref int ticks) => DocumentLibraryTests.AnswerOpenDialog(Path.Combine(folder, "adt.ssd"), ref ticks));
                    Assert.Equal(new[] { "ADT_A01", "ADT_A03" }, imported.Messages.Values.Select(m => m.MsgStructID).OrderBy(m => m).ToArray());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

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
