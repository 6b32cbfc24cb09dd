/*
 * Checks that MessagingWorkbenchProvider turns an HL7 v2 conformance profile in XML into a
 * BaseSpecificationDefinition. Each test writes the profile to a temporary file with a unique name
 * and imports it by passing a one-element path array. It then asserts on the definition it gets
 * back and deletes the file in finally, so a failing assertion still leaves nothing behind. The
 * first test covers the version, the message found by its structure ID, its segment order and
 * segments nested in a group. The second covers a field whose empty ImpNote element must not cut
 * off what follows it.
 */
using System;
using System.IO;
using Almevan.Connectors.HL7;
using Almevan.Connectors.MessagingWorkbench;
using Xunit;

namespace Almevan.Tests
{
    public class MessagingWorkbenchImportTests
    {
        [Fact]
        public void ImportSpecificationDefinition_ReadsTheMessageOfAMessagingWorkbenchProfile()
        {
            // The "N" format gives 32 hex digits without hyphens, so two runs never write to the
            // same file name.
            string path = Path.Combine(Path.GetTempPath(), "AlmevanMWB_" + Guid.NewGuid().ToString("N") + ".xml");
            // The DOCTYPE names a DTD file that the test never writes, so the import has to read
            // the profile without it.
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<!DOCTYPE HL7v2xConformanceProfile SYSTEM \"HL7v2xConformanceProfile.dtd\">\n" +
                "<HL7v2xConformanceProfile HL7Version=\"2.5\" ProfileType=\"Implementation\">\n" +
                "  <MetaData Name=\"ADT A01\" OrgName=\"Hospital\" Version=\"1.0\" Status=\"Draft\" Topics=\"ADT\"/>\n" +
                "  <Encodings><Encoding>ER7</Encoding></Encodings>\n" +
                "  <DynamicDef AccAck=\"NE\" AppAck=\"AL\" MsgAckMode=\"Deferred\"/>\n" +
                "  <HL7v2xStaticDef MsgType=\"ADT\" EventType=\"A01\" MsgStructID=\"ADT_A01\" EventDesc=\"Admit/visit notification\">\n" +
                "    <Segment Name=\"MSH\" LongName=\"Message Header\" Usage=\"R\" Min=\"1\" Max=\"1\">\n" +
                "      <Field Name=\"Field Separator\" Usage=\"R\" Min=\"1\" Max=\"1\" Datatype=\"ST\" Length=\"1\"/>\n" +
                "    </Segment>\n" +
                "    <Segment Name=\"PID\" LongName=\"Patient Identification\" Usage=\"R\" Min=\"1\" Max=\"1\">\n" +
                "      <Field Name=\"Patient Name\" Usage=\"R\" Min=\"1\" Max=\"*\" Datatype=\"XPN\" Length=\"250\">\n" +
                "        <Component Name=\"Family Name\" Usage=\"R\" Datatype=\"ST\" Length=\"194\"/>\n" +
                "      </Field>\n" +
                "    </Segment>\n" +
                "    <SegGroup Name=\"INSURANCE\" LongName=\"Insurance\" Usage=\"O\" Min=\"0\" Max=\"*\">\n" +
                "      <Segment Name=\"IN1\" LongName=\"Insurance\" Usage=\"R\" Min=\"1\" Max=\"1\"/>\n" +
                "    </SegGroup>\n" +
                "  </HL7v2xStaticDef>\n" +
                "</HL7v2xConformanceProfile>\n");
            try
            {
                BaseSpecificationDefinition specification = new MessagingWorkbenchProvider().ImportSpecificationDefinition(new[] { path });

                Assert.Equal("2.5", specification.HL7Version);
                // The message is looked up by the MsgStructID attribute (ADT_A01), not by MsgType
                // and EventType.
                BaseMessageDefinition message = specification.GetMessage("ADT_A01");
                Assert.NotNull(message);
                // The first segment, MSH, is held as the message's own SegmentReference. The
                // segments after it go into SegmentGroupOrSegmentReferences in document order,
                // with a plain segment as a SegmentReference and a SegGroup as a
                // SegmentGroupReference.
                Assert.Equal("MSH", message.SegmentReference.Name);
                Assert.Equal(new[] { "PID", "INSURANCE" }, new[] { message.SegmentGroupOrSegmentReferences[0].SegmentReference.Name, message.SegmentGroupOrSegmentReferences[1].SegmentGroupReference.Name });
                Assert.True(specification.ContainsSegment("PID"));
                // IN1 appears only inside the INSURANCE group, so this shows that segments nested
                // in a group are added to the specification too.
                Assert.True(specification.ContainsSegment("IN1"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ImportSpecificationDefinition_AFieldWithAnEmptyImpNote_KeepsTheFieldsAndSegmentsAfterIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "AlmevanMWB_" + Guid.NewGuid().ToString("N") + ".xml");
            // The empty ImpNote sits in the first field of MSH, with a second field and a second
            // segment after it that the import must still reach.
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<HL7v2xConformanceProfile HL7Version=\"2.5\" ProfileType=\"Implementation\">\n" +
                "  <HL7v2xStaticDef MsgType=\"ADT\" EventType=\"A01\" MsgStructID=\"ADT_A01\">\n" +
                "    <Segment Name=\"MSH\" LongName=\"Message Header\" Usage=\"R\" Min=\"1\" Max=\"1\">\n" +
                "      <Field Name=\"Field Separator\" Usage=\"R\" Min=\"1\" Max=\"1\" Datatype=\"ST\" Length=\"1\"><ImpNote></ImpNote></Field>\n" +
                "      <Field Name=\"Encoding Characters\" Usage=\"R\" Min=\"1\" Max=\"1\" Datatype=\"ST\" Length=\"4\"/>\n" +
                "    </Segment>\n" +
                "    <Segment Name=\"PID\" LongName=\"Patient Identification\" Usage=\"R\" Min=\"1\" Max=\"1\"/>\n" +
                "  </HL7v2xStaticDef>\n" +
                "</HL7v2xConformanceProfile>\n");
            try
            {
                BaseSpecificationDefinition specification = new MessagingWorkbenchProvider().ImportSpecificationDefinition(new[] { path });

                // Two fields means both Field Separator, which holds the empty note, and Encoding
                // Characters, which follows it, were read.
                Assert.Equal(2, specification.GetSegment("MSH").FieldReferences.Count);
                // PID, the segment after MSH, must still become the message's first entry.
                Assert.Equal("PID", specification.GetMessage("ADT_A01").SegmentGroupOrSegmentReferences[0].SegmentReference.Name);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
