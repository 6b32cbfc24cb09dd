/*
 * Drives the de-identification control on a shown form: it loads the default settings through the
 * File menu, then opens a one-message log written to a temporary folder. The presenter reports the
 * loaded log back through the thread's synchronization context. The test therefore installs its
 * own context and keeps pumping both the Windows message loop and that context until the preview
 * holds the message. The finally block restores the previous context and the auto-install flag,
 * then deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Cloak.Shared;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// The de-identification preview of a log with names and addresses: the default rules take their
    /// replacement names and addresses from the patient profile workbook.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class DeIdentificationPreviewTests
    {
        [Fact]
        public void OpenLog_WithNamesAndAddresses_PreviewReplacesThemFromThePatientProfile()
        {
            // Set before the presenter and control are built, so both run as the Cloak
            // application.
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            // A GUID-named folder keeps repeated or parallel runs from sharing files.
            string root = Path.Combine(Path.GetTempPath(), "AlmevanDeIdentificationPreview_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            // HL7 v2 separates segments with a carriage return. PID-5 holds family^given name, and
            // PID-11 holds the address with street, city, state and postal code at components 1,
            // 3, 4 and 5.
            File.WriteAllText(logPath,
                "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|1|P|2.6\rPID|1||123456^^^HOSP^MR||DOE^JOHN||19700101|M|||12 Main Street^^Boston^MA^02110\r\n");
            // Saved so finally can put back the runner's context once the test has replaced it.
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                var presenter = new DeIdentificationControlPresenter();
                using (var form = new Form())
                {
                    var control = new DeIdentificationControl(presenter, "Cloak") { Dock = DockStyle.Fill };
                    form.Controls.Add(control);
                    form.Show();

                    // The default settings are chosen first, so de-identification rules exist
                    // before the log is opened.
                    DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                    // The log loads in the background and reports back to this thread, as under Application.Run.
                    var context = new TestThreadContext();
                    // With auto-install on, Windows Forms installs its own context when a control
                    // is created, which would replace the test context set next.
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    presenter.OpenLog(new OpenSaveEntry(new FileInfo(logPath)));

                    var stopwatch = Stopwatch.StartNew();
                    Func<DeIdentificationSettingsModel> settings = () => control.LogDeIdentifier.DeIdentificationSettings;
                    // SelectedMessages can be null until loading finishes, hence both checks.
                    // After 60 seconds the loop gives up and the Single call below fails.
                    while ((settings().SelectedMessages == null || settings().SelectedMessages.Count < 1) && stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        // Runs the callbacks the background load posted to the test context, on
                        // this thread.
                        context.RunPosted();
                    }

                    var after = settings().SelectedMessages.Single();
                    string[] name = after.GetFieldFirstValue("PID", 5).Split('^');
                    string[] address = after.GetFieldFirstValue("PID", 11).Split('^');
                    Assert.NotEqual("DOE", name[0]);
                    Assert.NotEqual("JOHN", name[1]);
                    // Family and given names come from two columns of the same row.
                    Assert.NotEqual(name[1], name[0]);
                    Assert.NotEqual("12 Main Street", address[0]);
                    Assert.NotEqual("Boston", address[2]);
                    Assert.NotEqual("02110", address[4]);
                    // An empty component would also differ from the originals, so non-empty is
                    // checked separately. The state, address[3], is only checked here.
                    Assert.All(new[] { name[0], name[1], address[0], address[2], address[3], address[4] }, value => Assert.False(string.IsNullOrEmpty(value)));
                }
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(root, true);
            }
        }
    }
}
