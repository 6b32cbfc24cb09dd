using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Telerik.WinControls;

namespace Almevan.Shared.HL7.UI
{
    public partial class LogDataElementControl : BaseControl, ILogDataElementControlView
    {
        /// <summary>
        /// Presenter handed in by the constructor; in this class it is used only to register this
        /// view.
        /// </summary>
        private Almevan.Shared.HL7.UI.Presentation.LogDataElementControlPresenter _presenter;
        /// <summary>
        /// Settings model that both grids bind to. It is changed only through
        /// DeIdentificationSettings, so its change events are attached to one model at a time.
        /// </summary>
        private Almevan.Shared.HL7.UI.Presentation.DeIdentificationSettingsModel _deIdentificationSettings;

        /// <summary>
        /// Column names of grdDataElement. They are matched against both the edited column's Name
        /// and each sort descriptor's PropertyName, so if a grid column is renamed without updating
        /// these, the switch cases below fall through to default and that column loses its editor
        /// setup and typed sorting.
        /// </summary>
        private const string COLUMN_DATAELEMENTS_ENABLED = "Enabled";
        private const string COLUMN_DATAELEMENTS_NAME = "Name";
        private const string COLUMN_DATAELEMENTS_SEGMENT = "Segment";
        private const string COLUMN_DATAELEMENTS_FIELD = "Field";
        private const string COLUMN_DATAELEMENTS_COMPONENT = "Component";
        private const string COLUMN_DATAELEMENTS_SUBCOMPONENT = "SubComponent";
        private const string COLUMN_DATAELEMENTS_ISID = "IsId";
        private const string COLUMN_DATAELEMENTS_DELETE = "Delete";

        /// <summary>
        /// Column names of grdDataTypeElement. "Enabled", "Component" and "Delete" repeat strings
        /// from the field set; each set is only looked up on its own grid, so they do not clash.
        /// </summary>
        private const string COLUMN_DATATYPEELEMENTS_ENABLED = "Enabled";
        private const string COLUMN_DATATYPEELEMENTS_DATATYPE = "DataType";
        private const string COLUMN_DATATYPEELEMENTS_COMPONENT = "Component";
        private const string COLUMN_DATATYPEELEMENTS_DELETE = "Delete";

        #region Public Events

        /// <summary>
        /// Events handled by the presenter. Most are raised through the protected On... methods
        /// below, which do nothing when no handler is attached.
        /// HL7MessageDeIdentifier_LoadingCancel_Clicked is raised directly from the progress cancel
        /// handler.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> DeIdentificationSettings_DragDrop;
        public event EventHandler<EventArgs> Field_Add_Clicked;
        public event EventHandler<EventArgs> Field_Data_Changed;
        public event EventHandler<CheckAllClickedEventArgs> Field_CheckAll_Clicked;
        public event EventHandler<EventArgs> Field_DeleteAll_Clicked;
        /// <summary>
        /// Single-row delete events carry the row's model inside ObjectEventArgs, while the
        /// CheckAll and DeleteAll events are raised with this control as sender.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Field_Delete_Clicked;
        public event EventHandler<EventArgs> DataType_Data_Changed;
        public event EventHandler<CheckAllClickedEventArgs> DataType_CheckAll_Clicked;
        public event EventHandler<EventArgs> DataType_DeleteAll_Clicked;
        public event EventHandler<ObjectEventArgs> DataType_Delete_Clicked;
        public event EventHandler<EventArgs> TabDeIdentificationSettings_SelectionChanged;
        public event EventHandler<EventArgs> Preview_Clicked;
        public event EventHandler<EventArgs> DeIdentify_Clicked;
        public event EventHandler<RowSelectionChangedEventArgs> Field_SelectionChanged;
        public event EventHandler<RowSelectionChangedEventArgs> DataType_SelectionChanged;
        public event EventHandler<GridViewActionsNeededEventArgs> Field_Actions_Needed;
        public event EventHandler<GridViewActionsNeededEventArgs> DataType_Actions_Needed;
        public event EventHandler<EventArgs> HL7MessageDeIdentifier_LoadingCancel_Clicked;
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        #endregion

        #region Public Properties

        /// <summary>
        /// Write-only switches the presenter uses to enable or show the action buttons. With no
        /// getter, the only record of this state is the button itself.
        /// </summary>
        public bool PreviewEnabled
        {
            set { btnPreview.Enabled = value; }
        }

        public bool DeIdentifyEnabled
        {
            set { btnDeIdentify.Enabled = value; }
        }

        public bool DeIdentifyVisible
        {
            set { btnDeIdentify.Visible = value; }
        }

