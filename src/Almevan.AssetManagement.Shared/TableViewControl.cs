/*
 * A WinForms user control that shows dataflows, dataflow segments and systems in three Telerik
 * grids, one per tab, and passes changes made to their models on to listeners. The constructor
 * stores the presenter, builds the designer controls, sets up column groups, and only then
 * registers itself as the view. Each model property rebinds its grid through a new BindingSource
 * over the model's Entries and moves its PropertyChanged subscription from the old model to the
 * new one. Model changes come back out through the control's three public events. Dispose removes
 * every subscription and unregisters the view.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Almevan.Shared;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared
{
    public class TableViewControl : BaseControl, ITableViewControlView
    {
        #region Constants

        /// <summary>
        /// These strings must equal the Name values given to the columns in InitializeComponent,
        /// because IsSelectionVisible and the column group setup look columns up by name. Renaming
        /// a column there without changing the constant breaks those lookups. Enabled exists in all
        /// three grids. DisplayName, Type and the two Properties names exist only in the segment
        /// grid.
        /// </summary>
        const string COLUMN_ENABLED             = "Enabled";
        const string COLUMN_DISPLAY_NAME        = "DisplayName";
        const string COLUMN_TYPE                = "Type";
        const string COLUMN_SOURCE_NAME         = "SourceName";
        const string COLUMN_SOURCE_DISPLAY_NAME = "SourceDisplayName";
        const string COLUMN_SOURCE_TYPE         = "SourceType";
        const string COLUMN_SOURCE_PROPERTIES   = "SourceProperties";
        const string COLUMN_DESTINATION_NAME    = "DestinationName";
        const string COLUMN_DESTINATION_DISPLAY_NAME = "DestinationDisplayName";
        const string COLUMN_DESTINATION_TYPE    = "DestinationType";
        const string COLUMN_DESTINATION_PROPERTIES = "DestinationProperties";

        #endregion


        #region Member Variables

        /// <summary>
        /// Receives this view through RegisterView in the constructor and is released through
        /// UnregisterView in Dispose.
        /// </summary>
        TableViewControlPresenter _presenter;

        /// <summary>
        /// Holds only the last value set. The setter itself shows or hides the grid columns.
        /// </summary>
        bool                            _isSelectionVisible;
        /// <summary>
        /// Each non-null model here holds a PropertyChanged subscription to this control, which the
        /// property setters and Dispose remove.
        /// </summary>
        TableViewDataflowModel          _dataflows;
        TableViewDataflowSegmentModel   _dataflowSegments;
        TableViewSystemModel            _systems;

        #endregion


        #region Events

        /// <summary>
        /// Raised with the model that changed as the sender, not this control, so handlers can tell
        /// which model fired.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> Dataflow_PropertyChanged;
        public event EventHandler<PropertyChangedEventArgs> DataflowSegment_PropertyChanged;
        public event EventHandler<PropertyChangedEventArgs> System_PropertyChanged;

        #endregion


        #region Constructors

        /// <summary>
        /// InitializeDisplay looks up columns that InitializeComponent creates, so it must run
        /// second. RegisterView comes last so the presenter only sees a fully built view, and any
        /// model it assigns at once binds to grids that are already configured.
        /// </summary>
        public TableViewControl(TableViewControlPresenter presenter)
        {
            this._presenter = presenter;

            this.InitializeComponent();
            this.InitializeDisplay();
            this._presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion


        #region Event Handling

        /// <summary>
        /// Bridges the model's PropertyChanged to the control's public event. The segment and
        /// system handlers below work the same way.
        /// </summary>
        private void TableViewDataflowModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnDataflow_PropertyChanged(sender, e);
        }

        private void TableViewDataflowSegmentModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnDataflowSegment_PropertyChanged(sender, e);
        }

        private void TableViewSystemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnSystem_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Sets Enabled on every entry of the model, not only the rows left visible by a filter.
        /// With no model assigned it does nothing. If an entry throws, the error is logged and the
        /// loop stops, so entries before it keep the new value and later ones do not.
        /// </summary>
        private void grdDataflow_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                if (this.Dataflows != null)
                {
                    foreach (TableViewDataflowEntryModel entry in this.Dataflows.Entries)
                    {
                        entry.Enabled = e.IsChecked;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The designer groups this grid by DataflowDisplayName and then DataflowId, so the rows in
        /// one group belong to one dataflow. The first row's DataflowName therefore labels the
        /// whole group header. The ItemCount check avoids indexing an empty group. A missing or
        /// empty name leaves the default header text in place.
        /// </summary>
        private void grdDataflow_GroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            try
            {
                if ((e.Context is GridViewGroupRowInfo) && (e.Group != null) && (e.Group.ItemCount > 0))
                {
                    TableViewDataflowEntryModel dataflowEntry = e.Group[0].DataBoundItem as TableViewDataflowEntryModel;
                    if ((dataflowEntry != null) && (!string.IsNullOrEmpty(dataflowEntry.DataflowName)))
                    {
                        e.FormatString = dataflowEntry.DataflowName;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdDataflowSegment_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                if (this.DataflowSegments != null)
                {
                    foreach (TableViewDataflowSegmentEntryModel entry in this.DataflowSegments.Entries)
                    {
                        entry.Enabled = e.IsChecked;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Makes segment rows taller so that multi-line property lists fit.
        /// </summary>
        private void grdDataflowSegment_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            try
            {
                if (e.RowElement != null && e.RowElement.RowInfo is GridViewDataRowInfo)
                {
                    TableViewDataflowSegmentEntryModel entry = e.RowElement.RowInfo.DataBoundItem as TableViewDataflowSegmentEntryModel;
                    if (entry != null)
                    {
                        // The taller of the source and destination property lists decides how many
                        // lines the row needs.
                        int maxRows = Math.Max(entry.SourcePropertyCount, entry.DestinationPropertyCount);
                        if (maxRows > 1)
                        {
                            // Allows 13 pixels per line plus 7 pixels of padding. For example, 3
                            // source and 1 destination properties give maxRows 3, so the height is
                            // 13*3+7=46. With 0 or 1 property the height is left unchanged.
                            e.RowElement.RowInfo.Height = (13 * maxRows) + 7;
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
        /// Works the same way as the other check-all handlers, applied to the system entries.
        /// </summary>
        private void grdSystem_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                if (this.Systems != null)
                {
                    foreach (TableViewSystemEntryModel entry in this.Systems.Entries)
                    {
                        entry.Enabled = e.IsChecked;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion


        #region Display Properties

        /// <summary>
        /// Shows or hides the Enabled checkbox column in all three grids together. The column is
        /// only hidden, so its binding and values remain.
        /// </summary>
        public bool IsSelectionVisible
        {
            get
            {
                return this._isSelectionVisible;
            }
            set
            {
                this._isSelectionVisible = value;
                this.grdDataflow.Columns[COLUMN_ENABLED].IsVisible = value;
                this.grdDataflowSegment.Columns[COLUMN_ENABLED].IsVisible = value;
                this.grdSystem.Columns[COLUMN_ENABLED].IsVisible = value;
            }
        }

        #endregion


        #region Model Properties

        public TableViewDataflowModel Dataflows
        {
            get
            {
                return this._dataflows;
            }
            set
            {
                // Unsubscribing first stops the replaced model from still raising events through
                // this control. Reassigning the same model therefore ends with exactly one
                // subscription.
                if (this._dataflows != null)
                {
                    this._dataflows.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewDataflowModel_PropertyChanged);
                }

                this._dataflows = value;
                // A new BindingSource is created on every assignment. A null model gives a source
                // with no data, which empties the grid.
                this.grdDataflow.DataSource = new BindingSource() { DataSource = (this._dataflows != null) ? this._dataflows.Entries : null };

                if (this._dataflows != null)
                {
                    this._dataflows.PropertyChanged += new PropertyChangedEventHandler(this.TableViewDataflowModel_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Same swap pattern as Dataflows, applied to the segment grid.
        /// </summary>
        public TableViewDataflowSegmentModel DataflowSegments
        {
            get
            {
                return this._dataflowSegments;
            }
            set
            {
                if (this._dataflowSegments != null)
                {
                    this._dataflowSegments.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewDataflowSegmentModel_PropertyChanged);
                }

                this._dataflowSegments = value;
                this.grdDataflowSegment.DataSource = new BindingSource() { DataSource = (this._dataflowSegments != null) ? this._dataflowSegments.Entries : null };

                if (this._dataflowSegments != null)
                {
                    this._dataflowSegments.PropertyChanged += new PropertyChangedEventHandler(this.TableViewDataflowSegmentModel_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Same swap pattern as Dataflows, applied to the system grid.
        /// </summary>
        public TableViewSystemModel Systems
        {
            get
            {
                return this._systems;
            }
            set
            {
                if (this._systems != null)
                {
                    this._systems.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewSystemModel_PropertyChanged);
                }

                this._systems = value;
                this.grdSystem.DataSource = new BindingSource() { DataSource = (this._systems != null) ? this._systems.Entries : null };

                if (this._systems != null)
                {
                    this._systems.PropertyChanged += new PropertyChangedEventHandler(this.TableViewSystemModel_PropertyChanged);
                }
            }
        }

        #endregion


        #region Notify Methods

        /// <summary>
        /// The null check skips the call when nothing is subscribed. Handlers get the original
        /// sender and arguments.
        /// </summary>
        protected void OnDataflow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Dataflow_PropertyChanged != null)
            {
                this.Dataflow_PropertyChanged(sender, e);
            }
        }

        protected void OnDataflowSegment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.DataflowSegment_PropertyChanged != null)
            {
                this.DataflowSegment_PropertyChanged(sender, e);
            }
        }

        protected void OnSystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.System_PropertyChanged != null)
            {
                this.System_PropertyChanged(sender, e);
            }
        }

        #endregion


        #region Display Methods

        /// <summary>
        /// Only the dataflow and segment grids get column groups. The system grid keeps its flat
        /// header from the designer.
        /// </summary>
        private void InitializeDisplay()
        {
            this.InitializeDataflowGrid();
            this.InitializeDataflowSegmentGrid();
        }

        private void InitializeDataflowGrid()
        {
            // Builds three groups in a single row. The first group has no header and holds the
            // checkbox column, followed by SOURCE and DESTINATION groups of name, display name and
            // type. DataflowId and DataflowDisplayName are placed in no group, and they serve as
            // the grouping keys.
            ColumnGroupsViewDefinition columnGroupsViewDefinition = new ColumnGroupsViewDefinition();

            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup());
            columnGroupsViewDefinition.ColumnGroups[0].ShowHeader = false;
            columnGroupsViewDefinition.ColumnGroups[0].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[0].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_ENABLED]);

            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup("SOURCE"));
            columnGroupsViewDefinition.ColumnGroups[1].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_SOURCE_NAME]);
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_SOURCE_DISPLAY_NAME]);
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_SOURCE_TYPE]);

            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup("DESTINATION"));
            columnGroupsViewDefinition.ColumnGroups[2].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_DESTINATION_NAME]);
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_DESTINATION_DISPLAY_NAME]);
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflow.Columns[COLUMN_DESTINATION_TYPE]);

            // Assigning the definition replaces the grid's default table layout with these groups.
            this.grdDataflow.ViewDefinition = columnGroupsViewDefinition;
        }

        private void InitializeDataflowSegmentGrid()
        {
            // The cast is safe: if the Type column is not a combo box column, its value list is
            // simply left unset, and column grouping still runs.
            GridViewComboBoxColumn comboBox = this.grdDataflowSegment.Columns[COLUMN_TYPE] as GridViewComboBoxColumn;

            if (comboBox != null)
            {
                // Each pair from GetKVPs is shown by its Key, and the bound Type value is matched
                // against its Value.
                comboBox.DisplayMember = "Key";
                comboBox.ValueMember = "Value";
                comboBox.DataSource = DataflowSegmentTypeUtil.GetKVPs();
            }

            ColumnGroupsViewDefinition columnGroupsViewDefinition = new ColumnGroupsViewDefinition();

            // Here the headerless first group holds Enabled, DisplayName and Type. SOURCE and
            // DESTINATION each add a Properties column, whose line counts drive the row heights in
            // RowFormatting.
            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup());
            columnGroupsViewDefinition.ColumnGroups[0].ShowHeader = false;
            columnGroupsViewDefinition.ColumnGroups[0].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[0].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_ENABLED]);
            columnGroupsViewDefinition.ColumnGroups[0].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_DISPLAY_NAME]);
            columnGroupsViewDefinition.ColumnGroups[0].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_TYPE]);

            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup("SOURCE"));
            columnGroupsViewDefinition.ColumnGroups[1].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_SOURCE_NAME]);
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_SOURCE_DISPLAY_NAME]);
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_SOURCE_TYPE]);
            columnGroupsViewDefinition.ColumnGroups[1].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_SOURCE_PROPERTIES]);

            columnGroupsViewDefinition.ColumnGroups.Add(new GridViewColumnGroup("DESTINATION"));
            columnGroupsViewDefinition.ColumnGroups[2].Rows.Add(new GridViewColumnGroupRow());
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_DESTINATION_NAME]);
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_DESTINATION_DISPLAY_NAME]);
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_DESTINATION_TYPE]);
            columnGroupsViewDefinition.ColumnGroups[2].Rows[0].Columns.Add(this.grdDataflowSegment.Columns[COLUMN_DESTINATION_PROPERTIES]);

            this.grdDataflowSegment.ViewDefinition = columnGroupsViewDefinition;
        }

        #endregion


        #region Disposal Methods

        /// <summary>
        /// The inner try keeps a failure while detaching handlers from stopping disposal of
        /// components and the base control. The outer try swallows any error from the rest. Grid
        /// handlers wired in InitializeComponent are removed together with the model subscriptions.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    try
                    {
                        this.grdDataflow.CheckAll_Clicked -= this.grdDataflow_CheckAll_Clicked;
                        this.grdDataflow.GroupSummaryEvaluate -= this.grdDataflow_GroupSummaryEvaluate;
                        this.grdDataflowSegment.CheckAll_Clicked -= this.grdDataflowSegment_CheckAll_Clicked;
                        this.grdDataflowSegment.RowFormatting -= this.grdDataflowSegment_RowFormatting;
                        this.grdSystem.CheckAll_Clicked -= this.grdSystem_CheckAll_Clicked;
                        if (this._dataflows != null)
                        {
                            // Removal with a new delegate works because delegates compare equal
                            // when their target and method match.
                            this._dataflows.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewDataflowModel_PropertyChanged);
                        }
                        if (this._dataflowSegments != null)
                        {
                            this._dataflowSegments.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewDataflowSegmentModel_PropertyChanged);
                        }
                        if (this._systems != null)
                        {
                            this._systems.PropertyChanged -= new PropertyChangedEventHandler(this.TableViewSystemModel_PropertyChanged);
                        }

                        // Unregistering releases the presenter's hold on this view once disposal
                        // begins.
                        if (this._presenter != null)
                        {
                            this._presenter.UnregisterView();
                        }
                    }
                    catch 
                    {
                    }

                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch 
            {
            }
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hosts the three grid pages. The designer sets DefaultPage to the dataflow page but
        /// SelectedPage to the segment page.
        /// </summary>
        private Almevan.Shared.UI.CxTabControl tabTableView;

        private Telerik.WinControls.UI.RadPageViewPage tabTableViewDataflow;

        private Telerik.WinControls.UI.RadPageViewPage tabTableViewDataflowSegment;

        private Telerik.WinControls.UI.RadPageViewPage tabTableViewSystem;

        /// <summary>
        /// Dataflow grid, grouped per dataflow, with check-all and group-summary handlers wired in
        /// InitializeComponent.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdDataflow;

        /// <summary>
        /// Segment grid, with no grouping. Its RowFormatting handler sizes rows by property count.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdDataflowSegment;

        /// <summary>
        /// System grid, with flat columns and only a check-all handler.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdSystem;

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_DataflowId = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_DataflowDisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn grdDataflow_Enabled = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_SourceName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_SourceDisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_SourceType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_DestinationName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_DestinationDisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflow_DestinationType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.GroupDescriptor grdDataflow_groupDescriptor = new Telerik.WinControls.Data.GroupDescriptor();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Almevan.Shared.UI.CustomCheckBoxColumn grdDataflowSegment_Enabled = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_DisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn grdDataflowSegment_Type = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_SourceName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_SourceDisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_SourceType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_SourceProperties = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_DestinationName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_DestinationDisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_DestinationType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdDataflowSegment_DestinationProperties = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn grdSystem_Enabled = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_Name = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_DisplayName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_IsGroup = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_Description = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_IpAddress = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdSystem_Vendor = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.tabTableView = new Almevan.Shared.UI.CxTabControl();
            this.tabTableViewDataflow = new Telerik.WinControls.UI.RadPageViewPage();
            this.grdDataflow = new Almevan.Shared.UI.CxGridView();
            this.tabTableViewDataflowSegment = new Telerik.WinControls.UI.RadPageViewPage();
            this.grdDataflowSegment = new Almevan.Shared.UI.CxGridView();
            this.tabTableViewSystem = new Telerik.WinControls.UI.RadPageViewPage();
            this.grdSystem = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.tabTableView)).BeginInit();
            this.tabTableView.SuspendLayout();
            this.tabTableViewDataflow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflow.MasterTemplate)).BeginInit();
            this.tabTableViewDataflowSegment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflowSegment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflowSegment.MasterTemplate)).BeginInit();
            this.tabTableViewSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSystem.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // tabTableView
            // 
            this.tabTableView.AccessibleName = "tabTableView";
            this.tabTableView.Controls.Add(this.tabTableViewDataflow);
            this.tabTableView.Controls.Add(this.tabTableViewDataflowSegment);
            this.tabTableView.Controls.Add(this.tabTableViewSystem);
            this.tabTableView.DefaultPage = this.tabTableViewDataflow;
            this.tabTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTableView.Location = new System.Drawing.Point(0, 0);
            this.tabTableView.Name = "tabTableView";
            this.tabTableView.SelectedPage = this.tabTableViewDataflowSegment;
            this.tabTableView.Size = new System.Drawing.Size(1008, 750);
            this.tabTableView.TabIndex = 0;
            this.tabTableView.Text = "cxTabControl1";
            this.tabTableView.ThemeName = "AlmevanTheme";
            // 
            // tabTableViewDataflow
            // 
            this.tabTableViewDataflow.Controls.Add(this.grdDataflow);
            this.tabTableViewDataflow.ItemSize = new System.Drawing.SizeF(65F, 28F);
            this.tabTableViewDataflow.Location = new System.Drawing.Point(10, 37);
            this.tabTableViewDataflow.Name = "tabTableViewDataflow";
            this.tabTableViewDataflow.Size = new System.Drawing.Size(987, 702);
            this.tabTableViewDataflow.Text = "Dataflows";
            // 
            // grdDataflow
            // 
            this.grdDataflow.AccessibleName = "grdDataflow";
            this.grdDataflow.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataflow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataflow.Location = new System.Drawing.Point(0, 0);
            this.grdDataflow.MasterTemplate.AllowAddNewRow = false;
            this.grdDataflow.MasterTemplate.AllowColumnChooser = false;
            this.grdDataflow.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataflow.MasterTemplate.AllowColumnReorder = false;
            this.grdDataflow.MasterTemplate.AllowDeleteRow = false;
            this.grdDataflow.MasterTemplate.AllowRowResize = false;
            this.grdDataflow.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataflow.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            grdDataflow_DataflowId.FieldName = "DataflowId";
            grdDataflow_DataflowId.HeaderText = "DATAFLOW ID";
            grdDataflow_DataflowId.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_DataflowId.Name = "DataflowId";
            grdDataflow_DataflowId.ReadOnly = true;
            grdDataflow_DataflowId.Width = 26;
            grdDataflow_DataflowDisplayName.FieldName = "DataflowDisplayName";
            grdDataflow_DataflowDisplayName.HeaderText = "DATAFLOW NAME";
            grdDataflow_DataflowDisplayName.Name = "DataflowDisplayName";
            grdDataflow_DataflowDisplayName.Width = 34;
            grdDataflow_Enabled.AllowResize = false;
            grdDataflow_Enabled.AllowSort = false;
            grdDataflow_Enabled.FieldName = "Enabled";
            grdDataflow_Enabled.HeaderText = "";
            grdDataflow_Enabled.MaxWidth = 45;
            grdDataflow_Enabled.MinWidth = 45;
            grdDataflow_Enabled.Name = "Enabled";
            grdDataflow_Enabled.Width = 45;
            grdDataflow_SourceName.FieldName = "SourceName";
            grdDataflow_SourceName.HeaderText = "NAME";
            grdDataflow_SourceName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_SourceName.MinWidth = 70;
            grdDataflow_SourceName.Name = "SourceName";
            grdDataflow_SourceName.ReadOnly = true;
            grdDataflow_SourceName.Width = 182;
            grdDataflow_SourceDisplayName.FieldName = "SourceDisplayName";
            grdDataflow_SourceDisplayName.HeaderText = "DISPLAY NAME";
            grdDataflow_SourceDisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_SourceDisplayName.MinWidth = 100;
            grdDataflow_SourceDisplayName.Name = "SourceDisplayName";
            grdDataflow_SourceDisplayName.ReadOnly = true;
            grdDataflow_SourceDisplayName.Width = 182;
            grdDataflow_SourceType.FieldName = "SourceType";
            grdDataflow_SourceType.HeaderText = "TYPE";
            grdDataflow_SourceType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_SourceType.MaxWidth = 100;
            grdDataflow_SourceType.MinWidth = 100;
            grdDataflow_SourceType.Name = "SourceType";
            grdDataflow_SourceType.ReadOnly = true;
            grdDataflow_SourceType.Width = 100;
            grdDataflow_DestinationName.FieldName = "DestinationName";
            grdDataflow_DestinationName.HeaderText = "NAME";
            grdDataflow_DestinationName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_DestinationName.MinWidth = 70;
            grdDataflow_DestinationName.Name = "DestinationName";
            grdDataflow_DestinationName.ReadOnly = true;
            grdDataflow_DestinationName.Width = 182;
            grdDataflow_DestinationDisplayName.FieldName = "DestinationDisplayName";
            grdDataflow_DestinationDisplayName.HeaderText = "DISPLAY NAME";
            grdDataflow_DestinationDisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_DestinationDisplayName.MinWidth = 100;
            grdDataflow_DestinationDisplayName.Name = "DestinationDisplayName";
            grdDataflow_DestinationDisplayName.ReadOnly = true;
            grdDataflow_DestinationDisplayName.Width = 180;
            grdDataflow_DestinationType.FieldName = "DestinationType";
            grdDataflow_DestinationType.HeaderText = "TYPE";
            grdDataflow_DestinationType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflow_DestinationType.MaxWidth = 100;
            grdDataflow_DestinationType.MinWidth = 100;
            grdDataflow_DestinationType.Name = "DestinationType";
            grdDataflow_DestinationType.ReadOnly = true;
            grdDataflow_DestinationType.Width = 100;
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_DataflowId);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_DataflowDisplayName);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_Enabled);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_SourceName);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_SourceDisplayName);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_SourceType);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_DestinationName);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_DestinationDisplayName);
            this.grdDataflow.MasterTemplate.Columns.Add(grdDataflow_DestinationType);
            this.grdDataflow.MasterTemplate.EnableFiltering = true;
            sortDescriptor.PropertyName = "DataflowDisplayName";
            sortDescriptor1.PropertyName = "DataflowId";
            grdDataflow_groupDescriptor.GroupNames.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor,
            sortDescriptor1});
            this.grdDataflow.MasterTemplate.GroupDescriptors.AddRange(new Telerik.WinControls.Data.GroupDescriptor[] {
            grdDataflow_groupDescriptor});
            this.grdDataflow.MasterTemplate.ShowFilteringRow = false;
            this.grdDataflow.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataflow.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataflow.Name = "grdDataflow";
            this.grdDataflow.ShowGroupPanel = false;
            this.grdDataflow.ShowHeaderCellButtons = true;
            this.grdDataflow.Size = new System.Drawing.Size(987, 702);
            this.grdDataflow.TabIndex = 0;
            this.grdDataflow.Text = "cxGridView1";
            this.grdDataflow.ThemeName = "AlmevanTheme";
            this.grdDataflow.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.grdDataflow_GroupSummaryEvaluate);
            this.grdDataflow.CheckAll_Clicked += new EventHandler<CheckAllClickedEventArgs>(this.grdDataflow_CheckAll_Clicked);
            // 
            // tabTableViewDataflowSegment
            // 
            this.tabTableViewDataflowSegment.Controls.Add(this.grdDataflowSegment);
            this.tabTableViewDataflowSegment.ItemSize = new System.Drawing.SizeF(113F, 28F);
            this.tabTableViewDataflowSegment.Location = new System.Drawing.Point(10, 37);
            this.tabTableViewDataflowSegment.Name = "tabTableViewDataflowSegment";
            this.tabTableViewDataflowSegment.Size = new System.Drawing.Size(987, 702);
            this.tabTableViewDataflowSegment.Text = "Dataflow Segments";
            // 
            // grdDataflowSegment
            // 
            this.grdDataflowSegment.AccessibleName = "grdDataflowSegment";
            this.grdDataflowSegment.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataflowSegment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataflowSegment.Location = new System.Drawing.Point(0, 0);
            this.grdDataflowSegment.MasterTemplate.AllowAddNewRow = false;
            this.grdDataflowSegment.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataflowSegment.MasterTemplate.AllowColumnChooser = false;
            this.grdDataflowSegment.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataflowSegment.MasterTemplate.AllowColumnReorder = false;
            this.grdDataflowSegment.MasterTemplate.AllowDeleteRow = false;
            this.grdDataflowSegment.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataflowSegment.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            grdDataflowSegment_Enabled.AllowResize = false;
            grdDataflowSegment_Enabled.AllowSort = false;
            grdDataflowSegment_Enabled.FieldName = "Enabled";
            grdDataflowSegment_Enabled.HeaderText = "";
            grdDataflowSegment_Enabled.MaxWidth = 45;
            grdDataflowSegment_Enabled.MinWidth = 45;
            grdDataflowSegment_Enabled.Name = "Enabled";
            grdDataflowSegment_Enabled.Width = 45;
            grdDataflowSegment_DisplayName.FieldName = "DisplayName";
            grdDataflowSegment_DisplayName.HeaderText = "DISPLAY NAME";
            grdDataflowSegment_DisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_DisplayName.MinWidth = 110;
            grdDataflowSegment_DisplayName.Name = "DisplayName";
            grdDataflowSegment_DisplayName.ReadOnly = true;
            grdDataflowSegment_DisplayName.Width = 110;
            grdDataflowSegment_Type.AllowResize = false;
            grdDataflowSegment_Type.FieldName = "Type";
            grdDataflowSegment_Type.HeaderText = "TYPE";
            grdDataflowSegment_Type.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_Type.MinWidth = 80;
            grdDataflowSegment_Type.Name = "Type";
            grdDataflowSegment_Type.ReadOnly = true;
            grdDataflowSegment_Type.Width = 80;
            grdDataflowSegment_SourceName.FieldName = "SourceName";
            grdDataflowSegment_SourceName.HeaderText = "NAME";
            grdDataflowSegment_SourceName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_SourceName.MinWidth = 70;
            grdDataflowSegment_SourceName.Name = "SourceName";
            grdDataflowSegment_SourceName.ReadOnly = true;
            grdDataflowSegment_SourceName.Width = 75;
            grdDataflowSegment_SourceDisplayName.FieldName = "SourceDisplayName";
            grdDataflowSegment_SourceDisplayName.HeaderText = "DISPLAY NAME";
            grdDataflowSegment_SourceDisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_SourceDisplayName.MinWidth = 110;
            grdDataflowSegment_SourceDisplayName.Name = "SourceDisplayName";
            grdDataflowSegment_SourceDisplayName.ReadOnly = true;
            grdDataflowSegment_SourceDisplayName.Width = 110;
            grdDataflowSegment_SourceType.AllowResize = false;
            grdDataflowSegment_SourceType.FieldName = "SourceType";
            grdDataflowSegment_SourceType.HeaderText = "TYPE";
            grdDataflowSegment_SourceType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_SourceType.MinWidth = 80;
            grdDataflowSegment_SourceType.Name = "SourceType";
            grdDataflowSegment_SourceType.ReadOnly = true;
            grdDataflowSegment_SourceType.Width = 80;
            grdDataflowSegment_SourceProperties.FieldName = "SourceProperties";
            grdDataflowSegment_SourceProperties.HeaderText = "PROPERTIES";
            grdDataflowSegment_SourceProperties.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_SourceProperties.MinWidth = 100;
            grdDataflowSegment_SourceProperties.Name = "SourceProperties";
            grdDataflowSegment_SourceProperties.ReadOnly = true;
            grdDataflowSegment_SourceProperties.Width = 108;
            grdDataflowSegment_DestinationName.FieldName = "DestinationName";
            grdDataflowSegment_DestinationName.HeaderText = "NAME";
            grdDataflowSegment_DestinationName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_DestinationName.MinWidth = 70;
            grdDataflowSegment_DestinationName.Name = "DestinationName";
            grdDataflowSegment_DestinationName.ReadOnly = true;
            grdDataflowSegment_DestinationName.Width = 75;
            grdDataflowSegment_DestinationDisplayName.FieldName = "DestinationDisplayName";
            grdDataflowSegment_DestinationDisplayName.HeaderText = "DISPLAY NAME";
            grdDataflowSegment_DestinationDisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_DestinationDisplayName.MinWidth = 110;
            grdDataflowSegment_DestinationDisplayName.Name = "DestinationDisplayName";
            grdDataflowSegment_DestinationDisplayName.ReadOnly = true;
            grdDataflowSegment_DestinationDisplayName.Width = 110;
            grdDataflowSegment_DestinationType.AllowResize = false;
            grdDataflowSegment_DestinationType.FieldName = "DestinationType";
            grdDataflowSegment_DestinationType.HeaderText = "TYPE";
            grdDataflowSegment_DestinationType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_DestinationType.MaxWidth = 100;
            grdDataflowSegment_DestinationType.MinWidth = 80;
            grdDataflowSegment_DestinationType.Name = "DestinationType";
            grdDataflowSegment_DestinationType.ReadOnly = true;
            grdDataflowSegment_DestinationType.Width = 80;
            grdDataflowSegment_DestinationProperties.FieldName = "DestinationProperties";
            grdDataflowSegment_DestinationProperties.HeaderText = "PROPERTIES";
            grdDataflowSegment_DestinationProperties.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdDataflowSegment_DestinationProperties.MinWidth = 100;
            grdDataflowSegment_DestinationProperties.Name = "DestinationProperties";
            grdDataflowSegment_DestinationProperties.ReadOnly = true;
            grdDataflowSegment_DestinationProperties.Width = 123;
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_Enabled);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_DisplayName);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_Type);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_SourceName);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_SourceDisplayName);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_SourceType);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_SourceProperties);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_DestinationName);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_DestinationDisplayName);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_DestinationType);
            this.grdDataflowSegment.MasterTemplate.Columns.Add(grdDataflowSegment_DestinationProperties);
            this.grdDataflowSegment.MasterTemplate.EnableFiltering = true;
            this.grdDataflowSegment.MasterTemplate.EnableGrouping = false;
            this.grdDataflowSegment.MasterTemplate.ShowFilteringRow = false;
            this.grdDataflowSegment.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataflowSegment.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataflowSegment.Name = "grdDataflowSegment";
            this.grdDataflowSegment.ShowHeaderCellButtons = true;
            this.grdDataflowSegment.Size = new System.Drawing.Size(987, 702);
            this.grdDataflowSegment.TabIndex = 0;
            this.grdDataflowSegment.Text = "cxGridView1";
            this.grdDataflowSegment.ThemeName = "AlmevanTheme";
            this.grdDataflowSegment.CheckAll_Clicked += new EventHandler<CheckAllClickedEventArgs>(this.grdDataflowSegment_CheckAll_Clicked);
            this.grdDataflowSegment.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.grdDataflowSegment_RowFormatting);
            // 
            // tabTableViewSystem
            // 
            this.tabTableViewSystem.Controls.Add(this.grdSystem);
            this.tabTableViewSystem.ItemSize = new System.Drawing.SizeF(57F, 28F);
            this.tabTableViewSystem.Location = new System.Drawing.Point(10, 37);
            this.tabTableViewSystem.Name = "tabTableViewSystem";
            this.tabTableViewSystem.Size = new System.Drawing.Size(987, 702);
            this.tabTableViewSystem.Text = "Systems";
            // 
            // grdSystem
            // 
            this.grdSystem.AccessibleName = "grdSystem";
            this.grdSystem.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSystem.Location = new System.Drawing.Point(0, 0);
            this.grdSystem.MasterTemplate.AllowAddNewRow = false;
            this.grdSystem.MasterTemplate.AllowCellContextMenu = false;
            this.grdSystem.MasterTemplate.AllowColumnChooser = false;
            this.grdSystem.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdSystem.MasterTemplate.AllowColumnReorder = false;
            this.grdSystem.MasterTemplate.AllowDeleteRow = false;
            this.grdSystem.MasterTemplate.AllowRowResize = false;
            this.grdSystem.MasterTemplate.AutoGenerateColumns = false;
            this.grdSystem.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            grdSystem_Enabled.AllowResize = false;
            grdSystem_Enabled.AllowSort = false;
            grdSystem_Enabled.FieldName = "Enabled";
            grdSystem_Enabled.HeaderText = "";
            grdSystem_Enabled.MaxWidth = 45;
            grdSystem_Enabled.MinWidth = 45;
            grdSystem_Enabled.Name = "Enabled";
            grdSystem_Enabled.Width = 45;
            grdSystem_Name.FieldName = "Name";
            grdSystem_Name.HeaderText = "NAME";
            grdSystem_Name.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_Name.MinWidth = 65;
            grdSystem_Name.Name = "Name";
            grdSystem_Name.ReadOnly = true;
            grdSystem_Name.Width = 146;
            grdSystem_DisplayName.FieldName = "DisplayName";
            grdSystem_DisplayName.HeaderText = "DISPLAY NAME";
            grdSystem_DisplayName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_DisplayName.MinWidth = 100;
            grdSystem_DisplayName.Name = "DisplayName";
            grdSystem_DisplayName.ReadOnly = true;
            grdSystem_DisplayName.Width = 163;
            grdSystem_IsGroup.FieldName = "IsGroupDisplayValue";
            grdSystem_IsGroup.HeaderText = "GROUP";
            grdSystem_IsGroup.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_IsGroup.MinWidth = 65;
            grdSystem_IsGroup.Name = "IsGroupDisplayValue";
            grdSystem_IsGroup.ReadOnly = true;
            grdSystem_IsGroup.Width = 146;
            grdSystem_Description.FieldName = "Description";
            grdSystem_Description.HeaderText = "DESCRIPTION";
            grdSystem_Description.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_Description.MinWidth = 100;
            grdSystem_Description.Name = "Description";
            grdSystem_Description.ReadOnly = true;
            grdSystem_Description.Width = 163;
            grdSystem_IpAddress.AllowResize = false;
            grdSystem_IpAddress.FieldName = "IpAddress";
            grdSystem_IpAddress.HeaderText = "IP ADDRESS";
            grdSystem_IpAddress.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_IpAddress.MinWidth = 100;
            grdSystem_IpAddress.Name = "IpAddress";
            grdSystem_IpAddress.ReadOnly = true;
            grdSystem_IpAddress.Width = 100;
            grdSystem_Vendor.FieldName = "Vendor";
            grdSystem_Vendor.HeaderText = "VENDOR";
            grdSystem_Vendor.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdSystem_Vendor.MinWidth = 100;
            grdSystem_Vendor.Name = "Vendor";
            grdSystem_Vendor.ReadOnly = true;
            grdSystem_Vendor.Width = 229;
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_Enabled);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_Name);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_DisplayName);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_IsGroup);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_Description);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_IpAddress);
            this.grdSystem.MasterTemplate.Columns.Add(grdSystem_Vendor);
            this.grdSystem.MasterTemplate.EnableFiltering = true;
            this.grdSystem.MasterTemplate.EnableGrouping = false;
            this.grdSystem.MasterTemplate.ShowFilteringRow = false;
            this.grdSystem.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdSystem.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdSystem.Name = "grdSystem";
            this.grdSystem.ShowHeaderCellButtons = true;
            this.grdSystem.Size = new System.Drawing.Size(987, 702);
            this.grdSystem.TabIndex = 0;
            this.grdSystem.ThemeName = "AlmevanTheme";
            this.grdSystem.CheckAll_Clicked += new EventHandler<CheckAllClickedEventArgs>(this.grdSystem_CheckAll_Clicked);
            // 
            // TableViewControl
            // 
            this.AccessibleName = "TableViewControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabTableView);
            this.Name = "TableViewControl";
            this.Size = new System.Drawing.Size(1008, 750);
            ((System.ComponentModel.ISupportInitialize)(this.tabTableView)).EndInit();
            this.tabTableView.ResumeLayout(false);
            this.tabTableViewDataflow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflow.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflow)).EndInit();
            this.tabTableViewDataflowSegment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflowSegment.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataflowSegment)).EndInit();
            this.tabTableViewSystem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSystem.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSystem)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
