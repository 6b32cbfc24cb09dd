/*
 * Lists the schema's items as root nodes of a tree docked on the left, with a detail area managed
 * by the base editor. Nodes can be selected by name or by the last segment of a slash path.
 * Setting Items rebuilds the tree from scratch, and in this class every tree node is created
 * through AddRootNode, either from the setter or from a caller inserting at a position. The Show
 * methods obtain sub-presenters and a dialog from NavigationManager, and Dispose unregisters the
 * view.
 */
using System;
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
    public class ItemEditorControl : BaseTreeEditorControl, IItemEditorControlView
    {
        #region Private Variables

        private readonly ItemEditorControlPresenter _presenter;
        private ItemsModel _items;
        private CxTreeView trvItems;

        #endregion

        #region Constructors

        public ItemEditorControl(ItemEditorControlPresenter presenter)
        {
            _presenter = presenter;
            // trvItems is created before registering, because the Items setter and the selection
            // methods read it.
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<NodeMovedEventArgs> Node_Moved;
        public event EventHandler<ObjectEventArgs> Breadcrumb_SelectionChanged;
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

                // A null model, or one without a schema, leaves the tree empty. Otherwise one root
                // is added per item in schema order, with its Name as text and the Item itself
                // kept in Tag.
                if (value != null && value.SpecificationSchema != null)
                {
                    foreach (Item item in value.SpecificationSchema.Items)
                    {
                        AddRootNode(new BaseNode { Text = item.Name, Tag = item }, null);
                    }
                }
            }
        }

        public void SelectNodeFromText(string text)
        {
            // Only root nodes are searched, by exact case-sensitive text. The first match wins,
            // and no match keeps the current selection.
            CxTreeNode node = trvItems.Nodes.OfType<CxTreeNode>().FirstOrDefault(entry => entry.Text == text);

            if (node != null)
            {
                trvItems.SelectedNode = node;
            }
        }

        public void SelectNodeFromPath(string path)
        {
            // Only the last segment counts: "Order/Line/Product" looks for a root node named
            // "Product", and a path without a slash is used whole.
            SelectNodeFromText(path != null ? path.Split('/').Last() : null);
        }

        public SpecificationDefinitionDetailControlPresenter ShowSpecificationDefinitionDetailControl()
        {
            return NavigationManager.Instance.ShowSpecificationDefinitionDetailControl(this);
        }

        public CreateElementDialogResult ShowCreateElementDialog(CreateElementDialogArgs args, string title)
        {
            // TopForm is passed so the dialog opens over the window that holds this editor.
            return NavigationManager.Instance.ShowCreateElementDialog(TopForm, args, title);
        }

        public SearchResultsControlPresenter ShowSearchResultsControl()
        {
            return NavigationManager.Instance.ShowSearchResultsControl(this);
        }

        public void AddRootNode(BaseNode node, int? indexOf)
        {
            // With an index the node is inserted there and later roots shift down one place;
            // without one it is appended at the end.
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
            SetDetailControl(control);
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            trvItems = new CxTreeView { Dock = DockStyle.Left, Width = 300, Name = "trvItems" };
            InitializeEditor(trvItems, "ItemEditorControl");
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // With disposing false the presenter is not touched.
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