        public DeIdentificationSettingsModel DeIdentificationSettings
        {
            get { return _deIdentificationSettings; }
            set
            {
                // Detaches from the previous model first, so its change events stop reaching this
                // view once it is replaced. On the first assignment the field is null and this
                // step is skipped.
                if(_deIdentificationSettings != null)
                {
                    _deIdentificationSettings.DeIdentificationField_Changed -= LogDataElementModel_DeIdentificationField_Changed;
                    _deIdentificationSettings.DeIdentificationDataType_Changed -= LogDataElementModel_DeIdentificationDataType_Changed;
                }

                // The value must not be null, because its Fields and DataTypes are read right away
                // to build the grid bindings. Each grid gets a fresh BindingSource on every
                // assignment.
                _deIdentificationSettings = value;
                this.grdDataElement.DataSource = new BindingSource()
                {
                    DataSource = this._deIdentificationSettings.Fields
                };
                this.grdDataTypeElement.DataSource = new BindingSource()
                {
                    DataSource = this._deIdentificationSettings.DataTypes
                };

                // Subscribing after the bindings are built and then refreshing every row ensures
                // the displayed combo cells match the new model before any user edit.
                _deIdentificationSettings.DeIdentificationField_Changed += LogDataElementModel_DeIdentificationField_Changed;
                _deIdentificationSettings.DeIdentificationDataType_Changed += LogDataElementModel_DeIdentificationDataType_Changed;
                this.UpdateDisplayedElements();
            }
        }

        /// <summary>
        /// Reads and writes the choices of the Segment combo column. The setter uses each string as
        /// both key and value, and the getter returns the keys of the column's current list,
        /// leaving out any "-" entry. For example, setting {"PID","PV1"} stores the pairs (PID,PID)
        /// and (PV1,PV1), and reading returns the same two strings. If the column is missing or is
        /// not a combo column, the getter returns an empty list and the setter does nothing.
        /// </summary>
        public List<string> SegmentList
        {
            get
            {
                GridViewComboBoxColumn segmentNameColumn = this.grdDataElement.Columns[COLUMN_DATAELEMENTS_SEGMENT] as GridViewComboBoxColumn;
                List<string> returnList = new List<string>();
                if(segmentNameColumn != null)
                {
                    List<KeyValuePair<string, string>> segmentNameDictionary = segmentNameColumn.DataSource as List<KeyValuePair<string, string>>;
                    if(segmentNameDictionary != null)
                    {
                        foreach (var item in segmentNameDictionary)
                        {
                            // "-" is the empty-choice marker this control puts into combo lists,
                            // so it is not reported as a real entry.
                            if(!item.Key.Equals("-"))
                            {
                                returnList.Add(item.Key);
                            }
                        }
                    }
                }
                return returnList;
            }
            set
            {
                GridViewComboBoxColumn segmentNameColumn = this.grdDataElement.Columns[COLUMN_DATAELEMENTS_SEGMENT] as GridViewComboBoxColumn;
                if(segmentNameColumn != null)
                {
                    List<KeyValuePair<string,string>> segmentNameDictionary = new List<KeyValuePair<string,string>>();
                    // A null list still assigns an empty pair list, so it clears the column's
                    // choices instead of keeping the old ones.
                    if(value != null)
                    {
                        foreach (string item in value)
                        {
                            segmentNameDictionary.Add(new KeyValuePair<string, string>(item, item));
                        }
                    }
                    // Key is shown and Value is stored. Because both hold the same string, the
                    // cell value equals the shown text for this column.
                    segmentNameColumn.DisplayMember = "Key";
                    segmentNameColumn.ValueMember = "Value";
                    segmentNameColumn.DataSource = segmentNameDictionary;
                }
            }
        }

        /// <summary>
        /// Same contract as SegmentList, applied to the DataType combo column of
        /// grdDataTypeElement.
        /// </summary>
        public List<string> DataTypeList
        {
            get
            {
                GridViewComboBoxColumn dataTypeColumn = this.grdDataTypeElement.Columns[COLUMN_DATATYPEELEMENTS_DATATYPE] as GridViewComboBoxColumn;
                List<string> returnList = new List<string>();
                if(dataTypeColumn != null)
                {
                    List<KeyValuePair<string,string>> dataTypeDictionary = dataTypeColumn.DataSource as List<KeyValuePair<string, string>>;
                    if(dataTypeDictionary != null)
                    {
                        foreach (var item in dataTypeDictionary)
                        {
                            // Skips the "-" empty-choice marker, as in SegmentList.
                            if(!item.Key.Equals("-"))
                            {
                                returnList.Add(item.Key);
                            }
                        }
                    }
                }
                return returnList;
            }
            set
            {
                GridViewComboBoxColumn dataTypeColumn = this.grdDataTypeElement.Columns[COLUMN_DATATYPEELEMENTS_DATATYPE] as GridViewComboBoxColumn;
                if(dataTypeColumn != null)
                {
                    List<KeyValuePair<string, string>> dataTypeDictionary = new List<KeyValuePair<string, string>>();
                    if(value != null)
                    {
                        foreach (string item in value)
                        {
                            dataTypeDictionary.Add(new KeyValuePair<string, string>(item, item));
                        }
                    }
                    dataTypeColumn.DisplayMember = "Key";
                    dataTypeColumn.ValueMember = "Value";
                    dataTypeColumn.DataSource = dataTypeDictionary;
                }
            }
        }

