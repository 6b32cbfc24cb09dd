/*
 * Tests for the BizTalk connector. The first exports a workgroup library's specification through
 * the connector and imports the schemas back as a profile, checking message structures and PID
 * field names. The second calls the provider's export directly and reads the table schema it
 * writes. Each test works in a fresh temporary folder that is deleted, with its contents, in a
 * finally block, even when an assertion fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Almevan.Connectors;
using Almevan.Connectors.BizTalk;
using Almevan.Connectors.HL7;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// xUnit runs tests that share this collection one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class BizTalkConnectorTests
    {
        [Fact]
        public void ProfileExportedFromTheHub_ThenImported_GivesBothMessages()
        {
            // The random name keeps parallel or repeated runs from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "biztalk-" + Path.GetRandomFileName());
            string schemas = Path.Combine(folder, "schemas");
            Directory.CreateDirectory(schemas);
            try
            {
                using (ConformanceProfileReportTests.OpenWorkgroupLibrary(folder))
                {
                    // Export Specification > HL7 2.x BizTalk Connector... with both messages ticked: a schema of each message beside the segments'.
                    ConformanceProfileReportTests.ExportWithConnector("HL7 2.x BizTalk Connector", schemas);
                    // The files are sorted because GetFiles gives no fixed order. Exactly two ADT
                    // schemas must appear, searched in subfolders too.
                    Assert.Equal(new[] { "ADT_A01_25_GLO_DEF.xsd", "ADT_A04_25_GLO_DEF.xsd" }, Directory.GetFiles(schemas, "ADT_*.xsd", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(p => p).ToArray());

                    // New profile with connector > BizTalk, the folder of the schemas chosen.
                    var imported = ConformanceProfileReportTests.ImportWithConnector("HL7 2.x BizTalk Connector", (ref int ticks) => XmlSearchAndFilterTests.AnswerFolderDialog(schemas, ref ticks));
                    Assert.Equal(new[] { "ADT_A01", "ADT_A04" }, imported.Messages.Values.Select(m => m.MsgStructID).OrderBy(m => m).ToArray());
                    // No sorting here, so the PID fields must come back in this exact order.
                    Assert.Equal(new[] { "SetIDPID", "PatientID", "PatientIdentifierList", "AlternatePatientIDPID", "PatientName" }, imported.Segments["PID"].FieldReferences.Select(f => f.Name).ToArray());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportSpecificationDefinition_WritesTableSchema()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var specification = new BaseSpecificationDefinition { HL7Version = "2.5" };
                specification.AddTable(new BaseTableMetadata
                {
                    Id = "0001",
                    Table = new BaseTable { Id = "0001", Entries = new List<BaseTableEntry> { new BaseTableEntry { Value = "F" }, new BaseTableEntry { Value = "M" } } }
                });

                new BizTalkProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "profile", SpecificationDefinition = specification });

                // For HL7Version "2.5", the schema is expected as tablevalues_25.xsd, and table
                // "0001" as Table_0001.
                string tableSchema = Path.Combine(folder, "tablevalues_25.xsd");
                Assert.True(File.Exists(tableSchema));
                XNamespace xs = "http://www.w3.org/2001/XMLSchema";
                // Single fails if no simple type, or more than one, has that name.
                XElement simpleType = XDocument.Load(tableSchema).Descendants(xs + "simpleType").Single(e => (string)e.Attribute("name") == "Table_0001");
                // The enumeration values must follow the entry order F, M.
                Assert.Equal(new[] { "F", "M" }, simpleType.Descendants(xs + "enumeration").Select(e => (string)e.Attribute("value")).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
