/*
 * Checks that Mirth3Provider.ExportSpecificationDefinition writes <Name>.xml into the destination
 * folder with one mapper step for each leaf value of a segment. A field whose type has no
 * references of its own yields one step, and a composite field yields one step per component. The
 * test builds the definition, exports it to a fresh temporary folder, reads the steps back with
 * LINQ to XML, and deletes the folder in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Mirth3;
using Xunit;

namespace Almevan.Tests
{
    public class Mirth3ExportTests
    {
        [Fact]
        public void ExportSpecificationDefinition_WritesTransformerFileWithMapperStepPerComponent()
        {
            // PID links an SI field and an XPN field. The SI type has no references of its own,
            // while XPN lists two ST components, so three leaf values are expected in the export.
            var definition = new BaseSpecificationDefinition();
            var segment = new BaseSegmentDefinition { Name = "PID" };
            segment.FieldReferences.Add(new BaseFieldLink { Name = "Set ID", DataType = "SI" });
            segment.FieldReferences.Add(new BaseFieldLink { Name = "Patient Name", DataType = "XPN" });
            definition.AddSegment(segment);
            definition.AddField(new BaseFieldDefinition { DataType = "SI", Name = "Sequence ID" });
            definition.AddField(new BaseFieldDefinition { DataType = "ST", Name = "String" });
            var name = new BaseFieldDefinition { DataType = "XPN", Name = "Extended Person Name" };
            name.FieldReferences.Add(new BaseFieldLink { Name = "Family Name", DataType = "ST" });
            name.FieldReferences.Add(new BaseFieldLink { Name = "Given Name", DataType = "ST" });
            definition.AddField(name);

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                new Mirth3Provider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "ADT", SpecificationDefinition = definition });

                string file = Path.Combine(folder, "ADT.xml");
                Assert.True(File.Exists(file));
                string[] variables = XDocument.Load(file).Descendants("step").Select(step => (string)step.Element("name")).ToArray();
                // The expected names are segment, field position, component position and link
                // name: Set ID is field 1 with no components, giving PID_1_1_Set_Id; Family Name
                // is component 1 of field 2, giving PID_2_1_Family_Name.
                Assert.Equal(new[] { "PID_1_1_Set_Id", "PID_2_1_Family_Name", "PID_2_2_Given_Name" }, variables);
                Assert.All(XDocument.Load(file).Descendants("step"), step => Assert.Equal("map", (string)step.Element("data").Attribute("class")));
            }
            finally
            {
                // Recursive delete of the GUID-named folder, run even when an assertion above
                // fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