        /// <summary>
        /// Tab index and enum are converted with plain casts, so the enum's numeric values must
        /// follow the tab order of tabLogDataElement.
        /// </summary>
        public TabDeIdentificationSettings SelectedTabDeIdentificationSettings
        {
            get { return (TabDeIdentificationSettings)this.tabLogDataElement.SelectedIndex; }
            set
            {
                // Assigning the tab that is already selected raises nothing. A real change selects
                // the tab and then raises TabDeIdentificationSettings_SelectionChanged explicitly.
                if(this.SelectedTabDeIdentificationSettings != value)
                {
                    this.tabLogDataElement.SelectedIndex = (int)value;
                    this.OnTabDeIdentificationSettings_SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The as cast yields null when the grid's current bound item is not a
        /// DeIdentificationFieldModel. The setter makes the given item the grid's current row.
        /// </summary>
        public DeIdentificationFieldModel SelectedField
        {
            get
            {
                return this.grdDataElement.GetCurrentDataBoundItem() as DeIdentificationFieldModel;
            }
            set
            {
                this.grdDataElement.SetCurrentDataboundItem(value);
            }
        }

        /// <summary>
        /// Data type grid counterpart of SelectedField, used as the payload of single-row data type
        /// deletes.
        /// </summary>
        public DeIdentificationDataTypeModel SelectedDataType
        {
            get
            {
                return this.grdDataTypeElement.GetCurrentDataBoundItem() as DeIdentificationDataTypeModel;
            }
            set
            {
                this.grdDataTypeElement.SetCurrentDataboundItem(value);
            }
        }

        /// <summary>
        /// Visibility of the link label; clicking it raises SetReferenceProfile_Clicked.
        /// </summary>
        public bool ReferenceProfileNeededVisible
        {
            get { return this.lblReferenceProfileNeeded.Visible; }
            set { this.lblReferenceProfileNeeded.Visible = value; }
        }

        #endregion

        #region Constructor

        public LogDataElementControl(LogDataElementControlPresenter presenter)
        {
            this._presenter = presenter;
            InitializeComponent();
            // The field-rules tab is selected before the presenter registers, so it is the
            // starting tab the presenter finds.
            this.tabLogDataElement.SelectedTab = this.tabDataElement;
            // Registration comes last, after InitializeComponent has created the controls, so the
            // presenter receives a fully built view together with the resource manager.
            this._presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Re-derives the displayed cells of every row in both grids. It runs after a new model is
        /// bound, when a row is added and when a grid's row collection changes.
        /// </summary>
        public void UpdateDisplayedElements()
        {
            foreach (GridViewRowInfo row in this.grdDataElement.Rows)
            {
                UpdateDataElementRowCombo(row);
            }

            foreach (GridViewRowInfo row in this.grdDataTypeElement.Rows)
            {
                UpdateDataTypeElementRowCombo(row);
            }
        }

        /// <summary>
        /// Selects row 0 of the grid on the current tab. Any tab other than Fields is treated as
        /// the data type tab.
        /// </summary>
        public void SelectFirstElement()
        {
            if(this.SelectedTabDeIdentificationSettings == TabDeIdentificationSettings.Fields)
            {
                this.grdDataElement.SelectRow(0);
            }
            else
            {
                this.grdDataTypeElement.SelectRow(0);
            }
        }

        /// <summary>
        /// Creation is delegated to NavigationManager with this control as the host; the returned
        /// presenter belongs to the settings control it shows.
        /// </summary>
        public GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl()
        {
            return NavigationManager.Instance.ShowGeneratorSettingsControl(this);
        }

        /// <summary>
        /// Empties the second panel of sptDataElement, disposing each child before the collection
        /// is cleared.
        /// </summary>
        public void HideGeneratorSettingsControl()
        {
            foreach (Control item in this.sptDataElement.Panel2.Controls)
            {
                item.Dispose();
            }

            this.sptDataElement.Panel2.Controls.Clear();
        }

        /// <summary>
        /// Opens the split-results view for data over this control's TopForm and returns that
        /// view's presenter.
        /// </summary>
        public SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data)
        {
            return NavigationManager.Instance.ShowSplittedResultsFile(this.TopForm, data);
        }

        /// <summary>
        /// Replaces the second panel's content with control, docked to fill the panel. A null
        /// control is ignored and leaves the current content in place, so emptying the panel is
        /// done with HideGeneratorSettingsControl.
        /// </summary>
        public void AddControlToGeneratorSettings(Control control)
        {
            if(control != null)
            {
                foreach (Control item in this.sptDataElement.Panel2.Controls)
                {
                    item.Dispose();
                }

                this.sptDataElement.Panel2.Controls.Clear();

                control.Dock = DockStyle.Fill;
                this.sptDataElement.Panel2.Controls.Add(control);
            }
        }

        #endregion

        #region Event Raisers

        /// <summary>
        /// Each raiser below forwards only when a handler is attached. The sender passed on is
        /// either this control or the sender it received, depending on the raiser, so handlers
        /// cannot assume it is a grid.
        /// </summary>
        protected void OnDeIdentificationSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (this.DeIdentificationSettings_DragDrop != null)
            {
                this.DeIdentificationSettings_DragDrop(this, e);
            }
        }

        protected void OnField_Add_Clicked(EventArgs e)
        {
            if (this.Field_Add_Clicked != null)
            {
                this.Field_Add_Clicked(this, e);
            }
        }

        protected void OnField_Data_Changed(object sender, EventArgs e)
        {
            if (this.Field_Data_Changed != null)
            {
                this.Field_Data_Changed(sender, e);
            }
        }

        protected void OnField_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            if (this.Field_CheckAll_Clicked != null)
            {
                this.Field_CheckAll_Clicked(sender, e);
            }
        }

        protected void OnField_DeleteAll_Clicked(object sender, EventArgs e)
        {
            if (this.Field_DeleteAll_Clicked != null)
            {
                this.Field_DeleteAll_Clicked(sender, e);
            }
        }

        protected void OnField_Delete_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.Field_Delete_Clicked != null)
            {
                this.Field_Delete_Clicked(sender, e);
            }
        }

