/*
 * Lets the user switch use of a reference specification on or off with a check box, pick one in a
 * tree, or follow a link to browse the local library. The constructor builds the child controls,
 * wraps the tree's nodes in a DocumentSelectionTreeModel and registers the view with the
 * presenter; Dispose unregisters it. The check box is data-bound to whichever model is assigned,
 * and every property change on that model re-syncs the box and the tree's enabled state before
 * being relayed. Tree selection and link clicks are only re-raised as this control's own events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Options part choosing the reference specification (profile) of a program: whether one is used, and which,
    /// picked in the library tree (or browsed in the local library).
    /// </summary>
    public class ReferenceSpecificationConfigurationControl : BaseControl, IReferenceSpecificationConfigurationControlView
    {
        #region Member Variables
        private readonly ReferenceSpecificationConfigurationControlPresenter _presenter;
        /// <summary>
        /// The PropertyChanged subscription follows this field: the setter and Dispose detach from
        /// whatever instance it holds, so the model does not keep a replaced or disposed control
        /// alive.
        /// </summary>
        private BaseReferenceSpecificationConfigurationModel _referenceSpecificationConfiguration;
        /// <summary>
        /// Reads and edits trvSpecifications.Nodes directly, so it shares the tree's node
        /// collection rather than holding its own.
        /// </summary>
        private readonly DocumentSelectionTreeModel _documentSelectionTree;
        private CheckBox chkUseReferenceSpecification;
        private TreeView trvSpecifications;
        private System.Windows.Forms.LinkLabel lnkBrowseLocalLibrary;
        #endregion

        #region Events

        /// <summary>
        /// Raised with the model as sender, not this control, so subscribers can tell which
        /// settings object changed.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> ReferenceSpecificationConfiguration_PropertyChanged;
        public event EventHandler<EventArgs> BrowseLocalLibrary_Clicked;
        public event EventHandler<TreeViewEventArgs> DocumentSelectionTree_SelectionChanged;

        #endregion

        #region Constructor

        public ReferenceSpecificationConfigurationControl(ReferenceSpecificationConfigurationControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Must follow InitializeControls: before that call trvSpecifications is null and
            // reading its Nodes would throw.
            _documentSelectionTree = new DocumentSelectionTreeModel(trvSpecifications.Nodes);
            // Runs last so the presenter receives a view whose controls and tree model already
            // exist.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public BaseReferenceSpecificationConfigurationModel ReferenceSpecificationConfiguration
        {
            get
            {
                return _referenceSpecificationConfiguration;
            }
            set
            {
                if (_referenceSpecificationConfiguration != null)
                {
                    _referenceSpecificationConfiguration.PropertyChanged -= ReferenceSpecificationConfiguration_PropertyChangedHandler;
                }

                _referenceSpecificationConfiguration = value;
                // Clearing is required before Add, because WinForms throws if a second binding
                // targets the same Checked property; it also leaves the box unbound when null is
                // assigned.
                chkUseReferenceSpecification.DataBindings.Clear();

                if (value != null)
                {
                    // OnPropertyChanged writes the tick into the model at once instead of waiting
                    // for validation, which in turn fires the handler below.
                    chkUseReferenceSpecification.DataBindings.Add("Checked", value, BaseReferenceSpecificationConfigurationModel.PROPERTY_USE_REFERENCE_SPECIFICATION, false, DataSourceUpdateMode.OnPropertyChanged);
                    // The handler runs only on later changes, so the tree's initial enabled state
                    // is set here; with a null model the tree keeps its previous state.
                    trvSpecifications.Enabled = value.UseReferenceSpecification;
                    value.PropertyChanged += ReferenceSpecificationConfiguration_PropertyChangedHandler;
                }
            }
        }

        /// <summary>
        /// The library tree the specification is picked in.
        /// </summary>
        public DocumentSelectionTreeModel DocumentSelectionTree
        {
            get { return _documentSelectionTree; }
        }

        /// <summary>
        /// Gets/sets the node of the chosen specification.
        /// </summary>
        public TreeNode SelectedSpecificationNode
        {
            get { return trvSpecifications.SelectedNode; }
            set { trvSpecifications.SelectedNode = value; }
        }

        #endregion

        #region Methods

        private void InitializeControls()
        {
            chkUseReferenceSpecification = new CheckBox { Dock = DockStyle.Top, Text = "Use a reference specification", Name = "chkUseReferenceSpecification" };
            trvSpecifications = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "trvSpecifications" };
            trvSpecifications.AfterSelect += trvSpecifications_AfterSelect;
            lnkBrowseLocalLibrary = new System.Windows.Forms.LinkLabel { Dock = DockStyle.Bottom, Text = "Browse the local library", Name = "lnkBrowseLocalLibrary" };
            lnkBrowseLocalLibrary.LinkClicked += lnkBrowseLocalLibrary_LinkClicked;

            BackColor = Color.White;
            // Docking is laid out from the last-added control backwards, so the check box takes
            // the top and the link the bottom first, and the tree, added first, fills what is
            // left.
            Controls.Add(trvSpecifications);
            Controls.Add(lnkBrowseLocalLibrary);
            Controls.Add(chkUseReferenceSpecification);
            Name = "ReferenceSpecificationConfigurationControl";
            Size = new Size(350, 250);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Reacts to any property of the model, not only the use flag, and re-reads the flag each
        /// time.
        /// </summary>
        private void ReferenceSpecificationConfiguration_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // The tick may come from another pane of the same settings; Mono does not read the binding again.
            chkUseReferenceSpecification.Checked = _referenceSpecificationConfiguration.UseReferenceSpecification;
            trvSpecifications.Enabled = _referenceSpecificationConfiguration.UseReferenceSpecification;
            ReferenceSpecificationConfiguration_PropertyChanged?.Invoke(sender, e);
        }

        private void trvSpecifications_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Sends this control as sender, with the tree's own event arguments, so the selected
            // node is available through e.Node.
            DocumentSelectionTree_SelectionChanged?.Invoke(this, e);
        }

        private void lnkBrowseLocalLibrary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowseLocalLibrary_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_referenceSpecificationConfiguration != null)
                    {
                        _referenceSpecificationConfiguration.PropertyChanged -= ReferenceSpecificationConfiguration_PropertyChangedHandler;
                    }
                    // Null-conditional because Dispose may run more than once or after partial
                    // construction; any exception in this block, including from base.Dispose, is
                    // swallowed.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
