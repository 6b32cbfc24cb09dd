/*
 * Runs the library updater on a temporary root holding one folder with an HL7 message and a text
 * file. It then reads the library.cxl file written at the root with XmlSerializer and checks that
 * the folder lists both documents. The root is deleted afterwards in every case.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Xunit;

namespace Almevan.Tests
{
    public class LibraryUpdaterTests
    {
        [Fact]
        public void Main_RebuildsLibraryFileFromTheDocumentsOfTheFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanLibraryUpdater_" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(root, "Interfaces");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ADT.hl7"), "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\r");
            File.WriteAllText(Path.Combine(folder, "Notes.txt"), "Interface notes");
            try
            {
                Almevan.LibraryUpdater.Program.Main(new[] { root });

                Library library;
                using (XmlTextReader reader = new XmlTextReader(Path.Combine(root, "library.cxl")))
                {
                    library = (Library)new XmlSerializer(typeof(Library)).Deserialize(reader);
                }
                LibraryFolder libraryFolder = library.GetFolder("Interfaces");
                Assert.NotNull(libraryFolder);
                // The names are sorted before comparing, so the order in which the updater lists
                // documents does not matter; the text file counts as a document just like the HL7
                // file.
                Assert.Equal(new[] { "ADT.hl7", "Notes.txt" }, libraryFolder.LibraryDocuments.Select(d => d.Name).OrderBy(n => n).ToArray());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
