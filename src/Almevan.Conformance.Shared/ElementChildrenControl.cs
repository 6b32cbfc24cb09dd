using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Data;

namespace Almevan.Conformance.Shared
{
    //***** NOTES *****
    // When adding new Columns need to add ColumnName constant and set reference in ResetElementChildrenBindings.
    // Need to also ensure the columns are set to matching width as the header columns declared in the designer.
    //*****************
    public partial class ElementChildrenControl : BaseControl, IElementChildrenControlView
    {
        #region Fields
        public const string COLUMN_SEQUENCE = "Sequence";
        public const string COLUMN_IGNORE = "Ignore";
        public const string COLUMN_LENGTH = "Length";
        public const string COLUMN_DATATYPE = "DataType";
        public const string COLUMN_USAGE = "Usage";
        public const string COLUMN_MAX = "Max";
        public const string COLUMN_ISGROUP = "IsGroup";
        public const string COLUMN_TABLE = "Table";
        public const string COLUMN_SEGMENTID = "SegmentId";
        public const string COLUMN_NAME = "Name"; //not always editable.
        private ElementChildrenControlPresenter _presenter;
        private ElementChildrenModel _elementChildren;
        #endregion Fields

        #region Events

        public event EventHandler<EventArgs> ElementChildren_Add_Clicked;
        public event EventHandler<EventArgs> ElementChildren_Delete_Clicked;
        public event EventHandler<EventArgs> ElementChildren_DeleteAll_Clicked;
        public event EventHandler<EventArgs> ElementChildren_Import_Clicked;
        public event EventHandler<DataChangedEventArgs> ElementChildren_EntryDataChanged;
        public event EventHandler<DataChangedEventArgs> ElementChildren_DataChanged;
        public event EventHandler<ObjectEventArgs> SelectedElementChildrenEntries_ValueChanged;
        public event EventHandler<ObjectEventArgs> OpenSegmentEditor_Clicked;
        public event EventHandler<ObjectEventArgs> OpenDataTypeEditor_Clicked;
        public event EventHandler<ObjectEventArgs> OpenTableEditor_Clicked;
        #endregion Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementChildrenControl" /> class.
        /// </summary>
        public ElementChildrenControl(ElementChildrenControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Almevan.Conformance.Shared.Resources.Resource.ResourceManager);
        }

        #endregion Constructors

        #region Methods - Events

        /// <summary>
        /// Handles the EntryDataChanged event of the elementChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataChangedEventArgs" /> instance containing the event data.</param>
        private void elementChildren_EntryData_Changed(object sender, DataChangedEventArgs e)
        {
            OnElementChildren_EntryDataChanged(sender, e);
        }

        /// <summary>
        /// Handles the DataChanged event of the elementChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataChangedEventArgs" /> instance containing the event data.</param>
        private void elementChildren_Data_Changed(object sender, DataChangedEventArgs e)
        {
            OnElementChildren_DataChanged(sender, e);
        }

