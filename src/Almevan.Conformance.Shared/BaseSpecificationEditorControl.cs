/*
 * Shared frame of the specification editors: a command tool strip, a tree, and a flow panel of
 * detail controls. Each Show method creates a presenter, wraps it in its control, appends that
 * control to the detail panel or opens it as a window owned by TopForm, and returns the presenter
 * for the caller to drive. Hide methods remove detail controls by type. Derived editors must call
 * InitializeLayout to put the controls on the form.
 */
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Base of the specification editors (HL7 v2 profile, segment and data type library): a tree on the left, the element
    /// detail controls on the right, a tool strip with the commands, and the details and dialogs both editors open.
    /// </summary>
    public abstract class BaseSpecificationEditorControl : GenericDialogControl
    {
        #region Members

        protected readonly CommandToolStrip _toolStrip = new CommandToolStrip();
        protected readonly TreeView _treeView = new TreeView();
        /// <summary>
        /// A flow panel, so detail controls stack in the order they were added instead of covering
        /// each other.
        /// </summary>
        protected readonly FlowLayoutPanel _detailPanel = new FlowLayoutPanel();

        #endregion

        #region Methods

        /// <summary>
        /// Must be balanced by ResumeDisplay. Until then, layout is held while many detail controls
        /// are added or removed.
        /// </summary>
        public void SuspendDisplay()
        {
            SuspendLayout();
        }

        public void ResumeDisplay()
        {
            ResumeLayout();
        }

        /// <summary>
        /// The new control is appended after any detail already shown. The returned presenter is
        /// the one the control was built with.
        /// </summary>
        public ElementDetailControlPresenter ShowElementDetailControl(int position)
        {
            var presenter = new ElementDetailControlPresenter();
            AddDetail(new ElementDetailControl(presenter));
            return presenter;
        }

        public ElementChildrenControlPresenter ShowElementChildrenControl(int position)
        {
            var presenter = new ElementChildrenControlPresenter();
            AddDetail(new ElementChildrenControl(presenter));
            return presenter;
        }

        public ElementTableDetailControlPresenter ShowElementTableDetailControl(int position)
        {
            var presenter = new ElementTableDetailControlPresenter();
            AddDetail(new ElementTableDetailControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Removes every ElementDetailControl in the panel, not just the most recent one.
        /// </summary>
        public void HideElementDetailControl()
        {
            RemoveDetail<ElementDetailControl>();
        }

        public void HideElementChildrenControl()
        {
            RemoveDetail<ElementChildrenControl>();
        }

        public void HideElementTableDetailControl()
        {
            RemoveDetail<ElementTableDetailControl>();
        }

        /// <summary>
        /// The dialog is modeless and owned by TopForm, so it stays above the editor without
        /// blocking it.
        /// </summary>
        public FindAndReplacePresenter ShowFindAndReplace(FindAndReplaceModel data)
        {
            var presenter = new FindAndReplacePresenter(data);
            new FindAndReplace(presenter).Show(TopForm);
            return presenter;
        }

        /// <summary>
        /// The table editor is opened with no starting data.
        /// </summary>
        public TableEditorPresenter ShowTableEditor()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowTableEditor(TopForm, null);
        }

        public LibraryElementSelectorPresenter ShowLibraryElementSelector(LibraryElementSelectorModel data)
        {
            return NavigationManager.Instance.ShowLibraryElementSelector(TopForm, data);
        }

        public CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowCustomTemplateEditor(TopForm, data);
        }

        public SpecificationFilterSelectorPresenter ShowSpecificationFilterSelector()
        {
            return NavigationManager.Instance.ShowSpecificationFilterSelector(TopForm);
        }

        /// <summary>
        /// No Dock is set, so the flow panel places and sizes the control.
        /// </summary>
        protected void AddDetail(Control control)
        {
            _detailPanel.Controls.Add(control);
        }

        /// <summary>
        /// Removes the detail control of the given type, leaving the others.
        /// </summary>
        protected void RemoveDetail<T>() where T : Control
        {
            // The matches are copied into a list first, because removing from Controls while
            // enumerating it would change the collection being walked. Each removed control is
            // disposed, since the panel no longer owns it.
            foreach (T control in _detailPanel.Controls.OfType<T>().ToList())
            {
                _detailPanel.Controls.Remove(control);
                control.Dispose();
            }
        }

        /// <summary>
        /// Lays out the tool strip on top, the tree on the left (the other trees right of it), the detail panel filling the rest.
        /// </summary>
        /// <param name="otherTrees">The editor's trees beside its first one.</param>
        protected void InitializeLayout(params TreeView[] otherTrees)
        {
            // Docking is laid out from the last control added to the first. The tool strip, added
            // last, takes the full top edge. _treeView then takes the outermost left strip, the
            // other trees follow to its right, and the detail panel, added first, fills what
            // remains.
            SuspendLayout();
            _treeView.Dock = DockStyle.Left;
            _treeView.Width = 250;
            _treeView.HideSelection = false;
            foreach (TreeView tree in otherTrees)
            {
                tree.Dock = DockStyle.Left;
                tree.Width = 250;
            }
            _detailPanel.Dock = DockStyle.Fill;
            _detailPanel.AutoScroll = true;
            _toolStrip.Dock = DockStyle.Top;
            Controls.Add(_detailPanel);
            foreach (TreeView tree in otherTrees)
            {
                Controls.Add(tree);
            }
            Controls.Add(_treeView);
            Controls.Add(_toolStrip);
            Size = new System.Drawing.Size(900, 600);
            // false defers the layout pass until the control is next laid out, such as when it is
            // shown.
            ResumeLayout(false);
        }

        #endregion
    }
}
