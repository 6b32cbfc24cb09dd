using System;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// With the default rules, the identities persisted by a first run (-pi) give each patient the first run's values in a second run.
        /// </summary>
        [Fact]
        public void Main_WithPersistedIdentities_SecondRunGivesTheFirstRunsValues()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5\rPID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A08|MSG0003|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r");
            try
            {
                Almevan.Cloak.Console.Program.Main(new[] { source, "-pi", Path.Combine(root, "ids.dic"), "-r", Path.Combine(root, "first.txt"), "-rt", "NoSplit" });
                Almevan.Cloak.Console.Program.Main(new[] { source, "-pi", Path.Combine(root, "ids.dic"), "-r", Path.Combine(root, "second.txt"), "-rt", "NoSplit" });

                string[] first = File.ReadAllText(Path.Combine(root, "first.txt")).Split('\r').Where(s => s.StartsWith("PID")).ToArray();
                string[] second = File.ReadAllText(Path.Combine(root, "second.txt")).Split('\r').Where(s => s.StartsWith("PID")).ToArray();
                Assert.Equal(3, first.Length);
                Assert.DoesNotContain("123456", first[0]);
                Assert.Equal(first[0], first[2]);
                Assert.Equal(first, second);
            }
            finally
            {
                // The console's context lives as long as the process: the next run in this one is without -pi.
                Almevan.Cloak.Console.Context.Instance.PersistentDictionaryPath = null;
                Directory.Delete(root, true);
            }
        }
    }
}