        protected void OnDataType_Data_Changed(object sender, EventArgs e)
        {
            if (this.DataType_Data_Changed != null)
            {
                this.DataType_Data_Changed(sender, e);
            }
        }

        protected void OnDataType_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            if (this.DataType_CheckAll_Clicked != null)
            {
                this.DataType_CheckAll_Clicked(sender, e);
            }
        }

        protected void OnDataType_DeleteAll_Clicked(object sender, EventArgs e)
        {
            if (this.DataType_DeleteAll_Clicked != null)
            {
                this.DataType_DeleteAll_Clicked(sender, e);
            }
        }

        protected void OnDataType_Delete_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.DataType_Delete_Clicked != null)
            {
                this.DataType_Delete_Clicked(sender, e);
            }
        }

        protected void OnTabDeIdentificationSettings_SelectionChanged(object sender, EventArgs e)
        {
            if (this.TabDeIdentificationSettings_SelectionChanged != null)
            {
                this.TabDeIdentificationSettings_SelectionChanged(sender, e);
            }
        }

        protected void OnPreview_Clicked(object sender, EventArgs e)
        {
            if (this.Preview_Clicked != null)
            {
                this.Preview_Clicked(sender, e);
            }
        }

        protected void OnDeIdentify_Clicked(object sender, EventArgs e)
        {
            if (this.DeIdentify_Clicked != null)
            {
                this.DeIdentify_Clicked(sender, e);
            }
        }

        protected void OnField_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            if (this.Field_SelectionChanged != null)
            {
                this.Field_SelectionChanged(sender, e);
            }
        }

        protected void OnDataType_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            if (this.DataType_SelectionChanged != null)
            {
                this.DataType_SelectionChanged(sender, e);
            }
        }

        protected void OnField_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (this.Field_Actions_Needed != null)
            {
                this.Field_Actions_Needed(this, e);
            }
        }

        protected void OnDataType_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (this.DataType_Actions_Needed != null)
            {
                this.DataType_Actions_Needed(this, e);
            }
        }

        protected void OnSetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            if (this.SetReferenceProfile_Clicked != null)
            {
                this.SetReferenceProfile_Clicked(sender, e);
            }
        }

        #endregion

        #region Events Handlers

        /// <summary>
        /// After the base load handling runs, the control subscribes to ProgressUtil's cancel
        /// click; from then on, cancel clicks are relayed as
        /// HL7MessageDeIdentifier_LoadingCancel_Clicked.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;
        }

        /// <summary>
        /// Relays the tab control's own selection change, so tab switches made by the user reach
        /// the presenter as well as those made through SelectedTabDeIdentificationSettings.
        /// </summary>
        private void tabLogDataElement_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnTabDeIdentificationSettings_SelectionChanged(sender, e);
        }
        
        private void btnPreview_Click(object sender, EventArgs e)
        {
            this.OnPreview_Clicked(sender, e);
        }

        private void btnDeIdentify_Click(object sender, EventArgs e)
        {
            this.OnDeIdentify_Clicked(sender, e);
        }

        /// <summary>
        /// Raised directly rather than through an On... method, with the progress utility's sender
        /// passed on unchanged.
        /// </summary>
        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            if (this.HL7MessageDeIdentifier_LoadingCancel_Clicked != null)
            {
                this.HL7MessageDeIdentifier_LoadingCancel_Clicked(sender, e);
            }
        }

        private void lblReferenceProfileNeeded_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnSetReferenceProfile_Clicked(sender, e);
        }

        /// <summary>
        /// Model change notifications are relayed with the model's own sender, so the presenter can
        /// see which object changed.
        /// </summary>
        private void LogDataElementModel_DeIdentificationField_Changed(object sender, EventArgs e)
        {
            OnField_Data_Changed(sender, e);
        }

        private void LogDataElementModel_DeIdentificationDataType_Changed(object sender, EventArgs e)
        {
            OnDataType_Data_Changed(sender, e);
        }

        #region DataElement

        /// <summary>
        /// Prepares a combo editor each time a field-rule cell starts editing. All four
        /// ValueChanged handlers are detached first and only the one matching the column is
        /// attached, so an editor never carries a handler left over from another column and one
        /// edit cannot write into the wrong model property. Errors are logged rather than thrown
        /// out of the grid event.
        /// </summary>
        private void grdDataElement_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if(e != null)
            {
                try
                {
                    RadDropDownListEditor deiEditor = e.ActiveEditor as RadDropDownListEditor;

                    if(deiEditor != null && e.Column is GridViewComboBoxColumn)
                    {
                        deiEditor.ValueChanged -= combo_DataElement_Segment_ValueChanged;
                        deiEditor.ValueChanged -= combo_DataElement_Field_ValueChanged;
                        deiEditor.ValueChanged -= combo_DataElement_Component_ValueChanged;
                        deiEditor.ValueChanged -= combo_DataElement_SubComponent_ValueChanged;

                        DeIdentificationFieldModel deiFieldModel = e.Row.DataBoundItem as DeIdentificationFieldModel;

                        // The row's model must be found in the settings' Fields list, because the
                        // possible-value lookups take the row's index, not the model.
                        if(deiFieldModel != null && this._deIdentificationSettings.Fields != null)
                        {
                            int fieldModelIndex = this._deIdentificationSettings.Fields.IndexOf(deiFieldModel);
                            if(fieldModelIndex > -1)
                            {
                                List<string> possibleValueList = null;
                                bool canAddEmptyElement = false;
                                // Segment keeps the column list set through SegmentList. Field,
                                // Component and SubComponent get per-row lists from the model, and
                                // only Component and SubComponent offer the "-" empty choice. Any
                                // other combo column gets no handler and no new list.
                                switch (e.Column.Name)
                                {
                                    case COLUMN_DATAELEMENTS_SEGMENT:
                                        deiEditor.ValueChanged += combo_DataElement_Segment_ValueChanged;
                                        break;
                                    case COLUMN_DATAELEMENTS_FIELD:
                                        possibleValueList = this._deIdentificationSettings.GetPossibleField(fieldModelIndex);
                                        deiEditor.ValueChanged += combo_DataElement_Field_ValueChanged;
                                        break;
                                    case COLUMN_DATAELEMENTS_COMPONENT:
                                        possibleValueList = this._deIdentificationSettings.GetPossibleComponent(fieldModelIndex);
                                        deiEditor.ValueChanged += combo_DataElement_Component_ValueChanged;
                                        canAddEmptyElement = true;
                                        break;
                                    case COLUMN_DATAELEMENTS_SUBCOMPONENT:
                                        possibleValueList = this._deIdentificationSettings.GetPossibleSubComponent(fieldModelIndex);
                                        deiEditor.ValueChanged += combo_DataElement_SubComponent_ValueChanged;
                                        canAddEmptyElement = true;
                                        break;
                                    default:
                                        break;
                                }

                                RadDropDownListEditorElement editorElement = deiEditor.EditorElement as RadDropDownListEditorElement;

                                // When no list was looked up, as for Segment, the editor keeps its
                                // existing data source.
                                if(editorElement != null && possibleValueList != null)
                                {
                                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>();

                                    if(canAddEmptyElement)
                                    {
                                        keyValuePairList.Add(new KeyValuePair<string, string>("-", "-"));
                                    }

                                    // The list has at least 100 entries. Known names come first,
                                    // and positions past them show their own 1-based number. Each
                                    // entry's value is its 1-based position, not its name. For
                                    // example, the names A, B, C with the empty choice give
                                    // ("-","-"), (A,"1"), (B,"2"), (C,"3"), ("4","4") through
                                    // ("100","100"), 101 entries in all; a list of 150 names gives
                                    // 150 entries with no padding.
                                    int combo_size = possibleValueList.Count > 100 ? possibleValueList.Count : 100;
                                    for (int i = 0; i < combo_size; i++)
                                    {
                                        string dataString = possibleValueList.Count > i ? possibleValueList[i] : (i + 1).ToString();

                                        keyValuePairList.Add(new KeyValuePair<string, string>(dataString, (i + 1).ToString()));
                                    }

                                    editorElement.DisplayMember = "Key";
                                    editorElement.ValueMember = "Value";
                                    editorElement.DataSource = keyValuePairList;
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
        }

        /// <summary>
        /// Writes the editor's current value into the current row's Segment. Since the Segment
        /// column's key and value are the same string, the segment text itself is stored; a null
        /// editor value stores null.
        /// </summary>
        private void combo_DataElement_Segment_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationFieldModel dataBoundItem = this.grdDataElement.GetCurrentDataBoundItem() as DeIdentificationFieldModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.Segment = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Stores the chosen Field as its 1-based position string from the editor list, for example
        /// "2" for the second name, not the displayed name.
        /// </summary>
        private void combo_DataElement_Field_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationFieldModel dataBoundItem = this.grdDataElement.GetCurrentDataBoundItem() as DeIdentificationFieldModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.Field = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Like the field handler, stores the position string of the chosen component, or "-" when
        /// the empty choice is picked.
        /// </summary>
        private void combo_DataElement_Component_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationFieldModel dataBoundItem = this.grdDataElement.GetCurrentDataBoundItem() as DeIdentificationFieldModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.Component = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Same for SubComponent, including "-" for the empty choice.
        /// </summary>
        private void combo_DataElement_SubComponent_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationFieldModel dataBoundItem = this.grdDataElement.GetCurrentDataBoundItem() as DeIdentificationFieldModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.SubComponent = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// An edit to any cell recomputes that row's displayed field, component and subcomponent
        /// cells, because the name lookups take the whole row model.
        /// </summary>
        private void grdDataElement_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            try
            {
                this.UpdateDataElementRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataElement_AddClick(object sender, EventArgs e)
        {
            this.OnField_Add_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// A new row refreshes every row of both grids, not only the added one.
        /// </summary>
        private void grdDataElement_RowAdded(object sender, GridViewRowEventArgs e)
        {
            try
            {
                this.UpdateDisplayedElements();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataElement_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            this.OnField_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Fires on row collection changes such as removal or reordering, and likewise refreshes
        /// all rows of both grids.
        /// </summary>
        private void grdDataElement_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            try
            {
                UpdateDisplayedElements();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataElement_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            this.OnField_CheckAll_Clicked(this, e);
        }

        private void grdDataElement_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this.OnField_DeleteAll_Clicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// The payload is the grid's current item read through SelectedField; the clicked cell's
        /// event arguments are not used.
        /// </summary>
        private void grdDataElement_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            this.OnField_Delete_Clicked(sender, new ObjectEventArgs(this.SelectedField));
        }

        /// <summary>
        /// Compares two rows by the model's typed ...Value properties instead of the displayed cell
        /// text. For a descriptor naming Segment, Field, Component or SubComponent, ascending order
        /// compares row1 to row2 and descending order swaps them. When either value is null or the
        /// descriptor names another column, Handled is set to false so the grid's own comparison is
        /// used.
        /// </summary>
        private void grdDataElement_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                Telerik.WinControls.UI.GridViewRowInfo rowInfo1 = e.Row1;
                Telerik.WinControls.UI.GridViewRowInfo rowInfo2 = e.Row2;
                if(rowInfo1 != null && rowInfo2 != null)
                {
                    DeIdentificationFieldModel deiFieldModel1 = rowInfo1.DataBoundItem as DeIdentificationFieldModel;
                    DeIdentificationFieldModel deiFieldModel2 = rowInfo2.DataBoundItem as DeIdentificationFieldModel;

                    if(deiFieldModel1 != null && deiFieldModel2 != null)
                    {
                        foreach (Telerik.WinControls.Data.SortDescriptor sortDescriptor in this.grdDataElement.SortDescriptors)
                        {
                            IComparable comparable1 = null;
                            IComparable comparable2 = null;

                            switch (sortDescriptor.PropertyName)
                            {
                                case COLUMN_DATAELEMENTS_SEGMENT:
                                    comparable1 = deiFieldModel1.SegmentValue;
                                    comparable2 = deiFieldModel2.SegmentValue;
                                    break;
                                case COLUMN_DATAELEMENTS_FIELD:
                                    comparable1 = deiFieldModel1.FieldValue;
                                    comparable2 = deiFieldModel2.FieldValue;
                                    break;
                                case COLUMN_DATAELEMENTS_COMPONENT:
                                    comparable1 = deiFieldModel1.ComponentValue;
                                    comparable2 = deiFieldModel2.ComponentValue;
                                    break;
                                case COLUMN_DATAELEMENTS_SUBCOMPONENT:
                                    comparable1 = deiFieldModel1.SubComponentValue;
                                    comparable2 = deiFieldModel2.SubComponentValue;
                                    break;
                                default:
                                    break;
                            }

                            if (comparable1 != null && comparable2 != null)
                            {
                                e.SortResult = sortDescriptor.Direction == System.ComponentModel.ListSortDirection.Ascending ? comparable1.CompareTo(comparable2) : comparable2.CompareTo(comparable1);
                            }
                            else
                            {
                                e.Handled = false;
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
        /// Whether a drag is accepted is decided entirely by LibraryDragDropUtil; exceptions are
        /// logged rather than escaping the drag operation.
        /// </summary>
        private void grdDataElement_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Drops go through ManageDragDrop, which raises DeIdentificationSettings_DragDrop only
        /// when the utility returns drop data.
        /// </summary>
        private void grdDataElement_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                ManageDragDrop(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataElement_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            this.OnField_Actions_Needed(e);
        }

        /// <summary>
        /// Shows a fixed tooltip per column index. The hovered element may be a checkmark inside a
        /// checkbox editor inside a cell, so a checkmark climbs two parents and a checkbox editor
        /// element climbs one to reach the cell. Columns without text keep whatever tooltip the
        /// grid gives.
        /// </summary>
        private void grdDataElement_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            RadCheckmark checkMark = sender as RadCheckmark;
            if(checkMark != null)
            {
                // The null-conditional access makes a checkmark without a parent yield null, which
                // then gets no tooltip.
                sender = checkMark.Parent?.Parent;
            }
            else
            {
                RadCheckBoxEditorElement checkBoxEditor = sender as RadCheckBoxEditorElement;
                if(checkBoxEditor != null)
                {
                    sender = checkBoxEditor.Parent;
                }
            }

            GridCellElement cellElement = sender as GridCellElement;
            if(cellElement != null)
            {
                string toolTipText = this.GetToolTipPerColumnIndex(cellElement.ColumnIndex);
                if (!String.IsNullOrEmpty(toolTipText))
                {
                    e.ToolTipText = toolTipText;
                }
            }
        }

        #endregion

        #region DataTypeElement

        /// <summary>
        /// Same editor setup as the field grid, but only the DataType and Component combos are
        /// handled. Here the row model comes from the grid's current item instead of the event's
        /// row.
        /// </summary>
        private void grdDataTypeElement_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e != null)
            {
                try
                {
                    RadDropDownListEditor deiEditor = e.ActiveEditor as RadDropDownListEditor;

                    if (deiEditor != null && e.Column is GridViewComboBoxColumn)
                    {
                        deiEditor.ValueChanged -= combo_DataTypeElement_DataType_ValueChanged;
                        deiEditor.ValueChanged -= combo_DataTypeElement_Component_ValueChanged;

                        DeIdentificationDataTypeModel deiDataTypeElementModel = this.grdDataTypeElement.GetCurrentDataBoundItem() as DeIdentificationDataTypeModel;

                        if (deiDataTypeElementModel != null && this._deIdentificationSettings.DataTypes != null)
                        {
                            int fieldModelIndex = this._deIdentificationSettings.DataTypes.IndexOf(deiDataTypeElementModel);
                            if (fieldModelIndex > -1)
                            {
                                List<string> possibleValueList = null;
                                bool canAddEmptyElement = false;
                                switch (e.Column.Name)
                                {
                                    // DataType keeps the column list set through DataTypeList.
                                    // Component gets a per-row list with the "-" empty choice,
                                    // padded and numbered as in the field grid.
                                    case COLUMN_DATATYPEELEMENTS_DATATYPE:
                                        deiEditor.ValueChanged += combo_DataTypeElement_DataType_ValueChanged;
                                        break;
                                    case COLUMN_DATATYPEELEMENTS_COMPONENT:
                                        possibleValueList = this._deIdentificationSettings.GetPossibleDataTypeElementComponent(fieldModelIndex);
                                        deiEditor.ValueChanged += combo_DataTypeElement_Component_ValueChanged;
                                        canAddEmptyElement = true;
                                        break;
                                    default:
                                        break;
                                }

                                RadDropDownListEditorElement editorElement = deiEditor.EditorElement as RadDropDownListEditorElement;

                                if (editorElement != null && possibleValueList != null)
                                {
                                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>();

                                    if (canAddEmptyElement)
                                    {
                                        keyValuePairList.Add(new KeyValuePair<string, string>("-", "-"));
                                    }

                                    // At least 100 entries, each valued by its 1-based position,
                                    // built the same way as the field grid's lists.
                                    int combo_size = possibleValueList.Count > 100 ? possibleValueList.Count : 100;
                                    for (int i = 0; i < combo_size; i++)
                                    {
                                        string dataString = possibleValueList.Count > i ? possibleValueList[i] : (i + 1).ToString();

                                        keyValuePairList.Add(new KeyValuePair<string, string>(dataString, (i + 1).ToString()));
                                    }

                                    editorElement.DisplayMember = "Key";
                                    editorElement.ValueMember = "Value";
                                    editorElement.DataSource = keyValuePairList;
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
        }

        /// <summary>
        /// Stores the chosen data type in the current row's model; for this column, key and value
        /// are the same string.
        /// </summary>
        private void combo_DataTypeElement_DataType_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationDataTypeModel dataBoundItem = this.grdDataTypeElement.GetCurrentDataBoundItem() as DeIdentificationDataTypeModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.DataType = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Stores the 1-based position string of the chosen component, or "-" for the empty choice.
        /// </summary>
        private void combo_DataTypeElement_Component_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadDropDownListEditor deiEditor = sender as RadDropDownListEditor;

                DeIdentificationDataTypeModel dataBoundItem = this.grdDataTypeElement.GetCurrentDataBoundItem() as DeIdentificationDataTypeModel;

                if (deiEditor != null && dataBoundItem != null)
                {
                    dataBoundItem.Component = deiEditor.Value != null ? deiEditor.Value.ToString() : null;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Refreshes the displayed Component cell of the edited row.
        /// </summary>
        private void grdDataTypeElement_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            try
            {
                this.UpdateDataTypeElementRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Like the field grid, a new row refreshes the displayed cells of both grids.
        /// </summary>
        private void grdDataTypeElement_RowAdded(object sender, GridViewRowEventArgs e)
        {
            try
            {
                this.UpdateDisplayedElements();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataTypeElement_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            this.OnDataType_SelectionChanged(sender, e);
        }

        private void grdDataTypeElement_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            try
            {
                UpdateDisplayedElements();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataTypeElement_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            this.OnDataType_CheckAll_Clicked(this, e);
        }

        private void grdDataTypeElement_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this.OnDataType_DeleteAll_Clicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// As in the field grid, the payload is the current item read through SelectedDataType.
        /// </summary>
        private void grdDataTypeElement_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            this.OnDataType_Delete_Clicked(sender, new ObjectEventArgs(this.SelectedDataType));
        }

        /// <summary>
        /// Only a Component descriptor gets a typed comparison through ComponentValue. Every other
        /// descriptor, DataType included, leaves both values null and sets Handled to false, so the
        /// grid sorts those columns itself.
        /// </summary>
        private void grdDataTypeElement_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                GridViewRowInfo rowInfo1 = e.Row1;
                GridViewRowInfo rowInfo2 = e.Row2;
                if (rowInfo1 != null && rowInfo2 != null)
                {
                    DeIdentificationDataTypeModel deiDataTypeElementModel1 = rowInfo1.DataBoundItem as DeIdentificationDataTypeModel;
                    DeIdentificationDataTypeModel deiDataTypeElementModel2 = rowInfo2.DataBoundItem as DeIdentificationDataTypeModel;

                    if (deiDataTypeElementModel1 != null && deiDataTypeElementModel2 != null)
                    {
                        foreach (var sortDescriptor in this.grdDataTypeElement.SortDescriptors)
                        {
                            IComparable comparable1 = null;
                            IComparable comparable2 = null;

                            if(sortDescriptor.PropertyName == COLUMN_DATATYPEELEMENTS_COMPONENT)
                            {
                                comparable1 = deiDataTypeElementModel1.ComponentValue;
                                comparable2 = deiDataTypeElementModel2.ComponentValue;
                            }

                            if (comparable1 != null && comparable2 != null)
                            {
                                e.SortResult = sortDescriptor.Direction == System.ComponentModel.ListSortDirection.Ascending ? comparable1.CompareTo(comparable2) : comparable2.CompareTo(comparable1);
                            }
                            else
                            {
                                e.Handled = false;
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

        private void grdDataTypeElement_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Both grids share one drop path, so a drop on either grid raises the same
        /// DeIdentificationSettings_DragDrop event.
        /// </summary>
        private void grdDataTypeElement_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                ManageDragDrop(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataTypeElement_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            this.OnDataType_Actions_Needed(e);
        }

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Tooltips exist only for column indexes 0, 1 and 6. Every other index returns an empty
        /// string, which the tooltip handler treats as no tooltip.
        /// </summary>
        string GetToolTipPerColumnIndex(int columnIndex)
        {
            switch (columnIndex)
            {
                case 0:
                    return "Toggle off to disable a rule.";

                case 1:
                    return "Rule names help you to describe the data to be de-identified. It is also used for cross data formats de-identification.";

                case 6:
                    return "Toggle on to use this field as unique patient identifier. Messages with the same unique patient identifier are related to the same patient and are de-identified accordingly.";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Rewrites the Field, Component and SubComponent cells of one row with names from the
        /// settings model, falling back to the model's raw value when a name is null or empty.
        /// CellValueChanged is detached while this runs, so these writes do not call
        /// grdDataElement_CellValueChanged, which would run this method again.
        /// </summary>
        private void UpdateDataElementRowCombo(GridViewRowInfo row)
        {
            if (row != null)
            {
                DeIdentificationFieldModel deiFieldModel = row.DataBoundItem as DeIdentificationFieldModel;
                if (deiFieldModel != null)
                {
                    this.grdDataElement.CellValueChanged -= this.grdDataElement_CellValueChanged;

                    string segmentDescriptionName = String.Empty;

                    segmentDescriptionName = this._deIdentificationSettings.GetFieldName(deiFieldModel);
                    // A field name of "-" is displayed as "1". The "-" marker stays visible only
                    // in the component and subcomponent cells.
                    segmentDescriptionName = segmentDescriptionName != "-" ? segmentDescriptionName : "1";
                    row.Cells[COLUMN_DATAELEMENTS_FIELD].Value = !String.IsNullOrEmpty(segmentDescriptionName) ? segmentDescriptionName : deiFieldModel.Field;

                    segmentDescriptionName = this._deIdentificationSettings.GetComponentName(deiFieldModel);
                    row.Cells[COLUMN_DATAELEMENTS_COMPONENT].Value = !String.IsNullOrEmpty(segmentDescriptionName) ? segmentDescriptionName : deiFieldModel.Component;

                    segmentDescriptionName = this._deIdentificationSettings.GetSubComponentName(deiFieldModel);
                    row.Cells[COLUMN_DATAELEMENTS_SUBCOMPONENT].Value = !String.IsNullOrEmpty(segmentDescriptionName) ? segmentDescriptionName : deiFieldModel.SubComponent;

                    this.grdDataElement.CellValueChanged += this.grdDataElement_CellValueChanged;
                }
            }
        }

        /// <summary>
        /// Data type counterpart: only the Component cell is rewritten, with the same fallback and
        /// the same detach and reattach of CellValueChanged around the write.
        /// </summary>
        private void UpdateDataTypeElementRowCombo(GridViewRowInfo row)
        {
            if (row != null)
            {
                DeIdentificationDataTypeModel deiDataTypeElementModel = row.DataBoundItem as DeIdentificationDataTypeModel;
                if (deiDataTypeElementModel != null)
                {
                    this.grdDataTypeElement.CellValueChanged -= this.grdDataTypeElement_CellValueChanged;

                    string segmentDescriptionName = String.Empty;

                    segmentDescriptionName = this._deIdentificationSettings.GetDataTypeElementComponentName(deiDataTypeElementModel);
                    row.Cells[COLUMN_DATATYPEELEMENTS_COMPONENT].Value = !String.IsNullOrEmpty(segmentDescriptionName) ? segmentDescriptionName : deiDataTypeElementModel.Component;

                    this.grdDataTypeElement.CellValueChanged += this.grdDataTypeElement_CellValueChanged;
                }
            }
        }

        /// <summary>
        /// Converts a drop into LibraryDragDropEventArgs through the utility; a null result raises
        /// no event.
        /// </summary>
        private void ManageDragDrop(DragEventArgs e)
        {
            LibraryDragDropEventArgs dragEventArg = LibraryDragDropUtil.ManageDragDrop(e);
            
            if (dragEventArg != null)
            {
                this.OnDeIdentificationSettings_DragDrop(dragEventArg);
            }
        }

        #endregion
    }
}
