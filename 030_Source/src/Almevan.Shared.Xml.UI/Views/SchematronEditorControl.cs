using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Editor of the Schematron library of an XML profile: the Schematrons as a tree and the detail of the selected one.
    /// </summary>
    public class SchematronEditorControl : GenericDialogControl, ISchematronEditorControlView
    {
        #region Private Variables

        private readonly SchematronEditorControlPresenter _presenter;
        private SchematronLibraryModel _schematronLibrary;
        private CxTreeView trvSchematrons;
        private Panel panDetail;
        private Panel panSearchResults;
        private FlowLayoutPanel flpDialogActions;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public SchematronEditorControl(SchematronEditorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<CancelEventArgs> ParentForm_Closing;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<SearchStringEventArgs> Search_Clicked;
        public event EventHandler<EventArgs> Search_Closed;
        public event EventHandler<EventArgs> Element_SelectionChanged;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Public Properties

        public SchematronLibraryModel SchematronLibrary
        {
            get { return _schematronLibrary; }
            set { _schematronLibrary = value; }
        }

        public List<BaseNode> RootNodes => trvSchematrons.Nodes.OfType<CxTreeNode>().Select(node => node.BaseNode).ToList();

        public List<BaseNode> SelectedNodes => trvSchematrons.SelectedBaseNodes;

        public SchematronDetailControlPresenter ShowSchematronDetail()
        {
            return NavigationManager.Instance.ShowSchematronDetail(this);
        }

        public SearchResultsControlPresenter ShowSearchResultsControl()
        {
            return NavigationManager.Instance.ShowSearchResultsControl(this);
        }

        public void HideSearchResultsControl()
        {
            panSearchResults.Controls.Clear();
            panSearchResults.Visible = false;
        }

        public void AddRootNode(BaseNode baseNode)
        {
            trvSchematrons.Nodes.Add(new CxTreeNode(baseNode));
        }

        #endregion

        #region Internal Methods

        internal void AddSchematronEditorControl(SchematronDetailControl control)
        {
            panDetail.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panDetail.Controls.Add(control);
        }

        internal void AddSearchResultsControl(SearchResultsControl control)
        {
            panSearchResults.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panSearchResults.Controls.Add(control);
            panSearchResults.Visible = true;
        }

        #endregion

        #region Private Methods

        private void trvSchematrons_SelectedNodeChanged(object sender, EventArgs e)
        {
            Element_SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OK_Clicked?.Invoke(this, e);
            CloseForm();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
            CloseForm();
        }

        private void InitializeComponent()
        {
            trvSchematrons = new CxTreeView { Dock = DockStyle.Left, Width = 300, Name = "trvSchematrons" };
            panDetail = new Panel { Dock = DockStyle.Fill, Name = "panDetail" };
            panSearchResults = new Panel { Dock = DockStyle.Bottom, Height = 150, Visible = false, Name = "panSearchResults" };
            btnOK = new System.Windows.Forms.Button { Name = "btnOK", Text = "OK" };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel" };
            flpDialogActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Name = "flpDialogActions" };
            flpDialogActions.Controls.AddRange(new Control[] { btnCancel, btnOK });
            trvSchematrons.SelectedNodeChanged += trvSchematrons_SelectedNodeChanged;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.Add(panDetail);
            Controls.Add(trvSchematrons);
            Controls.Add(panSearchResults);
            Controls.Add(flpDialogActions);
            Name = "SchematronEditorControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                trvSchematrons.SelectedNodeChanged -= trvSchematrons_SelectedNodeChanged;
                btnOK.Click -= btnOK_Click;
                btnCancel.Click -= btnCancel_Click;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
