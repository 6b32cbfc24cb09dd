using System;
using System.IO;
using Xunit;

namespace Almevan.Tests
{
    public class CloakConsoleTests
    {
        [Fact]
        public void Main_DeIdentifiesTheHL7FileWithTheDefaultRules()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            string result = Path.Combine(root, "result.txt");
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\r" +
                "PID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r" +
                "PV1|1|I|W^101^1\r");
            try
            {
                Almevan.Cloak.Console.Program.Main(new[] { source, "-r", result });

                string[] segments = File.ReadAllText(result).Trim().Split('\r');
                Assert.Equal(3, segments.Length);
                Assert.Equal("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5", segments[0]);
                string[] pid = segments[1].Split('|');
                Assert.Equal("DOE^JOHN", pid[5]);
                Assert.Matches("^[0-9]{9}\\^\\^\\^HOSP\\^MR$", pid[3]);
                Assert.NotEqual("123456^^^HOSP^MR", pid[3]);
                Assert.NotEqual("19700101", pid[7]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
