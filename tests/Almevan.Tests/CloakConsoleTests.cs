/*
 * Runs the Cloak console's Program.Main in the test process on small HL7 files written to a
 * GUID-named temp folder, then checks the result files. The tests cover splitting by count, rules
 * loaded with -de, identities kept by -pi across two runs, and a profile given with -cp. The
 * console keeps these paths in a process-wide Context, so each test that passes one resets it in
 * finally. Otherwise a later run in the same process would inherit it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Tests in this collection never run in parallel with one another.
    /// </summary>
    [Collection("De-identification (one temporary dictionary per application)")]
    public class CloakConsoleTests
    {
        [Fact]
        public void Main_DeIdentifiesTheHL7FileWithTheDefaultRules_OneMessagePerResultFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            // Two messages, each an MSH followed by its PID, with every segment ended by a
            // carriage return.
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\r" +
                "PID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5\r" +
                "PID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F\r");
            try
            {
                // -r names the result file. -rt Count with 1 puts one message in each file,
                // numbered from the base name: result_1.txt, result_2.txt.
                Almevan.Cloak.Console.Program.Main(new[] { source, "-r", Path.Combine(root, "result.txt"), "-rt", "Count", "1" });

                // Trim drops the final carriage return, so Split gives one entry per segment:
                // index 0 is the MSH and index 1 the PID.
                string[] first = File.ReadAllText(Path.Combine(root, "result_1.txt")).Trim().Split('\r');
                string[] second = File.ReadAllText(Path.Combine(root, "result_2.txt")).Trim().Split('\r');
                Assert.Equal("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5", first[0]);
                Assert.Equal("MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5", second[0]);
                // Index 0 of the split PID is the segment name, so pid[3] is the patient id,
                // pid[5] the name and pid[7] the birth date. The default rules keep the name,
                // replace the id's first component with nine digits while keeping its other
                // components, and change the birth date.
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
        /// Rules (-de) whose variable version 2.6 wrote, with its field in an HL7Field element: they load (the reader looped on
        /// that element), and the rule takes the value of the field the variable names.
        /// </summary>
        [Fact]
        public void Main_WithRulesWhoseVariableIsOfVersion2_6_LoadsThemAndTakesTheFieldNamed()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            // PID-2 holds 777, the value the rule's variable reads.
            File.WriteAllText(source, "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1|777|123456^^^HOSP^MR||DOE^JOHN||19700101|M\r");
            string rules = Path.Combine(root, "rules.cxd");
            // One enabled rule on PID-5 whose variable, of version 2.6, names PID-2 in an HL7Field
            // child element.
            File.WriteAllText(rules,
                "<DeIdentificationRules Version=\"3.0\"><DataElement Enabled=\"True\" Segment=\"PID\" Field=\"5\" IsId=\"False\">" +
                "<Variable Version=\"2.6\" Id=\"1\" GeneratorType=\"HL7Field\"><HL7Field Segment=\"PID\" Field=\"2\" /></Variable></DataElement></DeIdentificationRules>");
            try
            {
                // Main runs on a pool thread with a 60-second limit. If the rules never finish
                // loading, Wait returns false and the test fails instead of hanging the run.
                Assert.True(Task.Run(() => Almevan.Cloak.Console.Program.Main(new[] { source, "-de", rules, "-r", Path.Combine(root, "result.txt"), "-rt", "NoSplit" })).Wait(TimeSpan.FromSeconds(60)));

                // In the second segment, the PID, field 5 must end with PID-2's value. EndsWith
                // checks only that tail.
                Assert.EndsWith("777", File.ReadAllText(Path.Combine(root, "result.txt")).Split('\r')[1].Split('|')[5]);
            }
            finally
            {
                // The console's context lives as long as the process: the next run in this one is without -de.
                Almevan.Cloak.Console.Context.Instance.DeIdentificationRulesPath = null;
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
            // Three messages. The first and third are for the same patient, 123456; the second is
            // for another.
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5\rPID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A08|MSG0003|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M\r");
            try
            {
                // Both runs name the same dictionary file. The first run stores the identities it
                // generates and the second reuses them. NoSplit writes every message into one
                // result file.
                Almevan.Cloak.Console.Program.Main(new[] { source, "-pi", Path.Combine(root, "ids.dic"), "-r", Path.Combine(root, "first.txt"), "-rt", "NoSplit" });
                Almevan.Cloak.Console.Program.Main(new[] { source, "-pi", Path.Combine(root, "ids.dic"), "-r", Path.Combine(root, "second.txt"), "-rt", "NoSplit" });

                // Only PID segments are compared, because the MSH segments are kept as they are.
                string[] first = File.ReadAllText(Path.Combine(root, "first.txt")).Split('\r').Where(s => s.StartsWith("PID")).ToArray();
                string[] second = File.ReadAllText(Path.Combine(root, "second.txt")).Split('\r').Where(s => s.StartsWith("PID")).ToArray();
                // Three PIDs were written, and the first no longer holds the original id 123456.
                Assert.Equal(3, first.Length);
                Assert.DoesNotContain("123456", first[0]);
                // Messages 1 and 3 share a patient, so their de-identified PIDs are identical
                // within a run.
                Assert.Equal(first[0], first[2]);
                // Equal on two arrays compares them element by element, so every PID of the second
                // run matches the first run's.
                Assert.Equal(first, second);
            }
            finally
            {
                // The console's context lives as long as the process: the next run in this one is without -pi.
                Almevan.Cloak.Console.Context.Instance.PersistentDictionaryPath = null;
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// With a profile in which PID-11 is XAD and XAD.1 is SAD, the default rules give a plain street address the full
        /// street (SAD.1), and a street address with its three sub-components each of them (SAD.1, SAD.2, SAD.3).
        /// </summary>
        [Fact]
        public void Main_WithAProfileWhoseStreetIsSAD_PlainStreetGetsAWholeStreetAndSubComponentsEachTheirOwn()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloakConsole_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "adt.hl7");
            File.WriteAllText(source,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M|||12 ELM STREET^^SPRINGFIELD^IL^62701\r" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|MSG0002|P|2.5\rPID|1||654321^^^HOSP^MR||ROE^JANE||19800101|F|||12 ELM STREET&ELM STREET&12^^SPRINGFIELD^IL^62701\r");
            // The library's profile gets a SAD type with three ST components and an XAD type whose
            // first component is a SAD.
            SpecificationDefinition profile = ProfileLibrary.CreateProfile();
            profile.Fields.Add("SAD", new FieldDefinition { DataType = "SAD", Name = "Street Address", FieldReferences = new List<FieldLink> { new FieldLink { Name = "Street Or Mailing Address", DataType = "ST" }, new FieldLink { Name = "Street Name", DataType = "ST" }, new FieldLink { Name = "Dwelling Number", DataType = "ST" } } });
            profile.Fields.Add("XAD", new FieldDefinition { DataType = "XAD", Name = "Extended Address", FieldReferences = new List<FieldLink> { new FieldLink { Name = "Street Address", DataType = "SAD" } } });
            // Range(6, 5) yields 6 to 10. These ST fields named PID-6 to PID-10 come before
            // Patient Address, which is added next so that it sits at PID-11.
            profile.Segments["PID"].FieldReferences.AddRange(Enumerable.Range(6, 5).Select(i => new FieldLink { Name = "PID-" + i, DataType = "ST" }));
            profile.Segments["PID"].FieldReferences.Add(new FieldLink { Name = "Patient Address", DataType = "XAD" });
            string profilePath = Path.Combine(root, "address.cxp");
            // The profile is saved as a package file for -cp to load.
            using (var stream = File.Create(profilePath))
            {
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(profile, stream);
            }
            try
            {
                Almevan.Cloak.Console.Program.Main(new[] { source, "-cp", profilePath, "-r", Path.Combine(root, "result.txt"), "-rt", "NoSplit" });

                // For each PID, the first component of field 11, the street address.
                string[] streets = File.ReadAllText(Path.Combine(root, "result.txt")).Split('\r').Where(s => s.StartsWith("PID")).Select(s => s.Split('|')[11].Split('^')[0]).ToArray();
                Assert.Equal(2, streets.Length);
                // The plain street becomes one whole street, a number then a space then text, with
                // no sub-component separator.
                Assert.Matches("^[0-9]+ [^&]+$", streets[0]);
                Assert.NotEqual("12 ELM STREET", streets[0]);
                // The street given as three sub-components keeps three. The street name is
                // generated anew, and the first part must equal the dwelling number, a space and
                // the street name. For example, number 34 and name OAK ROAD give 34 OAK ROAD.
                string[] parts = streets[1].Split('&');
                Assert.Equal(3, parts.Length);
                Assert.NotEqual("ELM STREET", parts[1]);
                Assert.Equal(parts[2] + " " + parts[1], parts[0]);
            }
            finally
            {
                // The console's context lives as long as the process: the next run in this one is without -cp.
                Almevan.Cloak.Console.Context.Instance.ReferenceSpecificationDefinitionPath = null;
                Directory.Delete(root, true);
            }
        }
    }
}
