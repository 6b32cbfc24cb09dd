using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Xunit;
using SpecificationDefinition = Almevan.Shared.HL7.Specification.SpecificationDefinition;
using Message = Almevan.Shared.HL7.Message.Message;
using HL7Context = Almevan.Shared.HL7.UI.Presentation.Context;

namespace Almevan.Tests
{
    /// <summary>
    /// The Conformance hub's editors, behind the licence check (the program creates them once registered):
    /// W4, edit an HL7 v2 profile, and W5, reverse-engineer a profile from a message log.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ConformanceHubTests : IDisposable
    {
        private const string LOG =
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01^ADT_A01|1|P|2.5\r" +
            "EVN|A01|20240101120000\r" +
            "PID|1||1001||SMITH^JOHN||19700101|M\r" +
            "PV1|1|I|2000^2012^01\r" +
            "\r\n" +
            "MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120100||ADT^A01^ADT_A01|2|P|2.5\r" +
            "EVN|A01|20240101120100\r" +
            "PID|1||1002||DOE^JANE||19800101|F\r" +
            "PV1|1|O|2000^2012^02\r" +
            "\r\n";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "almevan-hub-" + Guid.NewGuid().ToString("N"));
        private readonly ProfileLibrary _library = new ProfileLibrary();

        public ConformanceHubTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _library.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ProfileEditor_DescriptionEditedInElementDetail_IsSavedInTheProfileFile()
        {
            string path = Path.Combine(_folder, "ADT.cxp");
            DocumentLibraryHL7Util.ExportDocumentToLocalFolder(new SpecificationDefinition { HL7Version = "2.5", Description = "Before" }, path);

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (var dialogs = new DialogWatcher(open => open == form || open is WaitIcon))
            {
                try
                {
                    // Opened as the hub opens a profile: the editor in its panel, then the profile file.
                    var presenter = new ProfileEditorControlPresenter();
                    var editor = new ProfileEditorControl(presenter) { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    presenter.OpenExistingProfile(DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path));
                    Assert.Empty(dialogs.Closed);

                    // The profile's node selected: its element detail shows; the description is typed there.
                    editor.SelectedNode = DialogWatcher.Descendants(editor).OfType<TreeView>().Single().Nodes[0];
                    Application.DoEvents();
                    ElementDetailControl detail = DialogWatcher.Descendants(form).OfType<ElementDetailControl>().Single();
                    TextBox description = DialogWatcher.Descendants(detail).OfType<TextBox>().Single(textBox => textBox.Multiline);
                    Assert.Equal("Before", description.Text);
                    description.Text = "Admissions of the lab";
                    Application.DoEvents();

                    presenter.Save();

                    Assert.Empty(dialogs.Closed);
                    Assert.Equal("Admissions of the lab", DocumentLibraryHL7Util.ImportSpecificationDefinition(new FileInfo(path)).Description);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void ReverseEngineering_LogOfTwoMessages_GivesAProfileWithTheirSegments()
        {
            string logPath = Path.Combine(_folder, "adt.hl7");
            File.WriteAllText(logPath, LOG);

            // The wizard as the hub opens it ("New specification with reverse engineering"): its first step asks for the log.
            var wizardPresenter = new ReverseEngineeringPresenter(null);
            var wizard = new Almevan.Conformance.Shared.ReverseEngineering(wizardPresenter);
            using (var dialogs = new DialogWatcher(open => open == wizard || open is WaitIcon))
            {
                try
                {
                    wizard.Show();
                    PumpUntil(() => DialogWatcher.Descendants(wizard).OfType<LogReferenceSelectorControl>().Any());
                    Assert.Empty(dialogs.Closed);
                }
                finally
                {
                    wizard.Close();
                    wizard.Dispose();
                }
            }

            // The steps the wizard's process runs, on the messages the log selection loads.
            List<Message> messages = HL7MessageReader.LoadMessagesFromFile(logPath, HL7Context.Instance.MessageBeginningDelimiterRegex, HL7Context.Instance.MessageEndingDelimiterRegex, HL7Context.Instance.SegmentEndingDelimiterRegex, true, null);
            var engine = new Almevan.Shared.HL7.ReverseEngineering
            {
                ReferenceSpecificationDefinition = new SpecificationDefinition { HL7Version = "2.5" },
                Messages = messages,
                Segments = MessageSegmentPair.ExtractSegmentFromMessage(messages)
            };
            engine.SegmentGrouping = engine.Segments;
            var finished = new AutoResetEvent(false);
            Exception error = null;
            engine.InitializationStep_Finished += (sender, e) => finished.Set();
            engine.SegmentAnalysisStep_Finished += (sender, e) => finished.Set();
            engine.ReverseEngineering_Error += (sender, e) => { error = e.Exception; finished.Set(); };

            engine.StartInitializationStep();
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));
            engine.ResetThread();
            engine.StartSegmentAnalysisStep();
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));

            Assert.Null(error);
            SpecificationDefinition profile = engine.GeneratedSpecificationDefinition;
            Assert.Equal(new[] { "EVN", "MSH", "PID", "PV1" }, profile.Segments.Keys.OrderBy(name => name).ToArray());
            Assert.Contains("ADT_A01", profile.Messages.Keys);
        }

        private static void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }
    }
}
