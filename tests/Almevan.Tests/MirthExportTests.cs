/*
 * Checks the Mirth Connect export by reading back the transformer XML it writes. One test exports
 * a profile through the hub's export dialog, and another hands a one-segment specification
 * straight to MirthProvider. Both collect the name of every step element and look for the expected
 * segment-field names. A third test round-trips a rule step's Data through XmlSerializer to see
 * that a boolean value survives and that an entry can still be found by property type. The class
 * sits in the forms collection, so its tests never run alongside the other tests in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Mirth;
using Almevan.Connectors.Mirth.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    [Collection(FormsCollection.Name)]
    public class MirthExportTests
    {
        [Fact]
        public void ProfileExportedFromTheHub_TransformerMapsTheSegmentsOfTheMessages()
        {
            // A Guid in "N" form (32 hex digits, no hyphens) gives each run its own folder, which
            // finally deletes whole even when an assert fails.
            string folder = Path.Combine(Path.GetTempPath(), "mirth-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (ConformanceProfileReportTests.OpenWorkgroupLibrary(folder))
                {
                    // Export Specification > Mirth Connect... with both messages ticked: a step for each field of their segments.
                    ConformanceProfileReportTests.ExportWithConnector("Mirth Connect", folder);
                    // Step names are gathered from every step element at any depth, in document
                    // order.
                    string[] variables = XDocument.Load(Path.Combine(folder, "adt.xml")).Descendants("step").Select(step => (string)step.Element("name")).ToArray();
                    Assert.Contains("MSH_1_1_Field_Separator", variables);
                    Assert.Contains(variables, p => p.StartsWith("PID_3"));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportSpecificationDefinition_WritesTransformerFileInTheChosenFolder()
        {
            var definition = new BaseSpecificationDefinition();
            var segment = new BaseSegmentDefinition { Name = "MSH" };
            segment.FieldReferences.Add(new BaseFieldLink { Name = "Field Separator", DataType = "ST" });
            definition.AddSegment(segment);
            // The single step name expected below, MSH_1_1_Field_Separator, is the segment name,
            // then two 1s, then the link's name with its space turned into an underscore.
            definition.AddField(new BaseFieldDefinition { DataType = "ST", Name = "String" });

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The transformer file is named after the Name given, so this export writes
                // ACK.xml in the folder passed as FolderPathDestination.
                new MirthProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "ACK", SpecificationDefinition = definition });

                string[] variables = XDocument.Load(Path.Combine(folder, "ACK.xml")).Descendants("step").Select(step => (string)step.Element("name")).ToArray();
                Assert.Equal(new[] { "MSH_1_1_Field_Separator" }, variables);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StepDataWithABooleanAndTwoUnnamedEntries_ReadsBack()
        {
            // A rule step's data as Mirth keeps it: two entries whose names the connector does not know, one of them a boolean.
            var data = new Data("map");
            data.Entries.Add(new Entry(new List<object> { "Accept", true }));
            data.Entries.Add(new Entry(new List<object> { "Operator", "AND" }));
            data.Entries.Add(new Entry(new List<object> { "Field", "msg['PID']['PID.3']" }));

            var serializer = new XmlSerializer(typeof(Data));
            var text = new StringWriter();
            serializer.Serialize(text, data);
            var read = (Data)serializer.Deserialize(new StringReader(text.ToString()));

            // Assert.Equal compares objects here, so a value read back as the string "True" would
            // not be equal; this checks that the boolean kept its type.
            Assert.Equal(true, read.Entries[0].Values[1]);
            Assert.Equal("msg['PID']['PID.3']", read.GetProperty(EntryPropertyType.Field));
        }
    }
}
