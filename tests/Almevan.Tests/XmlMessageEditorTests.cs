using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
            + "<xs:complexType name=\"OrderType\"><xs:sequence><xs:element name=\"item\" maxOccurs=\"unbounded\"><xs:complexType><xs:simpleContent><xs:extension base=\"xs:string\">"
            + "<xs:attribute name=\"code\" type=\"xs:string\" use=\"required\"/></xs:extension></xs:simpleContent></xs:complexType></xs:element></xs:sequence>"
            + "<xs:attribute name=\"id\" type=\"xs:ID\" use=\"required\"/></xs:complexType></xs:schema>";

        [Fact]
        public void MessageEditor_ProfilePickedAndReplaceAll_ReportsTheMissingAttributesAndHandsOnTheReplacedValue()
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
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is MessageFindReplace || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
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
                // The order lacks its id, the item (simple content) its code.
                Assert.Equal(2, validation.MessageValidation.Entries.Count);
                Assert.Contains("'id'", validation.MessageValidation.Entries[0].Error.Message);
                Assert.Contains("'code'", validation.MessageValidation.Entries[1].Error.Message);
                Assert.Equal("order.cxpx", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblSpecificationName").Text);

                // Find & Replace from the message list's context menu: "pen" replaced by "ink" everywhere; closing hands the message on.
                ReplaceAll(dialog, "pen", "ink");
                IMessage edited = null;
                presenter.Closed += (sender, e) => edited = (IMessage)e.Object;
                dialog.Close();

                Assert.Equal("ink", edited.GetValue("/*/*"));
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MessageEditor_OpenedFromTheMenu_OpensAMessageFileAndSavesTheReplacedValueToIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmleditor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string messagePath = Path.Combine(folder, "order.xml");
            File.WriteAllText(messagePath, "<order xmlns=\"urn:hl7-org:v3\"><item>pen</item></order>");

            var form = new Form();
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is MessageFindReplace || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Workgroup's menu "XML message editor" opens the editor empty; FILE > Open... with the message picked.
                NavigationManager.Instance.ShowMessageEditor(form, true, true);
                Form dialog = form.OwnedForms.Single();
                ToolStripMenuItem file = DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(p => p.Name == "mnuMenuFile");
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(folder, "order.xml", ref ticks);
                    timer.Start();
                    file.DropDownItems["mnuMenuFileOpen"].PerformClick();
                }

                // "pen" replaced by "ink", then FILE > Save writes the message back to its file.
                ReplaceAll(dialog, "pen", "ink");
                file.DropDownItems["mnuMenuFileSave"].PerformClick();
                dialog.Close();

                Assert.Equal("ink", XmlMessageReader.ReadMessageFromPath(messagePath).GetValue("/*/*"));
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Find &amp; Replace from the message list's context menu: every value holding the text replaced.
        /// </summary>
        private static void ReplaceAll(Form dialog, string find, string replace)
        {
            MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();
            var actions = new MessageListActionsNeededEventArgs(new System.Collections.Generic.List<MessageElement>());
            typeof(MessageListControl).GetMethod("OnActions_Needed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messageList, new object[] { messageList, actions });
            actions.Actions.Single(p => p.DisplayName == "Find & Replace").PerformAction();
            MessageFindReplace findReplace = Application.OpenForms.OfType<MessageFindReplace>().Single();
            DialogWatcher.Descendants(findReplace).OfType<TextBox>().Single(p => p.Name == "txtFind").Text = find;
            DialogWatcher.Descendants(findReplace).OfType<TextBox>().Single(p => p.Name == "txtReplace").Text = replace;
            DialogWatcher.Descendants(findReplace).OfType<Button>().Single(p => p.Name == "btnReplaceAll").PerformClick();
            findReplace.Close();
        }
    }
}
