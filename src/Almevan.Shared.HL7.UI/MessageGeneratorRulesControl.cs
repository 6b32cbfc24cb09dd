/*
 * Edits message-generation rules in two Telerik grids: field rules located by segment, field,
 * component and sub-component, and data-type rules located by data type and component. Assigning
 * MessageGeneratorRules binds the grids to the model's Fields and DataTypes lists. RefreshGrids
 * then writes readable names into the display cells by looking them up in the model's
 * SpecificationDefinition through SpecificationDefinitionUtil. When a combo cell opens for
 * editing, its editor gets an option list built from the row's earlier choices, and value-changed
 * handlers write the picked values back into the row's bound model. Clicks, selections, drops and
 * tab changes are forwarded as events to the presenter, which is registered in the constructor and
 * unregistered in Dispose; the lower splitter panel hosts one generator-settings control at a
 * time.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

#endregion

namespace Almevan.Shared.HL7.UI
{
    public partial class MessageGeneratorRulesControl : BaseControl, IMessageGeneratorRulesControlView
    {
        /// <summary>
        /// These must equal the Name values given to the grid columns in InitializeComponent.
        /// "Component" names a column in both grids, so COLUMN_COMPONENT serves the field grid and
        /// the data-type grid alike.
        /// </summary>
        private const string COLUMN_SEGMENT = "Segment";
        private const string COLUMN_SEGMENT_REPETITION = "SegmentRepetition";
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_FIELD_REPETITION = "FieldRepetition";
        private const string COLUMN_COMPONENT = "Component";
        private const string COLUMN_SUB_COMPONENT = "SubComponent";
        private const string COLUMN_DATA_TYPE = "DataType";

        /// <summary>
        /// Set once in the constructor and used for the segment and data-type option lists as well
        /// as registration. Dispose unregisters the view from it.
        /// </summary>
        private MessageGeneratorRulesControlPresenter _presenter;
        /// <summary>
        /// Null until MessageGeneratorRules is assigned. Editor setup and cell refresh read
        /// SpecificationDefinition from it, so without a model those paths throw and only log the
        /// error.
        /// </summary>
        private MessageGeneratorRulesModel _messageGeneratorRules;

        #region Event Handlers

        /// <summary>
        /// Raised by the SelectedTab setter when the value changes, and by the tab control's
        /// index-change handler.
        /// </summary>
        public event EventHandler<EventArgs> SelectedTab_Changed;
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        /// <summary>
        /// Raised for drops on either grid, and only when LibraryDragDropUtil turns the drop into
        /// non-null arguments.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> MessageGeneratorRules_DragDrop;

        public event EventHandler<GridViewActionsNeededEventArgs> Fields_ActionNeeded;
        public event EventHandler<EventArgs> Fields_AddClicked;
        public event EventHandler<EventArgs> Fields_DeleteAllClicked;
        public event EventHandler<RowSelectionChangedEventArgs> Fields_SelectionChanged;

        /// <summary>
        /// Carries the grid's current row model (SelectedFieldGenerator), not the row named in the
        /// clicked cell's event arguments.
        /// </summary>
        public event EventHandler<ObjectEventArgs<FieldGeneratorModel>> Field_DeleteClicked;

        public event EventHandler<GridViewActionsNeededEventArgs> DataTypes_ActionNeeded;
        public event EventHandler<EventArgs> DataTypes_AddClicked;
        public event EventHandler<EventArgs> DataTypes_DeleteAllClicked;
        public event EventHandler<RowSelectionChangedEventArgs> DataTypes_SelectionChanged;

        public event EventHandler<ObjectEventArgs<DataTypeGeneratorModel>> DataType_DeleteClicked;

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters: the presenter is stored before InitializeDisplay runs, the designer
        /// controls must exist before the Fields tab can be selected, and RegisterView comes last
        /// so the presenter gets a view whose grids and tabs already exist.
        /// </summary>
        public MessageGeneratorRulesControl(MessageGeneratorRulesControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter rebinds both grids and rebuilds the repetition and data-type lists on every
        /// assignment, even when the same instance is assigned again.
        /// </summary>
        public MessageGeneratorRulesModel MessageGeneratorRules
        {
            get => _messageGeneratorRules;

            set
            {
                _messageGeneratorRules = value;

                InitializeGrids();
            }
        }

        /// <summary>
        /// Casts between the tab control's index and the enum, so enum values must follow page
        /// order: index 0 is the Fields page and index 1 the Data Types page, as added in
        /// InitializeComponent.
        /// </summary>
        public TabMessageGenerationRules SelectedTab
        {
            get => (TabMessageGenerationRules) tabControlFields.SelectedIndex;

            set
            {
                // Assigning the current tab does nothing and raises no event.
                if (SelectedTab != value)
                {
                    tabControlFields.SelectedIndex = (int) value;
                    OnSelectedTab_Changed(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Reads and sets the data-bound item of the grid's current row; SelectedDataTypeGenerator
        /// below does the same for the data-type grid.
        /// </summary>
        public FieldGeneratorModel SelectedFieldGenerator
        {
            get => grdFields.GetCurrentDataBoundItem<FieldGeneratorModel>();
            set => grdFields.SetCurrentDataboundItem(value);
        }

        public DataTypeGeneratorModel SelectedDataTypeGenerator
        {
            get => grdDataTypes.GetCurrentDataBoundItem<DataTypeGeneratorModel>();
            set => grdDataTypes.SetCurrentDataboundItem(value);
        }

        #endregion

        #region Public Method

        /// <summary>
        /// The navigation manager gets this control as host and returns the presenter of the
        /// settings control it shows; AddControlToGeneratorSettings is what places a control in the
        /// lower panel.
        /// </summary>
        public GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl()
        {
            return NavigationManager.Instance.ShowGeneratorSettingsControl(this);
        }

        /// <summary>
        /// Disposes every control in the lower splitter panel and then empties it. Errors are
        /// logged, not rethrown.
        /// </summary>
        public void HideGeneratorSettingsControl()
        {
            try
            {
                foreach (var control in sptMain.Panel2.Controls)
                {
                    ((Control) control).Dispose();
                }

                sptMain.Panel2.Controls.Clear();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The label is docked to fill the Data Types page and was added to it before the grid, so
        /// while visible it sits in front of the grid and covers it. Errors here go to the console,
        /// not to ErrorUtil.
        /// </summary>
        public void SetDataTypesControlAvailability(bool isDataTypeAvailable)
        {
            try
            {
                lblReferenceProfileNeeded.Visible = !isDataTypeAvailable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// The data-type column's list is rebuilt before the rows are visited. Each row in both
        /// grids then has its display cells recomputed from its bound model.
        /// </summary>
        public void RefreshGrids()
        {
            try
            {
                SetDataTypeList();

                foreach (var row in grdFields.Rows)
                {
                    UpdateFieldRowCombo(row);
                }

                foreach (var row in grdDataTypes.Rows)
                {
                    UpdateDataTypeRowCombo(row);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// Any control already in the lower panel is disposed first, so this one replaces it
        /// instead of stacking with it.
        /// </summary>
        internal void AddControlToGeneratorSettings(GeneratorSettingsControl control)
        {
            try
            {
                // Clearing first keeps only the newly added control in the panel.
                HideGeneratorSettingsControl();

                control.Dock = DockStyle.Fill;
                sptMain.Panel2.Controls.Add(control);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Events Handling - MessageGeneratorRulesControl

        /// <summary>
        /// Relays user tab changes as SelectedTab_Changed.
        /// </summary>
        private void tabControlFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedTab_Changed(e);
        }

        /// <summary>
        /// The link on the placeholder label asks the presenter to let the user pick a reference
        /// profile.
        /// </summary>
        private void lblReferenceProfileNeeded_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnSetReferenceProfile_Clicked(e);
        }

        #endregion

        #region Events Handling - grdFields

        /// <summary>
        /// The remaining grid handlers in this region relay the grid's own events to the matching
        /// view events.
        /// </summary>
        private void grdFields_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnFields_ActionNeeded(e);
        }

        private void grdFields_AddClick(object sender, EventArgs e)
        {
            OnFields_AddClicked(e);
        }


        /// <summary>
        /// Runs each time a cell editor opens in the field grid. All of this control's handlers are
        /// first detached from the editor, so an editor opened again or for another column does not
        /// keep a handler from earlier. Then only the handlers and option list for the opened
        /// column are attached. The repetition columns are not handled here; their lists are set on
        /// the column in InitializeRepetitionColumn. Each list depends on the row's earlier
        /// choices, so the field list needs the row's Segment, and so on.
        /// </summary>
        private void grdFields_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                var fieldGenerator = e.Row.DataBoundItem as FieldGeneratorModel;
                var editor = CxGridViewUtil.GetEditorElement<RadDropDownListEditorElement>(e.ActiveEditor);

                if (fieldGenerator != null && editor != null)
                {
                    // Detaching before attaching also stops the same handler from being added
                    // twice to one editor.
                    editor.SelectedValueChanged -= segment_ValueChanged;

                    editor.KeyUp -= segment_KeyUp;

                    e.ActiveEditor.ValueChanged -= field_ValueChanged;
                    e.ActiveEditor.ValueChanged -= component_ValueChanged;
                    e.ActiveEditor.ValueChanged -= subComponent_ValueChanged;

                    switch (e.Column.Name)
                    {
                        case COLUMN_SEGMENT:
                            editor.SelectedValueChanged += segment_ValueChanged;

                            editor.KeyUp += segment_KeyUp;

                            // List style is set, while segment_KeyUp can still append a typed
                            // segment to the list.
                            editor.DropDownStyle = RadDropDownStyle.DropDownList;

                            editor.DisplayMember = "Key";
                            editor.ValueMember = "Value";
                            // Key and value are both the segment name. The list must stay a
                            // BindingList<KeyValuePair<string, string>>, because segment_KeyUp
                            // casts DataSource to that exact type to append to it.
                            editor.DataSource = new BindingList<KeyValuePair<string, string>>(
                                _presenter.GetSegmentList().Select(x => new KeyValuePair<string, string>(x, x)).ToList());
                            break;
                        case COLUMN_FIELD:
                            e.ActiveEditor.ValueChanged += field_ValueChanged;

                            editor.DisplayMember = "Key";
                            editor.ValueMember = "Value";
                            // Field options come from the row's Segment, so they are wrong until
                            // the segment is chosen.
                            editor.DataSource =
                                SpecificationDefinitionUtil.GetPossibleField(MessageGeneratorRules.SpecificationDefinition,
                                    fieldGenerator.Segment);

                            break;
                        case COLUMN_COMPONENT:
                            e.ActiveEditor.ValueChanged += component_ValueChanged;

                            editor.DisplayMember = "Key";
                            editor.ValueMember = "Value";
                            // Component options need both the row's Segment and its FieldValue.
                            editor.DataSource =
                                SpecificationDefinitionUtil.GetPossibleComponent(MessageGeneratorRules.SpecificationDefinition,
                                    fieldGenerator.Segment, fieldGenerator.FieldValue);
                            break;
                        case COLUMN_SUB_COMPONENT:
                            e.ActiveEditor.ValueChanged += subComponent_ValueChanged;

                            editor.DisplayMember = "Key";
                            editor.ValueMember = "Value";
                            // Sub-component options need Segment, FieldValue and ComponentValue.
                            editor.DataSource =
                                SpecificationDefinitionUtil.GetPossibleSubComponent(MessageGeneratorRules.SpecificationDefinition,
                                    fieldGenerator.Segment, fieldGenerator.FieldValue, fieldGenerator.ComponentValue);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// On Enter with non-empty text, the text is upper-cased and checked with
        /// HL7Util.IsValidSegment. If it passes and is not already listed (matched on Value,
        /// ignoring case), it is appended as a key/value pair, and the edit is committed. For
        /// example, typing "zpd" and pressing Enter adds ("ZPD", "ZPD") if the check passes. An
        /// invalid segment leaves the edit open and adds nothing.
        /// </summary>
        private void segment_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                var editor = sender as RadDropDownListEditorElement;

                if (editor != null &&
                    e.KeyCode == Keys.Return &&
                    !string.IsNullOrEmpty(editor.Text))
                {
                    var newSegment = editor.Text.ToUpper();
                    if (HL7Util.IsValidSegment(newSegment))
                    {
                        var currentData = (BindingList<KeyValuePair<string, string>>) editor.DataSource;
                        var newOption = currentData.FirstOrDefault(x => x.Value.Equals(newSegment,
                            StringComparison.InvariantCultureIgnoreCase));
                        // FirstOrDefault on the struct returns an all-null pair when nothing
                        // matched, so equality with a new empty pair means "not found".
                        if (newOption.Equals(new KeyValuePair<string, string>()))
                        {
                            newOption = new KeyValuePair<string, string>(newSegment, newSegment);
                            currentData.Add(newOption);
                        }

                        // Committing the edit makes the grid accept the new or existing segment as
                        // the cell value.
                        grdFields.EndEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Writes the chosen segment string into the current row's model. A null or non-string
        /// SelectedValue is ignored. The target is the grid's current row, not a row taken from the
        /// event.
        /// </summary>
        private void segment_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as RadDropDownListEditorElement;
                var current = grdFields.GetCurrentDataBoundItem() as FieldGeneratorModel;
                if (editor != null && current != null && editor.SelectedValue is string selectedValue)
                {
                    current.Segment = selectedValue;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The unboxing cast needs the editor's Value to be a boxed int. A null or other type
        /// throws, the error is logged, and FieldValue keeps its old value. The component and
        /// sub-component handlers below follow the same rule.
        /// </summary>
        private void field_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as IInputEditor;
                var current = grdFields.GetCurrentDataBoundItem() as FieldGeneratorModel;
                if (editor != null && current != null)
                {
                    current.FieldValue = (int) editor.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void component_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as IInputEditor;
                var current = grdFields.GetCurrentDataBoundItem() as FieldGeneratorModel;
                if (editor != null && current != null)
                {
                    current.ComponentValue = (int) editor.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void subComponent_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as IInputEditor;
                var current = grdFields.GetCurrentDataBoundItem() as FieldGeneratorModel;
                if (editor != null && current != null)
                {
                    current.SubComponentValue = (int) editor.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Recomputes the row's display names after any cell change. UpdateFieldRowCombo detaches
        /// this handler while it writes cells, so its own writes do not call back in here.
        /// </summary>
        private void grdFields_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            try
            {
                UpdateFieldRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Deletes the current row's model, taken from SelectedFieldGenerator.
        /// </summary>
        private void grdFields_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnField_DeleteClicked(new ObjectEventArgs<FieldGeneratorModel>(SelectedFieldGenerator));
        }

        private void grdFields_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnFields_DeleteAllClicked(e);
        }

        /// <summary>
        /// LibraryDragDropUtil decides what drag effect to show on entry.
        /// </summary>
        private void grdFields_DragEnter(object sender, DragEventArgs e)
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

        private void grdFields_DragDrop(object sender, DragEventArgs e)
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

        /// <summary>
        /// New rows get their display cells filled from the model right away.
        /// </summary>
        private void grdFields_RowAdded(object sender, GridViewRowEventArgs e)
        {
            try
            {
                foreach (var row in e.Rows)
                {
                    UpdateFieldRowCombo(row);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only the moved row at its new index is refreshed. ElementAtOrDefault gives null when the
        /// index is out of range, and UpdateFieldRowCombo ignores null.
        /// </summary>
        private void grdFields_RowMoved(object sender, RowMovedEventArgs e)
        {
            try
            {
                UpdateFieldRowCombo(grdFields.Rows.ElementAtOrDefault(e.NewIndex));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Unlike the data-type grid's selection handler, this relay is wrapped so a subscriber's
        /// exception is logged.
        /// </summary>
        private void grdFields_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                OnField_SelectionChanged(e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Events Handling - grdDataTypes

        private void grdDataTypes_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnDataTypes_ActionNeeded(e);
        }

        private void grdDataTypes_AddClick(object sender, EventArgs e)
        {
            OnDataTypes_AddClicked(e);
        }

        /// <summary>
        /// Only the Component column gets an editor list here; any other column returns before a
        /// data source is set. The DataType column takes its list from the column, as set in
        /// SetDataTypeList. The value-changed handler is detached first so it is never attached
        /// twice.
        /// </summary>
        private void grdDataTypes_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (e.Row.DataBoundItem is DataTypeGeneratorModel dataTypeGenerator)
                {
                    e.ActiveEditor.ValueChanged -= dataTypeComponent_ValueChanged;

                    List<KeyValuePair<string, int>> possibilities;

                    if (e.Column.Name == COLUMN_COMPONENT)
                    {
                        e.ActiveEditor.ValueChanged += dataTypeComponent_ValueChanged;

                        // The options depend on the row's DataType. Each pair maps a display name
                        // to an int component number, which dataTypeComponent_ValueChanged
                        // unboxes.
                        possibilities =
                            SpecificationDefinitionUtil.GetPossibleDataTypeComponent(MessageGeneratorRules.SpecificationDefinition,
                                dataTypeGenerator.DataType);
                    }
                    else
                    {
                        return;
                    }

                    var editor = CxGridViewUtil.GetEditorElement<RadDropDownListEditorElement>(e.ActiveEditor);
                    if (editor != null)
                    {
                        editor.DisplayMember = "Key";
                        editor.ValueMember = "Value";
                        editor.DataSource = possibilities;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Stores the picked component number in the current data-type row's model. A non-int Value
        /// throws and is logged.
        /// </summary>
        private void dataTypeComponent_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var editor = sender as IInputEditor;
                var current = grdDataTypes.GetCurrentDataBoundItem() as DataTypeGeneratorModel;
                if (editor != null && current != null)
                {
                    current.ComponentValue = (int) editor.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Recomputes the row's component name after an edit; UpdateDataTypeRowCombo unhooks this
        /// handler during its own writes.
        /// </summary>
        private void grdDataTypes_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            try
            {
                UpdateDataTypeRowCombo(e.Row);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Deletes the current row's model, taken from SelectedDataTypeGenerator, not from e.Row.
        /// </summary>
        private void grdDataTypes_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnDataType_DeleteClicked(new ObjectEventArgs<DataTypeGeneratorModel>(SelectedDataTypeGenerator));
        }

        private void grdDataTypes_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDataTypes_DeleteAllClicked(e);
        }

        private void grdDataTypes_DragEnter(object sender, DragEventArgs e)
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

        private void grdDataTypes_DragDrop(object sender, DragEventArgs e)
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

        /// <summary>
        /// New rows get their component name filled in right away.
        /// </summary>
        private void grdDataTypes_RowAdded(object sender, GridViewRowEventArgs e)
        {
            try
            {
                foreach (var row in e.Rows)
                {
                    UpdateDataTypeRowCombo(row);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Refreshes only the row at its new position; an out-of-range index yields null, which is
        /// ignored.
        /// </summary>
        private void grdDataTypes_RowMoved(object sender, RowMovedEventArgs e)
        {
            try
            {
                UpdateDataTypeRowCombo(grdDataTypes.Rows.ElementAtOrDefault(e.NewIndex));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Not wrapped in try/catch, so a subscriber's exception propagates to the grid.
        /// </summary>
        private void grdDataTypes_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnDataTypes_SelectionChanged(e);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Goes through the SelectedTab setter, so SelectedTab_Changed is raised only if the Fields
        /// tab was not already selected.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                SelectedTab = TabMessageGenerationRules.TAB_FIELDS;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Repetition lists are set before binding, so bound repetition values find their options.
        /// RefreshGrids then fills the data-type list and display cells. With a null model the
        /// binding line throws before either grid's DataSource is replaced, and the error is
        /// logged.
        /// </summary>
        private void InitializeGrids()
        {
            try
            {
                InitializeRepetitionColumn(COLUMN_SEGMENT_REPETITION);
                InitializeRepetitionColumn(COLUMN_FIELD_REPETITION);

                // A fresh BindingSource is made on each call, so the grids never keep the previous
                // model's lists.
                grdFields.DataSource = new BindingSource {DataSource = MessageGeneratorRules.Fields};
                grdDataTypes.DataSource = new BindingSource {DataSource = MessageGeneratorRules.DataTypes};

                RefreshGrids();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Builds 100 options: "-" mapped to -1, then "1" to "99" mapped to 1 to 99. A bound
        /// repetition value outside that set, such as 0 or 100, has no matching option. A missing
        /// column, or one that is not a combo column, is skipped.
        /// </summary>
        private void InitializeRepetitionColumn(string columnName)
        {
            if (grdFields.Columns[columnName] is GridViewComboBoxColumn column)
            {
                var dataSource = new List<KeyValuePair<string, int>>(100)
                {
                    new KeyValuePair<string, int>("-", -1)
                };
                for (var i = 1; i <= 99; i++)
                {
                    dataSource.Add(new KeyValuePair<string, int>(i.ToString(), i));
                }

                column.DisplayMember = "Key";
                column.ValueMember = "Value";
                column.DataSource = dataSource;
            }
        }

        /// <summary>
        /// Each data-type name from the presenter is both key and value, so the bound DataType
        /// string displays as itself.
        /// </summary>
        private void SetDataTypeList()
        {
            try
            {
                if (grdDataTypes.Columns[COLUMN_DATA_TYPE] is GridViewComboBoxColumn column)
                {
                    column.DisplayMember = "Key";
                    column.ValueMember = "Value";
                    column.DataSource = _presenter.GetDataTypeList().Select(x => new KeyValuePair<string, string>(x, x)).ToList();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The Segment, Field, Component and SubComponent columns have no FieldName, so their cells
        /// are not bound and are filled here from the row's model. The change handler is detached
        /// during the writes so they don't trigger grdFields_CellValueChanged. A null row, or a row
        /// with no FieldGeneratorModel, is skipped.
        /// </summary>
        private void UpdateFieldRowCombo(GridViewRowInfo row)
        {
            try
            {
                if (row != null)
                {
                    var rowData = row.DataBoundItem as FieldGeneratorModel;
                    if (rowData != null)
                    {
                        grdFields.CellValueChanged -= grdFields_CellValueChanged;

                        row.Cells[COLUMN_SEGMENT].Value = rowData.Segment;
                        // Names are looked up from the numeric values. For example, a row with
                        // Segment "PID" and FieldValue 5 shows whatever name GetFieldName returns
                        // for that pair.
                        row.Cells[COLUMN_FIELD].Value = SpecificationDefinitionUtil.GetFieldName(
                            MessageGeneratorRules.SpecificationDefinition,
                            rowData.Segment, rowData.FieldValue);
                        row.Cells[COLUMN_COMPONENT].Value = SpecificationDefinitionUtil.GetComponentName(
                            MessageGeneratorRules.SpecificationDefinition,
                            rowData.Segment, rowData.FieldValue, rowData.ComponentValue);
                        row.Cells[COLUMN_SUB_COMPONENT].Value = SpecificationDefinitionUtil.GetSubComponentName(
                            MessageGeneratorRules.SpecificationDefinition,
                            rowData.Segment, rowData.FieldValue, rowData.ComponentValue, rowData.SubComponentValue);

                        // Reattached only on the success path.
                        grdFields.CellValueChanged += grdFields_CellValueChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only the Component cell is filled here. The DataType column is bound by FieldName, and
        /// the component column has no binding, so its text comes from DataType and ComponentValue.
        /// </summary>
        private void UpdateDataTypeRowCombo(GridViewRowInfo row)
        {
            try
            {
                if (row != null)
                {
                    var rowData = row.DataBoundItem as DataTypeGeneratorModel;
                    if (rowData != null)
                    {
                        // Detached so writing the cell does not call
                        // grdDataTypes_CellValueChanged.
                        grdDataTypes.CellValueChanged -= grdDataTypes_CellValueChanged;

                        row.Cells[COLUMN_COMPONENT].Value = SpecificationDefinitionUtil.GetDataTypeComponentName(
                            MessageGeneratorRules.SpecificationDefinition,
                            rowData.DataType, rowData.ComponentValue);

                        grdDataTypes.CellValueChanged += grdDataTypes_CellValueChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// A null result from LibraryDragDropUtil means the drop carried nothing usable, and no
        /// event is raised.
        /// </summary>
        private void ManageDragDrop(DragEventArgs e)
        {
            var arg = LibraryDragDropUtil.ManageDragDrop(e);

            if (arg != null)
            {
                OnMessageGeneratorRules_DragDrop(arg);
            }
        }

        #endregion

        #region Methods - EventHandler call

        /// <summary>
        /// The raise helpers below do nothing when an event has no subscribers.
        /// </summary>
        protected void OnSelectedTab_Changed(EventArgs e)
        {
            if (SelectedTab_Changed != null)
            {
                SelectedTab_Changed(this, e);
            }
        }

        protected void OnSetReferenceProfile_Clicked(LinkLabelLinkClickedEventArgs e)
        {
            if (SetReferenceProfile_Clicked != null)
            {
                SetReferenceProfile_Clicked(this, e);
            }
        }

        protected void OnMessageGeneratorRules_DragDrop(LibraryDragDropEventArgs e)
        {
            if (MessageGeneratorRules_DragDrop != null)
            {
                MessageGeneratorRules_DragDrop(this, e);
            }
        }

        protected void OnFields_ActionNeeded(GridViewActionsNeededEventArgs e)
        {
            if (Fields_ActionNeeded != null)
            {
                Fields_ActionNeeded(this, e);
            }
        }

        protected void OnFields_AddClicked(EventArgs e)
        {
            if (Fields_AddClicked != null)
            {
                Fields_AddClicked(this, e);
            }
        }

        protected void OnFields_DeleteAllClicked(EventArgs e)
        {
            if (Fields_DeleteAllClicked != null)
            {
                Fields_DeleteAllClicked(this, e);
            }
        }

        /// <summary>
        /// Raises Fields_SelectionChanged despite the singular name.
        /// </summary>
        protected void OnField_SelectionChanged(RowSelectionChangedEventArgs e)
        {
            if (Fields_SelectionChanged != null)
            {
                Fields_SelectionChanged(this, e);
            }
        }

        protected void OnField_DeleteClicked(ObjectEventArgs<FieldGeneratorModel> e)
        {
            if (Field_DeleteClicked != null)
            {
                Field_DeleteClicked(this, e);
            }
        }

        protected void OnDataTypes_ActionNeeded(GridViewActionsNeededEventArgs e)
        {
            if (DataTypes_ActionNeeded != null)
            {
                DataTypes_ActionNeeded(this, e);
            }
        }

        protected void OnDataTypes_AddClicked(EventArgs e)
        {
            if (DataTypes_AddClicked != null)
            {
                DataTypes_AddClicked(this, e);
            }
        }

        protected void OnDataTypes_DeleteAllClicked(EventArgs e)
        {
            if (DataTypes_DeleteAllClicked != null)
            {
                DataTypes_DeleteAllClicked(this, e);
            }
        }

        protected void OnDataTypes_SelectionChanged(RowSelectionChangedEventArgs e)
        {
            if (DataTypes_SelectionChanged != null)
            {
                DataTypes_SelectionChanged(this, e);
            }
        }

        protected void OnDataType_DeleteClicked(ObjectEventArgs<DataTypeGeneratorModel> e)
        {
            if (DataType_DeleteClicked != null)
            {
                DataType_DeleteClicked(this, e);
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Detaches the grid and link-label handlers that InitializeComponent hooked up,
        /// unregisters from the presenter, and disposes designer components before the base class
        /// disposes the control tree. The null checks cover a control whose InitializeComponent did
        /// not finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (grdFields != null)
                {
                    grdFields.AddClick -= grdFields_AddClick;
                    grdFields.DeleteClick -= grdFields_DeleteClick;
                    grdFields.RowAdded -= grdFields_RowAdded;
                    grdFields.RowMoved -= grdFields_RowMoved;
                    grdFields.RowSelectionChanged -= grdFields_RowSelectionChanged;

                    grdFields.DeleteAll_Clicked -= grdFields_DeleteAll_Clicked;
                    grdFields.CellEditorInitialized -= grdFields_CellEditorInitialized;
                    grdFields.CellValueChanged -= grdFields_CellValueChanged;
                }

                if (grdDataTypes != null)
                {
                    grdDataTypes.AddClick -= grdDataTypes_AddClick;
                    grdDataTypes.DeleteClick -= grdDataTypes_DeleteClick;
                    grdDataTypes.RowAdded -= grdDataTypes_RowAdded;
                    grdDataTypes.RowMoved -= grdDataTypes_RowMoved;
                    grdDataTypes.RowSelectionChanged -= grdDataTypes_RowSelectionChanged;

                    grdDataTypes.DeleteAll_Clicked -= grdDataTypes_DeleteAll_Clicked;
                    grdDataTypes.CellEditorInitialized -= grdDataTypes_CellEditorInitialized;
                    grdDataTypes.CellValueChanged -= grdDataTypes_CellValueChanged;
                }

                if (lblReferenceProfileNeeded != null)
                {
                    lblReferenceProfileNeeded.LinkClicked -= lblReferenceProfileNeeded_LinkClicked;
                }

                if (_presenter != null)
                {
                    // Unregistering here stops the presenter from keeping a reference to a
                    // disposed view.
                    _presenter.UnregisterView();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
