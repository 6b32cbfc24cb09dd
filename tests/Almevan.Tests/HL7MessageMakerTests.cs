/*
 * Drives the HL7 message maker form in process: a ProfileLibrary is set as the reference
 * specification through Context.Instance, and the form is opened with
 * NavigationManager.Instance.ShowHL7MessageMaker. A tree node double-click is raised by invoking
 * TreeView's non-public OnNodeMouseDoubleClick through reflection, then Application.DoEvents pumps
 * the message queue before presenter.Messages is read. The made messages are turned back into text
 * with HL7MessageWriter, and each test checks that DialogWatcher.Closed stays empty. Each test
 * disposes the form in finally, because the next test in the collection finds its form with
 * Single() on Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The HL7 message maker makes a message from a trigger event, or the messages of a message flow, of the reference profile.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class HL7MessageMakerTests
    {
        [Fact]
        public void DoubleClickedTriggerEvent_MakesAMessageOfThatType()
        {
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageMaker))
            {
                // The reference specification id must be set before the maker opens, because the
                // form is created inside ShowHL7MessageMaker.
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageMakerPresenter presenter = NavigationManager.Instance.ShowHL7MessageMaker(null, new HL7MessageMakerModel());
                HL7MessageMaker form = Application.OpenForms.OfType<HL7MessageMaker>().Single();
                try
                {
                    // The trigger event list is a two-level tree: message type nodes such as ADT,
                    // each holding event nodes whose text starts with the event code.
                    TreeView triggerEvents = DialogWatcher.Descendants(form).OfType<TriggerEventListControl>().Single().Controls.OfType<TreeView>().Single();
                    TreeNode a01 = triggerEvents.Nodes.Cast<TreeNode>().Single(n => n.Text == "ADT").Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("A01"));
                    triggerEvents.SelectedNode = a01;
                    // The args carry the node, the left button and a click count of 2, as a real
                    // double-click would. Invoking the protected method raises the node
                    // double-click event on the tree.
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(triggerEvents, new object[] { new TreeNodeMouseClickEventArgs(a01, MouseButtons.Left, 2, 0, 0) });
                    // DoEvents runs the pending window messages, so the form finishes handling the
                    // double-click before presenter.Messages is read.
                    Application.DoEvents();

                    Assert.Empty(dialogs.Closed);
                    string message = HL7MessageWriter.WriteHL7Message(presenter.Messages.Single());
                    // Splitting on '|' puts MSH-9 at index 8, because MSH-1 is the separator
                    // itself. For example, MSH, ^~\&, ADT, HOSP, LAB, HOSP, the timestamp, an
                    // empty field, then ADT^A01.
                    Assert.Equal("ADT^A01", message.Split('|')[8]);
                    // The PID segment must follow a \r segment separator in the written message.
                    Assert.Contains("\rPID|", message);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void DoubleClickedMessageFlow_MakesAMessageOfEachOfItsTypesInOrder()
        {
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageMaker))
            {
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageMakerPresenter presenter = NavigationManager.Instance.ShowHL7MessageMaker(null, new HL7MessageMakerModel());
                HL7MessageMaker form = Application.OpenForms.OfType<HL7MessageMaker>().Single();
                try
                {
                    // The flows panel lists the profile's flow; the user double-clicks it.
                    TreeView flows = DialogWatcher.Descendants(DialogWatcher.Descendants(form).OfType<MessageFlowsControl>().Single()).OfType<TreeView>().Single();
                    // Single() also checks that the profile lists exactly one flow.
                    TreeNode flow = flows.Nodes.Cast<TreeNode>().Single();
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(flows, new object[] { new TreeNodeMouseClickEventArgs(flow, MouseButtons.Left, 2, 0, 0) });
                    Application.DoEvents();

                    Assert.Empty(dialogs.Closed);
                    // The flow must yield an A04 message and then an A01 message, in that order in
                    // presenter.Messages.
                    Assert.Equal(new[] { "ADT^A04", "ADT^A01" }, presenter.Messages.Select(m => HL7MessageWriter.WriteHL7Message(m).Split('|')[8]));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Two made messages saved with File > Save results..., one per file, into a folder of the library (Workgroup's
        /// library save dialog): each file, the last one too (imported while the writer still holds it), is a document of library.cxl
        /// holding its message.
        /// </summary>
        [Fact]
        public void SaveResultsIntoALibraryFolder_TheFileArrivesInTheLibrary()
        {
            // Workgroup (whose HL7 Messaging menu opens the maker), its local library open: Save shows the library's dialog.
            string folder = Path.Combine(Path.GetTempPath(), "maker_" + Guid.NewGuid().ToString("N"));
            // The folder is both where the library is set up and where the saved documents are
            // exported to be read back. It is deleted in finally.
            Directory.CreateDirectory(folder);
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, folder);
            // Access to the reference library is turned on in the app settings before the maker
            // opens.
            Almevan.Shared.ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            using (var library = new ProfileLibrary())
            using (var dialogs = new DialogWatcher(form => form is HL7MessageMaker || form is Almevan.Shared.UI.SplittedResultsFile || form is Almevan.Shared.UI.OpenSaveLibraryItem))
            {
                Context.Instance.ReferenceSpecificationId = library.Document.Id;
                HL7MessageMakerPresenter presenter = NavigationManager.Instance.ShowHL7MessageMaker(null, new HL7MessageMakerModel());
                HL7MessageMaker form = Application.OpenForms.OfType<HL7MessageMaker>().Single();
                try
                {
                    TreeView triggerEvents = DialogWatcher.Descendants(form).OfType<TriggerEventListControl>().Single().Controls.OfType<TreeView>().Single();
                    TreeNode a01 = triggerEvents.Nodes.Cast<TreeNode>().Single(n => n.Text == "ADT").Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("A01"));
                    triggerEvents.SelectedNode = a01;
                    // Two double-clicks on A01 make two messages, so splitting by a count of 1
                    // must give two files.
                    for (int made = 0; made < 2; made++)
                    {
                        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(triggerEvents, new object[] { new TreeNodeMouseClickEventArgs(a01, MouseButtons.Left, 2, 0, 0) });
                        Application.DoEvents();
                    }

                    // File > Save results..., Message Count (the other choices cleared, its count enabled), 1, Save, the Profiles
                    // folder of the library, made.seg, OK.
                    bool[] afterClick = null;
                    // The Save results item is looked up by its text among the main menu's items.
                    ToolStripItem saveResults = DialogWatcher.MenuItems(form.MainMenuStrip.Items).Single(p => p.Text == "Save results...");
                    // The options callback returns false while SplittedResultsFileData is still
                    // null, and true once it has filled the dialog. The library dialog's callback
                    // then picks the folder and name.
                    DialogSteps.Run<Almevan.Shared.UI.OpenSaveLibraryItem>(() => DialogSteps.Run<Almevan.Shared.UI.SplittedResultsFile>(saveResults.PerformClick, options =>
                    {
                        if (options.SplittedResultsFileData == null)
                        {
                            return false;
                        }
                        DialogSteps.Get<RadioButton>(options, "rbMessageCount").PerformClick();
                        // These two values are read right after clicking Message Count: rbNoSplit
                        // must be unchecked and the count box enabled. This is checked as {false,
                        // true} once both dialogs have closed.
                        afterClick = new[] { DialogSteps.Get<RadioButton>(options, "rbNoSplit").Checked, DialogSteps.Get<TextBox>(options, "txtMessageCount").Enabled };
                        DialogSteps.Get<TextBox>(options, "txtMessageCount").Text = "1";
                        // BeginInvoke posts the click to the dialog's own message loop, so it runs
                        // after this callback has returned and not inside it. The button is found
                        // by its AccessibleName.
                        options.BeginInvoke((Action)DialogWatcher.Descendants(options).OfType<Button>().First(b => b.AccessibleName == "btnSave").PerformClick);
                        return true;
                    }), save =>
                    {
                        TreeView folders = DialogWatcher.Descendants(save).OfType<TreeView>().First();
                        // The Profiles node is searched for in the library dialog's folder tree.
                        folders.SelectedNode = DocumentLibraryTests.Find(folders.Nodes, "Profiles");
                        DialogWatcher.Descendants(save).OfType<Almevan.Shared.UI.CxValidationTextBox>().Single().Text = "made.seg";
                        // As with Save, OK is clicked through BeginInvoke so the callback returns
                        // first.
                        save.BeginInvoke((Action)DialogSteps.Get<Button>(save, "btnOk").PerformClick);
                        return true;
                    });

                    Assert.Equal(new[] { false, true }, afterClick);
                    Assert.Empty(dialogs.Closed);
                    // The library is loaded again from LocalLibraryPath, so the assertions see
                    // what was written to disk.
                    Library saved = DocumentLibraryTests.LoadLibrary(Adapter.Instance.LocalLibraryPath);
                    LibraryDocument[] documents = saved.GetFolder("Profiles", true).LibraryDocuments.Where(p => p.Name.StartsWith("made")).OrderBy(p => p.Name).ToArray();
                    // The name made.seg is numbered per file, giving made_1.seg and made_2.seg.
                    // Ordering by name puts them in the order they were saved.
                    Assert.Equal(new[] { "made_1.seg", "made_2.seg" }, documents.Select(p => p.Name).ToArray());
                    // Each document is exported to the temporary folder and read as text, and it
                    // must hold the message of the same position. Trailing \r and line breaks are
                    // trimmed on both sides before comparing.
                    Assert.Equal(presenter.Messages.Select(m => HL7MessageWriter.WriteHL7Message(m).TrimEnd('\r')),
                        documents.Select(p => File.ReadAllText(DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(p, folder).LocalFullName).TrimEnd('\r', '\n')));
                }
                finally
                {
                    form.Dispose();
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
