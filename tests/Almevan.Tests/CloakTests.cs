using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Cloak;
using Almevan.Cloak.Presentation;
using Almevan.Cloak.Shared;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Cloak, the HL7 de-identification program: its start and its de-identification of a message log (job K2).
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class CloakTests
    {
        [Fact]
        public void Start_ShowsTheMainFormWithTheDeIdentificationControl()
        {
            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;

            using (var main = new Main(new MainPresenter()))
            {
                main.Show();
                Application.DoEvents();

                DeIdentificationControl control = Find<DeIdentificationControl>(main).Single();
                Assert.Single(Find<LogDeIdentifierControl>(control));

                main.Close();
            }
        }

        [Fact]
        public void OpenLog_WithTheDefaultRules_PreviewChangesThePatientIdentity()
        {
            string root = Path.Combine(Path.GetTempPath(), "AlmevanCloak_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string logPath = Path.Combine(root, "adt.hl7");
            File.WriteAllText(logPath,
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.6\rPID|1||123456^^^HOSP^MR||||19700101|M|||||||||||123-45-6789\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120500||ADT^A08|2|P|2.6\rPID|1||654321^^^HOSP^MR||||19800101|F|||||||||||987-65-4321\r\n" +
                "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101121000||ADT^A08|3|P|2.6\rPID|1||123456^^^HOSP^MR||||19700101|M|||||||||||123-45-6789\r\n");
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                var presenter = new DeIdentificationControlPresenter();
                using (var form = new Form())
                {
                    var control = new DeIdentificationControl(presenter, "Cloak") { Dock = DockStyle.Fill };
                    form.Controls.Add(control);
                    form.Show();

                    DialogWatcher.MenuItems(control.Controls.OfType<MenuStrip>().Single().Items).Single(item => item.Name == "mnuMenuFileOpenDefaultDeIdentificationSettings").PerformClick();
                    // The log loads in the background and reports back to this thread, as under Application.Run.
                    var context = new TestThreadContext();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(context);
                    presenter.OpenLog(new OpenSaveEntry(new FileInfo(logPath)));

                    var stopwatch = Stopwatch.StartNew();
                    Func<DeIdentificationSettingsModel> settings = () => control.LogDeIdentifier.DeIdentificationSettings;
                    while ((settings().Messages == null || settings().Messages.Count < 3 || settings().SelectedMessages.Count < 3) && stopwatch.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        context.RunPosted();
                    }

                    var before = settings().Messages;
                    var after = settings().SelectedMessages;
                    Assert.True(settings().Fields.Count > 0);
                    Assert.Equal(3, after.Count);
                    Assert.Equal("123456^^^HOSP^MR", before[0].GetFieldFirstValue("PID", 3));
                    Assert.Matches("^[0-9]{9}\\^\\^\\^HOSP\\^MR$", after[0].GetFieldFirstValue("PID", 3));
                    Assert.Equal("19700101", before[0].GetFieldFirstValue("PID", 7));
                    Assert.NotEqual("19700101", after[0].GetFieldFirstValue("PID", 7));
                    Assert.Equal("987-65-4321", before[1].GetFieldFirstValue("PID", 19));
                    Assert.NotEqual("987-65-4321", after[1].GetFieldFirstValue("PID", 19));
                    Assert.Equal("M", after[0].GetFieldFirstValue("PID", 8));
                    Assert.Equal(before[1].MessageControlID, after[1].MessageControlID);
                    // One patient (messages 1 and 3), one value.
                    Assert.Equal(after[0].GetFieldFirstValue("PID", 3), after[2].GetFieldFirstValue("PID", 3));
                }
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SynchronizationContext.SetSynchronizationContext(testContext);
                Directory.Delete(root, true);
            }
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in Find<T>(child))
                {
                    yield return found;
                }
            }
        }
    }
}
