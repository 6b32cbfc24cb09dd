/*
 * Drives the HL7 message editor through its real forms on the test thread. Most tests write a
 * temporary .hl7 file, open the editor through NavigationManager, load the file into its
 * presenter, and then act as a user would. They do this by invoking protected handlers such as
 * OnClick, OnMouseUp and OnLinkClicked by reflection, then pumping the message loop with PumpUntil
 * until the text or state they expect appears. A DialogWatcher built with the forms each test
 * expects is checked through its Closed list at the end. Forms and files are removed in finally
 * blocks. One test runs a small MLLP peer on a loopback TcpListener in a background thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Telerik.WinControls.UI;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Button = System.Windows.Forms.Button;
using CxTreeNode = Almevan.Shared.UI.CxTreeNode;
using CxTreeView = Almevan.Shared.UI.CxTreeView;
using Message = Almevan.Shared.HL7.Message.Message;
using OpenSaveLibraryItem = Almevan.Shared.UI.OpenSaveLibraryItem;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// The HL7 message editor: a library profile picked shows the messages' structure and validates them, an edited
    /// message is sent to an MLLP peer; messages of trigger events inserted, a field edited from the structure; a data
    /// filter added on a selected value.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class HL7MessageEditorTests
    {
        /// <summary>
        /// The file holds two ADT^A01 messages; the second leaves PID-3 empty, which is what the
        /// validation is expected to report.
        /// </summary>
        [Fact]
        public void LibraryProfilePicked_ShowsTheStructureAndValidates_EditedMessageSentArrivesAtTheMllpPeer()
        {
            // A unique name in the temp folder keeps separate runs from sharing a file. Segments
            // end with \r and messages with \r\n.
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123||Doe^John\r\n"
                + "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120100||ADT^A01|MSG0002|P|2.5\rPID|1||||Roe^Jane\r\n");
            var library = new ProfileLibrary();
            // Port 0 lets the system choose a free port; the connection below reads it back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            // As a background thread, the peer does not keep the process alive; it runs until
            // listener.Stop in finally makes AcceptTcpClient throw.
            new Thread(() => ReceiveAndAcknowledge(listener, received)) { IsBackground = true }.Start();
            // The network connection the user saved: the peer on this machine.
            var connection = new NetworkConnection("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 10) { Id = Guid.NewGuid().ToString(), Name = "Peer" };
            ApplicationContext.Instance.CommonSettings.NetworkConnections.Add(connection);
            // The option is saved here and turned off for this test; finally puts the saved value
            // back.
            bool useReferenceSpecification = Context.Instance.UseReferenceSpecification;
            Context.Instance.UseReferenceSpecification = false;
            // The library's profiles as Workgroup's Program registers them: a profile node is tagged SpecificationTreeTag.
            Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
            Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
            var forms = new List<Form>();
            try
            {
                // The watcher is given the editor and sender forms (added to forms as they open)
                // and the library dialog, the forms this test opens itself.
                using (var dialogs = new DialogWatcher(form => forms.Contains(form) || form is OpenSaveLibraryItem))
                {
                    // The editor form is found among the open forms by its MessageEditorControl;
                    // Single fails if none, or more than one, is open.
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    Assert.Equal("HL7 Message Editor", forms[0].Text);
                    // The editable message text is the RichTextBox inside LogMessageListControl,
                    // the control the later edits and checks use.
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();

                    // Open the file; the user changes the patient's name in the text.
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    // Loading may finish through work posted back to this thread, so the loop is
                    // pumped until the first message's name appears.
                    PumpUntil(() => text.Text.Contains("Doe^John"));

                    // Profile...: the library's profile picked in the library dialog.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (sender, e) => AnswerLibraryDialog("adt.cxp");
                        timer.Start();
                        Click(DialogWatcher.Descendants(forms[0]).Single(b => b.Name == "btnChangeProfile"));
                    }
                    // The profile box shows the picked document by its library path.
                    Assert.Equal("Profiles/adt.cxp", DialogWatcher.Descendants(forms[0]).Single(t => t.Name == "txtProfile").Text);
                    // The structure: each message with its segments; the validation: the second message lacks PID-3.
                    MessageStructureControl structure = DialogWatcher.Descendants(forms[0]).OfType<MessageStructureControl>().Single();
                    // There is one root node per message in the file, and each lists its segments
                    // in order.
                    Assert.Equal(2, structure.RootNodes.Count);
                    Assert.Equal(new[] { "MSH", "PID" }, structure.RootNodes[0].Nodes.Cast<BaseEditorNode>().Select(n => n.Name));
                    // Its Show list: content, empty, optional and required elements.
                    Assert.Equal(new[] { "Show Content", "Show Empty", "Show Optional", "Show Required" }, DialogWatcher.Descendants(structure).OfType<RadCheckedDropDownList>().Single().Items.Select(i => i.Text));
                    // Assert.Single means the second message's empty PID-3 must be the only
                    // validation error across both messages.
                    HL7MessageValidationError error = Assert.Single(DialogWatcher.Descendants(forms[0]).OfType<MessageValidationControl>().Single().MessageValidation.Errors);
                    Assert.Equal("MSG0002", error.MessageControlId);
                    Assert.Equal("PID.3", error.Position);

                    // DoEvents lets the editor handle the text change before the menu is opened.
                    text.Text = text.Text.Replace("Doe^John", "Roe^Jane");
                    Application.DoEvents();

                    // Right click in the message: Send message opens the sender with it.
                    text.Select(text.Text.IndexOf("PID"), 0);
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    // The menu is read from the list control's private _ctxMenuActions field,
                    // because it is not exposed otherwise.
                    var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single());
                    ToolStripItem send = actions.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Send"));
                    // The menu must also offer Add Data Filter To Selection exactly once.
                    Assert.Single(actions.Items.Cast<ToolStripItem>(), i => i.Text == "Add Data Filter To Selection");
                    // The menu is closed before Send is performed, so that it does not stay open
                    // over the sender form.
                    actions.Close();
                    send.PerformClick();
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<HL7MessageSenderControl>().Any()));

                    // The sender: pick the peer, wait for its response, send all; the form stays open until the acknowledgement is shown.
                    HL7MessageSenderControl sender = DialogWatcher.Descendants(forms[1]).OfType<HL7MessageSenderControl>().Single();
                    // The combo box's values are connection ids, so the peer is picked by
                    // connection.Id.
                    DialogWatcher.Descendants(sender).OfType<ComboBox>().Single(c => c.Name == "cboNetworkConnection").SelectedValue = connection.Id;
                    DialogWatcher.Descendants(sender).OfType<CheckBox>().Single(c => c.Name == "ckWaitForResponse").Checked = true;
                    DialogWatcher.Descendants(sender).OfType<Button>().Single(b => b.Name == "btnSendAll").PerformClick();
                    // The send entry's Callback carries the comparison entry; Message2 is set when
                    // the peer's response arrives, and the test pumps until then.
                    HL7MessageComparisonEntry entry = sender.HL7MessageSender.MessageSenderEntries.Single().Callback as HL7MessageComparisonEntry;
                    PumpUntil(() => entry.Message2 != null);

                    Assert.Empty(dialogs.Closed);
                    // The peer received only the message at the caret, now carrying the edited
                    // name.
                    Assert.Single(received);
                    Assert.Contains("PID|1||123||Roe^Jane", received[0]);
                    // The response is the peer's fixed acknowledgement, whose MSA always gives AA
                    // and control id 1.
                    Assert.Contains("MSA|AA|1", HL7MessageWriter.WriteHL7Message(entry.Message2));
                }
            }
            finally
            {
                // The forms are disposed first; stopping the listener then ends the peer thread
                // through its caught exception.
                forms.ForEach(f => f.Dispose());
                ApplicationContext.Instance.CommonSettings.NetworkConnections.Remove(connection);
                Context.Instance.UseReferenceSpecification = useReferenceSpecification;
                library.Dispose();
                listener.Stop();
                File.Delete(file);
            }
        }

        /// <summary>
        /// Checks that typing at the end of one message, then editing the next, leaves the text
        /// parsed as two separate messages.
        /// </summary>
        [Fact]
        public void FieldTypedAtTheEndOfAMessage_ThenTheNextMessageEdited_KeepsBothMessages()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            // For i = 0 and 1, this gives control ids MSG0000 and MSG0001 and PID-3 values 120 and
            // 121.
            File.WriteAllText(file, string.Concat(new[] { "Doe^John", "Roe^Jane" }.Select((name, i) => "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG000" + i + "|P|2.5\rPID|1||12" + i + "||" + name + "\r\n")));
            var forms = new List<Form>();
            try
            {
                using (var library = new ProfileLibrary())
                using (var dialogs = new DialogWatcher(form => forms.Contains(form)))
                {
                    // The library's profile becomes the reference profile; this test does not
                    // restore the option afterwards.
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = library.Document.Id;
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Roe^Jane"));

                    // A field typed at the end of the first message, then the name of the second message changed.
                    text.Select(text.Text.IndexOf("Doe^John") + "Doe^John".Length, 0);
                    text.SelectedText = "|X";
                    // IndexOf finds the second message's family name, and its three letters are
                    // replaced.
                    text.Select(text.Text.IndexOf("Roe"), 3);
                    text.SelectedText = "Poe";
                    Application.DoEvents();

                    // The messages are read from the editor's model rather than the text, to show
                    // that the edit split nothing and merged nothing.
                    List<string> messages = DialogWatcher.Descendants(forms[0]).OfType<MessageEditorControl>().Single().MessageEditor.LogReferenceSelection.Messages.Select(m => HL7MessageWriter.WriteHL7Message(m)).ToList();
                    Assert.Equal(2, messages.Count);
                    Assert.StartsWith("MSH|", messages[0]);
                    Assert.Contains("PID|1||120||Doe^John|X", messages[0]);
                    Assert.StartsWith("MSH|", messages[1]);
                    Assert.Contains("PID|1||121||Poe^Jane", messages[1]);
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                File.Delete(file);
            }
        }

        [Fact]
        public void MessagesOfTriggerEventsInserted_AndAFieldEditedFromTheStructure_KeepTheirValues()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            // One ADT^A01 message; its PID-3 holds components (123^^^H), and the test checks that
            // its values survive the inserts.
            File.WriteAllText(file, "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||123^^^H||Doe^John\r\n");
            var forms = new List<Form>();
            try
            {
                using (var library = new ProfileLibrary())
                using (var dialogs = new DialogWatcher(form => forms.Contains(form) || form is SelectMessage || form is HL7ContentEditor))
                {
                    // The reference profile of the library, as the options keep it.
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = library.Document.Id;
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Doe^John"));

                    // Right click in the message: Insert Message > Insert Message Before, the trigger event A04 chosen.
                    text.Select(text.Text.IndexOf("PID"), 0);
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    var actions = (ContextMenuStrip)typeof(LogMessageListControl).GetField("_ctxMenuActions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single());
                    actions.Close();
                    // This inserts an ADT^A04 before the only message, which becomes the second
                    // root node.
                    ChooseTriggerEvent(DialogWatcher.MenuItems(actions.Items).Single(i => i.Text == "Insert Message Before"), "A04");

                    // In the structure, the menu of the second message: Insert Message > Insert Message After, A01 chosen.
                    CxTreeView tree = DialogWatcher.Descendants(DialogWatcher.Descendants(forms[0]).OfType<MessageStructureControl>().Single()).OfType<CxTreeView>().Single();
                    // tree.Nodes[1] is the original message, so Insert After adds an A01 at the
                    // end, giving A04, A01, A01.
                    ChooseTriggerEvent(TreeMenu(tree, tree.Nodes[1]).Single(i => i.Text == "Insert Message After"), "A01");
                    // Splitting on '|' puts MSH-9 at index 8, because the first '|' is MSH-1. For
                    // example, "MSH|^~\&|APP|...||ADT^A01" has "ADT^A01" at [8].
                    Assert.Equal(new[] { "ADT^A04", "ADT^A01", "ADT^A01" }, Message.CreateMessagesFromString(text.Text).Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[8]));

                    // The structure of the first message: MSH > Sending Application, Edit Field, a new value typed.
                    tree.Nodes[0].Expand();
                    // The first segment node under the message is MSH, because MSH opens every
                    // message.
                    RadTreeNode msh = tree.Nodes[0].Nodes.Cast<RadTreeNode>().First(n => ((CxTreeNode)n).BaseNode is EditorSegmentTreeNode);
                    msh.Expand();
                    // The tree shows the nodes' formatted text without its markup.
                    List<string> shown = Flatten(DialogWatcher.Descendants(tree).OfType<TreeView>().Single().Nodes).Select(n => n.Text).ToList();
                    Assert.Contains(shown, t => t.StartsWith("MSH.3 - Sending Application - "));
                    Assert.DoesNotContain(shown, t => t.Contains("<b>"));
                    RadTreeNode sendingApplication = msh.Nodes.Cast<RadTreeNode>().Single(n => ((BaseEditorNode)((CxTreeNode)n).BaseNode).LongName == "Sending Application");
                    // The field editor is looked up only after PerformClick returns, so it is
                    // already open at that point.
                    TreeMenu(tree, sendingApplication).Single(i => i.Text == "Edit Field").PerformClick();
                    HL7ContentEditor editor = Application.OpenForms.OfType<HL7ContentEditor>().Single();
                    DialogWatcher.Descendants(editor).OfType<TextBox>().First().Text = "ADMISSIONS";
                    DialogWatcher.Descendants(editor).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    Application.DoEvents();

                    // Index 2 of the split is MSH-3, Sending Application.
                    Assert.Equal("ADMISSIONS", HL7MessageWriter.WriteHL7Message(Message.CreateMessagesFromString(text.Text)[0]).Split('|')[2]);
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                File.Delete(file);
            }
        }

        [Fact]
        public void DataFilterAddedToASelectedValue_Applied_KeepsTheMessagesHoldingIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            // There are three messages, MSG0000 to MSG0002; only MSG0001 has the family name that
            // is filtered on.
            File.WriteAllText(file, string.Concat(new[] { "Doe^John", "Roe^Jane", "Doe^Jim" }.Select((name, i) => "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG000" + i + "|P|2.5\rPID|1||12" + i + "||" + name + "\r\n")));
            var forms = new List<Form>();
            try
            {
                using (var library = new ProfileLibrary())
                using (var dialogs = new DialogWatcher(form => forms.Contains(form)))
                {
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = library.Document.Id;
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Roe^Jane"));

                    // The family name "Roe" of the second message selected in the structure: Add Data Filter To Selection, then the changes applied.
                    CxTreeView tree = DialogWatcher.Descendants(DialogWatcher.Descendants(forms[0]).OfType<MessageStructureControl>().Single()).OfType<CxTreeView>().Single();
                    // The walk starts at the second message's node and expands each level before
                    // searching it, so that its children exist. The segment is matched by Name and
                    // the field and component by LongName.
                    RadTreeNode familyName = new[] { "PID", "Patient Name", "Family Name" }.Aggregate(tree.Nodes[1], (node, name) =>
                    {
                        node.Expand();
                        return node.Nodes.Cast<RadTreeNode>().First(n => ((BaseEditorNode)((CxTreeNode)n).BaseNode).Name == name || ((BaseEditorNode)((CxTreeNode)n).BaseNode).LongName == name);
                    });
                    TreeMenu(tree, familyName).Single(i => i.Text == "Add Data Filter To Selection").PerformClick();
                    // The apply button is looked up within flpMessagesActions, because another
                    // control may share the name pbRefresh; it is clicked only if it is shown.
                    Control apply = DialogWatcher.Descendants(forms[0]).Single(c => c.Name == "pbRefresh" && c.Parent.Name == "flpMessagesActions");
                    if (apply.Visible)
                    {
                        Click(apply);
                    }
                    // The filter has run once no message with the other family name is left in the
                    // text.
                    PumpUntil(() => !text.Text.Contains("Doe"));

                    // Index 9 is MSH-10, the control id, so only the middle message is kept.
                    Assert.Equal(new[] { "MSG0001" }, Message.CreateMessagesFromString(text.Text).Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[9]));
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                File.Delete(file);
            }
        }

        [Fact]
        public void DataFilterAddedInTheGrid_EqualsByDefault_KeepsTheMessagesEqualToTheValueThenTheOthers()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, string.Concat(new[] { "Doe^John", "Roe^Jane", "Doe^Jim" }.Select((name, i) => "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG000" + i + "|P|2.5\rPID|1||12" + i + "||" + name + "\r\n")));
            var forms = new List<Form>();
            try
            {
                using (var library = new ProfileLibrary())
                using (var dialogs = new DialogWatcher(form => forms.Contains(form)))
                {
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = library.Document.Id;
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Roe^Jane"));

                    // The operator column offers the operations the filter handles, each by its text.
                    var grid = DialogWatcher.Descendants(forms[0]).OfType<Almevan.Shared.UI.CxGridView>().Single(g => g.Name == "grdDataFilters");
                    // The combo column's DataSource pairs each operation's display text with its
                    // FilterOperationType.
                    var operations = ((IEnumerable<KeyValuePair<string, FilterOperationType>>)((GridViewComboBoxColumn)grid.Columns["OperationType"]).DataSource).ToList();
                    // The column offers the same operations as HL7MessageFilter.OperationTypes, in
                    // the same order.
                    Assert.Equal(HL7MessageFilter.OperationTypes, operations.Select(o => o.Value).ToArray());
                    Assert.Equal("Equals", operations[0].Key);
                    // A key starting with "Missing resource" would mean an operation lacks its
                    // display text.
                    Assert.DoesNotContain(operations, o => o.Key.StartsWith("Missing resource"));

                    // The Filter tab's Add..., PID-5.1 and the value typed: the operation stays the first, Equals.
                    typeof(Almevan.Shared.UI.CxGridView).GetMethod("OnAddClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty });
                    // Segment PID, field 5, component 1 and the second message's family name. With
                    // no apply step, the filter takes effect as the cells change, and the test
                    // waits for it.
                    grid.Rows[0].Cells["Segment"].Value = "PID";
                    grid.Rows[0].Cells["Field"].Value = "5";
                    grid.Rows[0].Cells["Component"].Value = "1";
                    grid.Rows[0].Cells["Criteria"].Value = "Roe";
                    PumpUntil(() => !text.Text.Contains("Doe"));
                    // A right click in the grid, where the editor offers no entry, shows no empty menu.
                    typeof(Almevan.Shared.UI.CxGridView).GetMethod("ShowCtxActions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Almevan.Shared.UI.Presentation.GridViewSelectionType.Row, "Criteria", grid.Rows[0].DataBoundItem });
                    Assert.False(grid.ContextMenuStrip.Visible);
                    Assert.Equal(new[] { "MSG0001" }, Message.CreateMessagesFromString(text.Text).Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[9]));

                    // Is Not: the others.
                    grid.Rows[0].Cells["IsType"].Value = FilterIsType.IsNot;
                    PumpUntil(() => !text.Text.Contains("Roe"));
                    Assert.Equal(new[] { "MSG0000", "MSG0002" }, Message.CreateMessagesFromString(text.Text).Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[9]));
                    Assert.Empty(dialogs.Closed);
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                File.Delete(file);
            }
        }

        [Fact]
        public void DeIdentifyMessagesWithARulesFile_LeavesNoCopyOfTheMessagesInTheTemporaryFolder()
        {
            string rules = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".cxd");
            // Writes the default 2.5.1 de-identification settings as the rules file the dialog is
            // given.
            Almevan.Shared.Util.XmlUtil.Serialize(rules, Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings.DefaultDeIdentificationSettings_2_5_1.CreateDefaultSettings());
            DeIdentificationFinishedEventArgs result = null;
            try
            {
                using (var library = new ProfileLibrary())
                {
                    // The dialog of the editor's De-identify Messages, on a message; the rules file chosen, OK.
                    DeIdentificationProcessControlPresenter presenter = NavigationManager.Instance.ShowDeIdentificationProcess(null);
                    // Closed hands over the finished arguments, which include the result files.
                    presenter.Closed += (sender, e) => result = e;
                    // The dialog is given one message together with the library's profile.
                    presenter.DisplayData(new List<Message> { Message.CreateMessageFromString("MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG0001|P|2.5\rPID|1||120||Doe^John\r") },
                        Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util.GetSpecificationDefinition(library.Document.Id));
                    DeIdentificationProcessControl process = Application.OpenForms.Cast<Form>().SelectMany(DialogWatcher.Descendants).OfType<DeIdentificationProcessControl>().Single(c => c.Visible);
                    process.DeIdentificationProcess.DeIdentificationSettingsFile = new OpenSaveEntry(rules);
                    DialogWatcher.Descendants(process).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    // This waits for Closed to report the result before the library is disposed.
                    PumpUntil(() => result != null);
                }

                // The result file stays for the editor; the copy of the messages it was made from is gone.
                string resultFile = result.ResultFiles.Single();
                Assert.True(File.Exists(resultFile));
                Assert.False(File.Exists(resultFile.Replace("_DeIdentified", string.Empty)));
            }
            finally
            {
                File.Delete(rules);
                // result stays null if the test failed before the dialog closed, and then there
                // are no result files to delete.
                if (result != null)
                {
                    result.ResultFiles.ForEach(File.Delete);
                }
            }
        }

        [Fact]
        public void DeIdentifyMessagesWithARulesFile_SaysHowManyWereDeIdentified_AndListsThem()
        {
            string file = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(file, string.Concat(new[] { "Doe^John", "Roe^Jane" }.Select((name, i) => "MSH|^~\\&|APP|FAC|RCV|RFAC|20240101120000||ADT^A01|MSG000" + i + "|P|2.5\rPID|1||12" + i + "||" + name + "\r\n")));
            // The rules file sits next to the messages' file, sharing its unique name with the
            // .cxd extension.
            string rules = Path.ChangeExtension(file, ".cxd");
            Almevan.Shared.Util.XmlUtil.Serialize(rules, Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings.DefaultDeIdentificationSettings_2_5_1.CreateDefaultSettings());
            var forms = new List<Form>();
            try
            {
                using (var library = new ProfileLibrary())
                using (var dialogs = new DialogWatcher(form => forms.Contains(form) || DialogWatcher.Descendants(form).OfType<DeIdentificationProcessControl>().Any()))
                {
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = library.Document.Id;
                    MessageEditorControlPresenter presenter = NavigationManager.Instance.ShowMessageEditor(null);
                    forms.Add(Application.OpenForms.Cast<Form>().Single(f => DialogWatcher.Descendants(f).OfType<MessageEditorControl>().Any()));
                    RichTextBox text = DialogWatcher.Descendants(forms[0]).OfType<LogMessageListControl>().Single().Controls.OfType<RichTextBox>().Single();
                    presenter.OpenFile(Almevan.ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file));
                    PumpUntil(() => text.Text.Contains("Roe^Jane"));

                    // De-identify Messages: the rules file chosen in the dialog, OK; the information box says how many.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        // The Tick fills in the dialog only while its settings file is still null,
                        // so a dialog that is already answered is not answered again.
                        timer.Tick += (sender, e) =>
                        {
                            DeIdentificationProcessControl process = Application.OpenForms.Cast<Form>().SelectMany(DialogWatcher.Descendants).OfType<DeIdentificationProcessControl>().FirstOrDefault(c => c.Visible);
                            if (process != null && process.DeIdentificationProcess.DeIdentificationSettingsFile == null)
                            {
                                process.DeIdentificationProcess.DeIdentificationSettingsFile = new OpenSaveEntry(rules);
                                DialogWatcher.Descendants(process).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                            }
                        };
                        timer.Start();
                        LinkLabel link = DialogWatcher.Descendants(forms[0]).OfType<LinkLabel>().Single(l => l.Name == "btnDeIdentifyMessages");
                        // OnLinkClicked is called with the link's first link, as a click on it
                        // would be.
                        typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                        // This waits for both events: a form closed by the watcher (the
                        // information box) and the de-identified messages in the text.
                        PumpUntil(() => dialogs.Closed.Count > 0 && !text.Text.Contains("Roe^Jane"));
                    }

                    // Assert.Single also checks that the information box was the only form the
                    // watcher closed.
                    Assert.StartsWith("De-Identification Finished: De-Identification of message 2 of 2 is sent to message list.", Assert.Single(dialogs.Closed));
                    Assert.Equal(2, Message.CreateMessagesFromString(text.Text).Count);
                    Assert.DoesNotContain("Doe^John", text.Text);
                }
            }
            finally
            {
                forms.ForEach(f => f.Dispose());
                File.Delete(file);
                File.Delete(rules);
            }
        }

        /// <summary>
        /// Clicks a picture-box button (the profile browse button, the apply button).
        /// </summary>
        private static void Click(Control control)
        {
            // OnClick raises the control's Click handlers directly, with no need for the control
            // to be on screen.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Clicks the insert menu item, then double-clicks that trigger event of the ADT messages in the dialog shown.
        /// </summary>
        private static void ChooseTriggerEvent(ToolStripItem insert, string triggerEvent)
        {
            // PerformClick opens the SelectMessage dialog; it is found among the open forms once
            // the click returns.
            insert.PerformClick();
            SelectMessage dialog = Application.OpenForms.OfType<SelectMessage>().Single();
            TreeView triggerEvents = DialogWatcher.Descendants(dialog).OfType<TreeView>().Single();
            // Picks the node under ADT whose text starts with the trigger event; Single fails if
            // no node, or more than one, matches.
            TreeNode node = triggerEvents.Nodes.Cast<TreeNode>().Single(n => n.Text == "ADT").Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(triggerEvent));
            triggerEvents.SelectedNode = node;
            // The double click is the choice itself; DoEvents lets the editor insert the message
            // before the caller checks the text.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(triggerEvents, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// The items (and sub-items) of the structure's menu on that node, as a right click shows them.
        /// </summary>
        private static List<ToolStripItem> TreeMenu(CxTreeView tree, RadTreeNode node)
        {
            // The node is selected first, so the menu that the right button's mouse-up builds
            // applies to it.
            tree.SelectedNode = node;
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            // The menu is closed before its items are read, so it does not stay open over later
            // steps.
            tree.ContextMenuStrip.Close();
            return DialogWatcher.MenuItems(tree.ContextMenuStrip.Items).ToList();
        }

        /// <summary>
        /// Selects the document of that name in the library dialog shown, and clicks OK (Cancel when OK stays disabled).
        /// </summary>
        internal static void AnswerLibraryDialog(string name)
        {
            // This is called on every timer tick, so it does nothing while no library dialog is
            // visible.
            OpenSaveLibraryItem dialog = Application.OpenForms.OfType<OpenSaveLibraryItem>().FirstOrDefault(f => f.Visible);
            if (dialog != null)
            {
                TreeView library = DialogWatcher.Descendants(dialog).OfType<TreeView>().Single(t => t.Name == "trvLibrary");
                // The document is found by its text among every node at every depth of the library
                // tree.
                library.SelectedNode = Flatten(library.Nodes).Single(n => n.Text == name);
                Button ok = DialogWatcher.Descendants(dialog).OfType<Button>().Single(b => b.Name == "btnOk");
                (ok.Enabled ? ok : DialogWatcher.Descendants(dialog).OfType<Button>().Single(b => b.Name == "btnCancel")).PerformClick();
            }
        }

        /// <summary>
        /// Lists each node followed by all its descendants, depth first.
        /// </summary>
        private static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }

        /// <summary>
        /// The MLLP peer: reads each framed message and answers an acknowledgement.
        /// </summary>
        private static void ReceiveAndAcknowledge(TcpListener listener, List<string> received)
        {
            // Reads MLLP frames: a 0x0B start byte, the message, then 0x1C followed by a carriage
            // return. Several frames may come on one connection; when a client closes, the next is
            // accepted.
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var message = new StringBuilder();
                        int b;
                        while ((b = stream.ReadByte()) != -1)
                        {
                            if (b == 0x1C)
                            {
                                // Reads and drops the carriage return that follows 0x1C.
                                stream.ReadByte();
                                // The lock guards adds to the list, which the test thread reads.
                                lock (received)
                                {
                                    // The start byte was appended with the message, so it is
                                    // trimmed off here.
                                    received.Add(message.ToString().TrimStart('\x0B'));
                                }
                                // The same acknowledgement, framed the same way, answers every
                                // message whatever its control id.
                                byte[] ack = Encoding.ASCII.GetBytes("\x0BMSH|^~\\&|RCV|RFAC|APP|FAC|||ACK|1|P|2.5\rMSA|AA|1\r\x1C\r");
                                stream.Write(ack, 0, ack.Length);
                                message.Clear();
                            }
                            else
                            {
                                // Each byte becomes one char, so a character of more than one byte
                                // would be split.
                                message.Append((char)b);
                            }
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // The listener stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Pumps the message loop until the condition holds or 20 seconds pass; the final Assert
        /// checks the condition once more, so a timeout fails the test.
        /// </summary>
        private static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }
    }
}
