using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.Util;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The XML message editor job of the XML module (Workgroup W18), as the library hub opens it behind the licence check.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class XmlMessageEditorTests
    {
        private const string XSD = "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"urn:hl7-org:v3\" targetNamespace=\"urn:hl7-org:v3\" elementFormDefault=\"qualified\">"
            + "<xs:element name=\"order\" type=\"OrderType\"/>"
            + "<xs:complexType name=\"OrderType\"><xs:sequence><xs:element name=\"item\" type=\"xs:string\" maxOccurs=\"unbounded\"/></xs:sequence>"
            + "<xs:attribute name=\"id\" type=\"xs:ID\" use=\"required\"/></xs:complexType></xs:schema>";

        [Fact]
        public void MessageEditor_ProfilePickedForAMessageWithoutItsRequiredAttribute_ReportsTheError()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmleditor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string xsdPath = Path.Combine(folder, "order.xsd");
            string messagePath = Path.Combine(folder, "order.xml");
            File.WriteAllText(xsdPath, XSD);
            File.WriteAllText(messagePath, "<order xmlns=\"urn:hl7-org:v3\"><item>pen</item></order>");
            using (Stream stream = File.Create(Path.Combine(folder, "order.cxpx")))
            {
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(XmlSchemaReader.ReadSpecificationDefinition(xsdPath), stream);
            }

            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Open with > XML message editor on the message, then Profile... with the profile picked.
                MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(form, true, true);
                presenter.OpenFile(new OpenSaveEntry(messagePath), null);
                Form dialog = form.OwnedForms.Single();
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(folder, "order.cxpx", ref ticks);
                    timer.Start();
                    DialogWatcher.Descendants(dialog).OfType<Button>().Single(p => p.Name == "btnBrowseProfile").PerformClick();
                }

                MessageValidationControl validation = DialogWatcher.Descendants(dialog).OfType<MessageValidationControl>().Single();
                MessageValidationEntryModel error = Assert.Single(validation.MessageValidation.Entries);
                Assert.Contains("id", error.Error.Message);
                Assert.Empty(watcher.Closed);
                Assert.Equal("order.cxpx", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblSpecificationName").Text);
            }
            finally
            {
                watcher.Dispose();
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
