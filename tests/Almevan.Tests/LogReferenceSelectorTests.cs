/*
 * Drives the reverse-engineering wizard on screen through its log and reference steps and checks
 * what each step passes on. Both tests write a two-message HL7 log to a temporary file and open a
 * ProfileLibrary. The first drops the log onto the selector's list and picks a profile in the
 * library tree. It then expects the message-filter step to carry that profile's document and HL7
 * version. The second imports the log into the library and adds it back through the library side
 * of Add files. WaitFor pumps window messages while polling for each new step, and Next checks
 * that the button is enabled before clicking it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.ServerAdapter;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using OpenSaveLibraryItem = Almevan.Shared.UI.OpenSaveLibraryItem;

namespace Almevan.Tests
{
    /// <summary>
    /// The log selector as the wizards of the hub show it: the log's files, then the reference profile in the library tree.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class LogReferenceSelectorTests
    {
        /// <summary>
        /// Two version 2.5 ADT messages: each segment ends with a carriage return, and each message
        /// with one more carriage return and a CRLF.
        /// </summary>
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||1001||SMITH^JOHN||19700101|M\r\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A08|2|P|2.5\rPID|1||1002||DOE^JANE||19800101|F\r\r\n";

        [Fact]
        public void ReverseEngineering_LogThenLibraryProfilePickedInTheSelector_ShowsTheMessagesWithThatProfile()
        {
            string logPath = Path.Combine(Path.GetTempPath(), "reverse_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            // The HL7 package type is mapped to SpecificationTreeTag before the wizard is built,
            // so its library tree has a tag type for the HL7 profile.
            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
            using (var library = new ProfileLibrary())
            {
                // The profile typed as the hub's import and LibraryUpdater write it.
                library.Document.Type = DocumentPackageType.HL7;
                // The wizard as the hub opens it ("New specification with reverse engineering").
                var wizard = new Almevan.Conformance.Shared.ReverseEngineering(new ReverseEngineeringPresenter(null));
                // The predicate accepts only the wizard and forms whose type name ends in Icon;
                // the assert on Closed further down expects no other dialog to have been closed.
                using (var dialogs = new DialogWatcher(open => open == wizard || open.GetType().Name.EndsWith("Icon")))
                {
                    try
                    {
                        wizard.Show();
                        // First step: the log dropped on the selector's file list, Next.
                        LogReferenceSelectorControl selector = WaitFor<LogReferenceSelectorControl>(wizard, null);
                        // OnDragDrop is protected, so it is invoked by reflection on the
                        // selector's only ListBox, with a FileDrop data object holding the log
                        // path and Copy as the effect.
                        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DialogWatcher.Descendants(selector).OfType<ListBox>().Single(),
                            new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { logPath }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                        Next(selector);

                        // Second step: the reference profile clicked in the library tree, Next.
                        selector = WaitFor<LogReferenceSelectorControl>(wizard, selector);
                        TreeView tree = DialogWatcher.Descendants(selector).OfType<TreeView>().First();
                        // Only the second tree level is searched, the documents under each
                        // top-level folder node, and exactly one of them must be named adt.cxp.
                        TreeNode profile = tree.Nodes.Cast<TreeNode>().SelectMany(folder => folder.Nodes.Cast<TreeNode>()).Single(node => node.Text == "adt.cxp");
                        tree.SelectedNode = profile;
                        // Besides selecting the node, the protected OnNodeMouseClick is invoked to
                        // raise a single left-button click event on it.
                        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(profile, MouseButtons.Left, 1, 0, 0) });
                        Next(selector);

                        // The messages of the log, to pick from, with the profile picked.
                        LogFilterSelectorControl messages = WaitFor<LogFilterSelectorControl>(wizard, null);
                        // The texts of any closed dialogs are joined into the failure message, so
                        // an unexpected dialog shows up in the test output.
                        Assert.True(dialogs.Closed.Count == 0, string.Join(" | ", dialogs.Closed));
                        Assert.Equal(library.Document.Id, messages.LogFilterSelection.ReferenceLibraryDocument.Id);
                        Assert.Equal("2.5", messages.LogFilterSelection.ReferenceSpecificationDefinition.HL7Version);
                    }
                    finally
                    {
                        wizard.Close();
                        wizard.Dispose();
                        File.Delete(logPath);
                    }
                }
            }
        }

        [Fact]
        public void AddFiles_LibrarySide_OffersALogImportedIntoTheLibrary()
        {
            string logPath = Path.Combine(Path.GetTempPath(), "imported_" + Guid.NewGuid().ToString("N") + ".hl7");
            File.WriteAllText(logPath, LOG);
            // The application code is process-wide state; it is saved here and restored in
            // finally, so later tests see the original value.
            ApplicationCode code = ApplicationContext.Instance.ApplicationCode;
            using (var library = new ProfileLibrary())
            {
                // The log imported into the library's folder as the hub's Import does; Workgroup opens the library side.
                object package;
                // Importing into the profile document's parent folder puts the log next to the
                // profile; the package returned through out is not used.
                DocumentLibraryUtil.Instance.ImportDocument(DocumentLibraryUtil.ReuseOrGetLibrary(), library.Document.Parent, new FileInfo(logPath), true, out package);
                ApplicationContext.Instance.ApplicationCode = ApplicationCode.Workgroup;
                var wizard = new Almevan.Conformance.Shared.ReverseEngineering(new ReverseEngineeringPresenter(null));
                try
                {
                    wizard.Show();
                    LogReferenceSelectorControl selector = WaitFor<LogReferenceSelectorControl>(wizard, null);

                    // Add files...: the library side lists the folder's documents; the log picked, OK.
                    List<string> offered = null;
                    // Run gets the click that opens the dialog and a callback that works on the
                    // OpenSaveLibraryItem dialog once it is shown.
                    DialogSteps.Run<OpenSaveLibraryItem>(() => DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Add files...").PerformClick(), dialog =>
                    {
                        TreeView tree = DialogWatcher.Descendants(dialog).OfType<TreeView>().Single(t => t.Name == "trvLibrary");
                        List<TreeNode> documents = tree.Nodes.Cast<TreeNode>().SelectMany(folder => folder.Nodes.Cast<TreeNode>()).ToList();
                        offered = documents.Select(node => node.Text).ToList();
                        // If the log is not among the offered documents, SelectedNode becomes null
                        // and Cancel is clicked instead of OK, so the dialog still closes and the
                        // asserts below report the failure.
                        tree.SelectedNode = documents.FirstOrDefault(node => node.Text == Path.GetFileName(logPath));
                        DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(b => b.Name == (tree.SelectedNode != null ? "btnOk" : "btnCancel")).PerformClick();
                        return true;
                    });
                    // Across all folders of the library side, exactly one document is expected:
                    // the imported log's file name.
                    Assert.Equal(new[] { Path.GetFileName(logPath) }, offered);
                    // Picking it adds exactly one file to the selector, and its display name ends
                    // with the log's file name.
                    Assert.EndsWith(Path.GetFileName(logPath), Assert.Single(selector.Files.Files).DisplayFullName);
                }
                finally
                {
                    ApplicationContext.Instance.ApplicationCode = code;
                    wizard.Close();
                    wizard.Dispose();
                    File.Delete(logPath);
                }
            }
        }

        /// <summary>
        /// Asserting NextEnabled first makes a step that did not accept its input fail here, not
        /// through a timeout in a later WaitFor.
        /// </summary>
        private static void Next(LogReferenceSelectorControl selector)
        {
            Assert.True(selector.NextEnabled);
            DialogWatcher.Descendants(selector).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Next").PerformClick();
        }

        /// <summary>
        /// Waits for the wizard to show a step's control other than the one given.
        /// </summary>
        private static T WaitFor<T>(Form wizard, T previous) where T : Control
        {
            var watch = Stopwatch.StartNew();
            T control;
            // Polls every 20 ms for up to 20 seconds, and DoEvents lets the wizard handle pending
            // window messages between polls; if no matching control appears, control stays null
            // and the assert fails.
            while ((control = DialogWatcher.Descendants(wizard).OfType<T>().FirstOrDefault(found => found != previous)) == null && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.NotNull(control);
            return control;
        }
    }
}
