/*
 * Exports a small HL7 specification definition through the Iguana provider into a new temporary
 * folder, then reads the VMD file back as an Engine and checks the segment, composite and message
 * names it holds. Both tests build the same definition: one MSH segment with a single ST field
 * link, an ST field definition, and an ACK message whose segment reference names MSH. The second
 * test first rewrites the file without formatting, so reading it back cannot depend on whitespace
 * between elements. Each test deletes its folder in a finally block, whether or not the asserts
 * pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Iguana;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    public class IguanaExportTests
    {
        [Fact]
        public void ExportSpecificationDefinition_WritesVmdFileThatReadsBack()
        {
            var definition = new BaseSpecificationDefinition();
            var segment = new BaseSegmentDefinition { Name = "MSH", LongName = "Message Header" };
            segment.FieldReferences.Add(new BaseFieldLink { Name = "Field Separator", DataType = "ST", Max = "1" });
            definition.AddSegment(segment);
            definition.AddField(new BaseFieldDefinition { DataType = "ST", Name = "String" });
            definition.AddMessage(new BaseMessageDefinition { MsgType = "ACK", MsgStructID = "ACK", SegmentReference = new BaseSegmentLink { Name = "MSH" } });

            // The GUID in N form (32 hex digits, no dashes) keeps the folder apart from other
            // runs; the recursive delete in finally removes the exported file with it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                new IguanaProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "ACK", SpecificationDefinition = definition });

                // The test expects the file to be named after the parameter's Name plus .vmd, so
                // ACK gives ACK.vmd.
                Engine engine = XmlUtil.Deserialize<Engine>(Path.Combine(folder, "ACK.vmd"), null, true);
                Assert.Equal(new[] { "MSH" }, engine.Config.Segments.Select(s => s.Name).ToArray());
                Assert.Equal(new[] { "ST" }, engine.Config.Composites.Select(c => c.Name).ToArray());
                // The definition holds only the ACK message, yet both the configuration and the
                // global message lists are expected to list CatchAll after it.
                Assert.Equal(new[] { "ACK", "CatchAll" }, engine.Config.Messages.Select(m => m.Name).ToArray());
                Assert.Equal(new[] { "ACK", "CatchAll" }, engine.Global.Messages.Select(m => m.Name).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The VMD file written without indentation (no whitespace between its elements) reads back the same.
        /// </summary>
        [Fact]
        public void ExportSpecificationDefinition_VmdFileWithoutIndentation_ReadsBack()
        {
            var definition = new BaseSpecificationDefinition();
            var segment = new BaseSegmentDefinition { Name = "MSH", LongName = "Message Header" };
            segment.FieldReferences.Add(new BaseFieldLink { Name = "Field Separator", DataType = "ST", Max = "1" });
            definition.AddSegment(segment);
            definition.AddField(new BaseFieldDefinition { DataType = "ST", Name = "String" });
            definition.AddMessage(new BaseMessageDefinition { MsgType = "ACK", MsgStructID = "ACK", SegmentReference = new BaseSegmentLink { Name = "MSH" } });

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                new IguanaProvider().ExportSpecificationDefinition(new SpecificationDefinitionExporterParam { FolderPathDestination = folder, Name = "ACK", SpecificationDefinition = definition });
                string path = Path.Combine(folder, "ACK.vmd");
                // Loading and saving with DisableFormatting writes the same XML back to the same
                // path with no indentation or line breaks between elements.
                XDocument.Load(path).Save(path, SaveOptions.DisableFormatting);

                Engine engine = XmlUtil.Deserialize<Engine>(path, null, true);
                Assert.Equal(new[] { "MSH" }, engine.Config.Segments.Select(s => s.Name).ToArray());
                Assert.Equal(new[] { "ST" }, engine.Config.Composites.Select(c => c.Name).ToArray());
                Assert.Equal(new[] { "ACK", "CatchAll" }, engine.Config.Messages.Select(m => m.Name).ToArray());
                Assert.Equal(new[] { "ACK", "CatchAll" }, engine.Global.Messages.Select(m => m.Name).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
