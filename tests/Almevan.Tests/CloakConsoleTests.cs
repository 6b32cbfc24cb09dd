using System;
using System.IO;
using Xunit;

namespace Almevan.Tests
{
    [Collection("De-identification (one temporary dictionary per application)")]
    public class CloakConsoleTests
    {
        [Fact]
        public void Main_DeIdentifiesTheHL7FileWithTheDefaultRules_OneMessagePerResultFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\r" +
                "PID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5\r" +
                "PID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F\r");
            try
            {
                Almevan.Cloak.Console.Program.Main(new[] { source, "-r", Path.Combine(root, "result.txt"), "-rt", "Count", "1" });

                string[] first = File.ReadAllText(Path.Combine(root, "result_1.txt")).Trim().Split('\r');
                string[] second = File.ReadAllText(Path.Combine(root, "result_2.txt")).Trim().Split('\r');
                Assert.Equal("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5", first[0]);
                Assert.Equal("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5", second[0]);
                string[] pid = first[1].Split('|');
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
