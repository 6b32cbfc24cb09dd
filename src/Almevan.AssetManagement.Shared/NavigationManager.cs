/*
 * Creates each screen of the asset-management UI by building a new presenter, passing it into the
 * constructor of its view, displaying that view and returning the presenter to the caller, who
 * then works with the screen through it. One shared instance is reached through Instance and is
 * created on first use under a lock. Views are displayed in three ways: hosted inside a
 * GenericDialog, opened through ShowModal with an owner form, or added into a control that is
 * already on screen. Apart from the singleton the class keeps no state, so each call builds a
 * fresh presenter and view.
 */
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.AssetManagement.Shared
{
    public class NavigationManager
    {
        /// <summary>
        /// Static and readonly, so every thread that reaches the first creation locks on the same
        /// object.
        /// </summary>
        private static readonly object padlock = new object();
        private static NavigationManager _instance;

        /// <summary>
        /// Protected rather than private: subclasses can still be constructed, but other callers
        /// must go through Instance.
        /// </summary>
        protected NavigationManager()
        {
        }

        public static NavigationManager Instance
        {
            get
            {
                // Double-checked creation: this outer test skips the lock once the instance
                // exists, and the inner test stops two threads that both saw null from each
                // building their own instance.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The presenter is created first because the control takes it in its constructor, and the
        /// caller gets that same presenter back. The dialog opens at 1024x768, cannot be shrunk
        /// below 800x600, and can be maximized and minimized.
        /// </summary>
        public DiagramEditorControlPresenter ShowDiagramEditor(Form owner)
        {
            DiagramEditorControlPresenter diagramEditorControlPresenter = new DiagramEditorControlPresenter();
            DiagramEditorControl diagramEditorControl = new DiagramEditorControl(diagramEditorControlPresenter);
            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlDiagramEditorControl_DefaultTitle");

            GenericDialog diagramEditor = new GenericDialog();
            diagramEditor.MinimumSize = new Size(800, 600);
            diagramEditor.UpdateHeaderText(title);
            diagramEditor.Size = new Size(1024, 768);
            diagramEditor.MaximizeBox = true;
            diagramEditor.MinimizeBox = true;
            diagramEditor.AddControl(diagramEditorControl);

            // A null owner is accepted here and gives a dialog with no owner form.
            if (owner != null)
            {
                diagramEditor.Show(owner);
            }
            else
            {
                diagramEditor.Show();
            }

            return diagramEditorControlPresenter;
        }

        /// <summary>
        /// The librarySelection flag is passed straight to the presenter's constructor; the
        /// returned presenter is the one the login view was built around, so the caller reads the
        /// outcome from it.
        /// </summary>
        public ServerLoginPresenter ShowServerLogin(bool librarySelection, Form owner)
        {
            ServerLoginPresenter p = new ServerLoginPresenter(librarySelection);
            ServerLogin modal = new ServerLogin(p);
            modal.ShowModal(owner);

            return p;
        }

        public ServerChangePasswordPresenter ShowServerChangePassword(Form owner)
        {
            ServerChangePasswordPresenter p = new ServerChangePasswordPresenter();
            ServerChangePassword modal = new ServerChangePassword(p);
            modal.ShowModal(owner);

            return p;
        }

        /// <summary>
        /// No new window is made: the diagram control is stacked into parentControl, the editor
        /// control that hosts it.
        /// </summary>
        public DiagramControlPresenter ShowDiagramControl(DiagramEditorControl parentControl)
        {
            DiagramControlPresenter diagramPresenter = new DiagramControlPresenter();
            DiagramControl diagram = new DiagramControl(diagramPresenter);
            parentControl.StackControl(diagram);

            return diagramPresenter;
        }

        public ImportInterfaceEngineSelectorPresenter ShowImportDataflowSelector(Form owner)
        {
            var presenter = new ImportInterfaceEngineSelectorPresenter();
            ImportInterfaceEngineSelector modal = new ImportInterfaceEngineSelector(presenter);
            modal.ShowModal(owner);

            return presenter;
        }

        public ExportInterfaceSelectorPresenter ShowExportDataflowSelector(Form owner, ExportInterfaceSelectorModel data)
        {
            var presenter = new ExportInterfaceSelectorPresenter(data);
            ExportInterfaceSelector modal = new ExportInterfaceSelector(presenter);
            modal.ShowModal(owner);

            return presenter;
        }

        /// <summary>
        /// Internal, unlike the other Show methods, so only code in the same assembly can open this
        /// selector.
        /// </summary>
        internal InterfaceEngineConnectionSelectorPresenter ShowInterfaceEngineConnectionSelector(Form owner, InterfaceEngineConnectionSelectorModel data)
        {
            var presenter = new InterfaceEngineConnectionSelectorPresenter(data);
            var form = new InterfaceEngineConnectionSelector(presenter);
            form.ShowModal(owner);

            return presenter;
        }
        
        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Form owner, DataAccessConnectionEditorModel data)
        {
            var presenter = new DataAccessConnectionEditorPresenter(data);
            var form = new DataAccessConnectionEditor(presenter);
            form.ShowModal(owner);
            
            return presenter;
        }

        /// <summary>
        /// The HL7 presenter and view come from a different namespace and are written with full
        /// names, but they follow the same build, ShowModal, return pattern.
        /// </summary>
        public Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(Form owner, Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionModel data)
        {
            var presenter = new Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter(data);
            var form = new Almevan.Shared.HL7.UI.HL7ReferenceSelector(presenter);
            form.ShowModal(owner);

            return presenter;
        }

        /// <summary>
        /// No owner is taken, and the window is opened with Show rather than ShowModal.
        /// </summary>
        public DataflowSegmentInformationPresenter ShowDataflowSegmentInformation(DataflowSegmentInformationModel data)
        {
            DataflowSegmentInformationPresenter presenter = new DataflowSegmentInformationPresenter(data);
            DataflowSegmentInformation form = new DataflowSegmentInformation(presenter);
            // The window is placed two pixels right of and below the pointer; with the cursor at
            // (300, 200) it goes to (302, 202).
            form.Location = new Point(System.Windows.Forms.Cursor.Position.X + 2, System.Windows.Forms.Cursor.Position.Y + 2); ;
            form.Show();

            return presenter;
        }

        public EditDataflowSegmentPresenter ShowEditDataflowSegment(Form owner, DataflowSegmentInformationModel data)
        {
            EditDataflowSegmentPresenter presenter = new EditDataflowSegmentPresenter(data);
            EditDataflowSegment modal = new EditDataflowSegment(presenter);
            modal.ShowModal(owner);

            return presenter;
        }

        /// <summary>
        /// Works like ShowDataflowSegmentInformation: no owner, opened with Show, positioned at the
        /// cursor plus two pixels.
        /// </summary>
        public DataflowSegmentItemInformationPresenter ShowDataflowSegmentItemInformation(DataflowSegmentItemInformationModel data)
        {
            DataflowSegmentItemInformationPresenter presenter = new DataflowSegmentItemInformationPresenter(data);
            DataflowSegmentItemInformation form = new DataflowSegmentItemInformation(presenter);
            form.Location = new Point(System.Windows.Forms.Cursor.Position.X + 2, System.Windows.Forms.Cursor.Position.Y + 2); ;
            form.Show();

            return presenter;
        }

        public EditDataflowSegmentItemPresenter ShowEditDataflowSegmentItem(Form owner, DataflowSegmentItemInformationModel data)
        {
            EditDataflowSegmentItemPresenter presenter = new EditDataflowSegmentItemPresenter(data);
            EditDataflowSegmentItem modal = new EditDataflowSegmentItem(presenter);
            modal.ShowModal(owner);

            return presenter;
        }

        /// <summary>
        /// Builds the same dialog layout as ShowDiagramEditor, but sets no minimum size and hands
        /// owner straight to Show, with no separate branch for null.
        /// </summary>
        public TableViewControlPresenter ShowTableView(Form owner, TableViewModel tableView)
        {
            TableViewControlPresenter p = new TableViewControlPresenter(tableView);
            TableViewControl control = new TableViewControl(p);
            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlTableViewControl_HeaderText");

            GenericDialog diagramEditor = new GenericDialog();
            diagramEditor.UpdateHeaderText(title);
            diagramEditor.Size = new Size(1024, 768);
            diagramEditor.MaximizeBox = true;
            diagramEditor.MinimizeBox = true;
            diagramEditor.AddControl(control);

            diagramEditor.Show(owner);

            return p;
        }

        /// <summary>
        /// The table view is added into the given selector through AddTableViewControl instead of
        /// getting its own window.
        /// </summary>
        public TableViewControlPresenter ShowTableViewControl(ImportDiagramSelector owner, TableViewModel tableView)
        {
            TableViewControlPresenter p = new TableViewControlPresenter(tableView);
            TableViewControl control = new TableViewControl(p);
            owner.AddTableViewControl(control);

            return p;
        }

        /// <summary>
        /// The presenter is built from tableView alone before the selector is opened with
        /// ShowModal.
        /// </summary>
        public ImportDiagramSelectorPresenter ShowImportDiagramSelector(Form owner, InterfaceEngineSelectionType selectionType, TableViewModel tableView)
        {
            ImportDiagramSelectorPresenter p = new ImportDiagramSelectorPresenter(tableView);
            ImportDiagramSelector modal = new ImportDiagramSelector(p);
            modal.ShowModal(owner);

            return p;
        }

    }
}
