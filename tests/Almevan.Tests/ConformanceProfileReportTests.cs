/*
 * Drives the profile library hub through its presenter on a real Windows Forms form. It exports a
 * profile as a Word or Excel report, or synchronizes a profile from an edited Word report, then
 * inspects the written package with the Open XML SDK or as a raw zip. Each test instance gets its
 * own temporary folder: the constructor starts the application with its settings there and opens a
 * ProfileLibrary, and Dispose releases the library before deleting the folder. ShowHub builds a
 * ReportLibraryControl, opens the local library and selects a profile node, and Export then picks
 * a menu entry, ticks every message in the filter dialog and clicks Apply. The control answers its
 * own file dialogs with FileToSave or FileToOpen, so these must be set before the action that asks
 * for a path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.Specification;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Adapter = Almevan.ServerAdapter.Adapter;
using Spreadsheet = DocumentFormat.OpenXml.Spreadsheet;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The reports of a profile from the library hub, as Workgroup shows it behind its licence check:
    /// the profile exported as a Word or Excel report, and a profile synchronized from an edited Word report.
    /// The report opens in the system's viewer afterwards (Process.Start); where none is installed the error shown is closed.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ConformanceProfileReportTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format (32 hex digits, no hyphens) gives every test instance a fresh
        /// folder; xUnit builds one instance per test, so tests never share files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "almevan-reports-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Opened in the constructor after Start and released in Dispose before its folder is
        /// removed.
        /// </summary>
        private readonly ProfileLibrary _library;

        public ConformanceProfileReportTests()
        {
            // The folder has to exist before Start points the settings file into it.
            Directory.CreateDirectory(_folder);
            _library = OpenWorkgroupLibrary(_folder);
        }

        /// <summary>
        /// Workgroup started with its settings in the folder, and the test's library opened.
        /// </summary>
        internal static ProfileLibrary OpenWorkgroupLibrary(string folder)
        {
            // Start runs before the library is created, so the providers and settings it registers
            // are in place when ProfileLibrary is constructed.
            Start(folder);
            return new ProfileLibrary();
        }

        public void Dispose()
        {
            // Order matters: the library is released first, then the folder is deleted recursively
            // with everything written into it.
            _library.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ExportProfile_Docx_WritesTheWordReportOfTheProfile()
        {
            string wordPath = Path.Combine(_folder, "adt.docx");

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            // The predicate names the windows the test expects to see open, the host form and any
            // GenericDialog; the watcher outlives the form, which is disposed in finally.
            using (new DialogWatcher(open => open == form || open is GenericDialog))
            {
                try
                {
                    ReportLibraryControl control = ShowHub(form);

                    // Export Specification > DOCX.. on the profile: every message chosen in the filter, applied, saved as.
                    Export(control, "DOCX", wordPath);

                    // A .docx is a zip package, so the main body XML is read as raw text and
                    // searched for the segment and field names.
                    string document = ReadEntry(wordPath, "word/document.xml");
                    Assert.Contains("Patient Identification", document);
                    Assert.Contains("Patient Identifier List", document);
                    // The export must leave the host form open.
                    Assert.False(form.IsDisposed);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void ExportProfile_Docx_TheReportHasOneBodyEndingWithItsSectionProperties()
        {
            string wordPath = Path.Combine(_folder, "adt.docx");

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => open == form || open is GenericDialog))
            {
                try
                {
                    Export(ShowHub(form), "DOCX", wordPath);

                    using (WordprocessingDocument word = WordprocessingDocument.Open(wordPath, false))
                    {
                        // Assert.Single fails on zero or several Body elements and returns the one
                        // found.
                        Body body = Assert.Single(word.MainDocumentPart.Document.Elements<Body>());
                        // The body's last child must be the section properties; a paragraph or
                        // table written after them fails the check.
                        Assert.IsType<SectionProperties>(body.LastChild);
                    }
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void ExportProfile_Xlsx_WritesTheExcelReportOfTheProfile()
        {
            string excelPath = Path.Combine(_folder, "adt.xlsx");
            // Excel generation is switched on in the application settings before the hub is shown
            // and the XLSX entry is used.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.EnableExcelExportGeneration, true);

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => open == form || open is GenericDialog))
            {
                try
                {
                    ReportLibraryControl control = ShowHub(form);

                    // Export Specification > XLSX.. on the profile, as the DOCX export.
                    Export(control, "XLSX", excelPath);

                    // Reads the worksheet stored as sheet3.xml in the package and expects the
                    // segment name in it.
                    Assert.Contains("Patient Identification", ReadEntry(excelPath, "xl/worksheets/sheet3.xml"));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// A profile whose messages begin with a segment group: on the trigger event page each message's segments follow
        /// its title and header, and no row is written twice.
        /// </summary>
        [Fact]
        public void ExportProfile_Xlsx_MessagesBeginningWithAGroup_TheTriggerEventPageWritesEachRowOnce()
        {
            string excelPath = Path.Combine(_folder, "grouped.xlsx");
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.EnableExcelExportGeneration, true);
            // The callback edits the profile before it is added: each message's existing reference
            // list becomes the content of one new PATIENT group (usage R, Min 1, Max 1), and that
            // group becomes the message's only top-level entry.
            _library.AddProfile("grouped.cxp", profile =>
            {
                foreach (MessageDefinition message in profile.Messages.Values.ToList())
                {
                    var patient = new SegmentGroupLink { Name = "PATIENT", Usage = UsageType.R, Min = "1", Max = "1", SegmentGroupOrSegmentReferences = message.SegmentGroupOrSegmentReferences };
                    message.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink> { new SegmentGroupOrSegmentLink(patient) };
                }
            });

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => open == form || open is GenericDialog))
            {
                try
                {
                    // The hub selects grouped.cxp instead of the default adt.cxp.
                    Export(ShowHub(form, "grouped.cxp"), "XLSX", excelPath);

                    using (SpreadsheetDocument excel = SpreadsheetDocument.Open(excelPath, false))
                    {
                        // Finds the sheet named Trigger Event and takes its relationship id, which
                        // GetPartById resolves to the worksheet part.
                        string page = excel.WorkbookPart.Workbook.Descendants<Spreadsheet.Sheet>().Single(p => p.Name == "Trigger Event").Id;
                        List<uint> rows = ((WorksheetPart)excel.WorkbookPart.GetPartById(page)).Worksheet.Descendants<Spreadsheet.Row>().Select(p => p.RowIndex.Value).ToList();
                        // Distinct keeps first occurrences in order, so the two sequences are
                        // equal only when no row index repeats; rows 1, 2, 2, 3 give 1, 2, 3 and
                        // fail.
                        Assert.Equal(rows.Distinct(), rows);
                    }
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void SynchronizeProfile_FromAnEditedWordReport_GivesTheProfileTheNewDescription()
        {
            string wordPath = Path.Combine(_folder, "adt.docx");

            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            using (new DialogWatcher(open => open == form || open is GenericDialog))
            {
                try
                {
                    ReportLibraryControl control = ShowHub(form);
                    Export(control, "DOCX", wordPath);

                    // The user types a description of the profile in the report.
                    using (WordprocessingDocument word = WordprocessingDocument.Open(wordPath, true))
                    {
                        // Ancestors runs from the nearest parent outward, so First is the
                        // paragraph that directly holds the SpecificationDescription bookmark.
                        Paragraph paragraph = word.MainDocumentPart.Document.Body.Descendants<BookmarkStart>().First(p => p.Name == "SpecificationDescription").Ancestors<Paragraph>().First();
                        // Only Run children are removed; the bookmark element in the paragraph
                        // stays, so the paragraph is still marked.
                        paragraph.RemoveAllChildren<Run>();
                        // The document was opened writable, so leaving the using block saves the
                        // edited text into the file.
                        paragraph.AppendChild(new Run(new Text("Admissions sent to the laboratory")));
                    }

                    // Tools > Synchronize, the report chosen in the open dialog.
                    control.FileToOpen = wordPath;
                    // The synchronizer asks for the report through the open dialog, which the
                    // control answers with FileToOpen set just above.
                    control.Presenter.OpenSynchronizer();

                    // The profile package is loaded straight from the Profiles folder beside the
                    // local library path, so the assertion checks what was written to disk.
                    SpecificationDefinition profile = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(Path.Combine(Path.GetDirectoryName(Adapter.Instance.LocalLibraryPath), "Profiles", "adt.cxp"));
                    Assert.Equal("Admissions sent to the laboratory", profile.Description);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        #region Helpers

        /// <summary>
        /// What Workgroup's Main does before its main form (its settings in the test's folder).
        /// </summary>
        private static void Start(string folder)
        {
            // The settings path is set first, so the entries written afterwards go to
            // Workgroup.config inside the test's folder.
            AppSettingsUtil.SetFilePath(Path.Combine(folder, "Workgroup.config"));
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Workgroup;
            // Each provider maps the HL7 package type to its implementation type; all three are
            // registered before ApplicationInitializer.Initialize runs.
            Almevan.ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
            Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
            Almevan.Shared.UI.Util.ApplicationInitializer.Initialize();
            // A Workgroup user reaches a local library with AllowAccessReferenceLibrary.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
        }

        /// <summary>
        /// The hub as Workgroup's NavigationManager.ShowDocumentLibrary creates it, with the test's library opened and its profile (or that given) selected.
        /// </summary>
        private static ReportLibraryControl ShowHub(Form form, string profile = "adt.cxp")
        {
            // The control is docked and added, and the form shown, before the library is opened
            // and its tree searched.
            var control = new ReportLibraryControl(new DocumentLibraryControlPresenter()) { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            form.Show();
            control.Presenter.OpenLocalLibrary(Adapter.Instance.LocalLibraryPath);
            // The first TreeView among the control's descendants is taken as the library tree.
            TreeView tree = DialogWatcher.Descendants(control).OfType<TreeView>().First();
            // Find returns null when no node has that text, which leaves no node selected.
            tree.SelectedNode = Find(tree.Nodes, profile);
            // DoEvents processes the window messages queued by the selection before the control is
            // handed back.
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Export Specification > DOCX.. (or XLSX..) on the profile: in the filter dialog shown every message checked, Apply clicked, and the report saved as that path.
        /// </summary>
        private static void Export(ReportLibraryControl control, string format, string path)
        {
            // The entry is the first submenu of Export Specification whose name starts with the
            // format, e.g. "DOCX" matches "DOCX..", so an unknown format throws from First.
            MenuEntry entry = control.Presenter.GetActions().First(p => p.DisplayName == "Export Specification").MenuEntries.First(p => p.DisplayName.StartsWith(format));
            control.Presenter.PerformAction(new MenuEntryEventArgs(entry));

            // The last visible GenericDialog in Application.OpenForms is taken as the filter
            // dialog the action just opened.
            GenericDialog dialog = Application.OpenForms.OfType<GenericDialog>().Last(p => p.Visible);
            SpecificationFilterElementControl messages = DialogWatcher.Descendants(dialog).OfType<SpecificationFilterElementControl>().First();
            // Ticking select-all in the first filter element control chooses every message.
            DialogWatcher.Descendants(messages).OfType<System.Windows.Forms.CheckBox>().First(p => p.Name == "chkSelectAllElement").Checked = true;
            // Set before Apply, because the save dialog the export asks for returns this value.
            control.FileToSave = path;
            DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.Button>().First(p => p.Name == "btnApply").PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Export Specification > (the connector) on the profile in the hub: every message checked in the filter dialog, Apply
        /// clicked, the folder chosen, and Rhapsody's question (SSD file or XML files) answered SSD file.
        /// </summary>
        internal static void ExportWithConnector(string connector, string folder)
        {
            var form = new Form { Size = new System.Drawing.Size(1024, 768) };
            // Unlike the report exports, this watcher also accepts the application's own
            // MessageBox, since the connector asks a question.
            using (var dialogs = new DialogWatcher(open => open == form || open is GenericDialog || open is Almevan.Shared.UI.MessageBox))
            using (var answers = new Timer { Interval = 200 })
            {
                try
                {
                    ReportLibraryControl control = ShowHub(form);
                    // Set up front: the folder dialog the connector shows answers with FileToSave.
                    control.FileToSave = folder;
                    // Every 200 ms tick looks for a visible MessageBox and clicks its "SSD file"
                    // button; with no question open it searches the host form instead, and
                    // FirstOrDefault with ?. makes a tick without such a button do nothing.
                    answers.Tick += (sender, e) =>
                    {
                        Form question = Application.OpenForms.OfType<Almevan.Shared.UI.MessageBox>().FirstOrDefault(p => p.Visible);
                        DialogWatcher.Descendants(question ?? form).OfType<System.Windows.Forms.Button>().FirstOrDefault(p => p.Text == "SSD file")?.PerformClick();
                    };
                    // Started before the action so the question can be answered while the export
                    // waits on it; a Windows Forms timer ticks only while the UI thread pumps
                    // messages.
                    answers.Start();
                    // Single requires exactly one entry named after the connector followed by
                    // three dots.
                    MenuEntry entry = control.Presenter.GetActions().First(p => p.DisplayName == "Export Specification").MenuEntries.Single(p => p.DisplayName == connector + "...");
                    control.Presenter.PerformAction(new MenuEntryEventArgs(entry));

                    GenericDialog dialog = Application.OpenForms.OfType<GenericDialog>().Last(p => p.Visible);
                    // Unlike Export, which takes the first filter control, this picks the one of
                    // type Message that has a filter set.
                    SpecificationFilterElementControl messages = DialogWatcher.Descendants(dialog).OfType<SpecificationFilterElementControl>().First(p => p.SpecificationFilterType == Almevan.Shared.HL7.SpecificationFilterType.Message && p.SpecificationFilter != null);
                    DialogWatcher.Descendants(messages).OfType<System.Windows.Forms.CheckBox>().First(p => p.Name == "chkSelectAllElement").Checked = true;
                    DialogWatcher.Descendants(dialog).OfType<System.Windows.Forms.Button>().First(p => p.Name == "btnApply").PerformClick();
                    Application.DoEvents();
                    // The watcher's Closed collection must still be empty after the export.
                    Assert.Empty(dialogs.Closed);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// New profile with connector, as the hub starts it (SpecificationUtil), the connector's file or folder dialog answered
        /// by the test; gives the profile imported.
        /// </summary>
        internal static Almevan.Shared.HL7.Specification.SpecificationDefinition ImportWithConnector(string connector, TimerAnswer answer)
        {
            var form = new Form();
            Almevan.Shared.HL7.Specification.SpecificationDefinition imported = null;
            // The handler stores the imported profile in the captured local that the method
            // returns.
            EventHandler<Almevan.Connectors.HL7.Util.ImportSpecificationDefinitionEventArgs> finished = (sender, e) => imported = e.SpecificationDefinition;
            using (var answers = new Timer { Interval = 200 })
            {
                try
                {
                    form.Show();
                    // ticks lives here and is passed by reference, so each tick sees the count
                    // left by the previous one.
                    int ticks = 0;
                    answers.Tick += (sender, e) => answer(ref ticks);
                    answers.Start();
                    // Subscribed before the import starts, so a finish raised during the call is
                    // caught.
                    Almevan.Connectors.HL7.Util.SpecificationUtil.ImportSpecificationDefinition_Finished += finished;
                    Almevan.Connectors.HL7.Util.SpecificationUtil.ImportSpecificationDefinitionAsync(
                        Almevan.Connectors.HL7.Util.SpecificationUtil.GetSpecificationDefinitionImporterConnectors().Single(p => p.DisplayName == connector), form);
                }
                finally
                {
                    // Removed in finally so the static event keeps no handler from this call once
                    // it returns.
                    Almevan.Connectors.HL7.Util.SpecificationUtil.ImportSpecificationDefinition_Finished -= finished;
                    form.Dispose();
                }
            }
            return imported;
        }

        /// <summary>
        /// Answer callback for ImportWithConnector's timer; ticks is passed by ref and keeps its
        /// value across ticks.
        /// </summary>
        internal delegate void TimerAnswer(ref int ticks);

        /// <summary>
        /// The library control, its file dialogs answered with the file the test gives (as a user picks it in Mono's dialog).
        /// </summary>
        private sealed class ReportLibraryControl : DocumentLibraryControl, IBaseView
        {
            /// <summary>
            /// The presenter is also kept in a property so the tests can call its actions directly.
            /// </summary>
            public ReportLibraryControl(DocumentLibraryControlPresenter presenter) : base(presenter)
            {
                Presenter = presenter;
            }

            public DocumentLibraryControlPresenter Presenter { get; }

            public string FileToSave { get; set; }

            public string FileToOpen { get; set; }

            /// <summary>
            /// These members hide the base ones with new; the class lists IBaseView again, so calls
            /// made through that interface reach these versions and get the test's path instead of
            /// a real dialog.
            /// </summary>
            public new SaveDialogResult ShowLocalSaveDialog(string title, DocumentPackageType filter, string fileName)
            {
                return new SaveDialogResult(FileToSave);
            }

            /// <summary>
            /// A folder choice also answers with FileToSave, which ExportWithConnector sets to a
            /// folder.
            /// </summary>
            public new OpenDialogResult ShowLocalSelectFolderDialog(string title)
            {
                return new OpenDialogResult(FileToSave);
            }

            /// <summary>
            /// Every open dialog is answered with FileToOpen, whatever title, filter or type it
            /// asks for.
            /// </summary>
            public new OpenDialogResult ShowOpenDialog(string title, string filter, string defaultExtension, OpenDialogType type)
            {
                return new OpenDialogResult(FileToOpen);
            }
        }

        /// <summary>
        /// Reads one entry of a zip package as text; GetEntry gives null for a missing name, so the
        /// test then fails with an exception.
        /// </summary>
        private static string ReadEntry(string path, string entryName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(path))
            using (var reader = new StreamReader(archive.GetEntry(entryName).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Depth-first search in tree order: a node is checked before its children, the first exact
        /// text match is returned, and null comes back when nothing matches.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text)
                {
                    return node;
                }
                TreeNode found = Find(node.Nodes, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        #endregion
    }
}
