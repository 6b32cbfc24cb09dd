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

                new EnsembleProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "profile", SpecificationDefinition = specification });

                // As EnsembleProvider imports the schema file it exported.
                BaseSpecificationDefinition imported = XmlUtil.Deserialize<Export>(Path.Combine(folder, "profile.xml")).GetSpecificationDefinition();

                BaseTableMetadata table = imported.GetTable("0001");
                Assert.NotNull(table);
                Assert.Equal(new[] { "F", "M" }, table.Table.Entries.Select(e => e.Value).ToArray());
                Assert.Equal(new[] { "Female", "Male" }, table.Table.Entries.Select(e => e.Description).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
