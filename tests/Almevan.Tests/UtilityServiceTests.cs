/*
 * Each test drives the Workgroup work area, shown inside a plain Form against its own
 * LibraryServer, and checks what reaches the server: a feedback message, an error report and the
 * tips dialog's acknowledgements. Server and form are both in using blocks, so they are disposed
 * even when an assertion fails. The dialog tests find controls by name through DialogSteps, wrap
 * the work in a DialogWatcher whose filter admits the main form and the expected dialog type, and
 * expect its Closed list to be empty. The error test instead polls a log file in the server's data
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Workgroup.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The jobs that reach the utility service (the library server stand-in on http://localhost/): Help > Send feedback and
    /// the "did you know" tips, from the Workgroup's work area.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class UtilityServiceTests
    {
        [Fact]
        public void HelpSendFeedback_IsReceivedByTheServer()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                ServerLibraryTests.ShowWorkgroup(main, server);
                using (var watcher = new DialogWatcher(p => p == main || p is SendFeedback))
                {
                    // Searches the menu items of every MenuStrip on the form, and Single fails the
                    // test if no item, or more than one item, has this name.
                    ToolStripItem item = DialogWatcher.Descendants(main).OfType<MenuStrip>().SelectMany(p => DialogWatcher.MenuItems(p.Items)).Single(p => p.Name == "mnuMenuHelpSendFeedback");
                    DialogSteps.Run<SendFeedback>(item.PerformClick,
                        dialog =>
                        {
                            DialogSteps.Type(dialog, "txtMessage", "Please add a dark theme.");
                            DialogSteps.Click(dialog, "btnSend");
                            return true;
                        });

                    Assert.Empty(watcher.Closed);
                    // Single requires the server to have received exactly one outgoing message,
                    // and that message must contain the typed text.
                    Assert.Contains("Please add a dark theme.", server.Outbox.Single());
                }
            }
        }

        /// <summary>
        /// An error a program reports (as its unhandled-exception handlers do) reaches the utility service's error log, once
        /// the program's start has handed the reports on to the adapter.
        /// </summary>
        [Fact]
        public void ErrorReport_OfAProgramStarted_IsLoggedByTheServer()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
                ServerLibraryTests.ShowWorkgroup(main, server);

                Almevan.Shared.Util.ErrorUtil.SendErrorToServer(new InvalidOperationException("The profile could not be drawn."));

                string log = Path.Combine(server.DataFolder, "errors.log");
                // The log is written outside the test's thread, so the loop checks every 100 ms,
                // for up to 20 seconds, for a log that exists and holds the message. On a timeout
                // the assertion below reads the file again and fails there.
                for (DateTime end = DateTime.Now.AddSeconds(20); !(File.Exists(log) && File.ReadAllText(log).Contains("The profile could not be drawn.")) && DateTime.Now < end;)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Contains("The profile could not be drawn.", File.ReadAllText(log));
            }
        }

        [Fact]
        public void DidYouKnow_ServesTheTipsInTurn_AndAcknowledgesThem()
        {
            using (var server = new LibraryServer())
            using (var main = new Form())
            {
                // Written before the work area is shown. Tip 8 is disabled, so only tips 7 and 9
                // are expected, numbered "1 / 2" and "2 / 2".
                File.WriteAllText(Path.Combine(server.DataFolder, "tips.xml"),
                    "<Tips><Tip Id=\"7\" Title=\"Shortcuts\" Description=\"Drop a file with Ctrl.\" Enabled=\"True\" />" +
                    "<Tip Id=\"8\" Title=\"Hidden\" Enabled=\"False\" />" +
                    "<Tip Id=\"9\" Title=\"Versions\" Description=\"Every save keeps a version.\" Enabled=\"True\" /></Tips>");
                DocumentLibraryAndInterfaceViewControlPresenter presenter = ServerLibraryTests.ShowWorkgroup(main, server);
                using (var watcher = new DialogWatcher(p => p == main || p is DidYouKnow))
                {
                    // As the program's start does: the tip is asked for in the background and shown; Next, then OK.
                    string[] shown = new string[2];
                    // Invokes PresenterBase's non-public, parameterless ShowDidYouKnow by
                    // reflection. Passing Type.EmptyTypes selects the overload without parameters.
                    DialogSteps.Run<DidYouKnow>(() => typeof(PresenterBase).GetMethod("ShowDidYouKnow", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(presenter, null),
                        dialog =>
                        {
                            // The first step reads the title and index before clicking Next. The
                            // second step reads them again for the next tip and then clicks OK.
                            shown[0] = DialogSteps.Get<Label>(dialog, "lblTitle").Text + " " + DialogSteps.Get<Label>(dialog, "lblIndex").Text;
                            DialogSteps.Click(dialog, "btnNext");
                            return true;
                        },
                        dialog =>
                        {
                            shown[1] = DialogSteps.Get<Label>(dialog, "lblTitle").Text + " " + DialogSteps.Get<Label>(dialog, "lblIndex").Text;
                            DialogSteps.Click(dialog, "btnOk");
                            return true;
                        });

                    Assert.Empty(watcher.Closed);
                    Assert.Equal(new[] { "Shortcuts 1 / 2", "Versions 2 / 2" }, shown);
                    // Each acknowledgement line is split on tabs, and its third field must be the
                    // tip id, in the order 7 then 9.
                    Assert.Equal(new[] { "7", "9" }, File.ReadAllLines(Path.Combine(server.DataFolder, "tips-acknowledged.log")).Select(p => p.Split('\t')[2]));
                }
            }
        }
    }
}
