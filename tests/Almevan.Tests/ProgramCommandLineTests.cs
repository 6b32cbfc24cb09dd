/*
 * Starts each program's tool with a file on its command line and checks what comes up. Test files
 * of each kind are written into a temporary folder unique to the test. StartWorkgroup puts the
 * arguments on ApplicationContext and calls the control presenter's DisplayData. StartHub and
 * Start instead put the tool presenter into a private field of the program's main presenter by
 * reflection, then call its private ParseArguments. Both go through Run, which hosts the control
 * in a plain Form, pumps messages while a DialogWatcher closes unexpected boxes, and returns one
 * string per closed box, window and main form. The tests then assert on those strings and on the
 * shared recent files list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Workgroup;
using Almevan.Workgroup.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// The programs started with a file ("Open with", a double click): each file type the program's main presenter
    /// accepts opens in its tool. Each program starts behind its licence check, where its main presenter reads the
    /// command line, with the tool its registration shows.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ProgramCommandLineTests : IDisposable
    {
        /// <summary>
        /// One HL7 v2 message of two segments separated by carriage returns, ending in CR LF. Tests
        /// look for the PID text in what the tool shows.
        /// </summary>
        private const string LOG = "MSH|^~\\&|LAB|HOSP|EHR|HOSP|20240101120000||ADT^A01|1|P|2.5\rPID|1||123456^^^HOSP^MR||DOE^JOHN\r\n";
        /// <summary>
        /// Run describes each extra window as type name, a space, then its title in single quotes.
        /// This prefix matches a GenericDialog titled "HL7 Message Search &amp; Filter".
        /// </summary>
        private const string SEARCH_AND_FILTER = "GenericDialog 'HL7 Message Search & Filter'";

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test writes its files into a
        /// folder of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "almevan-args-" + Guid.NewGuid().ToString("N"));

        public ProgramCommandLineTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // StartApplicationArgs lives on the shared ApplicationContext, so it is cleared before
            // the next test reads it.
            ApplicationContext.Instance.StartApplicationArgs = new string[0];
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Workgroup_OpensEachFileTypeInItsTool()
        {
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, _folder);
            // Both settings are switched on before any start in this test.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.UseLocalLibraryAsDefault, true);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            // The de-identification, search-and-filter and message tools for XML stop at the module check (no licence here).
            string xmlUnavailable = new ResourceManager("Almevan.Conformance.Shared.Resources.Resource", typeof(DocumentLibraryControl).Assembly).GetString("ttlDocumentLibraryControl_XmlUnavailable");
            // ProfileLibrary changes the local library path and the reference specification
            // settings. Disposing it after every Workgroup start has run restores them.
            using (new ProfileLibrary())
            {
                string library = Library();
                // With only the library path, the tree's first node is the "Interfaces" folder
                // written by Library() and no node is selected, shown as empty brackets. Single
                // holds because Run adds exactly one "main: " entry.
                Assert.Contains("TreeView{Interfaces}[]", StartWorkgroup(library).Single(p => p.StartsWith("main")));
                // With "-i 2" and "-l", the selected node is b.hl7, the document Library() gives
                // id 2.
                Assert.Contains("TreeView{Interfaces}[b.hl7]", StartWorkgroup("-i", "2", "-l", library).Single(p => p.StartsWith("main")));
                Assert.Contains("ProfileEditorControl", StartWorkgroup(Profile("cxp")).Single(p => p.StartsWith("main")));
                Assert.Contains(StartWorkgroup(XmlProfile()), p => p.StartsWith("GenericDialog") && p.Contains("Profile Explorer"));
                // Each extension writes its own adt.<extension> file holding the same LOG text, so
                // the same PID text is expected in each search-and-filter window.
                foreach (string extension in new[] { "hl7", "txt", "log" })
                {
                    Assert.Contains(StartWorkgroup(Log(extension)), p => p.StartsWith(SEARCH_AND_FILTER) && p.Contains("PID|1||123456^^^HOSP^MR"));
                }
                string rules = SearchAndFilterRules();
                Assert.Contains(StartWorkgroup(rules), p => p.StartsWith(SEARCH_AND_FILTER));
                // Opening the rules from the command line also enters them in the recent files
                // list for search-and-filter settings.
                Assert.Contains(rules, Recent(DocumentPackageType.SearchAndFilterSettings));
                // The title starts with the file name followed by " - ".
                Assert.Contains(StartWorkgroup(DeIdentificationRules()), p => p.StartsWith("GenericDialog 'rules.cxd - "));
                Assert.Contains(StartWorkgroup(ScenarioSuite("cxs")), p => p.StartsWith("GenericDialog 'suite.cxs - "));
                Assert.Contains(StartWorkgroup(GapAnalysis("cxg")), p => p.StartsWith("GapAnalysis "));
                Assert.Contains(StartWorkgroup(Diagram()), p => p.StartsWith("GenericDialog 'interfaces.cxdg - "));
                string generatorRules = GeneratorRules();
                Assert.Contains(StartWorkgroup(generatorRules), p => p.StartsWith("GenericDialog 'Message Generator'"));
                Assert.Contains(generatorRules, Recent(DocumentPackageType.MessageGeneratorSettingsXml));
                // These three XML-based files open no window; each gives a box, closed by the
                // watcher, whose text is the resource text read above.
                foreach (string file in new[] { XmlDeIdentificationRules(), XmlSearchAndFilterRules(), XmlMessage() })
                {
                    Assert.Contains(StartWorkgroup(file), p => p.StartsWith("closed: " + xmlUnavailable));
                }
            }
        }

        [Fact]
        public void Conformance_OpensEachFileTypeInItsTool()
        {
            DocumentLibraryTests.Start(ApplicationCode.Conformance_Editor, _folder);
            string library = Library();
            // A new MainPresenter for each start, so no state from one start carries into the
            // next.
            Assert.Contains("TreeView{Interfaces}[]", StartHub(new Almevan.Conformance.Presentation.MainPresenter(), library).Single(p => p.StartsWith("main")));
            Assert.Contains("TreeView{Interfaces}[b.hl7]", StartHub(new Almevan.Conformance.Presentation.MainPresenter(), "-i", "2", "-l", library).Single(p => p.StartsWith("main")));
            Assert.Contains("ProfileEditorControl", StartHub(new Almevan.Conformance.Presentation.MainPresenter(), Profile("cxp")).Single(p => p.StartsWith("main")));
            Assert.Contains(StartHub(new Almevan.Conformance.Presentation.MainPresenter(), XmlProfile()), p => p.StartsWith("GenericDialog") && p.Contains("Profile Explorer"));
            Assert.Contains(StartHub(new Almevan.Conformance.Presentation.MainPresenter(), GapAnalysis("cxg")), p => p.StartsWith("GapAnalysis "));
            // A library or a gap analysis under a name no type has: recognized by its content.
            File.Copy(library, Path.Combine(_folder, "library.bak"));
            // The copy keeps the library's content under a .bak name; the expected tree is the
            // same as for library.cxl.
            Assert.Contains("TreeView{Interfaces}[]", StartHub(new Almevan.Conformance.Presentation.MainPresenter(), Path.Combine(_folder, "library.bak")).Single(p => p.StartsWith("main")));
            // gap.bak holds only an empty GapAnalysisProject element, yet a GapAnalysis window is
            // still expected.
            Assert.Contains(StartHub(new Almevan.Conformance.Presentation.MainPresenter(), GapAnalysis("bak")), p => p.StartsWith("GapAnalysis "));
        }

        [Fact]
        public void Reader_OpensEachFileTypeInItsTool()
        {
            DocumentLibraryTests.Start(ApplicationCode.Reader, _folder);
            string library = Library();
            Assert.Contains("TreeView{Interfaces}[]", StartHub(new Almevan.Reader.Presentation.MainPresenter(), library).Single(p => p.StartsWith("main")));
            // Reader also gets the library under an .xml name and is expected to show the same
            // tree.
            File.Copy(library, Path.Combine(_folder, "library.xml"));
            Assert.Contains("TreeView{Interfaces}[]", StartHub(new Almevan.Reader.Presentation.MainPresenter(), Path.Combine(_folder, "library.xml")).Single(p => p.StartsWith("main")));
            // The profile saved as adt.xml is expected to open in the profile editor.
            Assert.Contains("ProfileEditorControl", StartHub(new Almevan.Reader.Presentation.MainPresenter(), Profile("xml")).Single(p => p.StartsWith("main")));
            Assert.Contains(StartHub(new Almevan.Reader.Presentation.MainPresenter(), XmlProfile()), p => p.StartsWith("GenericDialog") && p.Contains("Profile Explorer"));
        }

        [Fact]
        public void Pinpoint_OpensLogsAndSearchAndFilterRules()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Pinpoint;
            // The three logs and smith.cxf each get their own start with a fresh main presenter
            // and tool presenter.
            foreach (string file in new[] { Log("hl7"), Log("txt"), Log("log"), SearchAndFilterRules() })
            {
                var presenter = new Almevan.Pinpoint.Shared.Presentation.SearchAndFilterControlPresenter();
                List<string> opened = Start(new Almevan.Pinpoint.Shared.SearchAndFilterControl(presenter), new Almevan.Pinpoint.Presentation.MainPresenter(), "_searchAndFilterPresenter", presenter, file);
                // Rules files are expected under SearchAndFilterSettings in the recent list, logs
                // under HL7Messages.
                Assert.Contains(file, Recent(file.EndsWith(".cxf") ? DocumentPackageType.SearchAndFilterSettings : DocumentPackageType.HL7Messages));
                // Rules files skip the content check; for a log, the main form's description must
                // contain the PID text. The file path is the failure message.
                Assert.True(file.EndsWith(".cxf") || opened.Single(p => p.StartsWith("main")).Contains("PID|1||123456^^^HOSP^MR"), file);
            }
        }

        [Fact]
        public void Cloak_OpensDeIdentificationRulesAndLogs()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;
            foreach (string file in new[] { DeIdentificationRules(), Log("hl7"), Log("txt"), Log("log") })
            {
                // Cloak is started through its real Main form, which reads the arguments from
                // ApplicationContext instead of ParseArguments being invoked.
                ApplicationContext.Instance.StartApplicationArgs = new[] { file };
                using (var main = new Almevan.Cloak.Main(new Almevan.Cloak.Presentation.MainPresenter()))
                using (new DialogWatcher(p => p == main))
                {
                    main.Show();
                    // Lets the messages queued by Show run before the title and menu are checked.
                    Application.DoEvents();
                    if (file.EndsWith(".cxd"))
                    {
                        Assert.StartsWith("rules.cxd - ", main.Text);
                        // File > Save rules: Cloak's recent rules list them.
                        ToolStripItem save = DialogWatcher.MenuItems(DialogWatcher.Descendants(main).OfType<MenuStrip>().First().Items).Single(p => p.Name == "mnuMenuFileSaveDeIdentificationSettings");
                        // Save must already be enabled once the rules are open from the command
                        // line.
                        Assert.True(save.Enabled);
                        // Clicking runs the menu's save handler; the assertion after it expects
                        // the rules in Cloak's recent rules list.
                        save.PerformClick();
                        Assert.Contains(file, Recent(DocumentPackageType.DeIdentificationRules));
                    }
                    else
                    {
                        // For a log, opening alone is expected to add it to the recent HL7 message
                        // files.
                        Assert.Contains(file, Recent(DocumentPackageType.HL7Messages));
                    }
                    // Closed inside the using blocks, before the watcher and the form are
                    // disposed.
                    main.Close();
                }
            }
        }

        [Fact]
        public void Test_OpensScenarioSuites()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;
            // A suite saved as .xml is recognized by its content.
            foreach (string file in new[] { ScenarioSuite("cxs"), ScenarioSuite("xml") })
            {
                var presenter = new Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter();
                var editor = new Almevan.Test.Shared.ScenarioEditorControl(presenter);
                // Both suite.cxs and suite.xml are expected to be added to the recent scenario
                // suites.
                Start(editor, new Almevan.Test.Presentation.MainPresenter(), "_scenarioEditorPresenter", presenter, file);
                Assert.Contains(file, Recent(DocumentPackageType.ScenarioSuite));
            }
        }

        [Fact]
        public void MessagePlayer_AddsTheLogToPlay()
        {
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.MessagePlayer;
            foreach (string file in new[] { Log("hl7"), Log("txt"), Log("log") })
            {
                var model = new HL7MessagePlayerModel();
                var presenter = new HL7MessagePlayerControlPresenter(model);
                Start(new HL7MessagePlayerControl(presenter), new Almevan.MessagePlayer.Presentation.MainPresenter(), "_hl7MessagePlayerPresenter", presenter, file);
                // Exactly one file is expected in the player's list, and its LocalFullName must
                // equal the path given.
                Assert.Equal(file, model.Files.Single().File.LocalFullName);
            }
        }

        /// <summary>
        /// Workgroup's work area as its MainPresenter shows it after registration (the control, then DisplayData), with the
        /// command line given.
        /// </summary>
        private List<string> StartWorkgroup(params string[] args)
        {
            // Workgroup's presenter reads the arguments from ApplicationContext, so they are set
            // before DisplayData runs inside Run.
            ApplicationContext.Instance.StartApplicationArgs = args;
            var presenter = new DocumentLibraryAndInterfaceViewControlPresenter();
            // DisplayData is passed uncalled; Run calls it only after the control is in a shown
            // form.
            return Run(new DocumentLibraryAndInterfaceViewControl(presenter), presenter.DisplayData);
        }

        /// <summary>
        /// Conformance's or Reader's document library hub as the program's NavigationManager shows it, its main presenter
        /// reading the command line.
        /// </summary>
        private List<string> StartHub(object mainPresenter, params string[] args)
        {
            var presenter = new DocumentLibraryControlPresenter();
            // The field name is the main presenter's private field that holds the hub presenter.
            return Start(new DocumentLibraryControl(presenter), mainPresenter, "_documentLibraryControlPresenter", presenter, args);
        }

        /// <summary>
        /// The tool's view shown in the main form, held by the main presenter as its registration holds it, then the main
        /// presenter's ParseArguments with the command line.
        /// </summary>
        private List<string> Start(Control tool, object mainPresenter, string toolField, object toolPresenter, params string[] args)
        {
            // Both the field and ParseArguments are private instance members. A wrong name makes
            // reflection return null, and the next call then throws a NullReferenceException.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // Stands in for the registration, which would give the main presenter its tool
            // presenter before the arguments are parsed.
            mainPresenter.GetType().GetField(toolField, flags).SetValue(mainPresenter, toolPresenter);
            // args is wrapped in an object array, so the whole string array is passed as
            // ParseArguments' single parameter. Exceptions thrown inside arrive wrapped in a
            // TargetInvocationException.
            return Run(tool, () => mainPresenter.GetType().GetMethod("ParseArguments", flags).Invoke(mainPresenter, new object[] { args }));
        }

        /// <summary>
        /// Shows the control in a main form and runs the start; returns what came up: each window opened (its type, title
        /// and texts), each error or warning box closed, and the main form's controls (a tree view with its first node
        /// and the selected one). The windows are closed.
        /// </summary>
        private static List<string> Run(Control control, Action start)
        {
            var opened = new List<string>();
            using (var main = new Form())
            {
                // Fill lets the control take the whole main form, as it would in the program.
                control.Dock = DockStyle.Fill;
                main.Controls.Add(control);
                main.Show();
                // Windows that count as expected are the main form, any GenericDialog and a form
                // whose type is named GapAnalysis. Any other visible form keeps the loop below
                // waiting.
                Func<Form, bool> expected = p => p == main || p is GenericDialog || p.GetType().Name == "GapAnalysis";
                using (var watcher = new DialogWatcher(expected))
                {
                    start();
                    // The boxes a tool shows once it is up are closed by the watcher (a tick at least).
                    DateTime shown = DateTime.Now;
                    // The loop pumps for at least 500 ms and at most 10 s. In between, it keeps
                    // going while any visible unexpected form, other than types whose name ends in
                    // "Icon", is open. For example, a warning box closed by the watcher at 1.2 s
                    // ends the loop at the next check after that; with no box at all, it ends at
                    // 500 ms.
                    while (DateTime.Now < shown.AddSeconds(10) && (DateTime.Now < shown.AddMilliseconds(500) || Application.OpenForms.Cast<Form>().Any(p => p.Visible && !expected(p) && !p.GetType().Name.EndsWith("Icon"))))
                    {
                        Application.DoEvents();
                        // The 20 ms pause keeps the loop from spinning between message pumps.
                        System.Threading.Thread.Sleep(20);
                    }
                    // Read while the watcher is still alive, before its using block disposes it.
                    opened.AddRange(watcher.Closed.Select(p => "closed: " + p));
                }
                opened.Add("main: " + Describe(main));
                // ToList takes a snapshot, because disposing a window removes it from
                // Application.OpenForms during the loop. Forms whose type name ends in "Icon" are
                // neither described nor disposed.
                foreach (Form window in Application.OpenForms.Cast<Form>().Where(p => p != main && !p.GetType().Name.EndsWith("Icon")).ToList())
                {
                    opened.Add(window.GetType().Name + " '" + window.Text + "': " + Describe(window));
                    window.Dispose();
                }
            }
            return opened;
        }

        private static string Describe(Control parent)
        {
            // A tree view is written as TreeView{first root node text}[selected node text], with
            // empty text where either node is null, for example TreeView{Interfaces}[b.hl7]. Any
            // other control is written as TypeName=Text. Entries are joined with ", ".
            return string.Join(", ", DialogWatcher.Descendants(parent).Select(p => p is TreeView
                ? "TreeView{" + ((TreeView)p).Nodes.Cast<TreeNode>().FirstOrDefault()?.Text + "}[" + ((TreeView)p).SelectedNode?.Text + "]"
                : p.GetType().Name + "=" + p.Text));
        }

        private static List<string> Recent(DocumentPackageType type)
        {
            // Reads from the shared ApplicationContext, so the list holds whatever earlier starts
            // in the same test added.
            return ApplicationContext.Instance.RecentFiles.GetFiles(type, null);
        }

        /// <summary>
        /// A library with a folder and two logs (ids 1 and 2).
        /// </summary>
        private string Library()
        {
            string path = Path.Combine(_folder, "library.cxl");
            Directory.CreateDirectory(Path.Combine(_folder, "Interfaces"));
            // One folder, Interfaces, holds two HL7Messages documents with ids 1 and 2. Their
            // files are written into an Interfaces subfolder next to library.cxl.
            File.WriteAllText(path, "<Library><Folder Name=\"Interfaces\"><Document Id=\"1\" Name=\"a.hl7\" Type=\"HL7Messages\" /><Document Id=\"2\" Name=\"b.hl7\" Type=\"HL7Messages\" /></Folder></Library>");
            File.WriteAllText(Path.Combine(_folder, "Interfaces", "a.hl7"), LOG);
            File.WriteAllText(Path.Combine(_folder, "Interfaces", "b.hl7"), LOG);
            return path;
        }

        private string Profile(string extension)
        {
            string path = Path.Combine(_folder, "adt." + extension);
            // The extension selects the file name only: "cxp" gives adt.cxp and "xml" gives
            // adt.xml.
            DocumentLibraryTests.SaveProfile(path);
            return path;
        }

        private string XmlProfile()
        {
            string path = Path.Combine(_folder, "cda.cxpx");
            using (var stream = File.Create(path))
            {
                // An empty XML specification definition saved as a package under a .cxpx name.
                Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(new Almevan.Shared.Xml.SpecificationDefinitionXml(), stream);
            }
            return path;
        }

        private string Log(string extension)
        {
            string path = Path.Combine(_folder, "adt." + extension);
            // The same base name "adt" is used for every extension, so a log of one extension
            // overwrites only an earlier log of that extension.
            File.WriteAllText(path, LOG);
            return path;
        }

        private string DeIdentificationRules()
        {
            string path = Path.Combine(_folder, "rules.cxd");
            DeIdentificationSettingsUtil.SaveDeIdentificationRules(path, new Almevan.Shared.HL7.DeIdentificationSettings());
            return path;
        }

        private string XmlDeIdentificationRules()
        {
            string path = Path.Combine(_folder, "rules.cxdx");
            Almevan.Shared.Xml.DeIdentificationSettingsUtil.SaveDeIdentificationSettings(path, new Almevan.Shared.Xml.DeIdentificationSettings());
            return path;
        }

        private string SearchAndFilterRules()
        {
            string path = Path.Combine(_folder, "smith.cxf");
            LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(path, new Almevan.Shared.HL7.LogFilterSelectorPreference());
            return path;
        }

        private string XmlSearchAndFilterRules()
        {
            string path = Path.Combine(_folder, "rules.cxfx");
            Almevan.Shared.Xml.MessageFilterPreferenceUtil.SaveMessageFilterPreference(path, new Almevan.Shared.Xml.MessageFilterPreference());
            return path;
        }

        private string XmlMessage()
        {
            string path = Path.Combine(_folder, "message.xml");
            // A minimal document with a root element in the HL7 v3 namespace.
            File.WriteAllText(path, "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><id root=\"1\"/></ClinicalDocument>");
            return path;
        }

        private string ScenarioSuite(string extension)
        {
            string path = Path.Combine(_folder, "suite." + extension);
            // The suite's content is the same whatever the extension, so .cxs and .xml copies
            // differ only by name.
            ScenarioSuiteUtil.SaveScenarioSuite(path, new ScenarioSuiteDefinition { Name = "Admissions" });
            return path;
        }

        private string GapAnalysis(string extension)
        {
            string path = Path.Combine(_folder, "gap." + extension);
            // Written as text rather than through a save helper; one empty GapAnalysisProject
            // element is the whole content.
            File.WriteAllText(path, "<GapAnalysisProject />");
            return path;
        }

        private string GeneratorRules()
        {
            string path = Path.Combine(_folder, "rules.cxmg");
            MessageGeneratorRulesUtil.SaveMessageGeneratorRules(path, new Almevan.Shared.HL7.MessageGeneratorRules());
            return path;
        }

        private string Diagram()
        {
            string path = Path.Combine(_folder, "interfaces.cxdg");
            // A diagram whose only item is its root, named "Home" with id "root".
            DiagramUtil.SaveDiagram(path, new Diagram { RootItem = new DiagramItem("Home", "Home") { Id = "root" } });
            return path;
        }
    }
}
