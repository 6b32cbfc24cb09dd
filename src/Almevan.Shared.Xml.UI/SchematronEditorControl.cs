/*
 * Tree editor for a Schematron library. Setting the library clears the tree. Root nodes are then
 * added one by one through AddRootNode, and each is turned into a tree node together with all its
 * descendants. Detail and search-result panes are opened through NavigationManager with this
 * control as their host. AddSchematronEditorControl places a detail control through the base
 * editor's SetDetailControl. The presenter is registered at construction and unregistered on
 * dispose.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Editor of the Schematron library of an XML profile: the Schematrons as a tree and the detail of the selected one.
    /// </summary>
    public class SchematronEditorControl : BaseTreeEditorControl, ISchematronEditorControlView
    {
        #region Private Variables

        private readonly SchematronEditorControlPresenter _presenter;
        private SchematronLibraryModel _schematronLibrary;
        private CxTreeView trvSchematrons;

        #endregion

        #region Constructors

        public SchematronEditorControl(SchematronEditorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Public Properties

        public SchematronLibraryModel SchematronLibrary
        {
            get { return _schematronLibrary; }
            set
            {
                _schematronLibrary = value;
                // The setter does not walk the library itself; the tree stays empty until
                // AddRootNode is called for each root.
                trvSchematrons.Nodes.Clear();
            }
        }

        public SchematronDetailControlPresenter ShowSchematronDetail()
        {
            // Returns the presenter of the detail control opened for this editor, so the caller
            // can drive it.
            return NavigationManager.Instance.ShowSchematronDetail(this);
        }

        public SearchResultsControlPresenter ShowSearchResultsControl()
        {
            return NavigationManager.Instance.ShowSearchResultsControl(this);
        }

        public void AddRootNode(BaseNode baseNode)
        {
            trvSchematrons.Nodes.Add(CreateTreeNode(baseNode));
        }

        #endregion

        #region Internal Methods

        internal void AddSchematronEditorControl(SchematronDetailControl control)
        {
            SetDetailControl(control);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the tree node of a base node with the nodes of all its children (a Schematron is shown whole).
        /// </summary>
        private static CxTreeNode CreateTreeNode(BaseNode baseNode)
        {
            // Recurses once per child, so the whole subtree is built at once. For example, a root
            // with two children that each have one child gives five tree nodes.
            CxTreeNode node = new CxTreeNode(baseNode);
            foreach (BaseNode childNode in baseNode.Nodes)
            {
                node.Nodes.Add(CreateTreeNode(childNode));
            }
            return node;
        }

        /// <summary>
        /// The tree is docked left at 300 pixels wide, and the base editor is given it with the
        /// control name.
        /// </summary>
        private void InitializeComponent()
        {
            trvSchematrons = new CxTreeView { Dock = DockStyle.Left, Width = 300, Name = "trvSchematrons" };
            InitializeEditor(trvSchematrons, "SchematronEditorControl");
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters only; the tree and detail controls are left to the base Dispose.
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
