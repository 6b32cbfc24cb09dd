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
    /// Editor of the items (types) of an XML schema: the items as a tree and the detail of the selected one.
    /// </summary>
    public class ItemEditorControl : GenericDialogControl, IItemEditorControlView
    {
        #region Private Variables

        private readonly ItemEditorControlPresenter _presenter;
        private ItemsModel _items;
        private CxTreeView trvItems;
        private Panel panDetail;
        private Panel panSearchResults;
        private FlowLayoutPanel flpDialogActions;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public ItemEditorControl(ItemEditorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<NodeMovedEventArgs> Node_Moved;
        public event EventHandler<CancelEventArgs> ParentForm_Closing;
        public event EventHandler<ObjectEventArgs> Breadcrumb_SelectionChanged;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<SearchStringEventArgs> Search_Clicked;
        public event EventHandler<EventArgs> Search_Closed;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<EventArgs> Element_SelectionChanged;
        public event EventHandler<NodeRenamedEventArgs> Node_Renamed;

        #endregion

        #region Public Properties

        public ItemsModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                trvItems.Nodes.Clear();

                if (value != null && value.SpecificationSchema != null)
                {
                    foreach (Item item in value.SpecificationSchema.Items)
                    {
                        AddRootNode(new BaseNode { Text = item.Name, Tag = item }, null);
                    }
                }
            }
        }

        public List<BaseNode> RootNodes => trvItems.Nodes.OfType<CxTreeNode>().Select(node => node.BaseNode).ToList();

        public List<BaseNode> SelectedNodes => trvItems.SelectedBaseNodes;

        public void SelectNodeFromText(string text)
        {
            CxTreeNode node = trvItems.Nodes.OfType<CxTreeNode>().FirstOrDefault(entry => entry.Text == text);

            if (node != null)
            {
                trvItems.SelectedNode = node;
            }
        }

        public void SelectNodeFromPath(string path)
        {
            SelectNodeFromText(path != null ? path.Split('/').Last() : null);
        }

        public SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl()
        {
            return NavigationManager.Instance.ShowSpecificationDefinitionDetailControl(this);
        }

        public CreateElementDialogResult ShowCreateElementDialog(CreateElementDialogArgs args, string title)
        {
            return NavigationManager.Instance.ShowCreateElementDialog(TopForm, args, title);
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

        public void AddRootNode(BaseNode node, int? indexOf)
        {
            if (indexOf.HasValue)
            {
                trvItems.Nodes.Insert(indexOf.Value, new CxTreeNode(node));
            }
            else
            {
                trvItems.Nodes.Add(new CxTreeNode(node));
            }
        }

        #endregion

        #region Internal Methods

        internal void AddSpecificationDefinitionDetailControl(SpecificationDefinitionDetailControl control)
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

        private void trvItems_SelectedNodeChanged(object sender, EventArgs e)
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
            trvItems = new CxTreeView { Dock = DockStyle.Left, Width = 300, Name = "trvItems" };
            panDetail = new Panel { Dock = DockStyle.Fill, Name = "panDetail" };
            panSearchResults = new Panel { Dock = DockStyle.Bottom, Height = 150, Visible = false, Name = "panSearchResults" };
            btnOK = new System.Windows.Forms.Button { Name = "btnOK", Text = "OK" };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel" };
            flpDialogActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Name = "flpDialogActions" };
            flpDialogActions.Controls.AddRange(new Control[] { btnCancel, btnOK });
            trvItems.SelectedNodeChanged += trvItems_SelectedNodeChanged;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.Add(panDetail);
            Controls.Add(trvItems);
            Controls.Add(panSearchResults);
            Controls.Add(flpDialogActions);
            Name = "ItemEditorControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                trvItems.SelectedNodeChanged -= trvItems_SelectedNodeChanged;
                btnOK.Click -= btnOK_Click;
                btnCancel.Click -= btnCancel_Click;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
