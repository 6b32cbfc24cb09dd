/*
 * Checks that a specification written by EnsembleProvider into a temporary folder reads back
 * through XmlUtil.Deserialize<Export> and GetSpecificationDefinition without losing content. One
 * test round-trips a code table with its entries. The other round-trips a message structure whose
 * optional group opens with a repeatable group. Each test makes its own folder and deletes it in
 * finally, whatever its asserts do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Connectors;
using Almevan.Connectors.Ensemble;
using Almevan.Connectors.HL7;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    public class EnsembleConnectorTests
    {
        [Fact]
        public void ExportedSchema_ImportsBackTheTable()
        {
            // A random name under the temp path gives each run its own folder, so the profile.xml
            // read back is the one this run exported.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var specification = new BaseSpecificationDefinition { HL7Version = "2.5" };
                specification.AddTable(new BaseTableMetadata
                {
                    Id = "0001",
                    Name = "Administrative Sex",
                    Table = new BaseTable { Id = "0001", Entries = new List<BaseTableEntry> { new BaseTableEntry { Value = "F", Description = "Female" }, new BaseTableEntry { Value = "M", Description = "Male" } } }
                });

                // The test then reads Name plus ".xml" inside FolderPathDestination, so that is
                // the file this export is expected to write.
                new EnsembleProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "profile", SpecificationDefinition = specification });

                // As EnsembleProvider imports the schema file it exported.
                BaseSpecificationDefinition imported = XmlUtil.Deserialize<Export>(Path.Combine(folder, "profile.xml")).GetSpecificationDefinition();

                // GetTable returns the table by its Id; null here means the table was lost on the
                // way out or back.
                BaseTableMetadata table = imported.GetTable("0001");
                Assert.NotNull(table);
                // Comparing arrays checks order as well as values: the entries must come back F
                // then M, as they were added.
                Assert.Equal(new[] { "F", "M" }, table.Table.Entries.Select(e => e.Value).ToArray());
                Assert.Equal(new[] { "Female", "Male" }, table.Table.Entries.Select(e => e.Description).ToArray());
            }
            finally
            {
                // The recursive delete also removes the exported file, and being in finally it
                // runs even when an assert throws.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportedSchema_ImportsBackAnOptionalGroupThatOpensWithARepeatableGroup()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // ADT_A01: MSH [ { NTE OBX } PID { AL1 DG1 } ] EVN, written as MSH~[~{~NTE~OBX~}~PID~{~AL1~DG1~}~]~EVN.
                Func<string, BaseSegmentGroupOrSegmentLink> segment = name => new BaseSegmentGroupOrSegmentLink { SegmentReference = new BaseSegmentLink { Name = name, Min = "1" } };
                // The lambda takes min before max, the reverse of the initializer's order. The
                // outer group below is ("0", "1"), optional and at most once, and both inner
                // groups are ("1", "*"), required and repeatable.
                Func<string, string, BaseSegmentGroupOrSegmentLink[], BaseSegmentGroupOrSegmentLink> group = (min, max, items) =>
                    new BaseSegmentGroupOrSegmentLink { SegmentGroupReference = new BaseSegmentGroupLink { Max = max, Min = min, SegmentGroupOrSegmentReferences = items.ToList() } };
                var specification = new BaseSpecificationDefinition { HL7Version = "2.5" };
                specification.AddMessage(new BaseMessageDefinition
                {
                    MsgStructID = "ADT_A01",
                    SegmentReference = new BaseSegmentLink { Name = "MSH", Min = "1" },
                    SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>
                    {
                        group("0", "1", new[] { group("1", "*", new[] { segment("NTE"), segment("OBX") }), segment("PID"), group("1", "*", new[] { segment("AL1"), segment("DG1") }) }),
                        segment("EVN")
                    }
                });

                new EnsembleProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "profile", SpecificationDefinition = specification });
                BaseSpecificationDefinition imported = XmlUtil.Deserialize<Export>(Path.Combine(folder, "profile.xml")).GetSpecificationDefinition();

                // Read back, the structure is the one written: PID and { AL1 DG1 } stay in the optional group, EVN after it.
                Assert.Equal(MessageStructure.GetFromSpecification(specification, null).Single().Definition, MessageStructure.GetFromSpecification(imported, null).Single().Definition);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
