/*
 * Shows and edits the entries of an ElementModel in a Telerik grid, with one row per entry and
 * columns for sequence, ignored flag, length, data type, usage, max repeat, table, segment id and
 * name. Assigning Element binds the entries, sets read-only state and column visibility from the
 * model's flags, and passes the model's change events on to this control's own events. Combo lists
 * are filled only when the grid opens an editor, and each combo's change handler writes the picked
 * value back to the grid's current entry. Ctrl+click on a data type or table cell, or on a segment
 * row's name cell, raises an event asking the host to open the matching editor. Hovering over
 * those cells styles them like links.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared {
    public class ElementControl : BaseControl, IElementControlView {

        #region Constants

        /// <summary>
        /// These must equal the column Name values set in InitializeComponent, because columns are
        /// looked up and switched on by name. Only Ignored, Length, SegmentId and Name also act as
        /// FieldName bindings. The five combo columns have no FieldName, so UpdateRowCombo copies
        /// their cell values from the entry.
        /// </summary>
        private const string COLUMN_SEQUENCE = "Sequence";
        private const string COLUMN_IGNORED = "Ignored";
        private const string COLUMN_LENGTH = "Length";
        private const string COLUMN_DATATYPE = "DataType";
        private const string COLUMN_USAGE = "Usage";
        private const string COLUMN_MAX = "Max";
        private const string COLUMN_TABLE = "Table";
        private const string COLUMN_SEGMENTID = "SegmentId";
        private const string COLUMN_NAME = "Name";
        #endregion

        #region Private Fields

        /// <summary>
        /// Receives this view in the constructor and releases it in Dispose.
        /// </summary>
        private ElementControlPresenter _presenter;
        /// <summary>
        /// The model being edited. Combo lists are read from it when an editor opens, so it must be
        /// assigned before the user edits a cell.
        /// </summary>
        private ElementModel _element;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised when the element entry is changed
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Element_EntryDataChanged;

        /// <summary>
        /// Raised when the element is changed
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Element_DataChanged;

        /// <summary>
        /// Raised when the user wants to open a SegmentEditor
        /// </summary>
        public event EventHandler<ObjectEventArgs> OpenSegmentEditor_Clicked;

        /// <summary>
        /// Raised when the user wants to open a DataTypeEditor
        /// </summary>
        public event EventHandler<ObjectEventArgs> OpenDataTypeEditor_Clicked;

        /// <summary>
        /// Raised when the user wants to open a TableEditor
        /// </summary>
        public event EventHandler<ObjectEventArgs> OpenTableEditor_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// The grid is built before the presenter receives the view, so the view is complete when
        /// it is registered.
        /// </summary>
        public ElementControl(ElementControlPresenter presenter) {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Events

        /// <summary>
        /// Detaches the grid handlers and the model subscriptions so the model no longer holds
        /// delegates into this control. Any exception during this cleanup is swallowed so that
        /// components and the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    ClearAllBinding();
                    grdElement.CellBeginEdit -= grdElement_CellBeginEdit;
                    grdElement.CellEditorInitialized -= grdElement_CellEditorInitialized;
                    grdElement.CellValueChanged -= grdElement_CellValueChanged;
                    grdElement.CellMouseMove -= grdElement_CellMouseMove;
                    if (_element != null) {
                        _element.EntryData_Changed -= element_EntryData_Changed;
                        _element.Data_Changed -= element_Data_Changed;
                    }
                    // Unregister the view
                    if (_presenter != null) {
                        _presenter.UnregisterView();
                    }
                } catch (Exception) {
                }
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Element Events

        /// <summary>
        /// Re-raises the model's entry change with the model's original sender, so listeners see
        /// the model and not this control.
        /// </summary>
        private void element_EntryData_Changed(object sender, DataChangedEventArgs e) {
            OnElement_EntryDataChanged(sender, e);
        }

        private void element_Data_Changed(object sender, DataChangedEventArgs e) {
            OnElement_DataChanged(sender, e);
        }

        #endregion

        #region GridView Events

        /// <summary>
        /// Blocks editing only of the Name cell on segment rows. For example, a segment row cancels
        /// the edit in Name but still allows it in Usage, while a non-segment row can edit Name
        /// too.
        /// </summary>
        private void grdElement_CellBeginEdit(object sender, GridViewCellCancelEventArgs e) {
            try {
                var column = e.Column;
                var row = e.Row;
                var entry = row?.DataBoundItem as ElementEntryModel;
                e.Cancel = column != null && (column.Name == COLUMN_NAME && entry != null && entry.IsSegment);
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Runs each time a cell editor opens. All four combo handlers are detached first, so after
        /// setup the editor carries only the handler of the column now being edited, even if it
        /// served a different column before.
        /// </summary>
        private void grdElement_CellEditorInitialized(object sender, GridViewCellEventArgs e) {
            if (e != null) {
                var editor = e.ActiveEditor as RadDropDownListEditor;
                if (editor != null) {
                    try {
                        editor.ValueChanged -= combo_Sequence_ValueChanged;
                        editor.ValueChanged -= combo_DataType_ValueChanged;
                        editor.ValueChanged -= combo_Usage_ValueChanged;
                        editor.ValueChanged -= combo_Table_ValueChanged;

                        var element = editor.EditorElement as RadDropDownListEditorElement;
                        if (element != null && e.Column is GridViewComboBoxColumn) {
                            FocusHandler.AddElement(element); // Subscribe the element on the FocusHandler, which is a static focus manager
                            switch (e.Column.Name) {
                                case COLUMN_SEQUENCE:
                                    // The Key text is shown in the list and the Value string is
                                    // what gets stored.
                                    element.DisplayMember = "Key";
                                    element.ValueMember = "Value";
                                    element.DataSource = _element.GetSequences();
                                    editor.ValueChanged += combo_Sequence_ValueChanged;
                                    break;

                                case COLUMN_DATATYPE:
                                    element.DisplayMember = "Key";
                                    element.ValueMember = "Value";
                                    element.DataSource = _element.GetDataTypes(false);
                                    editor.ValueChanged += combo_DataType_ValueChanged;
                                    break;

                                case COLUMN_USAGE:
                                    // Lists every UsageType member. Each item displays the member
                                    // name, a dash and its display name, and stores the bare
                                    // member name as its value.
                                    var usages = new List<KeyValuePair<string, string>>();
                                    foreach (UsageType usageType in Enum.GetValues(typeof(UsageType))) {
                                        usages.Add(new KeyValuePair<string, string>($"{usageType} - {UsageTypeUtil.GetDisplayName(usageType)}", usageType.ToString()));
                                    }
                                    element.DisplayMember = "Key";
                                    element.ValueMember = "Value";
                                    element.DataSource = usages;
                                    editor.ValueChanged += combo_Usage_ValueChanged;
                                    break;

                                case COLUMN_MAX:
                                    // These handlers are removed before being added again so that
                                    // opening the editor more than once does not stack duplicate
                                    // subscriptions.
                                    element.KeyUp -= combo_Max_KeyUp;
                                    element.SelectedValueChanged -= combo_Max_SelectedValueChanged;
                                    element.DisplayMember = "Key";
                                    element.ValueMember = "Value";
                                    // Fixed choices. "N - No" stores an empty string. A
                                    // BindingList is used because AddCustomMaxValue casts to this
                                    // type and appends to it.
                                    element.DataSource = new System.ComponentModel.BindingList<KeyValuePair<string, string>> {
                                        new KeyValuePair<string, string>("Y - Yes", "Y"),
                                        new KeyValuePair<string, string>("N - No", string.Empty),
                                        new KeyValuePair<string, string>("2 - 2", "2"),
                                        new KeyValuePair<string, string>("3 - 3", "3"),
                                        new KeyValuePair<string, string>("4 - 4", "4"),
                                    };
                                    // Makes sure the entry's current Max is in the list; for
                                    // example, a Max of "10" adds "10 - 10". An empty Max matches
                                    // "N - No", so nothing is added.
                                    var selectedEntry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                                    if (selectedEntry != null) {
                                        AddCustomMaxValue(element, selectedEntry.Max);
                                    }
                                    // Max listens on the editor element instead of
                                    // editor.ValueChanged, because this column is in DropDown
                                    // style and also takes typed text committed with Return.
                                    element.KeyUp += combo_Max_KeyUp;
                                    element.SelectedValueChanged += combo_Max_SelectedValueChanged;
                                    break;

                                case COLUMN_TABLE:
                                    element.DisplayMember = "Key";
                                    element.ValueMember = "Value";
                                    element.DataSource = _element.GetTables(false);
                                    editor.ValueChanged += combo_Table_ValueChanged;
                                    break;
                            }
                        }
                    } catch (Exception ex) {
                        ErrorUtil.LogError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Detached while UpdateRowCombo writes cell values, because each of those writes would
        /// raise this event again and re-enter the handler.
        /// </summary>
        private void grdElement_CellValueChanged(object sender, GridViewCellEventArgs e) {
            grdElement.CellValueChanged -= grdElement_CellValueChanged;
            try {
                UpdateRowCombo(e.Row);
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
            grdElement.CellValueChanged += grdElement_CellValueChanged;
        }

        /// <summary>
        /// Writes the chosen sequence to the current row's entry. The handler is detached while the
        /// entry is updated, so a value change during the assignment cannot re-enter it.
        /// </summary>
        private void combo_Sequence_ValueChanged(object sender, EventArgs e) {
            try {
                var editor = sender as RadDropDownListEditor;
                var entry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                if (editor != null && entry != null) {
                    editor.ValueChanged -= combo_Sequence_ValueChanged;
                    string text = editor.Value != null ? editor.Value.ToString() : string.Empty;
                    // A null or empty value becomes 1. Text that is not an integer makes int.Parse
                    // throw; the exception is logged and the entry keeps its old sequence.
                    entry.Sequence = (!string.IsNullOrEmpty(text)) ? int.Parse(text) : 1;
                    editor.ValueChanged += combo_Sequence_ValueChanged;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        private void combo_DataType_ValueChanged(object sender, EventArgs e) {
            try {
                var editor = sender as RadDropDownListEditor;
                var entry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                if (editor != null && entry != null) {
                    editor.ValueChanged -= combo_DataType_ValueChanged;
                    // A null editor value is stored as an empty string, not null.
                    entry.DataType = editor.Value != null ? editor.Value.ToString() : string.Empty;
                    editor.ValueChanged += combo_DataType_ValueChanged;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        private void combo_Usage_ValueChanged(object sender, EventArgs e) {
            try {
                var editor = sender as RadDropDownListEditor;
                var entry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                if (editor != null && entry != null) {
                    editor.ValueChanged -= combo_Usage_ValueChanged;
                    entry.Usage = editor.Value != null ? editor.Value.ToString() : string.Empty;
                    editor.ValueChanged += combo_Usage_ValueChanged;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Ignores only a null selection. Picking "N - No" yields an empty string, which is not
        /// null, so Max becomes "".
        /// </summary>
        private void combo_Max_SelectedValueChanged(object sender, ValueChangedEventArgs e) {
            try {
                var element = sender as RadDropDownListEditorElement;
                var entry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                if (element != null && entry != null && element.SelectedValue != null) {
                    entry.Max = element.SelectedValue as string;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }
        /// <summary>
        /// Pressing Return with typed text adds it to the list if it is absent and then ends the
        /// edit. Typing "5" adds "5 - 5", and that selection then sets Max through
        /// combo_Max_SelectedValueChanged.
        /// </summary>
        private void combo_Max_KeyUp(object sender, KeyEventArgs e) {
            try {
                var element = sender as RadDropDownListEditorElement;
                if (element != null && e.KeyCode == Keys.Return && !string.IsNullOrEmpty(element.Text)) {
                    AddCustomMaxValue(element, element.Text);
                    grdElement.EndEdit();
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }


        /// <summary>
        /// Same pattern as the data type handler: a null value is stored as an empty string.
        /// </summary>
        private void combo_Table_ValueChanged(object sender, EventArgs e) {
            try {
                var editor = sender as RadDropDownListEditor;
                var entry = grdElement.GetCurrentDataBoundItem() as ElementEntryModel;
                if (editor != null && entry != null) {
                    editor.ValueChanged -= combo_Table_ValueChanged;
                    entry.Table = editor.Value != null ? editor.Value.ToString() : string.Empty;
                    editor.ValueChanged += combo_Table_ValueChanged;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Arms link-style hover only for data type and table cells, and for Name cells while the
        /// current row is a segment. The per-cell MouseMove handler is removed before it is added,
        /// so a cell never holds it twice.
        /// </summary>
        private void grdElement_CellMouseMove(object sender, MouseEventArgs e) {
            try {
                var element = sender as GridDataCellElement;
                if (element != null) {
                    var entry = SelectedElement;
                    if (element.ColumnInfo.Name == COLUMN_DATATYPE ||
                        element.ColumnInfo.Name == COLUMN_TABLE ||
                        (entry != null && entry.IsSegment && element.ColumnInfo.Name == COLUMN_NAME)) {
                        element.MouseMove -= cellElement_MouseMove;
                        element.MouseMove += cellElement_MouseMove;
                    }
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Unsubscribes itself so the styling runs once per hover, then attaches the leave and
        /// click handlers. The hand cursor appears only if Ctrl is already held when the mouse
        /// moves.
        /// </summary>
        private void cellElement_MouseMove(object sender, MouseEventArgs e) {
            try {
                var element = sender as GridDataCellElement;
                if (element != null) {
                    element.MouseMove -= cellElement_MouseMove;
                    element.MouseLeave -= cellElement_MouseLeave;
                    element.MouseLeave += cellElement_MouseLeave;
                    element.Click -= cellElement_Click;
                    element.Click += cellElement_Click;

                    element.Font = new Font(element.Font, FontStyle.Underline);
                    element.ForeColor = BrandedColor.LinkBlue;
                    if (ModifierKeys == Keys.Control) {
                        grdElement.Cursor = Cursors.Hand;
                    }
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Clears the local font, color and image values so the cell returns to its theme style,
        /// and detaches the leave and click handlers. The next CellMouseMove on the cell arms the
        /// hover again.
        /// </summary>
        private void cellElement_MouseLeave(object sender, EventArgs e) {
            try {
                var element = sender as GridCellElement;
                if (element != null) {
                    element.MouseLeave -= cellElement_MouseLeave;
                    element.Click -= cellElement_Click;

                    element.ResetValue(LightVisualElement.FontProperty, ValueResetFlags.Local);
                    element.ResetValue(LightVisualElement.ForeColorProperty, ValueResetFlags.Local);
                    element.ResetValue(LightVisualElement.ImageProperty, ValueResetFlags.Local);

                    grdElement.Cursor = Cursors.Default;
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Acts only while Ctrl is held. The entry passed on is the grid's current row
        /// (SelectedElement), not necessarily the row of the clicked cell, and for data type and
        /// table clicks it may be null.
        /// </summary>
        private void cellElement_Click(object sender, EventArgs e) {
            try {
                var element = sender as GridDataCellElement;
                if (element != null && ModifierKeys == Keys.Control) {
                    var entry = SelectedElement;
                    if (element.ColumnInfo.Name == COLUMN_DATATYPE) {
                        OnOpenDataTypeEditor_Clicked(sender, new ObjectEventArgs(entry));
                    } else if (element.ColumnInfo.Name == COLUMN_TABLE) {
                        OnOpenTableEditor_Clicked(sender, new ObjectEventArgs(entry));
                    } else if (entry != null && entry.IsSegment && element.ColumnInfo.Name == COLUMN_NAME) {
                        OnOpenSegmentEditor_Clicked(sender, new ObjectEventArgs(entry));
                    }
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Unhooks the old model, rebinds the grid to the new one, and only then subscribes to its
        /// change events.
        /// </summary>
        public ElementModel Element {
            get { return _element; }
            set {
                if (_element != null) {
                    _element.EntryData_Changed -= element_EntryData_Changed;
                    _element.Data_Changed -= element_Data_Changed;
                }
                _element = value;
                ResetAllBinding();

                _element.EntryData_Changed += element_EntryData_Changed;
                _element.Data_Changed += element_Data_Changed;
            }
        }

        /// <summary>
        /// Null when there is no current row or when the current row's item is not an
        /// ElementEntryModel.
        /// </summary>
        public ElementEntryModel SelectedElement {
            get { return grdElement.GetCurrentDataBoundItem() as ElementEntryModel; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each On method raises its event only when at least one handler is attached.
        /// </summary>
        protected void OnElement_EntryDataChanged(object sender, DataChangedEventArgs e) {
            if (Element_EntryDataChanged != null) {
                Element_EntryDataChanged(sender, e);
            }
        }

        protected void OnElement_DataChanged(object sender, DataChangedEventArgs e) {
            if (Element_DataChanged != null) {
                Element_DataChanged(sender, e);
            }
        }

        protected void OnOpenSegmentEditor_Clicked(object sender, ObjectEventArgs e) {
            if (OpenSegmentEditor_Clicked != null) {
                OpenSegmentEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e) {
            if (OpenDataTypeEditor_Clicked != null) {
                OpenDataTypeEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenTableEditor_Clicked(object sender, ObjectEventArgs e) {
            if (OpenTableEditor_Clicked != null) {
                OpenTableEditor_Clicked(sender, e);
            }
        }

        private void ClearAllBinding() {
        }

        /// <summary>
        /// Applies the model's read-only flag and column visibility before binding, then binds the
        /// entries through a BindingSource.
        /// </summary>
        private void ResetAllBinding() {
            ClearAllBinding();
            if (Element != null) {
                grdElement.ReadOnly = _element.IsReadOnly;
                grdElement.Columns[COLUMN_LENGTH].IsVisible = _element.LengthEnabled;
                grdElement.Columns[COLUMN_DATATYPE].IsVisible = _element.DataTypeEnabled;
                grdElement.Columns[COLUMN_MAX].IsVisible = _element.MaxEnabled;
                grdElement.Columns[COLUMN_TABLE].IsVisible = _element.TableEnabled;
                grdElement.Columns[COLUMN_SEGMENTID].IsVisible = _element.SegmentIdEnabled;

                grdElement.CustomColumnModel = _element;
                // Passes the model to the grid as its custom column source, then shows those
                // columns and binds their values.
                grdElement.CustomColumnOffset = 8;
                grdElement.DisplayCustomColumns();
                grdElement.SetDataSourceCustomColumn();

                grdElement.DataSource = new BindingSource { DataSource = _element.ElementEntries };
                // Only the first row's combo cells are filled here. Any other row is filled when a
                // cell value in that row changes and CellValueChanged calls UpdateRowCombo.
                if (grdElement.RowCount > 0) {
                    UpdateRowCombo(grdElement.Rows[0]);
                }
                // Refreshes the custom column values of every row after binding.
                grdElement.UpdateAllRowCustomColumns();
            }
        }

        /// <summary>
        /// Copies the entry's sequence, data type, usage, max and table into the row's unbound
        /// combo cells, and writes a cell only when StringUtil.Compare reports a difference.
        /// Sequence is compared as text: a cell holding 2 and an entry sequence of 2 both give "2",
        /// so no write happens.
        /// </summary>
        private void UpdateRowCombo(GridViewRowInfo row) {
            try {
                if (row != null) {
                    var entry = row.DataBoundItem as ElementEntryModel;
                    if (entry != null) {
                        if (row.Cells[COLUMN_SEQUENCE].Value == null ||
                            !StringUtil.Compare(row.Cells[COLUMN_SEQUENCE].Value.ToString(), entry.Sequence.ToString())) {
                            row.Cells[COLUMN_SEQUENCE].Value = entry.Sequence;
                        }

                        if (!StringUtil.Compare(row.Cells[COLUMN_DATATYPE].Value as string, entry.DataType)) {
                            row.Cells[COLUMN_DATATYPE].Value = entry.DataType;
                        }

                        if (!StringUtil.Compare(row.Cells[COLUMN_USAGE].Value as string, entry.Usage)) {
                            row.Cells[COLUMN_USAGE].Value = entry.Usage;
                        }

                        if (!StringUtil.Compare(row.Cells[COLUMN_MAX].Value as string, entry.Max)) {
                            row.Cells[COLUMN_MAX].Value = entry.Max;
                        }

                        if (!StringUtil.Compare(row.Cells[COLUMN_TABLE].Value as string, entry.Table)) {
                            row.Cells[COLUMN_TABLE].Value = entry.Table;
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Searches the list by Value, ignoring case, so "y" matches "Y - Yes". When nothing
        /// matches, FirstOrDefault returns the default pair and a "v - v" item is added. A
        /// DataSource that is not this BindingList makes the cast throw, and that exception is
        /// logged.
        /// </summary>
        private void AddCustomMaxValue(RadDropDownListEditorElement editorElement, string maxValue) {
            try {
                var bindingList = (BindingList<KeyValuePair<string, string>>) editorElement.DataSource;
                var selectedEntry = bindingList.FirstOrDefault(x => x.Value.Equals(maxValue, StringComparison.InvariantCultureIgnoreCase));
                if (selectedEntry.Equals(default(KeyValuePair<string, string>))) {
                    selectedEntry = new KeyValuePair<string, string>(string.Format("{0} - {0}", maxValue), maxValue);
                    bindingList.Add(selectedEntry);
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Designer Code

        /// <summary>
        /// Holds the designer-created components and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single grid that fills this control.
        /// </summary>
        private CxGridView grdElement;

        /// <summary>
        /// Builds the nine columns in display order and attaches the four grid handlers that
        /// Dispose later removes. Of these columns, only Max allows free text (DropDown style), and
        /// only SegmentId is read-only at the column level.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            GridViewComboBoxColumn gridComboSequence = new GridViewComboBoxColumn();
            GridViewCheckBoxColumn checkIgnored = new GridViewCheckBoxColumn();
            GridViewTextBoxColumn gridTextLength = new GridViewTextBoxColumn();
            GridViewComboBoxColumn gridComboDataType = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridComboUsage = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridComboMax = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridComboTable = new GridViewComboBoxColumn();
            GridViewTextBoxColumn gridTextSegmentId = new GridViewTextBoxColumn();
            GridViewTextBoxColumn gridTextName = new GridViewTextBoxColumn();
            grdElement = new CxGridView();
            ((System.ComponentModel.ISupportInitialize)(grdElement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdElement.MasterTemplate)).BeginInit();
            SuspendLayout();
            // 
            // grdElement
            // 
            grdElement.AccessibleName = "grdElement";
            grdElement.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            grdElement.Dock = System.Windows.Forms.DockStyle.Fill;
            grdElement.Location = new System.Drawing.Point(0, 0);
            grdElement.MasterTemplate.AllowAddNewRow = false;
            grdElement.MasterTemplate.AllowCellContextMenu = false;
            grdElement.MasterTemplate.AllowColumnHeaderContextMenu = false;
            grdElement.MasterTemplate.AllowColumnReorder = false;
            grdElement.MasterTemplate.AllowRowResize = false;
            grdElement.MasterTemplate.AutoGenerateColumns = false;
            grdElement.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridComboSequence.AllowFiltering = false;
            gridComboSequence.AllowGroup = false;
            gridComboSequence.AllowResize = false;
            gridComboSequence.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridComboSequence.HeaderText = "SEQ";
            gridComboSequence.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridComboSequence.MinWidth = 50;
            gridComboSequence.Name = COLUMN_SEQUENCE;
            checkIgnored.AllowResize = false;
            checkIgnored.FieldName = COLUMN_IGNORED;
            checkIgnored.HeaderText = "IGNORE";
            checkIgnored.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            checkIgnored.MinWidth = 70;
            checkIgnored.Name = COLUMN_IGNORED;
            checkIgnored.Width = 70;
            gridTextLength.AllowFiltering = false;
            gridTextLength.AllowGroup = false;
            gridTextLength.AllowResize = false;
            gridTextLength.FieldName = COLUMN_LENGTH;
            gridTextLength.HeaderText = "LENGTH";
            gridTextLength.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridTextLength.MinWidth = 70;
            gridTextLength.Name = COLUMN_LENGTH;
            gridTextLength.Width = 70;
            gridComboDataType.AllowFiltering = false;
            gridComboDataType.AllowGroup = false;
            gridComboDataType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridComboDataType.HeaderText = "DT";
            gridComboDataType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridComboDataType.MinWidth = 50;
            gridComboDataType.Name = COLUMN_DATATYPE;
            gridComboUsage.AllowFiltering = false;
            gridComboUsage.AllowGroup = false;
            gridComboUsage.AllowResize = false;
            gridComboUsage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridComboUsage.HeaderText = "OPT";
            gridComboUsage.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridComboUsage.MinWidth = 50;
            gridComboUsage.Name = COLUMN_USAGE;
            gridComboMax.AllowFiltering = false;
            gridComboMax.AllowGroup = false;
            gridComboMax.AllowResize = false;
            gridComboMax.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridComboMax.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown;
            gridComboMax.HeaderText = "RPT / #";
            gridComboMax.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridComboMax.MinWidth = 65;
            gridComboMax.Name = COLUMN_MAX;
            gridComboMax.Width = 65;
            gridComboTable.AllowFiltering = false;
            gridComboTable.AllowGroup = false;
            gridComboTable.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridComboTable.HeaderText = "TBL #";
            gridComboTable.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridComboTable.MinWidth = 65;
            gridComboTable.Name = COLUMN_TABLE;
            gridComboTable.Width = 65;
            gridTextSegmentId.AllowFiltering = false;
            gridTextSegmentId.AllowGroup = false;
            gridTextSegmentId.FieldName = COLUMN_SEGMENTID;
            gridTextSegmentId.HeaderText = "ID";
            gridTextSegmentId.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridTextSegmentId.MinWidth = 40;
            gridTextSegmentId.Name = COLUMN_SEGMENTID;
            gridTextSegmentId.ReadOnly = true;
            gridTextSegmentId.Width = 65;
            gridTextName.AllowFiltering = false;
            gridTextName.AllowGroup = false;
            gridTextName.FieldName = COLUMN_NAME;
            gridTextName.HeaderText = "NAME";
            gridTextName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridTextName.MinWidth = 65;
            gridTextName.Name = COLUMN_NAME;
            gridTextName.Width = 179;
            grdElement.MasterTemplate.Columns.Add(gridComboSequence);
            grdElement.MasterTemplate.Columns.Add(checkIgnored);
            grdElement.MasterTemplate.Columns.Add(gridTextLength);
            grdElement.MasterTemplate.Columns.Add(gridComboDataType);
            grdElement.MasterTemplate.Columns.Add(gridComboUsage);
            grdElement.MasterTemplate.Columns.Add(gridComboMax);
            grdElement.MasterTemplate.Columns.Add(gridComboTable);
            grdElement.MasterTemplate.Columns.Add(gridTextSegmentId);
            grdElement.MasterTemplate.Columns.Add(gridTextName);
            grdElement.MasterTemplate.EnableGrouping = false;
            grdElement.MasterTemplate.ShowFilteringRow = false;
            grdElement.MasterTemplate.ShowHeaderCellButtons = true;
            grdElement.MasterTemplate.ShowRowHeaderColumn = false;
            grdElement.Name = "grdElement";
            grdElement.ShowGroupPanel = false;
            grdElement.ShowHeaderCellButtons = true;
            grdElement.Size = new System.Drawing.Size(657, 67);
            grdElement.TabIndex = 0;
            grdElement.Text = "cxGridView1";
            grdElement.ThemeName = "AlmevanTheme";
            this.grdElement.CellBeginEdit += new GridViewCellCancelEventHandler(this.grdElement_CellBeginEdit);
            this.grdElement.CellEditorInitialized += new GridViewCellEventHandler(this.grdElement_CellEditorInitialized);
            this.grdElement.CellMouseMove += new CellMouseMoveEventHandler(this.grdElement_CellMouseMove);
            this.grdElement.CellValueChanged += new GridViewCellEventHandler(this.grdElement_CellValueChanged);
            // 
            // ElementControl
            // 
            this.AccessibleName = "ElementControl";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.grdElement);
            this.MinimumSize = new System.Drawing.Size(0, 67);
            this.Name = "ElementControl";
            this.Size = new System.Drawing.Size(657, 67);
            ((System.ComponentModel.ISupportInitialize)(grdElement.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdElement)).EndInit();
            ResumeLayout(false);
        }

        #endregion

    }
}
