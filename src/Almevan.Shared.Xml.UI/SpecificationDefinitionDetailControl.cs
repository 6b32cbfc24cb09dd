/*
 * Shows the selected entity's name and kind in a label, its attribute entries in a grid, and a row
 * of action buttons. The buttons only raise events that carry either the current grid item or the
 * entity, and the handlers of those events do the work. The grid has six fixed columns bound by
 * property name, and edits to them are reported as AttributeEntries_PropertyChanged with the
 * column's property name. IsReadOnly locks the grid and disables the whole button row. The
 * view-hierarchy button is enabled only for an Item, and the view-type button only for an Element
 * whose Type is not empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Detail of the entity selected in the XML profile or item editor: its name and kind, and its attributes.
    /// </summary>
    public class SpecificationDefinitionDetailControl : BaseControl, ISpecificationDefinitionDetailControlView
    {
        #region Private Variables

        private readonly SpecificationDefinitionDetailControlPresenter _presenter;
        private SpecificationDefinitionDetailModel _specificationDefinitionDetail;
        private AttributeEntriesModel _attributeEntries;
        /// <summary>
        /// Stored only to serve the getter; the setter applies the state directly to the grid and
        /// the button panel.
        /// </summary>
        private bool _isReadOnly;
        private Label lblEntity;
        private DataGridView grdAttributes;
        private FlowLayoutPanel flpAttributeActions;
        private System.Windows.Forms.Button btnAddAttribute;
        private System.Windows.Forms.Button btnDeleteAttributes;
        private System.Windows.Forms.Button btnDeleteAllAttributes;
        private System.Windows.Forms.Button btnViewHierarchy;
        private System.Windows.Forms.Button btnViewType;

        #endregion

        #region Constructors

        public SpecificationDefinitionDetailControl(SpecificationDefinitionDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> AddAttribute_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteAttribute_Clicked;
        public event EventHandler<EventArgs> DeleteAttributes_Clicked;
        public event EventHandler<ObjectEventArgs> ViewType_Clicked;
        public event EventHandler<ObjectEventArgs> ViewHierarchy_Clicked;
        public event EventHandler<PropertyChangingEventArgs> SpecificationDefinitionDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> SpecificationDefinitionDetail_PropertyChanged;
        public event EventHandler<PropertyChangingEventArgs> AttributeEntries_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> AttributeEntries_PropertyChanged;

        #endregion

        #region Public Properties

        public SpecificationDefinitionDetailModel SpecificationDefinitionDetail
        {
            get { return _specificationDefinitionDetail; }
            set
            {
                _specificationDefinitionDetail = value;
                // Formats the label as "name (kind)". For example, an Element named Address gives
                // "Address (Element)", and a schema reference gives its path followed by
                // "(Schema)".
                lblEntity.Text = value != null && value.Entity != null ? string.Format("{0} ({1})", GetName(value.Entity), GetKind(value.Entity)) : string.Empty;
                btnViewHierarchy.Enabled = value != null && value.Entity is Item;
                // The cast runs only after the is-check succeeds, because && short-circuits.
                btnViewType.Enabled = value != null && value.Entity is Element && !string.IsNullOrEmpty(((Element)value.Entity).Type);
            }
        }

        public AttributeEntriesModel AttributeEntries
        {
            get { return _attributeEntries; }
            set
            {
                _attributeEntries = value;
                // A new BindingSource wraps Entries on each assignment, and null empties the grid.
                // Because AutoGenerateColumns is off, only the six predefined columns appear.
                grdAttributes.DataSource = value != null ? new BindingSource { DataSource = value.Entries } : null;
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                grdAttributes.ReadOnly = value;
                // Disabling the panel disables all five buttons, including View hierarchy and View
                // type, whatever their own Enabled value.
                flpAttributeActions.Enabled = !value;
            }
        }

        public ItemHierarchyControlPresenter ShowItemHierarchy()
        {
            // The hierarchy window is hosted by the top form, not by this control.
            return NavigationManager.Instance.ShowItemHierarchy(TopForm);
        }

        #endregion

        #region Private Methods

        private static string GetName(object entity)
        {
            // Reads the naming property of each known kind: Path for schema references, Ref for
            // group references, and Name for the rest. Any other type gives an empty string.
            return entity is Item ? ((Item)entity).Name
                : entity is Element ? ((Element)entity).Name
                : entity is Attribute ? ((Attribute)entity).Name
                : entity is SpecificationSchemaReference ? ((SpecificationSchemaReference)entity).Path
                : entity is ElementGroupReference ? ((ElementGroupReference)entity).Ref
                : string.Empty;
        }

        private static string GetKind(object entity)
        {
            // Needs a non-null entity because of GetType; the setter calls it only when Entity is
            // not null. Other types report their class name, such as "Item" or "Element".
            return entity is SpecificationSchemaReference ? "Schema"
                : entity is ElementGroupReference ? "Group reference"
                : entity.GetType().Name;
        }

        private static DataGridViewTextBoxColumn CreateAttributeColumn(string property)
        {
            // DataPropertyName binds the column to the matching property of each entry, and the
            // column's name is "col" plus that property.
            return new DataGridViewTextBoxColumn { Name = "col" + property, DataPropertyName = property, HeaderText = property };
        }

        private void btnAddAttribute_Click(object sender, EventArgs e)
        {
            AddAttribute_Clicked?.Invoke(this, e);
        }

        private void btnDeleteAttributes_Click(object sender, EventArgs e)
        {
            // Despite the button's plural name, only the current row's item is sent, and nothing
            // is raised when there is no current row.
            if (grdAttributes.CurrentRow != null && grdAttributes.CurrentRow.DataBoundItem != null)
            {
                DeleteAttribute_Clicked?.Invoke(this, new ObjectEventArgs(grdAttributes.CurrentRow.DataBoundItem));
            }
        }

        private void btnDeleteAllAttributes_Click(object sender, EventArgs e)
        {
            DeleteAttributes_Clicked?.Invoke(this, e);
        }

        private void btnViewType_Click(object sender, EventArgs e)
        {
            // Sends null when no detail is set, although the button is disabled in that case.
            ViewType_Clicked?.Invoke(this, new ObjectEventArgs(_specificationDefinitionDetail != null ? _specificationDefinitionDetail.Entity : null));
        }

        private void grdAttributes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative column index is skipped because it has no column to read. Editing a cell
            // in the Use column raises "Use".
            if (e.ColumnIndex >= 0)
            {
                AttributeEntries_PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(grdAttributes.Columns[e.ColumnIndex].DataPropertyName));
            }
        }

        private void btnViewHierarchy_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions thrown by the handlers are logged here instead of reaching the
                // message loop; the other buttons do not catch them.
                ViewHierarchy_Clicked?.Invoke(this, new ObjectEventArgs(_specificationDefinitionDetail != null ? _specificationDefinitionDetail.Entity : null));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The fill grid is added before the bottom panel and the top label, because later-added
        /// docked controls claim their edges first and the grid takes what is left.
        /// </summary>
        private void InitializeComponent()
        {
            lblEntity = new Label { Dock = DockStyle.Top, Height = 24, Name = "lblEntity" };
            grdAttributes = new DataGridView { Dock = DockStyle.Fill, Name = "grdAttributes", AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AutoGenerateColumns = false };
            grdAttributes.Columns.AddRange(new DataGridViewColumn[] { CreateAttributeColumn("Name"), CreateAttributeColumn("Type"), CreateAttributeColumn("Description"), CreateAttributeColumn("Use"), CreateAttributeColumn("Default"), CreateAttributeColumn("Fixed") });
            btnAddAttribute = new System.Windows.Forms.Button { Name = "btnAddAttribute", Text = "Add attribute", AutoSize = true };
            btnDeleteAttributes = new System.Windows.Forms.Button { Name = "btnDeleteAttributes", Text = "Delete attribute", AutoSize = true };
            btnDeleteAllAttributes = new System.Windows.Forms.Button { Name = "btnDeleteAllAttributes", Text = "Delete all attributes", AutoSize = true };
            btnViewHierarchy = new System.Windows.Forms.Button { Name = "btnViewHierarchy", Text = "View hierarchy", AutoSize = true };
            btnViewType = new System.Windows.Forms.Button { Name = "btnViewType", Text = "View type", AutoSize = true };
            flpAttributeActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Name = "flpAttributeActions" };
            flpAttributeActions.Controls.AddRange(new Control[] { btnAddAttribute, btnDeleteAttributes, btnDeleteAllAttributes, btnViewHierarchy, btnViewType });
            btnAddAttribute.Click += btnAddAttribute_Click;
            btnDeleteAttributes.Click += btnDeleteAttributes_Click;
            btnDeleteAllAttributes.Click += btnDeleteAllAttributes_Click;
            btnViewHierarchy.Click += btnViewHierarchy_Click;
            btnViewType.Click += btnViewType_Click;
            grdAttributes.CellValueChanged += grdAttributes_CellValueChanged;
            Controls.Add(grdAttributes);
            Controls.Add(flpAttributeActions);
            Controls.Add(lblEntity);
            Name = "SpecificationDefinitionDetailControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches each handler wired in InitializeComponent before the presenter is
                // released.
                btnAddAttribute.Click -= btnAddAttribute_Click;
                btnDeleteAttributes.Click -= btnDeleteAttributes_Click;
                btnDeleteAllAttributes.Click -= btnDeleteAllAttributes_Click;
                btnViewHierarchy.Click -= btnViewHierarchy_Click;
                btnViewType.Click -= btnViewType_Click;
                grdAttributes.CellValueChanged -= grdAttributes_CellValueChanged;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
