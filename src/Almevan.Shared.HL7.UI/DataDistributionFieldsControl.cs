/*
 * A WinForms control that shows a grid of rows, each with an enabled check box and segment, field,
 * component and sub-component drop-downs, bound to the Fields list of a
 * DataDistributionFieldsModel. The grid is built first, and then the presenter passed in registers
 * this control as its view. Grid add, check-all, delete-all and drag-drop actions are raised again
 * as this control's own events for the presenter to handle. Setting DataDistributionFields
 * subscribes to the model's list changes and rebinds the grid, which stays read-only until then.
 * Dispose unhooks the handlers and unregisters the view from the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;

namespace Almevan.Shared.HL7.UI
{
    public class DataDistributionFieldsControl : BaseControl, IDataDistributionFieldsControlView
    {
        #region PRIVATE CONSTANTS

        private const String COLUMN_FIELDS_ENABLED = "Enabled";
        private const String COLUMN_FIELDS_SEGMENT = "Segment";
        private const String COLUMN_FIELDS_FIELD = "Field";
        private const String COLUMN_FIELDS_COMPONENT = "Component";
        private const String COLUMN_FIELDS_SUBCOMPONENT = "SubComponent";

        #endregion

        #region PRIVATE VARIABLES

        private DataDistributionFieldsControlPresenter _presenter;
        /// <summary>
        /// Stays null until the DataDistributionFields setter runs; ResetAllBindings and the editor
        /// lookups read it through the property.
        /// </summary>
        private DataDistributionFieldsModel _dataDistributionFields;

        #endregion

        #region EVENTS

        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        public event EventHandler<EventArgs> AddField_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckAllFields_Clicked;
        public event EventHandler<EventArgs> DeleteAllFields_Clicked;

    #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// InitializeComponent runs before RegisterView so the grid and its handlers exist by the
        /// time the presenter receives the view.
        /// </summary>
        public DataDistributionFieldsControl(DataDistributionFieldsControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion        

        #region PRIVATE METHODS

        private void grdFields_AddClick(object sender, EventArgs e)
        {
            OnAddField_Clicked(sender, e);
        }

        /// <summary>
        /// Rebuilds the drop-down list each time an editor opens, so the choices follow the values
        /// already picked to the left in the row. Field depends on Segment, Component on Segment
        /// and Field, and SubComponent on all three.
        /// </summary>
        private void grdFields_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                RadDropDownListEditor comboEditor = e.ActiveEditor as RadDropDownListEditor;
                BaseInputEditor editor = e.ActiveEditor;

                if (comboEditor != null && e.Column is GridViewComboBoxColumn)
                {
                    DataDistributionFieldModel rowObject = e.Row.DataBoundItem as DataDistributionFieldModel;

                    if (rowObject != null)
                    {
                        List<KeyValuePair<String, Int32>> data = null;

                        // Segment has no case here, so data stays null and its editor keeps the
                        // list set once in ResetAllBindings; the same applies to any other column.
                        switch (e.Column.Name)
                        {
                            case COLUMN_FIELDS_FIELD:
                                data = SpecificationDefinitionUtil.GetPossibleField(DataDistributionFields.SpecificationDefinition, rowObject.Segment);
                                break;

                            case COLUMN_FIELDS_COMPONENT:
                                data = SpecificationDefinitionUtil.GetPossibleComponent(DataDistributionFields.SpecificationDefinition, rowObject.Segment, rowObject.FieldValue);
                                break;

                            case COLUMN_FIELDS_SUBCOMPONENT:
                                data = SpecificationDefinitionUtil.GetPossibleSubComponent(DataDistributionFields.SpecificationDefinition, rowObject.Segment, rowObject.FieldValue, rowObject.ComponentValue);
                                break;
                        }

                        RadDropDownListEditorElement comboEditorElement = editor.EditorElement as RadDropDownListEditorElement;

                        if (data != null && comboEditorElement != null)
                        {
                            // The list pairs shown text with an Int32, so the cell stores the
                            // number and displays the key.
                            comboEditorElement.DisplayMember = "Key";
                            comboEditorElement.ValueMember = "Value";
                            comboEditorElement.DataSource = data;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, unlike the drag handlers, which log and swallow.
                ErrorUtil.LogError(ex);
                throw;
            }
        }

        private void grdFields_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            // Passes this control as sender, while the add and delete-all handlers forward the
            // grid's sender.
            OnCheckAllFields_Clicked(this, e);
        }

        private void grdFields_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteAllFields_Clicked(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Any error while the drop effect is being decided is only logged, so a bad drag cannot
        /// break the grid.
        /// </summary>
        private void grdFields_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        private void grdFields_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropEventArgs data = LibraryDragDropUtil.ManageDragDrop(e);

                // A null result means the drop held nothing usable, and no event is raised.
                if (data != null)
                {
                    OnSearchAndFilterSettings_DragDrop(data);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        /// <summary>
        /// Only in-place item edits trigger a redraw here; other change types are left to the
        /// grid's binding. The count check skips indexes the grid has no row for; for example,
        /// NewIndex 5 with 5 rows does nothing.
        /// </summary>
        private void DataDistributionFields_Fields_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                if (e.ListChangedType == ListChangedType.ItemChanged && grdFields.Rows.Count > e.NewIndex)
                {
                    grdFields.Rows[e.NewIndex].InvalidateRow();
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion

        #region PUBLIC PROPERTIES

        public DataDistributionFieldsModel DataDistributionFields
        {
            get
            {
                return _dataDistributionFields;
            }
            set
            {
                try
                {
                    // A null value fails at the subscription below, and that exception is logged
                    // and rethrown.
                    _dataDistributionFields = value;

                    // Removing before adding keeps a single handler when the same model is
                    // assigned again.
                    _dataDistributionFields.Fields_ListChanged -= DataDistributionFields_Fields_ListChanged;
                    _dataDistributionFields.Fields_ListChanged += DataDistributionFields_Fields_ListChanged;

                    ResetAllBindings();
                }
                catch (Exception exc)
                {
                    ErrorUtil.LogError(exc);
                    throw;
                }
            }
        }

        #endregion

        #region PROTECTED METHODS

        /// <summary>
        /// Each raiser invokes its event only when at least one handler is attached.
        /// </summary>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (SearchAndFilterSettings_DragDrop != null)
            {
                SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        protected void OnAddField_Clicked(Object sender, EventArgs e)
        {
            if (AddField_Clicked != null)
            {
                AddField_Clicked(sender, e);
            }
        }

        protected void OnCheckAllFields_Clicked(Object sender, CheckAllClickedEventArgs e)
        {
            if (CheckAllFields_Clicked != null)
            {
                CheckAllFields_Clicked(sender, e);
            }
        }

        protected void OnDeleteAllFields_Clicked(Object sender, EventArgs e)
        {
            if (DeleteAllFields_Clicked != null)
            {
                DeleteAllFields_Clicked(sender, e);
            }
        }

        #endregion

        #region PRIVATE METHODS

        private void ResetAllBindings()
        {
            // Segment choices do not depend on other cells in the row, so they are set on the
            // column once per model rather than per editor.
            GridViewComboBoxColumn segmentCombo = grdFields.Columns[COLUMN_FIELDS_SEGMENT] as GridViewComboBoxColumn;

            if (segmentCombo != null)
            {
                segmentCombo.DataSource = DataDistributionFields.GetPossibleSegments();
            }

            // The designer leaves the grid read-only, and it becomes editable only once a model is
            // bound here.
            grdFields.ReadOnly = false;
            // A fresh BindingSource is created on every assignment, so the grid switches fully to
            // the new model's list.
            grdFields.DataSource = new BindingSource() { DataSource = DataDistributionFields.Fields };
        }

        #endregion

        #region DISPOSE

        /// <summary>
        /// Grid handlers are removed before the grid is disposed. The model handler is removed so
        /// the model no longer references this control. Errors in this teardown are swallowed so
        /// that components and the base class still get disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    grdFields.AddClick -= new EventHandler<EventArgs>(grdFields_AddClick);
                    grdFields.CellEditorInitialized -= new GridViewCellEventHandler(grdFields_CellEditorInitialized);
                    grdFields.CheckAll_Clicked -= new EventHandler<CheckAllClickedEventArgs>(grdFields_CheckAll_Clicked);
                    grdFields.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdFields_DeleteAll_Clicked);
                    grdFields.DragEnter -= new DragEventHandler(grdFields_DragEnter);
                    grdFields.DragDrop -= new DragEventHandler(grdFields_DragDrop);

                    grdFields.DataSource = null;
                    grdFields.Dispose();

                    if (DataDistributionFields != null)
                    {
                        DataDistributionFields.Fields_ListChanged -= DataDistributionFields_Fields_ListChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region WINDOWS FORM DESIGNER GENERATED COD

        /// <summary>
        /// Each column's Name is the key that CellEditorInitialized and ResetAllBindings look up,
        /// and its FieldName binds to a model property. AutoGenerateColumns is off, so only these
        /// six columns exist, and the delete column is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn gridViewCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();

            this.grdFields = new Almevan.Shared.UI.CxGridView();

            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).BeginInit();
            this.SuspendLayout();

            this.grdFields.AccessibleName = "grdFields";
            this.grdFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFields.AllowBoundModeRowReorder = true;
            this.grdFields.AllowDrop = true;
            this.grdFields.AllowUserToAddRows = true;
            this.grdFields.AllowUserToDeleteRows = true;
            this.grdFields.DeleteRowOnDeleteClick = true;
            this.grdFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFields.Location = new System.Drawing.Point(0, 0);
            this.grdFields.MasterTemplate.AllowAddNewRow = false;
            this.grdFields.MasterTemplate.AllowCellContextMenu = false;
            this.grdFields.MasterTemplate.AllowColumnChooser = false;
            this.grdFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdFields.MasterTemplate.AllowColumnReorder = false;
            this.grdFields.MasterTemplate.AllowDeleteRow = false;
            this.grdFields.MasterTemplate.AllowDragToGroup = false;
            this.grdFields.MasterTemplate.AllowRowResize = false;
            this.grdFields.MasterTemplate.AutoGenerateColumns = false;
            this.grdFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.AllowSort = false;
            gridViewCheckBoxColumn1.FieldName = COLUMN_FIELDS_ENABLED;
            gridViewCheckBoxColumn1.HeaderText = "";
            gridViewCheckBoxColumn1.MinWidth = 37;
            gridViewCheckBoxColumn1.Name = COLUMN_FIELDS_ENABLED;
            gridViewCheckBoxColumn1.Width = 37;
            gridViewComboBoxColumn1.FieldName = "Segment";
            gridViewComboBoxColumn1.HeaderText = "SEGMENT";
            gridViewComboBoxColumn1.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 78;
            gridViewComboBoxColumn1.Name = COLUMN_FIELDS_SEGMENT;
            gridViewComboBoxColumn1.Width = 82;
            gridViewComboBoxColumn2.FieldName = "Field";
            gridViewComboBoxColumn2.HeaderText = "FIELD";
            gridViewComboBoxColumn2.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MinWidth = 56;
            gridViewComboBoxColumn2.Name = COLUMN_FIELDS_FIELD;
            gridViewComboBoxColumn2.Width = 58;
            gridViewComboBoxColumn3.FieldName = COLUMN_FIELDS_COMPONENT;
            gridViewComboBoxColumn3.HeaderText = "COMPONENT";
            gridViewComboBoxColumn3.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn3.MinWidth = 97;
            gridViewComboBoxColumn3.Name = COLUMN_FIELDS_COMPONENT;
            gridViewComboBoxColumn3.Width = 102;
            gridViewComboBoxColumn4.FieldName = COLUMN_FIELDS_SUBCOMPONENT;
            gridViewComboBoxColumn4.HeaderText = "SUB-COMPONENT";
            gridViewComboBoxColumn4.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn4.MinWidth = 122;
            gridViewComboBoxColumn4.Name = COLUMN_FIELDS_SUBCOMPONENT;
            gridViewComboBoxColumn4.Width = 266;

            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.IsVisible = false;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;

            this.grdFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] { gridViewCheckBoxColumn1, gridViewComboBoxColumn1, gridViewComboBoxColumn2, gridViewComboBoxColumn3, gridViewComboBoxColumn4, customDeleteColumn1 });

            this.grdFields.MasterTemplate.EnableGrouping = false;
            this.grdFields.MasterTemplate.EnableSorting = false;
            this.grdFields.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFields.Name = "grdFields";
            this.grdFields.ReadOnly = true;
            
            this.grdFields.RootElement.AccessibleDescription = null;
            this.grdFields.RootElement.AccessibleName = null;
            this.grdFields.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.grdFields.RootElement.AngleTransform = 0F;
            this.grdFields.RootElement.FlipText = false;
            this.grdFields.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.grdFields.RootElement.Text = null;
            this.grdFields.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;

            this.grdFields.Size = new System.Drawing.Size(542, 188);
            this.grdFields.TabIndex = 2;
            this.grdFields.Text = "cxGridView1";
            this.grdFields.ThemeName = "AlmevanTheme";

            this.grdFields.AddClick += new EventHandler<EventArgs>(this.grdFields_AddClick);
            this.grdFields.DeleteAll_Clicked += new EventHandler<EventArgs>(this.grdFields_DeleteAll_Clicked);
            this.grdFields.CheckAll_Clicked += new EventHandler<CheckAllClickedEventArgs>(this.grdFields_CheckAll_Clicked);
            this.grdFields.CellEditorInitialized += new GridViewCellEventHandler(this.grdFields_CellEditorInitialized);
            this.grdFields.DragDrop += new DragEventHandler(this.grdFields_DragDrop);
            this.grdFields.DragEnter += new DragEventHandler(this.grdFields_DragEnter);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdFields);
            this.Name = "DataDistributionFieldsControl";
            this.Size = new System.Drawing.Size(542, 188);
            
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private CxGridView grdFields;

        #endregion
    }
}
