/*
 * Shows the entries of a DataOrderModel in an editable grid. Grid actions (add, check all, delete
 * one, delete all, drag-drop) become view events for the presenter, and the model's
 * Entries_Changed is forwarded as DataOrders_Changed. Setting DataOrder moves that subscription
 * from the old model to the new one and rebinds the grid through a fresh BindingSource. Dropdown
 * editors for segment, field, component and subcomponent are filled when they open, from the
 * model's specification definition, segment names and existing entries.
 */
namespace Almevan.Shared.HL7.UI {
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
    using Almevan.Shared.Util;
    using Telerik.WinControls.UI;

    public partial class DataOrderControl : BaseControl, IDataOrderControlView {

        //-----------
        //CONSTANTS
        //-----------

        private const string COLUMN_ENABLED = "Enabled";
        /// <summary>
        /// These names are compared with e.Column.Name and used to index grid columns, so they must
        /// match the grid's own column names.
        /// </summary>
        private const string COLUMN_SEGMENT = "Segment";
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_COMPONENT = "Component";
        private const string COLUMN_SUBCOMPONENT = "SubComponent";
        private const string COLUMN_ORDER_TYPE = "OrderType";

        //----------
        //VARIABLES
        //----------

        //presenter
        private DataOrderControlPresenter _presenter;

        /// <summary>
        /// This is the bound model. The DataOrder setter keeps this control's Entries_Changed
        /// handler attached to it and to no earlier model.
        /// </summary>
        private DataOrderModel _dataOrder;

        #region UI

        /// <summary>
        /// Add a blank row to the data order
        /// </summary>
        private void grdDataOrders_AddClick(object sender, EventArgs e) {
            // Only raises AddDataOrder_Clicked with empty args; no row is added here.
            OnAddDataOrder_Clicked(EventArgs.Empty);
        }

        private void grdDataOrders_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e) {
            OnCheckAllDataOrders_Clicked(e);
        }

        /// <summary>
        /// delete a DataOrderEntry
        /// </summary>
        private void grdDataOrders_DeleteClick(object sender, GridViewCellEventArgs e) {
            // A click with no row passes null as the item to delete.
            OnDeleteDataOrder_Clicked(new ObjectEventArgs(e.Row?.DataBoundItem));
        }

