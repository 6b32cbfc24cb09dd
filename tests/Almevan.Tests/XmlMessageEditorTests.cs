/*
 * Drives the XML message editor through its real WinForms dialogs in xUnit tests. Each test writes
 * an order message into a fresh temp folder, and where needed a schema and a profile package built
 * from it, then opens the editor under a shown owner form. It acts on controls found by name or
 * type and checks the saved file, the value handed out on close, or the validation entries. Modal
 * file dialogs are answered by a Forms timer while a click blocks, and private MessageListControl
 * handlers are reached by reflection. EditedMessage bundles the setup and teardown most tests
 * share.
 */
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
    /// The XML message editor job of the XML module (Workgroup), as the library hub opens it behind the licence check.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class XmlMessageEditorTests
    {
        /// <summary>
        /// Declares a root order with a required xs:ID attribute id, holding any number of item
        /// elements with string content and a required code attribute, all in the target namespace.
        /// A message lacking id or code therefore yields the validation errors the tests count.
        /// </summary>
        private const string XSD = "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"urn:hl7-org:v3\" targetNamespace=\"urn:hl7-org:v3\" elementFormDefault=\"qualified\">"
            + "<xs:element name=\"order\" type=\"OrderType\"/>"
            + "<xs:complexType name=\"OrderType\"><xs:sequence><xs:element name=\"item\" maxOccurs=\"unbounded\"><xs:complexType><xs:simpleContent><xs:extension base=\"xs:string\">"
            + "<xs:attribute name=\"code\" type=\"xs:string\" use=\"required\"/></xs:extension></xs:simpleContent></xs:complexType></xs:element></xs:sequence>"
            + "<xs:attribute name=\"id\" type=\"xs:ID\" use=\"required\"/></xs:complexType></xs:schema>";

        [Fact]
        public void MessageEditor_ProfilePickedAndReplaceAll_ReportsTheMissingAttributesAndHandsOnTheReplacedValue()
        {
            // The GUID in "N" format gives each run its own folder, so runs never share files; the
            // finally block deletes it recursively.
            string folder = Path.Combine(Path.GetTempPath(), "xmleditor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string xsdPath = Path.Combine(folder, "order.xsd");
            string messagePath = Path.Combine(folder, "order.xml");
            File.WriteAllText(xsdPath, XSD);
            File.WriteAllText(messagePath, "<order xmlns=\"urn:hl7-org:v3\"><item>pen</item></order>");
            // The .cxpx profile is the XSD read into a specification definition and saved as a
            // package; the using closes the stream before the editor opens the file.
            using (Stream stream = File.Create(Path.Combine(folder, "order.cxpx")))
            {
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(XmlSchemaReader.ReadSpecificationDefinition(xsdPath), stream);
            }

            var form = new Form();
            // The predicate lists the owner, forms it owns, the find/replace window and the common
            // file dialog's form. As the malformed-file test shows, Closed collects the text of
            // other dialogs, so the final Assert.Empty fails if any error box showed.
            var watcher = new DialogWatcher(p => p == form || p.Owner == form || p is MessageFindReplace || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            try
            {
                form.Show();
                // Open with > XML message editor on the message, then Profile... with the profile picked.
                MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(form, true, true);
                presenter.OpenFile(new OpenSaveEntry(messagePath), null);
                // Single() also checks that the editor is the only form the owner holds, so it is
                // the one to search.
                Form dialog = form.OwnedForms.Single();
                // ticks goes by reference to the helper on every tick, so whatever it records
                // survives from one tick to the next.
                int ticks = 0;
                // The timer starts before the click because PerformClick opens a modal file dialog
                // and blocks. The modal loop still pumps messages, so Tick fires and the helper
                // answers with the folder and file name. Disposing the timer afterwards stops
                // further ticks.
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
                // The label shows only the profile's file name, not its full path.
                Assert.Equal("order.cxpx", DialogWatcher.Descendants(dialog).OfType<Label>().Single(p => p.Name == "lblSpecificationName").Text);

                // Find & Replace from the message list's context menu: "pen" replaced by "ink" everywhere; closing hands the message on.
                ReplaceAll(dialog, "pen", "ink");
                IMessage edited = null;
                // Subscribed before Close so the handler sees the event; its Object is the edited
                // message, cast to IMessage.
                presenter.Closed += (sender, e) => edited = (IMessage)e.Object;
                dialog.Close();

                Assert.Equal("ink", edited.GetValue("/*/*"));
                Assert.Empty(watcher.Closed);
            }
            finally
            {
                watcher.Dispose();
                form.Dispose();
                // Deleted last, once the watcher and the forms that used its files are disposed.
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
                // FILE is found by name among the top-level MenuStrip items; its DropDownItems are
                // then indexed by name for Open and Save.
                ToolStripMenuItem file = DialogWatcher.Descendants(dialog).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(p => p.Name == "mnuMenuFile");
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(folder, "order.xml", ref ticks);
                    timer.Start();
                    // Blocks under the modal open dialog until the timer's helper picks order.xml.
                    file.DropDownItems["mnuMenuFileOpen"].PerformClick();
                }

                // "pen" replaced by "ink", then FILE > Save writes the message back to its file.
                ReplaceAll(dialog, "pen", "ink");
                // Save writes to the path the message was opened from, which the next assert reads
                // back from disk.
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

        [Fact]
        public void MessageEditor_DetailTab_AttributeAddedNamedAndSavedThenAllDeleted()
        {
            // false leaves no default profile, so the message opens without validation.
            using (var editor = new EditedMessage(false))
            {
                // The element "item" selected, Message Details: New attribute, named and valued in the grid, FILE > Save.
                Select(editor.Dialog, "item = pen");
                DialogSteps.Get<TabControl>(editor.Dialog, "tabControlDetail").SelectedIndex = 1;
                // The item has no attributes yet, so the new one is row 0 of the grid.
                DialogSteps.Click(editor.Dialog, "btnNewAttribute");
                DataGridView attributes = DialogSteps.Get<DataGridView>(editor.Dialog, "grdAttributes");
                attributes.Rows[0].Cells["colName"].Value = "code";
                attributes.Rows[0].Cells["colValue"].Value = "P1";
                editor.Save();
                // Read back from disk: the single element carries a single attribute valued "P1".
                Assert.Equal("P1", XmlMessageReader.ReadMessageFromPath(editor.MessagePath).Elements.Single().Attributes.Single().Value);

                // Delete all attributes, FILE > Save: the element has none.
                DialogSteps.Click(editor.Dialog, "btnDeleteAllAttributes");
                editor.Save();
                // After Delete all and a second save the element reports no attributes.
                Assert.False(XmlMessageReader.ReadMessageFromPath(editor.MessagePath).Elements.Single().ContainsAttribute);
                Assert.Empty(editor.Dialogs.Closed);
            }
        }

        [Fact]
        public void MessageEditor_RightClickMenu_NewAttributeRefreshesTheValidationAndTheProfileIsSetAsDefault()
        {
            using (var editor = new EditedMessage(false))
            {
                // Profile... with the profile picked: the grid shows the errors in plain text.
                int ticks = 0;
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) => XmlSearchAndFilterTests.AnswerOpenDialog(editor.Folder, "order.cxpx", ref ticks);
                    timer.Start();
                    DialogSteps.Click(editor.Dialog, "btnBrowseProfile");
                }
                MessageValidationControl validation = DialogWatcher.Descendants(editor.Dialog).OfType<MessageValidationControl>().Single();
                // The file carries id, so the only error is the item's missing code, shown in the
                // first row's first cell.
                Assert.Equal("The required attribute 'code' is missing.", DialogWatcher.Descendants(validation).OfType<DataGridView>().Single().Rows[0].Cells[0].FormattedValue);

                // Right-click on "item": Find & Replace reads as written; New attribute, named "code"; Refresh Message Validation.
                ToolStripItem findReplace = RightClick(editor.Dialog, "item = pen", "Find && Replace");
                Assert.Equal("Find & Replace", ((MenuEntry)findReplace.Tag).DisplayName);
                RightClick(editor.Dialog, "item = pen", "New attribute").PerformClick();
                DialogSteps.Get<TabControl>(editor.Dialog, "tabControlDetail").SelectedIndex = 1;
                DialogSteps.Get<DataGridView>(editor.Dialog, "grdAttributes").Rows[0].Cells["colName"].Value = "code";
                // With code now present the refresh leaves no validation entries.
                RightClick(editor.Dialog, "item = pen", "Refresh Message Validation").PerformClick();
                Assert.Empty(validation.MessageValidation.Entries);

                // Set as Default Mesage Profile: the next editor opened validates with it.
                RightClick(editor.Dialog, "item = pen", "Set as Default Mesage Profile").PerformClick();
                // A second editor under the same owner; OwnedForms.Last() below is that new one,
                // and its label shows the profile just made default.
                NavigationManager.Instance.ShowMessageEditor(editor.Owner, true, true);
                Assert.Equal("order.cxpx", DialogWatcher.Descendants(editor.Owner.OwnedForms.Last()).OfType<Label>().Single(p => p.Name == "lblSpecificationName").Text);
                Assert.Empty(editor.Dialogs.Closed);
            }
        }

        [Fact]
        public void MessageEditor_SecondRepeatedElementExpanded_NewAttributeAndOpenRedrawTheTreeKeepingItExpanded()
        {
            using (var editor = new EditedMessage(false))
            {
                // A message whose elements have attributes, its second item expanded and selected: New attribute, FILE > Save.
                string itemsPath = Path.Combine(editor.Folder, "items.xml");
                // This message has no namespace; both items carry a code and a name child, so the
                // second item's subtree can be checked.
                File.WriteAllText(itemsPath, "<order id=\"o1\"><item code=\"A\"><name>pen</name></item><item code=\"B\"><name>ink</name></item></order>");
                // Opening into the same editor replaces the message shown.
                editor.Presenter.OpenFile(new OpenSaveEntry(itemsPath), null);
                TreeView tree = DialogWatcher.Descendants(DialogWatcher.Descendants(editor.Dialog).OfType<MessageListControl>().Single()).OfType<TreeView>().Single();
                // The second "item" node under the root, picked by position since both share the
                // text.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Where(p => p.Text == "item").ElementAt(1);
                tree.SelectedNode.Expand();
                DialogSteps.Get<TabControl>(editor.Dialog, "tabControlDetail").SelectedIndex = 1;
                DialogSteps.Click(editor.Dialog, "btnNewAttribute");
                // Saving redraws the tree, which the checks below run against.
                editor.Save();

                // The list drawn again: the second item still expanded, with its new attribute; then the first file opened.
                TreeNode second = tree.Nodes[0].Nodes.Cast<TreeNode>().Where(p => p.Text == "item").ElementAt(1);
                Assert.True(second.IsExpanded);
                // Attributes are listed first with an "@" prefix, the new one after the existing
                // code, then child elements; the new attribute's value is empty.
                Assert.Equal(new[] { "@code = B", "@NewAttribute = ", "name = ink" }, second.Nodes.Cast<TreeNode>().Select(p => p.Text));
                editor.Presenter.OpenFile(new OpenSaveEntry(editor.MessagePath), null);
                // The root's namespace declaration appears as an attribute node ahead of id.
                Assert.Equal(new[] { "@xmlns = urn:hl7-org:v3", "@id = o1", "item = pen" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(p => p.Text));
                // On disk the added attribute on the second item has an empty value.
                Assert.Equal("", XmlMessageReader.ReadMessageFromPath(itemsPath).Elements[1].Attributes.Single(p => p.Name == "NewAttribute").Value);
                Assert.Empty(editor.Dialogs.Closed);
            }
        }

        [Fact]
        public void MessageEditor_ElementSelectedThenOtherFileOpened_DetailTabShowsNoElement()
        {
            using (var editor = new EditedMessage(false))
            {
                // "item" selected, Message Details, then another file opened: no element shown, its buttons off.
                string otherPath = Path.Combine(editor.Folder, "other.xml");
                // The second file is well-formed, so opening it succeeds and clears the earlier
                // selection.
                File.WriteAllText(otherPath, "<order><item>ink</item></order>");
                Select(editor.Dialog, "item = pen");
                DialogSteps.Get<TabControl>(editor.Dialog, "tabControlDetail").SelectedIndex = 1;
                editor.Presenter.OpenFile(new OpenSaveEntry(otherPath), null);
                // The detail tab no longer names an element, and its New attribute button is
                // disabled.
                Assert.Equal("", DialogSteps.Get<Label>(editor.Dialog, "lblElement").Text);
                Assert.False(DialogSteps.Get<Button>(editor.Dialog, "btnNewAttribute").Enabled);
            }
        }

        [Fact]
        public void MessageEditor_TipAndViewType_ShowTheDefinitionAndOpenTheProfileOnTheType()
        {
            // true sets order.cxpx as the default profile before the editor opens, so the message
            // is validated against it from the start.
            using (var editor = new EditedMessage(true))
            {
                // The tip of "order" (a message read here, from no opened file): its type, occurrences, then its attribute "id".
                MessageListControl messageList = DialogWatcher.Descendants(editor.Dialog).OfType<MessageListControl>().Single();
                // The tip arguments wrap a message read straight from disk, not the one the editor
                // holds.
                var tip = new MessageElementToolTipNeededEventArgs(XmlMessageReader.ReadMessageFromPath(editor.MessagePath));
                // The private handler is invoked by reflection with the list as sender, filling
                // tip.ToolTip.
                typeof(MessageListControl).GetMethod("OnElement_ToolTipNeeded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messageList, new object[] { messageList, tip });
                // Type and occurrences of the element, a blank line, then each attribute with its
                // type and use; "\r\n" is swapped for Environment.NewLine so the text matches the
                // platform's line ending.
                Assert.Equal("Type: OrderType\r\nOccurences: 1..1\r\n\r\n@id\r\nType: xs:ID\r\nUse: Required".Replace("\r\n", Environment.NewLine), tip.ToolTip);

                // "order" selected, Message Details > View type: the profile, read-only, with the item editor on OrderType.
                Select(editor.Dialog, "1 - order");
                DialogSteps.Get<TabControl>(editor.Dialog, "tabControlDetail").SelectedIndex = 1;
                DialogSteps.Click(editor.Dialog, "btnViewType");
                // The item editor is searched across every open form, not only the dialog, since
                // View type opens the profile in a window of its own.
                ItemEditorControl items = Application.OpenForms.Cast<Form>().SelectMany(DialogWatcher.Descendants).OfType<ItemEditorControl>().Single();
                Assert.Equal("OrderType", items.SelectedNodes.Single().Text);
                Assert.Empty(editor.Dialogs.Closed);
            }
        }

        [Fact]
        public void MessageEditor_MalformedFile_SaysWhyAndIsNotListedAsRecent()
        {
            using (var editor = new EditedMessage(false))
            {
                string badPath = Path.Combine(editor.Folder, "bad.xml");
                // The patient element is closed by </order>, so the file is not well-formed.
                File.WriteAllText(badPath, "<order><patient>SMITH</order>");
                editor.Presenter.OpenFile(new OpenSaveEntry(badPath), null);
                // Polls until the watcher has recorded a closed dialog, the error about the bad
                // file.
                DialogWatcher.WaitFor(() => editor.Dialogs.Closed.FirstOrDefault());

                Assert.Contains(badPath, editor.Dialogs.Closed.Single());
                // The error text names both the file path and the element left unclosed.
                Assert.Contains("patient", editor.Dialogs.Closed.Single());
                // The Xml recent-file list skips the file that failed but keeps the good message
                // EditedMessage opened earlier.
                Assert.DoesNotContain(badPath, Almevan.Shared.ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Xml, null));
                Assert.Contains(editor.MessagePath, Almevan.Shared.ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Xml, null));
            }
        }

        /// <summary>
        /// Selects the node of that text in the message list.
        /// </summary>
        private static void Select(Form dialog, string text)
        {
            // The tree inside the message list; the shared Find helper must reach child nodes,
            // since "item = pen" sits under the root.
            TreeView tree = DialogWatcher.Descendants(DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single()).OfType<TreeView>().Single();
            tree.SelectedNode = DocumentLibraryTests.Find(tree.Nodes, text);
        }

        /// <summary>
        /// Right-clicks the node of that text in the message list; gives the item of that text in the menu shown.
        /// </summary>
        private static ToolStripItem RightClick(Form dialog, string text, string item)
        {
            MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();
            TreeView tree = DialogWatcher.Descendants(messageList).OfType<TreeView>().Single();
            // The node's bounds give the click point: 5 px in from the left edge, at half its
            // height, so the handler's hit test lands on it.
            System.Drawing.Rectangle bounds = DocumentLibraryTests.Find(tree.Nodes, text).Bounds;
            // Calls the private mouse handler with the right button, one click and no wheel delta,
            // which fills and shows the context menu.
            typeof(MessageListControl).GetMethod("trvMessages_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(messageList, new object[] { tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 5, bounds.Y + bounds.Height / 2, 0) });
            // The menu is read from its private field so its items can be returned.
            var menu = (ContextMenuStrip)typeof(MessageListControl).GetField("ctxMenuActions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageList);
            // Closed at once so it does not stay open; its items stay readable.
            menu.Close();
            // Matching is on exact Text, so callers pass "&&" where the menu shows "&".
            return menu.Items.Cast<ToolStripItem>().Single(p => p.Text == item);
        }

        /// <summary>
        /// A message file (and its profile beside it) opened in the XML message editor from the program's menu.
        /// </summary>
        private sealed class EditedMessage : IDisposable
        {
            /// <summary>
            /// Writes the schema, a message with id but no item code, and the compiled profile,
            /// then opens the editor on the message. The watcher is created last, after setup.
            /// </summary>
            public EditedMessage(bool defaultProfile)
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, "order.xsd"), XSD);
                File.WriteAllText(MessagePath, "<order xmlns=\"urn:hl7-org:v3\" id=\"o1\"><item>pen</item></order>");
                using (Stream stream = File.Create(Path.Combine(Folder, "order.cxpx")))
                {
                    SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(XmlSchemaReader.ReadSpecificationDefinition(Path.Combine(Folder, "order.xsd")), stream);
                }
                // The profile set as default before (Set as Default Mesage Profile) when asked.
                Almevan.Shared.ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ReferenceSpecificationXmlId, defaultProfile ? Path.Combine(Folder, "order.cxpx") : string.Empty);
                Owner.Show();
                Presenter = NavigationManager.Instance.ShowMessageEditor(Owner, true, true);
                Presenter.OpenFile(new OpenSaveEntry(MessagePath), null);
                Dialog = Owner.OwnedForms.Single();
                // Unlike the other watchers, MessageBox is left out, so message boxes land in
                // Closed. Forms owned one level below the owner's own forms are accepted as well.
                Dialogs = new DialogWatcher(p => !(p is Almevan.Shared.UI.MessageBox) && (p == Owner || p.Owner == Owner || p.Owner != null && p.Owner.Owner == Owner || p.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"));
            }

            /// <summary>
            /// A property initializer, so Folder is set before the constructor body creates the
            /// directory.
            /// </summary>
            public string Folder { get; } = Path.Combine(Path.GetTempPath(), "xmleditor-" + Guid.NewGuid().ToString("N"));
            public string MessagePath => Path.Combine(Folder, "order.xml");
            public Form Owner { get; } = new Form();
            public Form Dialog { get; }
            public MessageEditorControlPresenter Presenter { get; }
            public DialogWatcher Dialogs { get; }

            /// <summary>
            /// FILE > Save.
            /// </summary>
            public void Save()
            {
                ToolStripMenuItem file = DialogWatcher.Descendants(Dialog).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(p => p.Name == "mnuMenuFile");
                file.DropDownItems["mnuMenuFileSave"].PerformClick();
            }

            /// <summary>
            /// Order matters: the watcher stops first, then every form, then the folder whose files
            /// they used.
            /// </summary>
            public void Dispose()
            {
                Dialogs.Dispose();
                DisposeWithOwnedForms(Owner);
                Directory.Delete(Folder, true);
            }

            /// <summary>
            /// Depth first: owned forms go before their owner, so an extra editor opened during a
            /// test, such as the second one in the default-profile test, is disposed too.
            /// </summary>
            private static void DisposeWithOwnedForms(Form form)
            {
                foreach (Form owned in form.OwnedForms)
                {
                    DisposeWithOwnedForms(owned);
                }
                form.Dispose();
            }
        }

        /// <summary>
        /// Find &amp; Replace from the message list's context menu: every value holding the text replaced.
        /// </summary>
        private static void ReplaceAll(Form dialog, string find, string replace)
        {
            MessageListControl messageList = DialogWatcher.Descendants(dialog).OfType<MessageListControl>().Single();
            // An empty element list asks for the actions that apply with nothing selected; the
            // private handler, called by reflection, fills Actions.
            var actions = new MessageListActionsNeededEventArgs(new System.Collections.Generic.List<MessageElement>());
            typeof(MessageListControl).GetMethod("OnActions_Needed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messageList, new object[] { messageList, actions });
            // DisplayName holds the single "&" form, unlike the menu item's Text.
            actions.Actions.Single(p => p.DisplayName == "Find & Replace").PerformAction();
            // The find/replace window is not owned by the dialog, so it is found among all open
            // forms.
            MessageFindReplace findReplace = Application.OpenForms.OfType<MessageFindReplace>().Single();
            DialogWatcher.Descendants(findReplace).OfType<TextBox>().Single(p => p.Name == "txtFind").Text = find;
            DialogWatcher.Descendants(findReplace).OfType<TextBox>().Single(p => p.Name == "txtReplace").Text = replace;
            DialogWatcher.Descendants(findReplace).OfType<Button>().Single(p => p.Name == "btnReplaceAll").PerformClick();
            // Closed after Replace All so later lookups see a single such window.
            findReplace.Close();
        }
    }
}
