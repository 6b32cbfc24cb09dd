using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// MM1: messages generated from a template and a rules file, written to the result file, as the message generator does.
    /// </summary>
    public class MessageMakerTests
    {
        [Fact]
        public void GenerateMessages_FromTemplateAndRulesFile_WritesOneMessagePerGenerationWithNewValues()
        {
            string folder = Path.Combine(Path.GetTempPath(), "generator_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The rules file as the rules control saves it, read back as it opens it.
                string rulesFile = Path.Combine(folder, "rules.xml");
                XmlUtil.Serialize(rulesFile, MessageGeneratorRules.CreateDefaultMessageGeneratorRules("2.5"));
                var rules = XmlUtil.Deserialize<MessageGeneratorRules>(rulesFile);
                List<Message> templates = Message.CreateMessagesFromString("MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r");
                var configuration = new HL7MessageGeneratorConfiguration
                {
                    GenerationNumber = 3,
                    MessageGenerationOptions = Context.Instance.MessageGenerationOptions
                };

                string resultFile = Path.Combine(folder, "generated.hl7");
                using (IFileWriter fileWriter = FileWriterFactory.GetFileWriter(SplitResultsOptions.NoSplit, new OpenSaveEntry(resultFile), 0, 0))
                {
                    new HL7MessageGenerator().GenerateMessages(rules, templates, configuration,
                        results => fileWriter.WriteEntry(HL7MessageWriter.WriteHL7Message(results.Select(x => x.GeneratedMessage).ToList(), null)));
                }

                List<Message> generated = Message.CreateMessagesFromString(File.ReadAllText(resultFile));
                Assert.Equal(3, generated.Count);
                List<string> controlIds = generated.Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[9]).ToList();
                Assert.Equal(3, controlIds.Distinct().Count());
                Assert.DoesNotContain("MSG0001", controlIds);
                Assert.All(generated, m => Assert.StartsWith("ADT^A01", HL7MessageWriter.WriteHL7Message(m).Split('|')[8]));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
