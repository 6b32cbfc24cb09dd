/*
 * Exercises the interface diagram editor through its presenters, with hand-written views taking
 * the place of the Windows Forms controls, and through the Workgroup work area on a shown form.
 * EditorView and CanvasView implement the editor and canvas view interfaces. Tests raise their
 * events as a user's clicks would, the presenters call back into them, and CanvasView answers
 * prompts with fixed values. AnswerLibraryDialog polls the open forms on a timer while a save or
 * open action blocks, and fills in the library dialog through its private fields. Each test
 * instance gets its own temporary folder, created in the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Workgroup;
using Almevan.Workgroup.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Timer = System.Windows.Forms.Timer;

namespace Almevan.Tests
{
    /// <summary>
    /// Designing an interface diagram: the diagram editor as the Workgroup program drives it.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class DiagramEditorTests : IDisposable
    {
        /// <summary>The texts of the diagram editor's views.</summary>
        private static readonly ResourceManager Resources = new ResourceManager("Almevan.AssetManagement.Shared.Resources.Resource", typeof(Almevan.AssetManagement.Shared.NavigationManager).Assembly);

        /// <summary>
        /// xUnit builds a new instance for each test, so no two tests share this folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "almevan-diagram-" + Guid.NewGuid().ToString("N"));

        public DiagramEditorTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes the library and diagram files the test wrote there.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DrawTwoSystemsAndADataflow_SaveAndOpen_GivesTheSameDiagram()
        {
            // Workgroup, its local library open: the editor's Save and Open show the library's dialogs.
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, _folder);
            // Set in the application settings before the library below is opened.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            using (var library = new ProfileLibrary())
            using (var host = new Form())
            {
                host.Show();
                // The editor's save and open dialogs are shown with host as their owner.
                var editorView = new EditorView(host);
                var editor = new DiagramEditorControlPresenter();
                // Registering makes the presenter subscribe to EditorView's events. Canvas is only
                // set by ShowDiagramControl, which must have been called by the time
                // StartNewDiagram returns, since the next line uses it.
                editor.RegisterView(editorView, Resources);
                editor.StartNewDiagram();
                var canvas = editorView.Canvas;

                // Two systems dropped from the Drawings toolbox, then renamed in place.
                var lab = canvas.DropSystem("Lab");
                var his = canvas.DropSystem("HIS");

                // "New dataflow" from the Lab, a click on the HIS, Enter: the name asked is kept.
                canvas.RaiseNewDataflow(lab);
                // The dataflow's name comes from ShowSimpleTextEntry, which always answers "Lab to
                // HIS".
                canvas.RaiseAddToDataflow(his);
                // Runs the canvas action whose display name is the resource text for this key.
                canvas.PerformAction("lblDiagramControl_MenuEntry_SaveDataflow");

                // File > Save: the name typed in the library's Profiles folder.
                Assert.True(editorView.Changed);
                // The save dialog is modal, so it is answered from a timer. Changed turning false
                // shows the presenter called UpdateChangeStatus after saving.
                AnswerLibraryDialog(() => editorView.Raise("Save_Clicked"), "Profiles", "Interfaces");
                Assert.False(editorView.Changed);

                // File > Open in a new editor: the diagram listed in the library, picked.
                var reader = new EditorView(host);
                var readerPresenter = new DiagramEditorControlPresenter();
                readerPresenter.RegisterView(reader, Resources);
                // Opening types no file name: the node Interfaces.cxdg is selected and OK is
                // clicked.
                AnswerLibraryDialog(() => reader.Raise("Open_Clicked"), "Interfaces.cxdg", null);

                var diagram = reader.Canvas.Diagram;
                // Names are sorted, so the order in which items were saved does not matter.
                Assert.Equal(new[] { "HIS", "Lab" }, diagram.RootItem.Items.Select(p => p.Name).OrderBy(p => p));
                var dataflow = Assert.Single(diagram.Dataflows);
                Assert.Equal("Lab to HIS", dataflow.Name);
                var segment = Assert.Single(dataflow.Segments);
                // The segment's ends keep the ids of the systems dropped in the first editor:
                // Item1 is the start (Lab), Item2 the end (HIS).
                Assert.Equal(lab.Id, segment.Item1.Id);
                Assert.Equal(his.Id, segment.Item2.Id);
                Assert.Empty(editorView.Errors.Concat(canvas.Errors).Concat(reader.Errors));

                // File > Recent files of the editor, and Workgroup's Interface View menu, list it.
                var recent = new RecentFilesNeededEventArgs();
                // The presenter fills RecentFiles in its handler for this event.
                reader.Raise("RecentDiagrams_Needed", recent);
                Assert.Contains(recent.RecentFiles, p => p.EndsWith("Interfaces.cxdg"));
                var workArea = new DocumentLibraryAndInterfaceViewControl(new DocumentLibraryAndInterfaceViewControlPresenter());
                host.Controls.Add(workArea);
                var interfaceView = (ToolStripMenuItem)workArea.Controls.OfType<MenuStrip>().Single().Items["mnuMenuDiagram"];
                // The drop-down is opened before its items are read and hidden again before the
                // click.
                interfaceView.ShowDropDown();
                ToolStripItem recentDiagram = interfaceView.DropDownItems.Cast<ToolStripItem>().Single(p => p.Text.EndsWith("Interfaces.cxdg"));
                interfaceView.HideDropDown();

                // Picked there, it opens in a diagram editor window with the same systems.
                recentDiagram.PerformClick();
                // Lets the window opened by the click appear before it is looked up among the open
                // forms.
                Application.DoEvents();
                // Exactly one GenericDialog must be open. It is closed inside the block and
                // disposed at its end.
                using (GenericDialog window = Application.OpenForms.OfType<GenericDialog>().Single())
                {
                    // Descendants walks the window's control tree down to its single diagram
                    // control.
                    DiagramModel reopened = DialogWatcher.Descendants(window).OfType<Almevan.AssetManagement.Shared.DiagramControl>().Single().Diagram;
                    Assert.Equal(new[] { "HIS", "Lab" }, reopened.RootItem.Items.Select(p => p.Name).OrderBy(p => p));
                    Assert.Single(reopened.Dataflows);
                    window.Close();
                }
            }
        }

        /// <summary>
        /// A diagram file that cannot be read, opened: the empty diagram shown instead is saved under a name asked for,
        /// that file is left as it was.
        /// </summary>
        [Fact]
        public void OpenAnUnreadableDiagram_ThenSave_AsksForANameAndLeavesTheFileAsItWas()
        {
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, _folder);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            string path = Path.Combine(_folder, "broken.cxdg");
            // Content the diagram loader cannot parse.
            File.WriteAllText(path, "not a diagram");
            using (new ProfileLibrary())
            using (var host = new Form())
            {
                host.Show();
                var editorView = new EditorView(host);
                var editor = new DiagramEditorControlPresenter();
                editor.RegisterView(editorView, Resources);
                editor.StartNewDiagram();

                // The open itself is not checked for errors; only the save and the file's content
                // are.
                editor.OpenDiagram(new OpenSaveEntry(path));
                // If the save wrote straight to broken.cxdg instead of showing the library dialog,
                // AnswerLibraryDialog would fail because no dialog appeared.
                AnswerLibraryDialog(() => editorView.Raise("Save_Clicked"), "Profiles", "Interfaces");
                // The unreadable file is unchanged, character for character.
                Assert.Equal("not a diagram", File.ReadAllText(path));
            }
        }

        /// <summary>
        /// A group saved with the place its systems are drawn from inside it (its inner location) opens with that place.
        /// </summary>
        [Fact]
        public void SaveAndOpen_AGroupKeepsItsInnerLocation()
        {
            string path = Path.Combine(_folder, "groups.cxdg");
            var saved = new Diagram { RootItem = new DiagramItem("Home", "Home") { Id = "root" } };
            // Location and InnerLocation differ, so a save or load that mixed them up would be
            // caught.
            var group = new DiagramItem("Lab", "Lab") { Id = "lab", Location = new Point(200, 60), InnerLocation = new Point(30, 90) };
            group.AddItem(new DiagramItem("Analyzer", "Analyzer") { Id = "analyzer", Location = new Point(100, 100) });
            saved.RootItem.AddItem(group);
            // Saved and read back through DiagramUtil alone, with no editor involved.
            DiagramUtil.SaveDiagram(path, saved);

            // The group is looked up by its id, "lab".
            Assert.Equal(new Point(30, 90), DiagramUtil.LoadDiagram(path).RootItem.Items["lab"].InnerLocation);
        }

        /// <summary>
        /// In a diagram opened as Workgroup opens a .cxdg file, a click on the Lab, then on the HIS, then the
        /// HIS's vendor typed in the information panel (mouse and keys through X in the program's loop): the Lab keeps its own values.
        /// </summary>
        [Fact]
        public void InformationPanel_TwoSystemsClickedInTurnAndTheSecondEdited_TheFirstIsUnchanged()
        {
            DocumentLibraryTests.Start(ApplicationCode.Workgroup, _folder);
            string path = Path.Combine(_folder, "interfaces.cxdg");
            var saved = new Diagram { RootItem = new DiagramItem("Home", "Home") { Id = "root" } };
            // The two systems have different vendors and icons, so any HIS value copied onto the
            // Lab would show.
            saved.RootItem.AddItem(new DiagramItem("Lab", "Lab System") { Id = "lab", Vendor = "VendorA", IconId = DiagramItemIcon.CommonSystem.Id, Location = new Point(200, 60) });
            saved.RootItem.AddItem(new DiagramItem("HIS", "HIS System") { Id = "his", Vendor = "VendorB", IconId = DiagramItemIcon.HL7System.Id, Location = new Point(450, 60) });
            DiagramUtil.SaveDiagram(path, saved);
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AllowAccessReferenceLibrary, true);
            using (new ProfileLibrary())
            using (var host = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(1200, 900) })
            {
                var workArea = new DocumentLibraryAndInterfaceViewControlPresenter();
                host.Controls.Add(new DocumentLibraryAndInterfaceViewControl(workArea) { Dock = DockStyle.Fill });
                host.Show();
                // Opens the .cxdg path as a program argument, which shows it in a GenericDialog;
                // DoEvents lets that window appear.
                workArea.ParseArguments(new[] { path });
                Application.DoEvents();
                using (GenericDialog window = Application.OpenForms.OfType<GenericDialog>().Single())
                {
                    // Finds the screen point of a diagram item with that name, or of a control
                    // with that Name such as txtVendor. x is the middle; y is the middle but at
                    // most 20 pixels down, e.g. height 100 gives 20 and height 30 gives 15.
                    Func<string, Point> centre = name => DialogWatcher.Descendants(window).Where(p => (p as DiagramItemControl)?.ItemModel?.Name == name || p.Name == name)
                        .Select(p => p.PointToScreen(new Point(p.Width / 2, Math.Min(20, p.Height / 2)))).Single();
                    // The Lab is selected first, so the information panel switches from its values
                    // to the HIS's; that switch is what the test checks.
                    DialogWatcher.XdotoolInLoop("mousemove " + centre("Lab").X + " " + centre("Lab").Y + " click 1 sleep 0.5 mousemove " + centre("HIS").X + " " + centre("HIS").Y + " click 1", 2);
                    // Ctrl+A selects the old vendor text, so the typed text replaces it.
                    DialogWatcher.XdotoolInLoop("mousemove " + centre("txtVendor").X + " " + centre("txtVendor").Y + " click 1 key ctrl+a type VendorB2", 2);
                    // Focus leaves the vendor box before the model is read.
                    DialogWatcher.XdotoolInLoop("key Tab", 1);

                    var items = DialogWatcher.Descendants(window).OfType<Almevan.AssetManagement.Shared.DiagramControl>().Single().Diagram.RootItem.Items;
                    Assert.Equal("VendorB2", items.Single(p => p.Name == "HIS").Vendor);
                    DiagramItemModel lab = items.Single(p => p.Name == "Lab");
                    // One comparison covers all three Lab values, so a failure shows them
                    // together.
                    Assert.Equal("Lab System, VendorA, " + DiagramItemIcon.CommonSystem.Id, lab.DisplayName + ", " + lab.Vendor + ", " + lab.IconId);
                }
            }
        }

        /// <summary>
        /// Answers the library's open or save dialog the action shows: the node of that name selected, the file name typed
        /// (saving), OK clicked. Fails when the dialog does not list the node.
        /// </summary>
        private static void AnswerLibraryDialog(Action action, string node, string fileName)
        {
            // The dialog's controls are private instance fields, read by reflection under these
            // flags.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // Stays null if no dialog ever became visible, which makes the final assertion fail.
            string answered = null;
            // A Windows Forms timer ticks on the UI thread, including inside the modal dialog's
            // message loop; that is how the handler runs while action() blocks.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Until a visible dialog exists, each tick returns and polling goes on every
                    // 200 ms.
                    OpenSaveLibraryItem dialog = Application.OpenForms.OfType<OpenSaveLibraryItem>().FirstOrDefault(p => p.Visible);
                    if (dialog == null)
                    {
                        return;
                    }
                    // Stopped before answering, so the dialog is answered only once.
                    timer.Stop();
                    var tree = (TreeView)typeof(OpenSaveLibraryItem).GetField("trvLibrary", flags).GetValue(dialog);
                    TreeNode found = DocumentLibraryTests.Find(tree.Nodes, node);
                    // A missing node records a message naming it, and the dialog is cancelled
                    // rather than left open, so the test ends with a readable failure.
                    answered = found == null ? "not listed: " + node : "answered";
                    // Set to null when the node was not found.
                    tree.SelectedNode = found;
                    if (fileName != null)
                    {
                        ((Control)typeof(OpenSaveLibraryItem).GetField("txtFilename", flags).GetValue(dialog)).Text = fileName;
                    }
                    ((System.Windows.Forms.Button)typeof(OpenSaveLibraryItem).GetField(found != null ? "btnOk" : "btnCancel", flags).GetValue(dialog)).PerformClick();
                };
                // Started before the action, because the action does not return until the dialog
                // closes.
                timer.Start();
                action();
            }
            // Fails with "not listed: …" or with null, both of which name the cause.
            Assert.Equal("answered", answered);
        }

        [Fact]
        public void RenameASystemToTheNameOfAnother_IsRefusedWithAWarning()
        {
            // No host is needed because no dialog is shown.
            var editorView = new EditorView(null);
            var editor = new DiagramEditorControlPresenter();
            editor.RegisterView(editorView, Resources);
            editor.StartNewDiagram();
            var lab = editorView.Canvas.DropSystem("Lab");
            var his = editorView.Canvas.DropSystem("HIS");

            // The rename goes through the diagram's property events to the presenter, which is
            // expected to keep HIS and report one warning through ShowWarning.
            his.Name = "Lab";

            Assert.Equal("HIS", his.Name);
            Assert.Single(editorView.Canvas.Warnings);
        }

        [Fact]
        public void ImportSelection_UncheckingADataflow_LeavesOutTheSystemsOnlyItUses()
        {
            var imported = new Diagram { RootItem = new DiagramItem("Home", "Home") { Id = "root" } };
            foreach (var name in new[] { "Lab", "Engine", "HIS" })
            {
                imported.RootItem.AddItem(new DiagramItem(name, name) { Id = name });
            }
            // Results runs from Lab to Engine and Orders from Engine to HIS, so only Orders uses
            // HIS.
            imported.AddDataflow(NewDataflow("Results", "Lab", "Engine"));
            imported.AddDataflow(NewDataflow("Orders", "Engine", "HIS"));
            var view = new TableView();
            var presenter = new TableViewControlPresenter(new TableViewModel(imported, true));
            presenter.RegisterView(view, Resources);

            // Unchecking the row raises PropertyChanged on the dataflow table, which TableView
            // passes on to the presenter as Dataflow_PropertyChanged.
            view.Dataflows.Entries.Single(p => p.DataflowName == "Orders").Enabled = false;
            var selection = presenter.GetSelectedDiagram();

            // Engine stays because Results still uses it; only HIS drops out.
            Assert.Equal(new[] { "Engine", "Lab" }, selection.RootItem.GetItems().Select(p => p.Name).OrderBy(p => p));
            Assert.Equal("Results", Assert.Single(selection.GetDataflows()).Name);
            // Unchecking a dataflow also unchecks its segments.
            Assert.False(view.DataflowSegments.Entries.Single(p => p.DataflowId == "Orders").Enabled);
        }

        [Fact]
        public void EditSegmentAndEndpoint_TypeListsOfferEachTypeOnce()
        {
            Dataflow dataflow = NewDataflow("Orders", "Lab", "Engine");
            using (var segment = new EditDataflowSegment(new EditDataflowSegmentPresenter(new DataflowSegmentInformationModel(dataflow, 0))))
            using (var endpoint = new EditDataflowSegmentItem(new EditDataflowSegmentItemPresenter(new DataflowSegmentItemInformationModel(dataflow, 0, false))))
            {
                segment.Show();
                endpoint.Show();
                // The order is checked too; each type is listed once.
                Assert.Equal(new[] { "Other", "HL7 v2.x", "HL7 v3", "SOAP", "REST XML", "REST JSON" }, TypeList<DataflowSegmentType>(segment));
                Assert.Equal(new[] { "Unknown", "Other", "Interface Engine", "File", "Web Service", "Java Script", "LLP", "TCP", "HTTP", "HTTPS", "Database", "Dicom", "Email", "FTP", "Channel", "Plugin", "Translator" }, TypeList<DataflowSegmentItemType>(endpoint));
            }
        }

        private static IEnumerable<string> TypeList<T>(Form dialog)
        {
            // Waits until the type combo box has items, then returns it.
            ComboBox type = DialogWatcher.WaitFor(() => DialogSteps.Get<ComboBox>(dialog, "cbxType").Items.Count > 0 ? DialogSteps.Get<ComboBox>(dialog, "cbxType") : null);
            // Items are pairs of display text and enum value; only the texts are compared.
            return type.Items.Cast<KeyValuePair<string, T>>().Select(p => p.Key);
        }

        private static Dataflow NewDataflow(string name, string sourceId, string destinationId)
        {
            // The id equals the name. The one segment runs from source to destination, with both
            // ends of type LLP.
            var dataflow = new Dataflow(name, name) { Id = name };
            dataflow.Segments.Add(new DataflowSegment(new DataflowSegmentItem(sourceId, DataflowSegmentItemType.LLP), new DataflowSegmentItem(destinationId, DataflowSegmentItemType.LLP)));
            return dataflow;
        }

        /// <summary>The table view: passes on the changes of its rows as the table view control does.</summary>
        private class TableView : FakeBaseView, ITableViewControlView, IBaseView
        {
            private TableViewDataflowModel _dataflows;
            private TableViewDataflowSegmentModel _dataflowSegments;
            private TableViewSystemModel _systems;

            public event EventHandler<PropertyChangedEventArgs> Dataflow_PropertyChanged;
            public event EventHandler<PropertyChangedEventArgs> DataflowSegment_PropertyChanged;
            public event EventHandler<PropertyChangedEventArgs> System_PropertyChanged;

            public bool IsSelectionVisible { get; set; }

            public TableViewDataflowModel Dataflows
            {
                get { return _dataflows; }
                // Each setter subscribes to the new table's PropertyChanged and re-raises it as
                // the view event the presenter handles.
                set { _dataflows = value; _dataflows.PropertyChanged += (sender, e) => Dataflow_PropertyChanged?.Invoke(sender, e); }
            }

            public TableViewDataflowSegmentModel DataflowSegments
            {
                get { return _dataflowSegments; }
                set { _dataflowSegments = value; _dataflowSegments.PropertyChanged += (sender, e) => DataflowSegment_PropertyChanged?.Invoke(sender, e); }
            }

            public TableViewSystemModel Systems
            {
                get { return _systems; }
                set { _systems = value; _systems.PropertyChanged += (sender, e) => System_PropertyChanged?.Invoke(sender, e); }
            }
        }

        /// <summary>The diagram editor window: saves to a fixed file, remembers whether the diagram changed.</summary>
        private class EditorView : FakeBaseView, IDiagramEditorControlView, IBaseView
        {
            private readonly Form _host;
            /// <summary>
            /// Set by ShowDiagramControl; Changed follows UpdateChangeStatus.
            /// </summary>
            public CanvasView Canvas;
            public bool Changed;

            public EditorView(Form host)
            {
                _host = host;
            }

            /// <summary>
            /// These are field-like events, so each has a private delegate field of the same name
            /// that Raise reads by reflection. An event with no subscriber leaves that field null,
            /// and Raise then throws.
            /// </summary>
            public event EventHandler<CancelEventArgs> ParentForm_Closing;
            public event EventHandler<RecentFilesNeededEventArgs> RecentDiagrams_Needed;
            public event EventHandler<ObjectEventArgs> RecentDiagram_Clicked;
            public event EventHandler<EventArgs> StartNew_Clicked;
            public event EventHandler<EventArgs> Open_Clicked;
            public event EventHandler<EventArgs> Save_Clicked;
            public event EventHandler<EventArgs> SaveAs_Clicked;
            public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
            public event EventHandler<ActionsNeededEventArgs> ToolsConvertInterfaceEngine_Needed;
            public event EventHandler<EventArgs> ImportDiagram_Clicked;
            public event EventHandler<EventArgs> LoadingCancel_Clicked;

            /// <summary>
            /// Raises the view's event of that name (a menu item clicked).
            /// </summary>
            public void Raise(string name, EventArgs e = null)
            {
                ((Delegate)typeof(EditorView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this)).DynamicInvoke(this, e ?? EventArgs.Empty);
            }

            /// <summary>
            /// Each call binds a new presenter to a new CanvasView, and Canvas always points at the
            /// latest one.
            /// </summary>
            public DiagramControlPresenter ShowDiagramControl()
            {
                var presenter = new DiagramControlPresenter();
                Canvas = new CanvasView();
                presenter.RegisterView(Canvas, Resources);
                return presenter;
            }

            /// <summary>
            /// EditorView lists IBaseView again, so these new members, not FakeBaseView's, answer
            /// the interface. The real library dialogs open owned by the host.
            /// </summary>
            public new SaveDialogResult ShowSaveDialog(OpenSaveLibraryItemModel data) { return FormUtil.ShowSaveDialog(_host, data); }
            public new OpenDialogResult ShowLibraryOpenDialog(string title, DocumentPackageType filter, OpenDialogType type) { return FormUtil.ShowLibraryOpenDialog(_host, title, filter, type); }

            public new void UpdateFileNameHeader(string fileName) { }
            public new void UpdateChangeStatus(bool isChanged) { Changed = isChanged; }
            public new void ShowSavingIcon() { }
            public new void HideSavingIcon() { }

            /// <summary>
            /// Paths these tests never take throw, so an unexpected call fails the test at once.
            /// </summary>
            public ImportInterfaceEngineSelectorPresenter ShowImportDataflowSelector() { throw new NotSupportedException(); }
            public ImportDiagramSelectorPresenter ShowImportDiagramSelector(InterfaceEngineSelectionType selectionType, TableViewModel tableView) { throw new NotSupportedException(); }
            public InterfaceEngineConnectionSelectorPresenter ShowInterfaceEngineConnectionSelector(InterfaceEngineConnectionSelectorModel data) { throw new NotSupportedException(); }
            public void UnstackControl() { throw new NotSupportedException(); }
        }

        /// <summary>The drawing canvas: forwards the changes of the diagram as the diagram control does, keeps the dataflow being drawn.</summary>
        private class CanvasView : FakeBaseView, IDiagramControlView, IBaseView
        {
            private DiagramModel _diagram;

            public event EventHandler<PropertyChangingEventArgs> DiagramItem_PropertyChanging;
            public event EventHandler<PropertyChangedEventArgs> DiagramItem_PropertyChanged;
            public event EventHandler<ObjectEventArgs> Diagram_Item_Added;
            public event EventHandler<ObjectEventArgs> DiagramItem_DoubleClick;
            public event EventHandler<ObjectEventArgs> Move_DiagramItems;
            public event EventHandler<InsertItemInDataflowEventArgs> Insert_DiagramItem;
            public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_BeforeClick;
            public event EventHandler<AddDataflowEventArgs> DiagramItem_AddDataflow_Clicked;
            public event EventHandler<CreateDataflowEventArgs> Diagram_CreateDataflow_Clicked;
            public event EventHandler<ObjectEventArgs> Diagram_NewDataflow_Clicked;
            public event EventHandler<ObjectEventArgs> Diagram_JoinDataflow_Clicked;
            public event EventHandler<EventArgs> Drawings_Dataflow_MouseEnter;
            public event EventHandler<EventArgs> Drawings_Dataflow_MouseLeave;
            public event EventHandler<ObjectEventArgs> DataflowSegment_MouseHover;
            public event EventHandler<EventArgs> DataflowSegment_MouseLeave;
            public event EventHandler<ObjectEventArgs> DataflowSegmentItem_MouseHover;
            public event EventHandler<EventArgs> DataflowSegmentItem_MouseLeave;
            public event EventHandler<DiagramActionsNeededEventArgs> Actions_Needed;
            public event EventHandler<ObjectEventArgs> NavigationBar_Breadcrumb_Clicked;
            public event EventHandler<EventArgs> OpenTableView_Clicked;

            public DiagramModel Diagram
            {
                get { return _diagram; }
                set
                {
                    _diagram = value;
                    // The handlers are invoked without a null check, so the presenter must
                    // subscribe to these events before it assigns Diagram.
                    _diagram.PropertyChanging += (sender, e) => DiagramItem_PropertyChanging(sender, e);
                    _diagram.PropertyChanged += (sender, e) => DiagramItem_PropertyChanged(sender, e);
                }
            }

            public DataflowModel SelectedDataflow { get; private set; }
            /// <summary>
            /// A new empty list on every read: the canvas never reports a selection.
            /// </summary>
            public List<DiagramItemModel> SelectedDiagramItemsModels { get { return new List<DiagramItemModel>(); } }
            public bool DataflowEditionMode { get; private set; }

            public DiagramItemModel DropSystem(string name)
            {
                var item = new DiagramItemModel();
                // Raised before the name is set, so the Name change that follows reaches the
                // presenter as a property change, as an in-place rename would.
                Diagram_Item_Added(this, new ObjectEventArgs(item));
                item.Name = name;
                return item;
            }

            public void RaiseNewDataflow(DiagramItemModel item)
            {
                Diagram_NewDataflow_Clicked(this, new ObjectEventArgs(item));
            }

            public void RaiseAddToDataflow(DiagramItemModel item)
            {
                // Sends back the dataflow that StartNewDataflow stored. BeforeClick must not
                // cancel before Clicked is raised.
                var args = new AddDataflowEventArgs(SelectedDataflow, item);
                DiagramItem_AddDataflow_BeforeClick(this, args);
                Assert.False(args.Cancel);
                DiagramItem_AddDataflow_Clicked(this, args);
            }

            public void PerformAction(string resourceKey)
            {
                var args = new DiagramActionsNeededEventArgs((List<DataflowModel>)null);
                // The presenter fills Actions in its handler. Single fails if no action, or more
                // than one, has that display text.
                Actions_Needed(this, args);
                args.Actions.Single(p => p.DisplayName == Resources.GetString(resourceKey)).PerformAction();
            }

            /// <summary>
            /// Collects the warnings the presenter shows, for the rename test to count.
            /// </summary>
            public List<WarningMessage> Warnings = new List<WarningMessage>();

            public new void ShowWarning(WarningMessage warningMessage) { Warnings.Add(warningMessage); }
            /// <summary>
            /// Every text prompt is answered OK with "Lab to HIS".
            /// </summary>
            public new SimpleTextEntryDialogResult ShowSimpleTextEntry(SimpleTextEntryArgs args) { return new SimpleTextEntryDialogResult(DialogResult.OK, "Lab to HIS"); }

            /// <summary>
            /// Records what the presenter started, so RaiseAddToDataflow can send it back.
            /// </summary>
            public void StartNewDataflow(DiagramItemModel diagramItem, DataflowModel dataflow) { SelectedDataflow = dataflow; DataflowEditionMode = true; }
            public void SaveDataflow() { DataflowEditionMode = false; }
            public void CancelDataflow() { DataflowEditionMode = false; SelectedDataflow = null; }
            public void AddDiagramItem(DiagramItemModel diagramItem, bool fromAddDevice) { }
            public void AddDataflow(DataflowModel dataflow) { }
            public void RefreshDataflow(DataflowModel dataflow) { }
            public void RenameDiagramItem(DiagramItemModel diagramItem) { }
            /// <summary>
            /// Only records the group being browsed on the diagram model.
            /// </summary>
            public void BrowseInGroup(DiagramItemModel diagram) { _diagram.CurrentDiagramGroup = diagram; }

            /// <summary>
            /// The remaining members throw, so the editor paths these tests do not expect fail
            /// loudly.
            /// </summary>
            public ExportInterfaceSelectorPresenter ShowExportDataflowSelector(ExportInterfaceSelectorModel data) { throw new NotSupportedException(); }
            public DataflowSegmentInformationPresenter ShowDataflowSegmentInformation(DataflowSegmentInformationModel data) { throw new NotSupportedException(); }
            public EditDataflowSegmentPresenter ShowEditDataflowSegment(DataflowSegmentInformationModel data) { throw new NotSupportedException(); }
            public DataflowSegmentItemInformationPresenter ShowDataflowSegmentItemInformation(DataflowSegmentItemInformationModel data) { throw new NotSupportedException(); }
            public EditDataflowSegmentItemPresenter ShowEditDataflowSegmentItem(DataflowSegmentItemInformationModel data) { throw new NotSupportedException(); }
            public void Reset() { throw new NotSupportedException(); }
            public void RemoveDiagramItem(DiagramItemModel diagramItem) { throw new NotSupportedException(); }
            public void RemoveDataflow(DataflowModel dataflow) { throw new NotSupportedException(); }
            public void SetSelectedDataflow(DataflowModel dataflow) { throw new NotSupportedException(); }
            public Rectangle GetAvailableSpace(Size neededSize) { throw new NotSupportedException(); }
            public Rectangle GetAvailableSpace(DiagramItemModel itemModel, DiagramItemModel groupModel, bool pasteAction) { throw new NotSupportedException(); }
            public void MoveDiagramItemInGroup(DiagramItemModel itemModel, Point location, DiagramItemModel groupModel, bool fromCut) { throw new NotSupportedException(); }
            public void ManageCanCreateDataflow(bool canCreateDataflow) { throw new NotSupportedException(); }
            public TableViewControlPresenter ShowTableView(TableViewModel tableView) { throw new NotSupportedException(); }
            public Image GetImage() { throw new NotSupportedException(); }
        }
    }
}