        /// <summary>
        /// Handles the CellBeginEdit event of the grdChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCellCancelEventArgs" /> instance containing the event data.</param>
        private void grdChildren_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            try
            {
                var col = e.Column;
                var row = e.Row;
                var item = row?.DataBoundItem as ElementChildrenEntryModel;
                e.Cancel = (col != null && col.Name == COLUMN_NAME && item != null && item.IsSegment); //Segment names can't be edited.
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CellEditorInitialized event of the grdChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCellEventArgs" /> instance containing the event data.</param>
        private void grdChildren_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (e != null && e.ActiveEditor is BaseInputEditor)
                {
                    var activeEditor = e.ActiveEditor as BaseInputEditor;
                    activeEditor.ValueChanged -= combo_Sequence_ValueChanged;
                    activeEditor.ValueChanged -= checkbox_Ignore_ValueChanged;
                    activeEditor.ValueChanged -= combo_DataType_ValueChanged;
                    activeEditor.ValueChanged -= combo_Usage_ValueChanged;
                    activeEditor.ValueChanged -= combo_Table_ValueChanged;

                    var leditor = activeEditor.EditorElement;
                    if (leditor is RadDropDownListEditorElement && e.Column is GridViewComboBoxColumn)
                    { //DataChanged isnt wired up, so have to do it in ActiveEditor
                        var combo = leditor as RadDropDownListEditorElement;
                        var columnName = e.Column.Name;
                        switch (columnName)
                        {
                            case COLUMN_SEQUENCE:
                                {
                                    combo.DisplayMember = "Key";
                                    combo.ValueMember = "Value";
                                    combo.DataSource = _elementChildren.GetSequences();
                                    activeEditor.ValueChanged += combo_Sequence_ValueChanged;
                                    break;
                                }
                            case COLUMN_DATATYPE:
                                {
                                    combo.DisplayMember = "Key";
                                    combo.ValueMember = "Value";
                                    combo.DataSource = _elementChildren.GetDataTypes(false);
                                    activeEditor.ValueChanged += combo_DataType_ValueChanged;
                                    break;
                                }
                            case COLUMN_USAGE:
                                {
                                    var items = new List<KeyValuePair<string, string>>();
                                    foreach (UsageType item in Enum.GetValues(typeof(UsageType)))
                                    {
                                        items.Add(new KeyValuePair<string, string>(item.ToString() + " - " + UsageTypeUtil.GetDisplayName(item), item.ToString()));
                                    }
                                    combo.DisplayMember = "Key";
                                    combo.ValueMember = "Value";
                                    combo.DataSource = items;
                                    activeEditor.ValueChanged += combo_Usage_ValueChanged;
                                    break;
                                }
                            case COLUMN_MAX:
                                {
                                    combo.KeyUp -= combo_Max_KeyUp;
                                    combo.SelectedValueChanged -= combo_Max_SelectedValueChanged;
                                    combo.DisplayMember = "Key";
                                    combo.ValueMember = "Value";
                                    combo.DataSource = new BindingList<KeyValuePair<string, string>>()
                                        {
                                            new KeyValuePair<string, string>("Y - Yes", "Y"),
                                            new KeyValuePair<string, string>("N - No", string.Empty),
                                            new KeyValuePair<string, string>("2 - 2", "2"),
                                            new KeyValuePair<string, string>("3 - 3", "3"),
                                            new KeyValuePair<string, string>("4 - 4", "4") 
                                        };

                                    var row = grdChildren.GetCurrentDataBoundItem() as ElementChildrenEntryModel;
                                    if (row != null)
                                    {
                                        AddCustomMaxValue(combo, row.Max);
                                    }
                                    combo.KeyUp += combo_Max_KeyUp;
                                    combo.SelectedValueChanged += combo_Max_SelectedValueChanged;
                                    break;
                                }
                            case COLUMN_TABLE:
                                {
                                    combo.DisplayMember = "Key";
                                    combo.ValueMember = "Value";
                                    combo.DataSource = _elementChildren.GetTables(false);
                                    activeEditor.ValueChanged += combo_Table_ValueChanged;
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                    else if (leditor is RadCheckBoxEditorElement && e.Column is GridViewCheckBoxColumn
                        && e.Column.Name == COLUMN_IGNORE)
                    {
                        activeEditor.ValueChanged += checkbox_Ignore_ValueChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CellValueChanged event of the grdChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCellEventArgs" /> instance containing the event data.</param>
        private void grdChildren_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            grdChildren.CellValueChanged -= grdChildren_CellValueChanged;
            try
            {
                UpdateRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            grdChildren.CellValueChanged += grdChildren_CellValueChanged;
        }

        /// <summary>
        /// Handles the CellValidating event of the grdChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CellValidatingEventArgs" /> instance containing the event data.</param>
        private void grdChildren_CellValidating(object sender, CellValidatingEventArgs e)
        {
            try
            {
                if (e.Column is GridViewTextBoxColumn)
                { //Updating length, since we are no longer updating the Ignored columns, the length text box must be validated to set the length properly
                    if (e.OldValue == null || e.OldValue.ToString() != Convert.ToString(e.Value))
                    {
                        if (e.Column.Name == COLUMN_LENGTH)
                        {
                            var valueString = e.Value != null ? e.Value.ToString() : string.Empty;
                            int newValue = 0;
                            int.TryParse(valueString, out newValue);
                            OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_LENGTH, newValue)));
                            foreach (var row in grdChildren.SelectedRows)
                            {
                                UpdateRowCombo(row);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the AddClick event of the control.
        /// </summary>
        private void grdChildren_AddClick(object sender, EventArgs e)
        {
            OnElementChildren_Add_Clicked(sender, e);
        }

        /// <summary>
        /// Handles the DeleteClick event of the grdChildren control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewCellEventArgs" /> instance containing the event data.</param>
        private void grdChildren_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            //Save the HorizontalScrollbar position and Vertical Scrollbar position
            var horizontalValue = grdChildren.TableElement.HScrollBar.Value;
            var verticalValue = grdChildren.TableElement.VScrollBar.Value;

            OnElementChildren_Delete_Clicked(sender, e);

            //if the list didn't need scrolling before the delete, it shouldn't after
            grdChildren.TableElement.HScrollBar.Value = horizontalValue;
            grdChildren.TableElement.VScrollBar.Value = verticalValue;
        }

        /// <summary>
        /// Handles the DeleteAll_Clicked event of the control.
        /// </summary>
        private void grdChildren_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnElementChildren_DeleteAll_Clicked(sender, e);
        }

        /// <summary>
        /// Handles the ImportClick event of the control.
        /// </summary>
        private void grdChildren_ImportClick(object sender, EventArgs e)
        {
            OnElementChildren_Import_Clicked(sender, e);
        }

        /// <summary>
        /// Handles the ValueChanged event of the combo_Sequence control.
        /// A workaround to using the CellValueChanged event for combos.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void combo_Sequence_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditor;
                var row = grdChildren.GetCurrentDataBoundItem() as ElementChildrenEntryModel;
                if (combo != null && row != null)
                {
                    combo.ValueChanged -= combo_Sequence_ValueChanged;
                    var value = combo.Value != null ? combo.Value.ToString() : string.Empty;
                    row.Sequence = !string.IsNullOrEmpty(value) ? int.Parse(value) : 1;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the checkbox_Ignore control.
        /// A workaround to using the CellValueChanged event for combos.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void checkbox_Ignore_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var combo = sender as RadCheckBoxEditor;
                if (combo != null)
                {
                    combo.ValueChanged -= checkbox_Ignore_ValueChanged;
                    var value = (ToggleState)combo.Value == ToggleState.On ? true : false;
                    OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_IGNORE, value)));
                    foreach (var row in grdChildren.SelectedRows)
                    {
                        UpdateRowCombo(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the combo_DataType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void combo_DataType_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditor;
                if (combo != null)
                {
                    combo.ValueChanged -= combo_DataType_ValueChanged;
                    var value = combo.Value != null ? combo.Value.ToString() : string.Empty;
                    OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_DATATYPE, value)));
                    foreach (var row in grdChildren.SelectedRows)
                    {
                        UpdateRowCombo(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the combo_Usage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void combo_Usage_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditor;
                if (combo != null)
                {
                    combo.ValueChanged -= combo_Usage_ValueChanged;
                    var value = combo.Value != null ? combo.Value.ToString() : string.Empty;
                    OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_USAGE, value)));
                    foreach (var row in grdChildren.SelectedRows)
                    {
                        UpdateRowCombo(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the combo_Max control.
        /// A workaround to using the CellValueChanged event for combos.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.Data.ValueChangedEventArgs" /> instance containing the event data.</param>
        private void combo_Max_SelectedValueChanged(object sender, Telerik.WinControls.UI.Data.ValueChangedEventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditorElement;
                if (combo != null && combo.SelectedValue != null)
                {
                    var newValue = combo.SelectedValue as string;
                    if (SelectedElementChildrenEntries.Any(x => x.Max != newValue))
                    {
                        OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_MAX, newValue)));
                        foreach (var row in grdChildren.SelectedRows)
                        {
                            UpdateRowCombo(row);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the combo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void combo_Max_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditorElement;
                int newValue = 0;
                if (combo != null && e.KeyCode == Keys.Return && !String.IsNullOrEmpty(combo.Text) &&
                    Int32.TryParse(combo.Text, out newValue))
                {
                    AddCustomMaxValue(combo, combo.Text);
                    grdChildren.EndEdit();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the combo_Table control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void combo_Table_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var combo = sender as RadDropDownListEditor;
                if (combo != null)
                {
                    combo.ValueChanged -= combo_Table_ValueChanged;
                    var value = combo.Value != null ? combo.Value.ToString() : string.Empty;
                    OnSelectedElementChildren_ValueChanged(this, new ObjectEventArgs(new KeyValuePair<string, object>(COLUMN_TABLE, value)));
                    foreach (var row in grdChildren.SelectedRows)
                    {
                        UpdateRowCombo(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the CellMouseMove event of the grdChildren control.
        /// The mouseMove is only added to the link cells to avoid the mouseMove updates causing slowness in other controls.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void grdChildren_CellMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                var cell = sender as GridDataCellElement;
                if (cell != null)
                {
                    var row = cell.RowInfo.DataBoundItem as ElementChildrenEntryModel;
                    if (cell.ColumnInfo.Name == COLUMN_DATATYPE
                        || cell.ColumnInfo.Name == COLUMN_TABLE
                        || (row != null && row.IsSegment && cell.ColumnInfo.Name == COLUMN_NAME))
                    {
                        cell.MouseMove -= cellElement_MouseMove;
                        cell.MouseMove += cellElement_MouseMove;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Highlights the link to guide the user that CTL clicking the cell will navigate them somewhere.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void cellElement_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                var cell = sender as GridDataCellElement;
                if (cell != null)
                {
                    cell.MouseMove -= cellElement_MouseMove;
                    cell.MouseLeave -= cellElement_MouseLeave;
                    cell.MouseLeave += cellElement_MouseLeave;
                    cell.Click -= cellElement_Click;
                    cell.Click += cellElement_Click;
                    cell.Font = new Font(cell.Font, FontStyle.Underline);
                    cell.ForeColor = BrandedColor.LinkBlue;
                    if (ModifierKeys == Keys.Control)
                    {
                        grdChildren.Cursor = Cursors.Hand;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the cellElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cellElement_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                var cell = sender as GridDataCellElement;
                if (cell != null)
                {
                    cell.MouseLeave -= cellElement_MouseLeave;
                    cell.Click -= cellElement_Click;
                    cell.ResetValue(LightVisualElement.FontProperty, Telerik.WinControls.ValueResetFlags.Local);
                    cell.ResetValue(LightVisualElement.ForeColorProperty, Telerik.WinControls.ValueResetFlags.Local);
                    cell.ResetValue(LightVisualElement.ImageProperty, Telerik.WinControls.ValueResetFlags.Local);
                    grdChildren.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the cellElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cellElement_Click(object sender, EventArgs e)
        {
            try
            {
                var cell = sender as GridCellElement;
                if (cell != null && ModifierKeys == Keys.Control)
                {
                    var row = cell.RowInfo.DataBoundItem as ElementChildrenEntryModel;
                    if (cell.ColumnInfo.Name == COLUMN_DATATYPE)
                    {
                        OnOpenDataTypeEditor_Clicked(sender, new ObjectEventArgs(row));
                    }
                    else if (cell.ColumnInfo.Name == COLUMN_TABLE)
                    {
                        OnOpenTableEditor_Clicked(sender, new ObjectEventArgs(row));
                    }
                    else if (row != null && row.IsSegment && cell.ColumnInfo.Name == COLUMN_NAME)
                    {
                        OnOpenSegmentEditor_Clicked(sender, new ObjectEventArgs(row));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion Methods - Events

        #region Methods

        #region public methods

        /// <summary>
        /// Gets or sets the element to be displayed
        /// </summary>
        /// 
        /// <value>
        /// The element children.
        /// </value>
        public ElementChildrenModel ElementChildren
        {
            get { return _elementChildren; }
            set
            {
                if (_elementChildren != null)
                {
                    _elementChildren.EntryData_Changed -= elementChildren_EntryData_Changed;
                    _elementChildren.Data_Changed -= elementChildren_Data_Changed;
                }
                _elementChildren = value;
                ResetElementChildrenBindings();
                if (_elementChildren != null)
                {
                    _elementChildren.EntryData_Changed += elementChildren_EntryData_Changed;
                    _elementChildren.Data_Changed += elementChildren_Data_Changed;
                }
            }
        }

        public ElementChildrenEntryModel CurrentElementChildren
        {
            get { return grdChildren.GetCurrentDataBoundItem() as ElementChildrenEntryModel; }
        }
        public IEnumerable<ElementChildrenEntryModel> SelectedElementChildrenEntries
        {
            get { return ((List<object>)grdChildren.SelectedDataBoundItems).OfType<ElementChildrenEntryModel>(); }
        }

        public void RefreshSelectedRows()
        {
            foreach (var row in grdChildren.SelectedRows)
            {
                UpdateRowCombo(row);
            }
            UpdateRowCombo(grdChildren.CurrentRow);
        }
        #endregion public methods

        #region protected methods
        protected void OnElementChildren_Add_Clicked(object sender, EventArgs e)
        {
            if (ElementChildren_Add_Clicked != null)
            {
                ElementChildren_Add_Clicked(sender, e);
            }
        }

        protected void OnElementChildren_Delete_Clicked(object sender, EventArgs e)
        {
            if (ElementChildren_Delete_Clicked != null)
            {
                ElementChildren_Delete_Clicked(sender, e);
            }
        }

        protected void OnElementChildren_DeleteAll_Clicked(object sender, EventArgs e)
        {
            if (ElementChildren_DeleteAll_Clicked != null)
            {
                ElementChildren_DeleteAll_Clicked(sender, e);
            }
        }

        protected void OnElementChildren_Import_Clicked(object sender, EventArgs e)
        {
            if (ElementChildren_Import_Clicked != null)
            {
                ElementChildren_Import_Clicked(sender, e);
            }
        }

        protected void OnElementChildren_EntryDataChanged(object sender, DataChangedEventArgs e)
        {
            if (ElementChildren_EntryDataChanged != null)
            {
                ElementChildren_EntryDataChanged(sender, e);
            }
        }

        protected void OnElementChildren_DataChanged(object sender, DataChangedEventArgs e)
        {
            if (ElementChildren_DataChanged != null)
            {
                ElementChildren_DataChanged(sender, e);
            }
        }

        protected void OnSelectedElementChildren_ValueChanged(object sender, ObjectEventArgs e)
        {
            if (SelectedElementChildrenEntries_ValueChanged != null)
            {
                SelectedElementChildrenEntries_ValueChanged(sender, e);
            }
        }

        protected void OnOpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenSegmentEditor_Clicked != null)
            {
                OpenSegmentEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenDataTypeEditor_Clicked != null)
            {
                OpenDataTypeEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenTableEditor_Clicked != null)
            {
                OpenTableEditor_Clicked(sender, e);
            }
        }
        #endregion protected methods

        #region private methods
        private void InitializeDisplay()
        {
            // Fooling it to display right aligned
            grdChildren.Columns[COLUMN_SEQUENCE].DataType = typeof(int);
            grdChildren.Columns[COLUMN_LENGTH].DataType = typeof(int);
        }

        /// <summary>
        /// Clears the Element Children bindings.
        /// </summary>
        private void ClearElementChildrenBindings()
        {
        }

        /// <summary>
        /// Resets the Element Children bindings.
        /// To enable resetting bindings and allow user to back out when making changes.  
        /// Currently binding is to a datasource.
        /// In the future, explicit bindings may need to be setup if clearing causes issues.
        /// </summary>
        private void ResetElementChildrenBindings()
        {
            ClearElementChildrenBindings();
            if (ElementChildren != null)
            {
                using (grdChildren.DeferRefresh())
                {
                    tabChildrenPage.Text = _elementChildren.ElementTitle;
                    grdChildren.ReadOnly = _elementChildren.IsReadOnly;
                    grdChildren.Columns[COLUMN_LENGTH].IsVisible = ElementChildren.LengthEnabled;
                    grdChildren.Columns[COLUMN_DATATYPE].IsVisible = ElementChildren.DataTypeEnabled;
                    grdChildren.Columns[COLUMN_MAX].IsVisible = ElementChildren.MaxEnabled;
                    grdChildren.Columns[COLUMN_ISGROUP].IsVisible = ElementChildren.IsGroupEnabled;
                    grdChildren.Columns[COLUMN_TABLE].IsVisible = ElementChildren.TableEnabled;
                    grdChildren.Columns[COLUMN_SEGMENTID].IsVisible = ElementChildren.SegmentIdEnabled;

                    grdChildren.CustomColumnModel = ElementChildren;
                    grdChildren.CustomColumnOffset = 9; //Editable Columns are all before the display only ones
                    grdChildren.DisplayCustomColumns();
                    grdChildren.SetDataSourceCustomColumn();

                    var source = new BindingSource
                    {
                        DataSource = ElementChildren.ElementChildrenEntries
                    };

                    grdChildren.DataSource = source;
                    grdChildren.CellValueChanged -= grdChildren_CellValueChanged;
                    foreach (var row in grdChildren.Rows)
                    {
                        UpdateRowCombo(row);
                    }
                    grdChildren.CellValueChanged += grdChildren_CellValueChanged;
                    grdChildren.UpdateAllRowCustomColumns();
                    grdChildren.FilterDescriptors.Clear();
                    foreach (var utype in ElementChildren.UsageTypeToHide)
                    {
                        grdChildren.FilterDescriptors.Add(new FilterDescriptor(COLUMN_USAGE, FilterOperator.IsNotEqualTo, utype.ToString()));
                    }
                }
            }
        }

        private void UpdateRowCombo(GridViewRowInfo row)
        {
            try
            {
                if (row != null)
                {
                    var model = row.DataBoundItem as ElementChildrenEntryModel;
                    if (model != null)
                    {
                        if (row.Cells[COLUMN_SEQUENCE].Value == null || !StringUtil.Compare(row.Cells[COLUMN_SEQUENCE].Value.ToString(), model.Sequence.ToString()))
                        {
                            row.Cells[COLUMN_SEQUENCE].Value = model.Sequence;
                        }
                        if (row.Cells[COLUMN_IGNORE].Value == null || !StringUtil.Compare(row.Cells[COLUMN_IGNORE].Value.ToString(), (model.Ignore ? ToggleState.On : ToggleState.Off).ToString()))
                        {
                            row.Cells[COLUMN_IGNORE].Value = model.Ignore ? ToggleState.On : ToggleState.Off;
                            row.Cells[COLUMN_IGNORE].EndEdit();
                        }
                        if (row.Cells[COLUMN_LENGTH].Value == null || !StringUtil.Compare(row.Cells[COLUMN_LENGTH].Value.ToString(), model.Length.ToString()))
                        {
                            row.Cells[COLUMN_LENGTH].Value = model.Length;
                        }
                        if (!StringUtil.Compare(row.Cells[COLUMN_DATATYPE].Value as string, model.DataType))
                        {
                            row.Cells[COLUMN_DATATYPE].Value = model.DataType;
                        }
                        if (!StringUtil.Compare(row.Cells[COLUMN_USAGE].Value as string, model.Usage))
                        {
                            row.Cells[COLUMN_USAGE].Value = model.Usage;
                        }
                        if (!StringUtil.Compare(row.Cells[COLUMN_MAX].Value as string, model.Max))
                        {
                            row.Cells[COLUMN_MAX].Value = model.Max;
                        }
                        if (!StringUtil.Compare(row.Cells[COLUMN_TABLE].Value as string, model.Table))
                        {
                            row.Cells[COLUMN_TABLE].Value = model.Table;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void AddCustomMaxValue(RadDropDownListEditorElement editorElement, string maxValue)
        {
            try
            {
                var dataSource = (BindingList<KeyValuePair<string, string>>)editorElement.DataSource;

                var existingItem = dataSource.FirstOrDefault(x => x.Value.Equals(maxValue, StringComparison.InvariantCultureIgnoreCase));
                if (existingItem.Equals(default(KeyValuePair<string, string>)))
                {
                    existingItem = new KeyValuePair<string, string>($"{maxValue} - {maxValue}", maxValue);
                    dataSource.Add(existingItem);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion private methods
        #endregion Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ClearElementChildrenBindings();
                    grdChildren.CellBeginEdit -= grdChildren_CellBeginEdit;
                    grdChildren.CellEditorInitialized -= grdChildren_CellEditorInitialized;
                    grdChildren.CellValueChanged -= grdChildren_CellValueChanged;
                    grdChildren.CellValidating -= grdChildren_CellValidating;
                    grdChildren.AddClick -= grdChildren_AddClick;
                    grdChildren.DeleteClick -= grdChildren_DeleteClick;
                    grdChildren.DeleteAll_Clicked -= grdChildren_DeleteAll_Clicked;
                    grdChildren.CellMouseMove -= grdChildren_CellMouseMove;
                    if (ElementChildren != null)
                    {
                        ElementChildren.EntryData_Changed -= elementChildren_EntryData_Changed;
                        ElementChildren.Data_Changed -= elementChildren_Data_Changed;
                    }
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }
            }
            base.Dispose(disposing);
        }
    }
}