        /// <summary>
        /// remove all DataOrderEntry
        /// </summary>
        private void grdDataOrders_DeleteAll_Clicked(object sender, EventArgs e) {
            OnDeleteAllDataOrders_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Load the segment dropdown list when opening the editor if it's not already loaded
        /// </summary>
        private void grdDataOrders_CellEditorInitialized(object sender, GridViewCellEventArgs e) {
            try {
                // Only dropdown editors on a row bound to a LogDataOrderEntryModel are filled;
                // other editors are left as they are, and any exception is logged rather than
                // rethrown.
                RadDropDownListEditor dropDownEditor = e.ActiveEditor as RadDropDownListEditor;
                if (dropDownEditor != null) {
                    LogDataOrderEntryModel entry = e.Row.DataBoundItem as LogDataOrderEntryModel;
                    RadDropDownListEditorElement dropDownElement = dropDownEditor.EditorElement as RadDropDownListEditorElement;
                    if (entry != null && dropDownElement != null) {
                        switch (e.Column.Name) {
                            case COLUMN_SEGMENT:
                                // Segment choices merge the model's SegmentNames, the
                                // specification's segment keys and the valid segments already
                                // typed in entries, then are sorted. For example, SegmentNames
                                // {PID}, specification {MSH, PID} and an entry "pid" give MSH,
                                // PID.
                                HashSet<string> segmentNames = DataOrder.SegmentNames == null ? new HashSet<string>() : new HashSet<string>(DataOrder.SegmentNames);
                                if (DataOrder.SpecificationDefinition != null) {
                                    foreach (string segment in DataOrder.SpecificationDefinition.Segments.Keys) {
                                        segmentNames.Add(segment);
                                    }
                                }
                                foreach (LogDataOrderEntryModel item in DataOrder.Entries) {
                                    // Typed segments are upper-cased before validation, so "obx"
                                    // is offered as "OBX" if HL7Util.IsValidSegment accepts it.
                                    string segment = item.Segment.ToUpper();
                                    if (HL7Util.IsValidSegment(segment)) {
                                        segmentNames.Add(segment);
                                    }
                                }
                                //Sort enty
                                dropDownElement.DataSource = segmentNames.OrderBy(delegate (string name) {
                                    return name;
                                }).ToList();
                                break;
                            case COLUMN_FIELD:
                                dropDownElement.DisplayMember = "Key";
                                dropDownElement.ValueMember = "Value";
                                // Field choices are narrowed by the segment already chosen in this
                                // entry, and this call passes an extra true that the filter
                                // control's call does not.
                                dropDownElement.DataSource = SpecificationDefinitionUtil.GetPossibleField(DataOrder.SpecificationDefinition, entry.SegmentValue, true);
                                break;
                            case COLUMN_COMPONENT:
                                dropDownElement.DisplayMember = "Key";
                                dropDownElement.ValueMember = "Value";
                                // Component choices depend on the entry's segment and field;
                                // subcomponent choices also depend on its component.
                                dropDownElement.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(DataOrder.SpecificationDefinition, entry.SegmentValue, entry.FieldValue);
                                break;
                            case COLUMN_SUBCOMPONENT:
                                dropDownElement.DisplayMember = "Key";
                                dropDownElement.ValueMember = "Value";
                                dropDownElement.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(DataOrder.SpecificationDefinition, entry.SegmentValue, entry.FieldValue, entry.ComponentValue);
                                break;
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Manage Drag and Drop to add segment to DataOrder
        /// </summary>
        private void grdDataOrders_DragEnter(object sender, DragEventArgs e) {
            try {
                // There is no read-only check here: every drag enter is handed to
                // LibraryDragDropUtil.
                LibraryDragDropUtil.ManageDragEnter(e);
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Manage Drag and Drop to add segment to DataOrder
        /// </summary>
        private void grdDataOrders_DragDrop(object sender, DragEventArgs e) {
            try {
                // A null result from ManageDragDrop is not forwarded; only a non-null one raises
                // SearchAndFilterSettings_DragDrop.
                LibraryDragDropEventArgs args = LibraryDragDropUtil.ManageDragDrop(e);
                if (args != null) {
                    OnSearchAndFilterSettings_DragDrop(args);
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region IDataOrderControlView

        public DataOrderModel DataOrder {
            get {
                return _dataOrder;
            }
            // The old model is detached first, the grid is rebound, and only then is the new model
            // attached. A null value leaves the grid unbound with no subscription, and reassigning
            // the same model still ends with one subscription.
            set {
                //Deal with dataOrder events
                if (_dataOrder != null) {
                    _dataOrder.Entries_Changed -= dataOrder_Entries_Changed;
                }
                _dataOrder = value;
                ResetDataOrderBindings();
                if (_dataOrder != null) {
                    _dataOrder.Entries_Changed += dataOrder_Entries_Changed;
                }
            }
        }

        /// <summary>
        /// The presenter listens to these view events. Each is raised through its On method below.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        public event EventHandler<ListChangedEventArgs> DataOrders_Changed;

        public event EventHandler<EventArgs> AddDataOrder_Clicked;

        public event EventHandler<CheckAllClickedEventArgs> CheckAllDataOrders_Clicked;

        public event EventHandler<ObjectEventArgs> DeleteDataOrder_Clicked;

        public event EventHandler<EventArgs> DeleteAllDataOrders_Clicked;

        #endregion IDataOrderControlView

        //-------------------
        //FIRE EVENT METHODS
        //-------------------

        #region FIRE EVENT METHODS

        /// <summary>
        /// Fire SearchAndFilterSettings_DragDrop event
        /// </summary>
        /// <param name="e"></param>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e) {
            //Fire event if there is some listeners
            if (SearchAndFilterSettings_DragDrop != null) {
                // Each On method raises its event with this control as sender and does nothing
                // when no handler is attached.
                SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        /// <summary>
        /// Fire DataOrders Changed event
        /// </summary>
        protected void OnDataOrders_Changed(ListChangedEventArgs e) {
            // Fire event if there is some listeners
            if (DataOrders_Changed != null) {
                DataOrders_Changed(this, e);
            }
        }

        /// <summary>
        /// Fire AddDataOrder_Clicked event
        /// </summary>
        /// <param name="e"></param>
        protected void OnAddDataOrder_Clicked(EventArgs e) {
            //Fire event if there is some listeners
            if (AddDataOrder_Clicked != null) {
                AddDataOrder_Clicked(this, e);
            }
        }

        /// <summary>
        /// The null-conditional Invoke behaves like the explicit null checks above.
        /// </summary>
        protected void OnCheckAllDataOrders_Clicked(CheckAllClickedEventArgs e) {
            // Fire event if there is some listeners
            CheckAllDataOrders_Clicked?.Invoke(this, e);
        }

        protected void OnDeleteDataOrder_Clicked(ObjectEventArgs e) {
            // Fire event if there is some listeners
            DeleteDataOrder_Clicked?.Invoke(this, e);
        }

        protected void OnDeleteAllDataOrders_Clicked(EventArgs e) {
            // Fire event if there is some listeners
            DeleteAllDataOrders_Clicked?.Invoke(this, e);
        }
        #endregion FIRE EVENT METHODS

        //----------
        //CTORs & INITs
        //----------

        #region CTORs & INITs
        /// <summary>
        /// Default ctor
        /// </summary>
        public DataOrderControl(DataOrderControlPresenter presenter) {
            // Display setup follows InitializeComponent and precedes RegisterView, so the
            // presenter registers a view whose order-type column already has its choices.
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        /// <summary>
        /// Init display
        /// </summary>
        private void InitializeDisplay() {
            // The order-type combo shows each pair's Key and stores its Value. It is skipped when
            // the column is missing or is not a combo column.
            GridViewComboBoxColumn orderTypes = grdDataOrders.Columns[COLUMN_ORDER_TYPE] as GridViewComboBoxColumn;
            if (orderTypes != null) {
                orderTypes.DisplayMember = "Key";
                orderTypes.ValueMember = "Value";
                orderTypes.DataSource = LogDataOrderTypeUtil.GetKVPs();
            }
        }

        /// <summary>
        /// Clear data order binding
        /// </summary>
        private void ClearDataOrderBindings() {
            // Unbinds the grid; each rebind starts from here.
            grdDataOrders.DataSource = null;
        }

        /// <summary>
        /// Reset data order binding
        /// </summary>
        private void ResetDataOrderBindings() {
            // Every rebind wraps Entries in a new BindingSource, so the grid never keeps a source
            // tied to a previous model.
            ClearDataOrderBindings();
            if (DataOrder != null) {
                //Reseet grid view
                grdDataOrders.DataSource = new BindingSource() {
                    DataSource = DataOrder.Entries
                };
            }
        }
        #endregion CTORs & INITs

        #region Event handler

        /// <summary>
        /// The model's ListChangedEventArgs is passed on unchanged as DataOrders_Changed, with this
        /// control as sender.
        /// </summary>
        private void dataOrder_Entries_Changed(object sender, ListChangedEventArgs e) {
            OnDataOrders_Changed(e);
        }
        #endregion Event handler
    }
}
