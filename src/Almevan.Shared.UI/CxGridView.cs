using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.UI.Localization;

using Almevan.Shared.UI.Accessibility;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.UIAutomation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Util;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Resources;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI
{
    public class CxGridView : RadGridView
    {
        #region Constructors

        /// <summary>
        /// Runs InitializeComponent first so the theme and master template are set before anything
        /// else touches them, then subscribes to the base events, builds the bottom link panel and
        /// the column-visibility listener, and creates the resize timer.
        /// ManageBottomPanelVisibility is called once here because the AllowUserTo* setters only
        /// call it when their value changes, so their initial false state would otherwise never be
        /// applied to the panel.
        /// </summary>
        public CxGridView()
        {
            InitializeComponent();

            try
            {
                // CurrentProvider is a static Telerik setting, so this replaces the grid
                // localization for every RadGridView in the process, not only this one; a failure
                // is swallowed so the grid is still constructed.
                LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new CxGridLocalizationProvider();
            }
            catch { }

            // These subscriptions are mirrored one for one in Dispose; a handler added here must
            // also be removed there.
            CellFormatting += Base_CellFormatting;
            FilterChanged += Base_FilterChanged;
            GroupByChanged += Base_GroupByChanged;
            Rows.CollectionChanged += Base_Rows_CollectionChanged;
            RowFormatting += Base_RowFormatting;
            SizeChanged += Base_SizeChanged;
            ToolTipTextNeeded += Base_ToolTipTextNeeded;
            ViewCellFormatting += Base_ViewCellFormatting;

            // The table element does not stretch vertically by default, so it shrinks to its rows;
            // HScrollBar_RadPropertyChanged turns stretching back on only while the horizontal
            // scrollbar is visible.
            MasterView.TableHeaderRow.Height = 23;
            TableElement.StretchVertically = false;
            // Both scrollbars are watched for visibility changes because the separator of the
            // bottom panel depends on which scrollbars are shown.
            TableElement.HScrollBar.RadPropertyChanged += HScrollBar_RadPropertyChanged;
            TableElement.VScrollBar.RadPropertyChanged += VScrollBar_RadPropertyChanged;

            _bottomPanel = new BottomPanel();
            _bottomPanel.AddClick += BottomPanel_AddClick;
            _bottomPanel.ImportClick += BottomPanel_ImportClick;
            // The panel is placed inside the grid element's own panel and docked at the bottom, so
            // it is laid out as part of the grid rather than as a separate control.
            this.GridViewElement.Panel.Children.Insert(1, _bottomPanel);
            _bottomPanel.SetValue(DockLayoutPanel.DockProperty, Telerik.WinControls.Layouts.Dock.Bottom);

            // The listener is built for GridViewColumn.IsVisibleProperty and registered with the
            // master template's synchronization service; its PropertyChanged is forwarded to
            // ColumnVisibilityChanged and followed by a resize.
            _columnVisibilityEventListener = new CxGridViewEventListener(GridViewColumn.IsVisibleProperty);
            _columnVisibilityEventListener.PropertyChanged += ColumnVisibilityEventListener_PropertyChanged;
            MasterTemplate.SynchronizationService.AddListener(_columnVisibilityEventListener);

            ManageBottomPanelVisibility();

            // A 100 ms interval debounces bursts of size and column-width changes: each change
            // restarts the timer, and the tick resizes once and only after all mouse buttons are
            // released.
            _resizeGridToFitTimer = new Timer { Interval = 100 };
            _resizeGridToFitTimer.Tick += ResizeGridToFitTimer_Tick;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stored in the bottom panel, not in this class, so the value lives as long as the panel
        /// does.
        /// </summary>
        [DefaultValue("Add...")]
        public string AddLabel
        {
            get { return _bottomPanel.AddLinkLabel; }
            set { _bottomPanel.AddLinkLabel = value; }
        }

        /// <summary>
        /// When true, OnAddClick also creates the row itself (Rows.AddNew without a DataSource,
        /// BindingSource.AddNew with one) before raising AddClick; when false, AddClick handlers
        /// must add the row.
        /// </summary>
        [DefaultValue(false)]
        public bool AddRowOnAddClick
        {
            get;
            set;
        }

        /// <summary>
        /// Gates the Add link, the Ctrl+Add shortcuts and OnAddClick; the link is shown only while
        /// this is true and ReadOnly is false.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowUserToAddRows
        {
            get
            {
                return _allowUserToAddRows;
            }
            set
            {
                if (_allowUserToAddRows != value)
                {
                    _allowUserToAddRows = value;
                    ManageBottomPanelVisibility();
                }
            }
        }

        /// <summary>
        /// Drives the visibility of the column named "Delete" and gates OnDeleteClick; the custom
        /// column methods also count one trailing column as the Delete column while this is true.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowUserToDeleteRows
        {
            get
            {
                return _allowUserToDeleteRows;
            }
            set
            {
                if (_allowUserToDeleteRows != value)
                {
                    _allowUserToDeleteRows = value;
                    ManageDeleteColumnVisibility();
                }
            }
        }

        /// <summary>
        /// Gates the Import link and OnImportClick, with the same ReadOnly rule as the add flag.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowUserToImportRows
        {
            get
            {
                return _allowUserToImportRows;
            }
            set
            {
                if (_allowUserToImportRows != value)
                {
                    _allowUserToImportRows = value;
                    ManageBottomPanelVisibility();
                }
            }
        }

        /// <summary>
        /// A non-null model switches on custom column handling everywhere
        /// (IsHandlingCustomColumns); the model's VisibleCustomColumns decide which columns are
        /// shown and in what order.
        /// </summary>
        [DefaultValue(null)]
        public ICustomColumnModel CustomColumnModel
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the last fixed column: custom column k of VisibleCustomColumns sits at Columns
        /// index CustomColumnOffset + 1 + k. With an offset of 2, the first custom column is at
        /// index 3 and the second at 4.
        /// </summary>
        [DefaultValue(0)]
        public int CustomColumnOffset
        {
            get;
            set;
        }

        /// <summary>
        /// When true, OnDeleteClick removes the row from Rows before raising DeleteClick; when
        /// false, the DeleteClick handlers must remove it.
        /// </summary>
        [DefaultValue(false)]
        public bool DeleteRowOnDeleteClick
        {
            get;
            set;
        }

        [DefaultValue("Import Data...")]
        public string ImportLabel
        {
            get { return _bottomPanel.ImportLinkLabel; }
            set { _bottomPanel.ImportLinkLabel = value; }
        }

        public bool IsHandlingCustomColumns
        {
            get
            {
                return CustomColumnModel != null;
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the table element or its scrollbar has not been
        /// created yet.
        /// </summary>
        public bool IsHorizontalScrollVisible
        {
            get
            {
                if (TableElement == null || TableElement.HScrollBar == null)
                {
                    return false;
                }
                return TableElement.HScrollBar.Visibility == ElementVisibility.Visible;
            }
        }

        public bool IsVerticalScrollVisible
        {
            get
            {
                if (TableElement == null || TableElement.VScrollBar == null)
                {
                    return false;
                }
                return TableElement.VScrollBar.Visibility == ElementVisibility.Visible;
            }
        }

        /// <summary>
        /// This property hides the base one rather than overriding it, so code that reaches the
        /// grid through a RadGridView-typed reference sets base.ReadOnly directly and skips the
        /// bottom panel and Delete column refresh done here.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                if (base.ReadOnly != value)
                {
                    base.ReadOnly = value;
                    ManageBottomPanelVisibility();
                    ManageDeleteColumnVisibility();
                }
            }
        }

        /// <summary>
        /// Returning the RadGridView type name makes the theme system style this control exactly as
        /// a RadGridView; the setter still passes values to the base.
        /// </summary>
        public override string ThemeClassName
        {
            get
            {
                return typeof(RadGridView).FullName;
            }
            set
            {
                base.ThemeClassName = value;
            }
        }

        /// <summary>
        /// Gives callers the bottom panel's link items, for example to change their appearance;
        /// null only while no panel exists.
        /// </summary>
        public LinkItem AddButton
        {
            get
            {
                if (_bottomPanel == null)
                {
                    return null;
                }
                return _bottomPanel.AddLink;
            }
        }

        public LinkItem ImportButton
        {
            get
            {
                if (_bottomPanel == null)
                {
                    return null;
                }
                return _bottomPanel.ImportLink;
            }
        }

        /// <summary>
        /// The setter always unregisters first, so setting true twice does not subscribe the
        /// drag-drop handlers twice; setting false also unregisters whatever behavior is registered
        /// for GridViewDataRowInfo rows, and true registers a new CxGridDataRowBehavior.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowBoundModeRowReorder
        {
            get
            {
                return _allowBoundModeRowReorder;
            }
            set
            {
                _allowBoundModeRowReorder = value;
                RadGridViewDragDropService dragDropService = GridViewElement.GetService<RadGridViewDragDropService>();
                UnRegisterBoundModeRowReorderBehavior(dragDropService);
                if (_allowBoundModeRowReorder)
                {
                    RegisterBoundModeRowReorderBehavior(dragDropService);
                }
            }
        }

        /// <summary>
        /// Removing then adding Base_CellValueNeeded keeps exactly one subscription however often
        /// the source is replaced; the old source's ListChanged handler is detached before the
        /// field is overwritten.
        /// </summary>
        [DefaultValue(null)]
        public BindingSource VirtualDataSource
        {
            get
            {
                return _virtualDataSource;
            }
            set
            {
                CellValueNeeded -= Base_CellValueNeeded;
                CellValueNeeded += Base_CellValueNeeded;

                if (_virtualDataSource != null)
                {
                    _virtualDataSource.ListChanged -= VirtualDataSource_ListChanged;
                }

                _virtualDataSource = value;

                // The reflection cache is keyed by column index, so it is emptied on each new
                // source because the new items may be of another type.
                if (_propertyInfoDictionary == null)
                {
                    _propertyInfoDictionary = new Dictionary<int, System.Reflection.PropertyInfo>();
                }
                else
                {
                    _propertyInfoDictionary.Clear();
                }

                // Setting null only detaches the old source; VirtualMode, RowCount and the
                // existing rows stay as they were.
                if (_virtualDataSource != null)
                {
                    _virtualDataSource.ListChanged += VirtualDataSource_ListChanged;

                    // Existing rows are cleared before switching to virtual mode; RowCount then
                    // follows the list size and cells are filled on demand through
                    // CellValueNeeded.
                    Rows.Clear();
                    VirtualMode = true;
                    RowCount = _virtualDataSource.List.Count;
                    ColumnCount = Columns.Count;
                    RefreshData();
                    // Raising the binding-complete notification with Reset lets
                    // OnDataBindingComplete resize the columns, as for a normal data binding.
                    OnDataBindingComplete(this, new GridViewBindingCompleteEventArgs(ListChangedType.Reset));
                }
            }
        }

        /// <summary>
        /// The first element of SelectedDataBoundItems, i.e. the selected data row with the lowest
        /// index, or null when nothing is selected.
        /// </summary>
        public object SelectedDataBoundItem
        {
            get
            {
                return SelectedDataBoundItems.FirstOrDefault();
            }
        }

        /// <summary>
        /// Collects the bound items of selected data rows in row-index order, skipping group and
        /// other non-data rows. In virtual mode the row index is used as the list index, and rows
        /// beyond the list end are skipped; in virtual mode without a VirtualDataSource the list is
        /// empty. Any exception is logged and the items gathered so far are returned.
        /// </summary>
        public List<object> SelectedDataBoundItems
        {
            get
            {
                List<object> selectedDataBoundItems = new List<object>();
                try
                {
                    if (!VirtualMode || VirtualDataSource != null)
                    {
                        foreach (GridViewRowInfo row in SelectedRows.OrderBy(row => row.Index).Where(row => row is GridViewDataRowInfo))
                        {
                            if (VirtualMode)
                            {
                                if (row.Index < VirtualDataSource.List.Count)
                                {
                                    selectedDataBoundItems.Add(VirtualDataSource.List[row.Index]);
                                }
                            }
                            else
                            {
                                selectedDataBoundItems.Add(row.DataBoundItem);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex.Message, ex);
                }
                return selectedDataBoundItems;
            }
        }

        [DefaultValue(false)]
        public bool AllowCellReadOnlyStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Exceptions from the base setter are swallowed, so the value may silently stay unchanged.
        /// </summary>
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                try
                {
                    base.AllowDrop = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// True only while no handler is subscribed to CheckAll_Clicked.
        /// </summary>
        public bool CheckAllOnCheckClick
        {
            get
            {
                return CheckAll_Clicked == null;
            }
        }

        /// <summary>
        /// When true, a checkbox editor ends the edit as soon as its value changes, through
        /// ActiveEditor_ValueChanged.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoCommitOnValueChanged
        {
            get { return _autoCommitOnValueChanged; }
            set { _autoCommitOnValueChanged = value; }
        }

        /// <summary>
        /// When true, ResizeGridToFit does nothing, so columns keep the widths and auto-size mode
        /// set by the caller.
        /// </summary>
        [DefaultValue(false)]
        public bool DisableAutomaticResize
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the base DataSource so that every rebind first clears the selection and current
        /// row, dropping rows of the previous source. Like ReadOnly, this only applies when called
        /// through a CxGridView reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                ClearSelectionAndCurrentRow();
                base.DataSource = value;
            }
        }

        /// <summary>
        /// Besides the grid element border, this decides the header cell top border in
        /// Base_ViewCellFormatting: 1 pixel when borders are drawn and grouping is disabled,
        /// otherwise 0.
        /// </summary>
        [DefaultValue(false)]
        public bool DrawBorders
        {
            get
            {
                return _drawBorders;
            }
            set
            {
                if (value != DrawBorders)
                {
                    _drawBorders = value;
                    GridViewElement.DrawBorder = value;
                }
            }
        }

        /// <summary>
        /// Both this flag and a non-empty PersistLayoutGuid are needed for the layout to be loaded
        /// on handle creation and saved on handle destruction.
        /// </summary>
        [DefaultValue(false)]
        public bool PersistLayout
        {
            get;
            set;
        }

        /// <summary>
        /// Key of this grid's entry in the GridLayouts application setting; grids sharing a value
        /// share one saved layout.
        /// </summary>
        [DefaultValue(null)]
        public string PersistLayoutGuid
        {
            get;
            set;
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised through the On* methods below; AddClick, DeleteClick and ImportClick are raised
        /// only when the matching AllowUserTo* flag is set and the grid is not read-only.
        /// </summary>
        public event EventHandler<EventArgs> AddClick;
        public event EventHandler<GridViewCellEventArgs> DeleteClick;
        public event EventHandler<EventArgs> ImportClick;
        public event EventHandler<ExportEventArgs> ExportClick;
        public event EventHandler<GridViewCellEventArgs> MoveDownClick;
        public event EventHandler<GridViewCellEventArgs> MoveUpClick;
        public event EventHandler<GridViewRowEventArgs> RowAdded;
        public event EventHandler<EventArgs> RowRemoved;
        public event EventHandler<RowSelectionChangedEventArgs> RowSelectionChanged;
        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<RadPropertyChangedEventArgs> ColumnVisibilityChanged;
        public event EventHandler<GridViewCellEventArgs> EditCellClick;
        public event EventHandler<GridViewCellEventArgs> EditClick;
        public event EventHandler<EventArgs> DeleteAll_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckAll_Clicked;
        public event EventHandler<CustomCellFormattingEventArgs> CustomCellFormatting;
        public event EventHandler<RowMovedEventArgs> RowMoved;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Gives CustomCellFormatting subscribers the first turn; when one of them sets Handled,
        /// none of the formatting below is applied to that cell. Otherwise it may copy a read-only
        /// state from the bound item, picks the icon of the action image columns by column name,
        /// and lays out and colors ordinary data cells.
        /// </summary>
        private void Base_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                if (e != null && OnCustomCellFormatting(sender, new CustomCellFormattingEventArgs(e)))
                {
                    // Apply the bound item's read-only state to the cell.
                    if (AllowCellReadOnlyStyle)
                    {
                        var boundItem = e.Row.DataBoundItem;
                        if (boundItem != null)
                        {
                            // Looked up by reflection on every formatting pass; the property value
                            // is cast to bool, so a property of another type throws and the
                            // exception is logged by the outer catch.
                            var propertyInfo = boundItem.GetType().GetProperty("IsReadOnly");
                            if (propertyInfo != null)
                            {
                                object value = propertyInfo.GetValue(boundItem, null);
                                e.Row.Cells[e.Column.Name].ReadOnly = (bool)value;
                            }
                        }
                    }

                    // Format the delete or moveup/movedown column
                    GridCellElement cellElement = e.CellElement;
                    // Formatting runs many times for the same cell element, so each hover handler
                    // is removed before it is added again, keeping a single subscription per
                    // element.
                    if (cellElement is GridImageCellElement)
                    {
                        GridImageCellElement imageElement = (GridImageCellElement)cellElement;
                        imageElement.ImageAlignment = ContentAlignment.MiddleCenter;
                        Image image = imageElement.Image;

                        string columnName = e.Column.Name;
                        bool cellIsReadOnly = e.Row.Cells[columnName].ReadOnly;
                        switch (columnName)
                        {
                            case ACTIONS_COLUMN_NAME:
                                image = ACTION_ICON;
                                imageElement.MouseLeave -= ImageCellElement_MouseLeave;
                                imageElement.MouseLeave += ImageCellElement_MouseLeave;

                                imageElement.MouseMove -= ImageCellElement_MouseMove;
                                imageElement.MouseMove += ImageCellElement_MouseMove;

                                // The Disposing handler removes the two mouse handlers and itself
                                // when the element goes away.
                                imageElement.Disposing -= ImageCellElement_Disposing;
                                imageElement.Disposing += ImageCellElement_Disposing;
                                break;
                            case DELETE_COLUMN_NAME:
                                // A read-only Delete cell shows no icon and gets no hover
                                // handlers; removing them first means a cell that has become
                                // read-only also loses handlers added on an earlier pass.
                                image = cellIsReadOnly ? null : DELETE_ICON;

                                imageElement.MouseMove -= DeleteCellElement_MouseMove;
                                imageElement.MouseLeave -= DeleteCellElement_MouseLeave;
                                if (!cellIsReadOnly)
                                {
                                    imageElement.MouseMove += DeleteCellElement_MouseMove;
                                    imageElement.MouseLeave += DeleteCellElement_MouseLeave;
                                }
                                break;
                            case MOVEUP_COLUMN_NAME:
                                image = MOVEUP_ICON;
                                break;
                            case MOVEDOWN_COLUMN_NAME:
                                image = MOVEDOWN_ICON;
                                break;
                            case EDIT_COLUMN_NAME:
                                image = e.Row.Cells[columnName].ReadOnly ? null : EDIT_ROW_ICON;
                                break;
                        }
                        // The image is assigned only when it differs, so an unchanged cell does
                        // not get the property set again on every pass.
                        if (imageElement.Image != image)
                        {
                            imageElement.Image = image;
                        }
                    }
                    else
                    {
                        GridDataCellElement dataElement = cellElement as GridDataCellElement;
                        if (dataElement != null)
                        {
                            // Text on the left and any image right after it; this is where the
                            // edit icon set by SetCellImage appears.
                            dataElement.TextAlignment = ContentAlignment.MiddleLeft;
                            dataElement.ImageAlignment = ContentAlignment.MiddleRight;
                            dataElement.TextImageRelation = TextImageRelation.TextBeforeImage;
                            dataElement.ImageLayout = ImageLayout.None;
                        }

                        // ReadOnly cells and Fore color.
                        GridViewRowInfo rowInfo = e.Row;
                        // Guards the indexer: the column index must exist in the row's cell
                        // collection before its read-only state is read.
                        if (cellElement != null && rowInfo != null && rowInfo.Cells != null
                            && e.Column != null
                            && e.Column.Index >= 0
                            && e.Column.Index < rowInfo.Cells.Count)
                        {
                            var cellInfo = rowInfo.Cells[e.Column.Index];
                            // Four branded colors cover read-only versus editable and selected
                            // versus unselected rows.
                            if (cellInfo != null && cellInfo.ReadOnly)
                            {
                                cellElement.ForeColor = rowInfo.IsSelected
                                    ? Util.BrandedColor.Grid_ReadOnly_Selected_ForeColor
                                    : Util.BrandedColor.Grid_ReadOnly_Unselected_ForeColor;
                            }
                            else
                            {
                                cellElement.ForeColor = rowInfo.IsSelected
                                    ? Util.BrandedColor.Grid_Selected_ForeColor
                                    : Util.BrandedColor.Grid_Unselected_ForeColor;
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
        /// Switches to the hovered Actions icon only when FormatUtil.TryParseBool accepts the cell
        /// value with a default of true, and captures the mouse for the element;
        /// ImageCellElement_MouseLeave restores the icon and releases the capture.
        /// </summary>
        void ImageCellElement_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                GridImageCellElement cell = sender as GridImageCellElement;
                if (cell != null && FormatUtil.TryParseBool(cell.Value, true))
                {
                    cell.Image = ACTION_HOVERED_ICON;
                    cell.Capture = true;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        void ImageCellElement_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                GridImageCellElement cell = sender as GridImageCellElement;
                if (cell != null)
                {
                    cell.Image = ACTION_ICON;
                    cell.Capture = false;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Unhooks the three handlers added in Base_CellFormatting so a disposed element keeps no
        /// reference to this grid.
        /// </summary>
        void ImageCellElement_Disposing(object sender, EventArgs e)
        {
            try
            {
                GridImageCellElement cell = sender as GridImageCellElement;
                if (cell != null)
                {
                    cell.MouseLeave -= ImageCellElement_MouseLeave;
                    cell.MouseMove -= ImageCellElement_MouseMove;
                    cell.Disposing -= ImageCellElement_Disposing;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Subscribed only to GridImageCellElement instances in Base_CellFormatting, which is what
        /// makes the direct cast hold.
        /// </summary>
        private void DeleteCellElement_MouseMove(object sender, MouseEventArgs e)
        {
            var element = (GridImageCellElement)sender;
            element.Image = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Delete_Hovered;
        }

        private void DeleteCellElement_MouseLeave(object sender, EventArgs e)
        {
            var element = (GridImageCellElement)sender;
            element.Image = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Delete;
        }

        /// <summary>
        /// Grouping changes the visible rows and adds indent columns, so the fit is recomputed
        /// immediately rather than through the timer.
        /// </summary>
        private void Base_GroupByChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            try
            {
                ResizeGridToFit();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void Base_FilterChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            try
            {
                ResizeGridToFit();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Restarting the timer on each size change means a burst of changes leads to one fit, 100
        /// ms after the last change at the earliest.
        /// </summary>
        private void Base_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                _resizeGridToFitTimer.Stop();
                _resizeGridToFitTimer.Start();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A tooltip is set only when the text, measured in the cell font, is wider than the
        /// column. A 140-pixel text in a 100-pixel column shows the full text; a 90-pixel text in
        /// the same column shows none.
        /// </summary>
        private void Base_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            try
            {
                GridDataCellElement cell = sender as GridDataCellElement;
                if (cell != null)
                {
                    System.Drawing.Size textSize = TextRenderer.MeasureText(cell.Text, cell.Font);
                    if (textSize.Width > cell.ColumnInfo.Width)
                    {
                        e.ToolTipText = cell.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Add raises RowAdded for the new row and refits when rows exist; Remove raises RowRemoved
        /// and refits only when the grid is grouped; Reset clears selection and current row,
        /// reloads custom column cells from the bound models and refits.
        /// </summary>
        private void Base_Rows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            // Uses the first new item when it is a row, otherwise falls back to
                            // the last row of the collection.
                            GridViewRowInfo addedRow = (e.NewItems != null && e.NewItems.Count > 0 ? e.NewItems[0] as GridViewRowInfo : null) ?? Rows[Rows.Count - 1];
                            OnRowAdded(sender, new GridViewRowEventArgs(addedRow));

                            if (RowCount > 0)
                            {
                                ResizeGridToFit();
                            }
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            OnRowRemoved(sender, new EventArgs());

                            if (Groups.Count > 0)
                            {
                                ResizeGridToFit();
                            }
                            break;
                        case NotifyCollectionChangedAction.Reset:
                            ClearSelectionAndCurrentRow();
                            UpdateAllRowCustomColumns();
                            ResizeGridToFit();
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
        /// The table stretches to the control height only while the horizontal scrollbar is
        /// visible, and shrinks back to its rows when it is hidden; the bottom panel separator is
        /// recomputed in both cases.
        /// </summary>
        private void HScrollBar_RadPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            try
            {
                if (RadElement.VisibilityProperty == e.Property)
                {
                    GridTableElement gridTableElement = ((RadScrollBarElement)sender).Parent as GridTableElement;
                    if (gridTableElement != null)
                    {
                        gridTableElement.StretchVertically = (ElementVisibility)e.NewValue == ElementVisibility.Visible;
                        ManageBottomPanelVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void VScrollBar_RadPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            try
            {
                if (RadElement.VisibilityProperty == e.Property)
                {
                    ManageBottomPanelVisibility();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void BottomPanel_AddClick(object sender, EventArgs e)
        {
            OnAddClick(sender, e);
        }

        private void BottomPanel_ImportClick(object sender, EventArgs e)
        {
            OnImportClick(sender, e);
        }

        /// <summary>
        /// Lets a drag start from any data row element, in addition to whatever the service already
        /// allowed.
        /// </summary>
        private void DragDropService_PreviewDragStart(object sender, PreviewDragStartEventArgs e)
        {
            try
            {
                e.CanStart = e.CanStart || e.DragInstance is GridDataRowElement;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles row drops for bound-mode reordering and marks the event handled so the service's
        /// own drop does not run. While any grouping, sorting or filtering is active the rows are
        /// not moved: the user is asked whether to clear them, and the drop ends either way, so a
        /// second drag is needed. Otherwise the insert index comes from the row under the cursor,
        /// or the end of the target grid, and the source grid's selected rows are moved there.
        /// </summary>
        private void DragDropService_PreviewDragDrop(object sender, RadDropEventArgs e)
        {
            try
            {
                GridDataRowElement dragInstance = e.DragInstance as GridDataRowElement;
                if (dragInstance == null)
                {
                    return;
                }

                RadItem hitTarget = e.HitTarget as RadItem;
                var targetGrid = hitTarget.ElementTree.Control as RadGridView;
                if (targetGrid == null)
                {
                    return;
                }

                e.Handled = true; // we should prevent the default drag & drop behavior

                if (GroupDescriptors.Count > 0 || SortDescriptors.Count > 0 || FilterDescriptors.Count > 0)
                {
                    string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCxGridViewRowDragDropWithGroupSortFilterQuestion");
                    string lbl = ResourceUtil.GetResource(Resource.ResourceManager, "lblCxGridViewRowDragDropWithGroupSortFilterQuestion");
                    var retCode = MessageUtil.ShowQuestionMessage(new QuestionMessage(title, lbl, MessageBoxButton.YesNo), this.FindForm());
                    if (retCode == DialogResult.Yes)
                    {
                        GroupDescriptors.Clear();
                        SortDescriptors.Clear();
                        FilterDescriptors.Clear();
                    }
                    return;
                }

                RadGridView grid = dragInstance.ElementTree.Control as RadGridView;
                GridDataRowElement hitRow = hitTarget as GridDataRowElement;
                // Dropping on a row inserts before or after it depending on the vertical drop
                // position; dropping elsewhere on the table appends after the last row.
                int index = hitRow != null ? GetTargetRowIndex(hitRow, e.DropLocation) : targetGrid.RowCount;

                MoveRows(targetGrid, grid, grid.SelectedRows, index);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only row drags are judged here; they may be dropped on a data row, the table body or a
        /// summary row.
        /// </summary>
        private void DragDropService_PreviewDragOver(object sender, RadDragOverEventArgs e)
        {
            try
            {
                if (e.DragInstance is GridDataRowElement)
                {
                    e.CanDrop = e.HitTarget is GridDataRowElement ||
                                e.HitTarget is GridTableElement ||
                                e.HitTarget is GridSummaryRowElement;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Every row element is marked as draggable and a drop target each time it is formatted,
        /// since row elements are reused while scrolling.
        /// </summary>
        private void Base_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            try
            {
                e.RowElement.AllowDrag = true;
                e.RowElement.AllowDrop = true;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ColumnVisibilityEventListener_PropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            try
            {
                OnColumnVisibilityChanged(sender, e);
                ResizeGridToFit();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Fills cells only in virtual mode with a source list; otherwise the value the grid asked
        /// for is left unset.
        /// </summary>
        private void Base_CellValueNeeded(object sender, GridViewCellValueEventArgs e)
        {
            try
            {
                if (VirtualMode && VirtualDataSource != null && VirtualDataSource.List != null)
                {
                    e.Value = GetVirtualPropertyValue(e.RowIndex, e.ColumnIndex);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Summary cells are left-aligned like data cells; header cells get a top border only under
        /// the DrawBorders rule.
        /// </summary>
        private void Base_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                if (e.CellElement is GridSummaryCellElement)
                {
                    e.CellElement.TextAlignment = ContentAlignment.MiddleLeft;
                }
                if (e.CellElement is GridHeaderCellElement ||
                    e.CellElement is GridTableHeaderCellElement ||
                    e.CellElement is GridHeaderIndentCellElement)
                {
                    e.CellElement.BorderTopWidth = (DrawBorders && !EnableGrouping) ? 1f : 0f;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// A one-shot handler: it unsubscribes itself before calling EndEdit, and
        /// OnCellEditorInitialized subscribes it again for each new checkbox edit.
        /// </summary>
        private void ActiveEditor_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                IInputEditor activeEditor = sender as IInputEditor;
                if (activeEditor != null)
                {
                    activeEditor.ValueChanged -= ActiveEditor_ValueChanged;
                }
                EndEdit();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Each menu item carries its MenuEntry in Tag, set when the items are added in
        /// ShowCtxActions; items without one do nothing.
        /// </summary>
        private void ctxActions_Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    MenuEntry menuEntry = item.Tag as MenuEntry;

                    if (menuEntry != null)
                    menuEntry.PerformAction();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Keeps RowCount in step with the list and redraws; the reflection cache is left as it is.
        /// </summary>
        private void VirtualDataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                RowCount = _virtualDataSource.List.Count;
                RefreshData();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// While any mouse button is held, for example during a window or column resize, the timer
        /// keeps ticking every 100 ms and does nothing; the first tick after release stops it and
        /// fits once.
        /// </summary>
        private void ResizeGridToFitTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MouseButtons == MouseButtons.None)
                {
                    _resizeGridToFitTimer.Stop();
                    ResizeGridToFit();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Subscribed only for DropDown-style editors in OnCellEditorInitialized and removed again
        /// in DropDownListEditorElement_PopupClosed; each Left or Right key moves SelectionStart by
        /// one position.
        /// </summary>
        private void DropDownListEditorElement_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                RadDropDownListEditorElement dropDownEditorElement = sender as RadDropDownListEditorElement;
                if (dropDownEditorElement != null)
                {
                    // When switching from diplayed selected item to its Editable version, but user keeps navigating withj Keyboard left/right, make sure SelectionStart does not reset to zero when letting go of the key
                    if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                    {
                        dropDownEditorElement.SelectionStart += e.KeyCode == Keys.Left ? -1 : 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void DropDownListEditorElement_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            try
            {
                RadDropDownListEditorElement dropDownEditorElement = sender as RadDropDownListEditorElement;
                if (dropDownEditorElement != null)
                {
                    // Because each time the DropDownEditor is Created/Initialized an event handler is registered to Popup Closed,
                    // make sure to unregister it when it is closed so it does not pop up again the next time the Editor (DropDown) is displayed    
                    dropDownEditorElement.KeyUp -= DropDownListEditorElement_KeyUp;
                    dropDownEditorElement.PopupClosed -= DropDownListEditorElement_PopupClosed;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Mirrors the subscriptions made in the constructor and elsewhere, disposes the
        /// BindingSource assigned to VirtualDataSource, the bottom panel and the timer, and
        /// detaches combo box column data sources. Every exception is swallowed so that
        /// base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                CellFormatting -= Base_CellFormatting;
                FilterChanged -= Base_FilterChanged;
                GroupByChanged -= Base_GroupByChanged;
                Rows.CollectionChanged -= Base_Rows_CollectionChanged;
                RowFormatting -= Base_RowFormatting;
                SizeChanged -= Base_SizeChanged;
                ToolTipTextNeeded -= Base_ToolTipTextNeeded;
                ViewCellFormatting -= Base_ViewCellFormatting;
                CellValueNeeded -= Base_CellValueNeeded;

                if (_virtualDataSource != null)
                {
                    _virtualDataSource.ListChanged -= VirtualDataSource_ListChanged;
                    // The virtual source is disposed here, so a BindingSource handed to
                    // VirtualDataSource must not be used after the grid is disposed.
                    _virtualDataSource.Dispose();
                }

                if (base.ContextMenuStrip != null)
                {
                    // Clearing the items also unhooks ctxActions_Item_Clicked from them.
                    MenuUtil.ClearToolStripItemCollection(base.ContextMenuStrip.Items, ctxActions_Item_Clicked);
                }

                if (GridViewElement != null)
                {
                    RadGridViewDragDropService dragDropService = GridViewElement.GetService<RadGridViewDragDropService>();
                    if (dragDropService != null)
                    {
                        dragDropService.PreviewDragStart -= DragDropService_PreviewDragStart;
                        dragDropService.PreviewDragDrop -= DragDropService_PreviewDragDrop;
                        dragDropService.PreviewDragOver -= DragDropService_PreviewDragOver;
                    }

                    BaseGridBehavior baseGridBehavior = GridBehavior as BaseGridBehavior;
                    if (baseGridBehavior != null)
                    {
                        // Only a CxGridDataRowBehavior, registered through
                        // AllowBoundModeRowReorder, is released and unregistered; any other data
                        // row behavior is left registered.
                        CxGridDataRowBehavior currentDataRowBehavior = baseGridBehavior.GetBehavior(typeof(GridViewDataRowInfo)) as CxGridDataRowBehavior;
                        if (currentDataRowBehavior != null)
                        {
                            currentDataRowBehavior.DisposeManagedResources();
                            baseGridBehavior.UnregisterBehavior(typeof(GridViewDataRowInfo));
                        }
                    }
                }

                if (TableElement != null)
                {
                    if (TableElement.HScrollBar != null)
                    {
                        TableElement.HScrollBar.RadPropertyChanged -= HScrollBar_RadPropertyChanged;
                    }
                    if (TableElement.VScrollBar != null)
                    {
                        TableElement.VScrollBar.RadPropertyChanged -= VScrollBar_RadPropertyChanged;
                    }
                }

                if (_bottomPanel != null)
                {
                    _bottomPanel.AddClick -= BottomPanel_AddClick;
                    _bottomPanel.ImportClick -= BottomPanel_ImportClick;
                    _bottomPanel.Dispose();
                }

                if (_columnVisibilityEventListener != null)
                {
                    _columnVisibilityEventListener.PropertyChanged -= ColumnVisibilityEventListener_PropertyChanged;

                    if (MasterTemplate != null && MasterTemplate.SynchronizationService != null)
                    {
                        MasterTemplate.SynchronizationService.RemoveListener(_columnVisibilityEventListener);
                    }
                }

                if (_resizeGridToFitTimer != null)
                {
                    _resizeGridToFitTimer.Tick -= ResizeGridToFitTimer_Tick;
                    _resizeGridToFitTimer.Stop();
                    _resizeGridToFitTimer.Dispose();
                }

                if (_propertyInfoDictionary != null)
                {
                    _propertyInfoDictionary.Clear();
                    _propertyInfoDictionary = null;
                }

                foreach (GridViewDataColumn gridViewColumn in Columns)
                {
                    if (gridViewColumn is GridViewComboBoxColumn)
                    {
                        (gridViewColumn as GridViewComboBoxColumn).DataSource = null;
                    }
                }

                // Goes through the hiding DataSource setter, so selection and current row are
                // cleared before the binding is dropped.
                DataSource = null;
            }
            catch { }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clicks on the named action columns of data rows raise their own events instead of the
        /// base click handling; Delete, MoveDown, MoveUp and Actions require both the grid and the
        /// cell to be writable, Edit only the cell. Only clicks on other columns of data rows reach
        /// base.OnCellClick; clicks on header or group rows do not.
        /// </summary>
        protected override void OnCellClick(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    GridViewRowInfo row = e.Row;
                    GridViewColumn col = e.Column;
                    // Columns at or beyond ColumnCount are ignored, so the cell indexer below
                    // stays in range.
                    if (col != null && row is GridViewDataRowInfo && col.Index < ColumnCount)
                    {
                        // Perform action.
                        if (DELETE_COLUMN_NAME == col.Name && !ReadOnly && !row.Cells[col.Index].ReadOnly)
                        {
                            OnDeleteClick(sender, e);
                        }
                        else if (MOVEDOWN_COLUMN_NAME == col.Name && !ReadOnly && !row.Cells[col.Index].ReadOnly)
                        {
                            OnMoveDownClick(sender, e);
                        }
                        else if (MOVEUP_COLUMN_NAME == col.Name && !ReadOnly && !row.Cells[col.Index].ReadOnly)
                        {
                            OnMoveUpClick(sender, e);
                        }
                        else if (ACTIONS_COLUMN_NAME == col.Name && !ReadOnly && !row.Cells[col.Index].ReadOnly)
                        {
                            ShowCtxActions(GridViewSelectionType.Row, ACTIONS_COLUMN_NAME, row.DataBoundItem);
                        }
                        else if (EDIT_COLUMN_NAME == col.Name && !row.Cells[col.Index].ReadOnly)
                        {
                            OnEditClick(sender, e);
                        }
                        else
                        {
                            base.OnCellClick(sender, e);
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
        /// HandleCustomColumns runs before SetDropDownListProperties because it may replace the
        /// drop-down's items, and the selection and popup width are then computed from the new
        /// items.
        /// </summary>
        protected override void OnCellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            base.OnCellEditorInitialized(sender, e);
            try
            {
                if (e != null
                    && e.ActiveEditor != null)
                {
                    HandleCustomColumns(e.ActiveEditor);

                    SetDropDownListProperties(e.ActiveEditor);

                    // fix a bug in telerik http://www.telerik.com/forums/checkbox-checkboxelement-value
                    // Telerik does no commit the change when the cellvalidated event is fired
                    // when the user toggle the checkbox
                    if (AutoCommitOnValueChanged && e.ActiveEditor is RadCheckBoxEditor)
                    {
                        e.ActiveEditor.ValueChanged -= ActiveEditor_ValueChanged;
                        e.ActiveEditor.ValueChanged += ActiveEditor_ValueChanged;
                    }

                    // Automatically open the DropDown list editor
                    if (SelectedRows.Count == 1 && e.ActiveEditor is RadDropDownListEditor)
                    {
                        RadDropDownListEditorElement dropDownEditorElement = ((RadDropDownListEditor)e.ActiveEditor).EditorElement as RadDropDownListEditorElement;
                        ((RadDropDownListEditorElement)((RadDropDownListEditor)e.ActiveEditor).EditorElement).ShowPopup();

                        // If it is Editable style, we want to be able to display long list automatically selected item
                        // by navigating with the keyboard
                        if (dropDownEditorElement.DropDownStyle == RadDropDownStyle.DropDown)
                        {
                            dropDownEditorElement.KeyUp -= DropDownListEditorElement_KeyUp;
                            dropDownEditorElement.KeyUp += DropDownListEditorElement_KeyUp;

                            dropDownEditorElement.PopupClosed -= DropDownListEditorElement_PopupClosed;
                            dropDownEditorElement.PopupClosed += DropDownListEditorElement_PopupClosed;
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
        /// Writes an edited custom column value back to the row's model, outside virtual mode and
        /// only while the edit manager reports edit mode. Dates become short date strings, true
        /// becomes "True" and false an empty string, null an empty string, and anything else its
        /// ToString; the row's custom cells are then reloaded from the model.
        /// </summary>
        protected override void OnCellValidated(object sender, CellValidatedEventArgs e)
        {
            base.OnCellValidated(sender, e);

            try
            {
                if (IsHandlingCustomColumns && !VirtualMode)
                {
                    GridViewEditManager gridViewEditManager = sender as GridViewEditManager;
                    if (gridViewEditManager != null && gridViewEditManager.IsInEditMode)
                    {
                        GridViewDataRowInfo row = e.Row as GridViewDataRowInfo;
                        GridViewDataColumn column = e.Column as GridViewDataColumn;
                        // Columns at or before CustomColumnOffset are fixed columns and are never
                        // written to the model.
                        if (row != null && column != null && column.Index > CustomColumnOffset)
                        {
                            string value = string.Empty;
                            if (e.Value is DateTime)
                            {
                                value = ((DateTime)e.Value).ToShortDateString();
                            }
                            else if (e.Value is bool)
                            {
                                value = ((bool)e.Value) ? e.Value.ToString() : string.Empty;
                            }
                            else if (e.Value != null)
                            {
                                value = e.Value.ToString();
                            }
                            UpdateCustomColumnValue(row, column, value);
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
        /// Shortcuts work only outside edit mode: Ctrl with the keypad plus, or Ctrl+Shift with the
        /// plus key, adds a row; Ctrl with the keypad minus, Ctrl+Shift with the minus key, or
        /// Delete deletes the current data row. The key is always passed on to the base as well, so
        /// these shortcuts do not consume it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                if (!IsInEditMode)
                {
                    if (keyData == (Keys.Control | Keys.Add) || keyData == (Keys.Control | Keys.Shift | Keys.Oemplus))
                    {
                        OnAddClick(this, new EventArgs());
                    }
                    if (keyData == (Keys.Control | Keys.Subtract) || keyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || keyData == Keys.Delete)
                    {
                        if (CurrentRow is GridViewDataRowInfo)
                        {
                            OnDeleteClick(this, new GridViewCellEventArgs(CurrentRow, CurrentColumn, ActiveEditor));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// RowSelectionChanged is raised only when the current data row changes to another bound
        /// item, or when either the old or new row is missing; in virtual mode the item comes from
        /// the virtual list by row index. The base method runs after the event.
        /// </summary>
        protected override void OnCurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (e.CurrentRow == null || e.OldRow == null || e.OldRow.DataBoundItem != e.CurrentRow.DataBoundItem)
                    {
                        GridViewDataRowInfo selectedRow = e.CurrentRow as GridViewDataRowInfo;
                        if (selectedRow != null)
                        {
                            object selectedItem = null;
                            if (VirtualMode)
                            {
                                if (VirtualDataSource != null && selectedRow.Index < VirtualDataSource.List.Count)
                                {
                                    selectedItem = VirtualDataSource.List[selectedRow.Index];
                                }
                            }
                            else
                            {
                                selectedItem = selectedRow.DataBoundItem;
                            }
                            OnRowSelectionChanged(sender, new RowSelectionChangedEventArgs(selectedItem));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }

            base.OnCurrentRowChanged(sender, e);
        }

        /// <summary>
        /// Fits once when the grid is loaded at run time; in the designer nothing is resized.
        /// </summary>
        protected override void OnLoad(Size desiredSize)
        {
            base.OnLoad(desiredSize);
            try
            {
                if (!DesignMode)
                {
                    ResizeGridToFit();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Width changes are debounced only while columns are not auto-sized; in Fill mode they are
        /// left to the grid.
        /// </summary>
        protected override void OnColumnWidthChanged(object sender, ColumnWidthChangedEventArgs args)
        {
            base.OnColumnWidthChanged(sender, args);

            try
            {
                if (AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.None)
                {
                    _resizeGridToFitTimer.Stop();
                    _resizeGridToFitTimer.Start();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Fits only when the bound data produced rows.
        /// </summary>
        protected override void OnDataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(sender, e);

            try
            {
                if (RowCount > 0)
                {
                    ResizeGridToFit();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Replaces the editor type before the base creates it: combo box columns in DropDown style
        /// get a CxDropDownListEditor instead of the standard drop-down editor.
        /// </summary>
        protected override void OnEditorRequired(object sender, EditorRequiredEventArgs e)
        {
            try
            {
                GridViewComboBoxColumn column = CurrentColumn as GridViewComboBoxColumn;

                if (e.EditorType == typeof(RadDropDownListEditor) &&
                    column != null &&
                    column.DropDownStyle == RadDropDownStyle.DropDown)
                {
                    e.EditorType = typeof(CxDropDownListEditor);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            base.OnEditorRequired(sender, e);
        }

        /// <summary>
        /// Resolves the cell under the pointer by walking up from the hit element, so a click on a
        /// child element still finds its cell. A right click with Actions_Needed subscribers shows
        /// the context menu before the base handling runs. After the base handling the clicked row
        /// and column are made current, which also happens for right clicks.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                GridViewRowInfo row = null;
                GridViewColumn column = null;

                GridCellElement element = GetElementAtPoint<GridCellElement>(GridViewElement.ElementTree, e.Location);

                if (element != null)
                {
                    row = element.RowInfo;
                    column = element.ColumnInfo;
                }


                if (e.Button == MouseButtons.Right && Actions_Needed != null)
                {
                    // A table header row gives RightHeader, a data row gives Row, and any other
                    // row, or no cell at all, gives Cell.
                    GridViewSelectionType selectionType = row is GridViewTableHeaderRowInfo ? GridViewSelectionType.RightHeader :
                                                          row is GridViewDataRowInfo ? GridViewSelectionType.Row : GridViewSelectionType.Cell;
                    string columnName = column != null ? column.Name : null;
                    object dataBoundItem = null;
                    if (row is GridViewDataRowInfo && row.Index >= 0)
                    {
                        // In virtual mode the item comes from the BindingSource at the row index;
                        // otherwise from the row's own bound item.
                        dataBoundItem = VirtualMode && VirtualDataSource != null ? VirtualDataSource[row.Index] : row.DataBoundItem;
                    }

                    ShowCtxActions(selectionType, columnName, dataBoundItem);
                }

                base.OnMouseDown(e);

                if (row != null && column != null)
                {
                    row.IsCurrent = true;
                    column.IsCurrent = true;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Mouse-up over the cell edit button is not passed to the base, so the grid's own mouse-up
        /// handling does not run there.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (IsOverCustomEditButton(e.Location))
            {
                return;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// A click over the cell edit button raises EditCellClick with that cell's row and column
        /// and no editor, and stops the base click handling.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            GridDataCellElement gridDataCellElement = ElementTree.GetElementAtPoint(e.Location) as GridDataCellElement;
            if(IsOverCustomEditButton(e.Location))
            {
                OnEditCellClick(this, new GridViewCellEventArgs(gridDataCellElement.RowInfo, gridDataCellElement.ColumnInfo, null));
                return;
            }
            
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Picks the cursor for what is under the pointer and manages the hover edit icon. Image
        /// cells get the hand cursor when they act on a click: Delete only when its cell is
        /// writable and in range, Actions only when its value is truthy, MoveUp, MoveDown and Edit
        /// always. For data cells with a custom edit button, the icon is shown on the hovered cell
        /// and remembered in _lastEditCell, and the hand cursor appears only over the icon zone.
        /// All exceptions are swallowed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            try
            {
                bool isOverCustomEditButton = false;
                RadElement hoveredElement = RootElement.ElementTree.GetElementAtPoint(e.Location);
                if (hoveredElement is GridImageCellElement)
                {
                    GridImageCellElement imageCell = (GridImageCellElement)hoveredElement;
                    // The row and column index checks keep the Rows and Cells indexers in range
                    // before the read-only state is read.
                    if ((imageCell.ColumnInfo.Name == DELETE_COLUMN_NAME
                            && imageCell.RowIndex < RowCount
                            && imageCell.ColumnIndex < ColumnCount
                            && !Rows[imageCell.RowIndex].Cells[imageCell.ColumnIndex].ReadOnly)
                        || (imageCell.ColumnInfo.Name == ACTIONS_COLUMN_NAME && FormatUtil.TryParseBool(imageCell.Value, true))
                        || imageCell.ColumnInfo.Name == MOVEDOWN_COLUMN_NAME
                        || imageCell.ColumnInfo.Name == MOVEUP_COLUMN_NAME
                        || imageCell.ColumnInfo.Name == EDIT_COLUMN_NAME)
                    {
                        ChangeCursor(Cursors.Hand);
                    }
                    else
                    {
                        RevertCursor();
                    }
                }
                else if (hoveredElement is RadImageButtonElement || hoveredElement is LinkItem)
                {
                    ChangeCursor(Cursors.Hand);
                }
                else if (hoveredElement is GridDataCellElement)
                {
                    GridDataCellElement cell = hoveredElement as GridDataCellElement;
                    if (IsCustomEditAvailable(cell))
                    {
                        isOverCustomEditButton = true;
                        // Moving to another cell first removes the icon from the previous one, so
                        // at most one cell shows it.
                        if(cell != _lastEditCell)
                        {
                            ClearLastEditCell();
                            _lastEditCell = cell;
                        }
                        SetCellImage(cell, EDIT_CELL_ICON);
                    }

                    if (IsOverCustomEditButton(e.Location))
                    {
                        ChangeCursor(Cursors.Hand);
                    }
                    else
                    {
                        RevertCursor();
                    }
                }
                else
                {
                    RevertCursor();
                }

                // Leaving every eligible cell removes the icon from the last one.
                if(!isOverCustomEditButton)
                {
                    ClearLastEditCell();
                }
            }
            catch { }
        }

        /// <summary>
        /// Leaving the control clears the edit icon, since no mouse move arrives afterwards.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ClearLastEditCell();
        }

        /// <summary>
        /// Commits a pending edit when exactly one row ends up selected, or when the current row is
        /// no longer selected while its current cell is still in edit mode.
        /// </summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);

            try
            {
                if (SelectedRows.Count == 1 ||
                   (CurrentRow != null && !CurrentRow.IsSelected && CurrentCell != null && CurrentCell.IsInEditMode))
                {
                    EndEdit();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The saved layout is applied once the window handle exists, and saved again just before
        /// it is destroyed, so every handle re-creation saves and reloads it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            TryLoadLayout();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            TrySaveLayout();
            base.OnHandleDestroyed(e);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the master template for all columns so every visible cell asks for its value
        /// again; in virtual mode that goes back through CellValueNeeded.
        /// </summary>
        public void RefreshData()
        {
            GridViewColumn[] columns = Columns.ToArray();
            MasterTemplate.Refresh(columns);
        }

        /// <summary>
        /// Keeps the current row position by index across a rebind. With the current row at index
        /// 4, a new source with 10 rows makes row 4 current again; one with 3 rows leaves no
        /// current row, since the DataSource setter has cleared it.
        /// </summary>
        public void UpdateDateSource(object dataSource)
        {
            int currentRowIndex = CurrentRow != null ? CurrentRow.Index : -1;
            DataSource = dataSource;
            if (currentRowIndex >= 0 && RowCount > currentRowIndex)
            {
                CurrentRow = Rows[currentRowIndex];
            }
        }

        /// <summary>
        /// Removes every column after CustomColumnOffset except a trailing Delete column, then adds
        /// one column per visible custom column whose display name is not already a header,
        /// inserting it before the Delete column when deletion is allowed. With offset 1 and
        /// columns A, B, X, Y, Delete, the loop removes X and Y and stops at A, B, Delete; new
        /// columns then go to index 2, before Delete.
        /// </summary>
        public void DisplayCustomColumns()
        {
            if (IsHandlingCustomColumns)
            {
                bool clear = false;
                while (CustomColumnOffset + 1 < Columns.Count - (AllowUserToDeleteRows ? 1 : 0))
                {
                    Columns.RemoveAt(CustomColumnOffset + 1);
                    clear = true;
                }

                // The query is deferred, so each check sees the columns added by earlier
                // iterations too; two custom columns with the same display name produce a single
                // column.
                var currentColumns = Columns.Cast<GridViewDataColumn>().Select(c => c);
                foreach (CustomColumn customColumn in CustomColumnModel.VisibleCustomColumns)
                {
                    if (!currentColumns.Where(c => c.HeaderText == customColumn.DisplayName).Any())
                    {
                        GridViewDataColumn column = null;
                        switch (customColumn.Type)
                        {
                            case CustomColumnType.Text:
                                column = new GridViewTextBoxColumn();
                                break;
                            case CustomColumnType.ComboBox:
                            case CustomColumnType.TableEntries:
                                column = new GridViewComboBoxColumn();
                                break;
                            case CustomColumnType.CheckBox:
                                column = new GridViewCheckBoxColumn();
                                break;
                            case CustomColumnType.Date:
                                column = new GridViewDateTimeColumn();
                                ((GridViewDateTimeColumn)column).Format = DateTimePickerFormat.Short;
                                ((GridViewDateTimeColumn)column).FormatString = "{0:d}";
                                break;
                            case CustomColumnType.Link:
                                column = new GridViewHyperlinkColumn();
                                ((GridViewHyperlinkColumn)column).HyperlinkOpenAction = HyperlinkOpenAction.SingleClick;
                                break;
                        }

                        if (Columns.Count <= 0)
                            Columns.Add(column);
                        else
                            Columns.Insert(Columns.Count - (AllowUserToDeleteRows ? 1 : 0), column); // before "delete" icon column

                        column.FieldName = customColumn.Name;
                        column.HeaderText = customColumn.DisplayName;
                        column.HeaderTextAlignment = ContentAlignment.MiddleLeft;
                        // The minimum width is the header text width plus 21 pixels and is also
                        // the starting width: a header measuring 60 pixels gives 81.
                        column.MinWidth = TextRenderer.MeasureText(column.HeaderText, Font).Width + 21;
                        column.Name = customColumn.Name;
                        column.Width = column.MinWidth;
                    }

                    // Runs once per visible custom column, since it sits inside the loop.
                    if (CustomColumnModel.VisibleCustomColumns.Count > 0 || clear)
                    {
                        ResizeGridToFit();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the current row rather than the selection; in virtual mode the row index is mapped
        /// into the virtual list, and any exception is logged and null returned.
        /// </summary>
        public object GetCurrentDataBoundItem()
        {
            object selectedItem = null;
            try
            {
                GridViewDataRowInfo selectedRow = CurrentRow as GridViewDataRowInfo;
                if (selectedRow != null)
                {
                    if (VirtualMode)
                    {
                        if (VirtualDataSource != null && selectedRow.Index < VirtualDataSource.List.Count)
                        {
                            selectedItem = VirtualDataSource.List[selectedRow.Index];
                        }
                    }
                    else
                    {
                        selectedItem = selectedRow.DataBoundItem;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex.Message, ex);
            }
            return selectedItem;
        }

        public T GetCurrentDataBoundItem<T>() where T : class
        {
            var item = GetCurrentDataBoundItem(); // can directly use 'as T' in most cases but T? is not supported because of 'where' constraint and need compatibilty with .net 3.5
            return item as T;
        }

        /// <summary>
        /// Finds the row holding the item, by list index in virtual mode or by reference equality
        /// otherwise, and makes it the only selected, current and visible row. When the item is not
        /// found, the selection is cleared and no row is current; when it is already current,
        /// nothing changes.
        /// </summary>
        public void SetCurrentDataboundItem(object value)
        {
            GridViewRowInfo row = null;
            if (VirtualMode && VirtualDataSource != null)
            {
                int tableIndex = VirtualDataSource.IndexOf(value);
                if (tableIndex >= 0)
                {
                    row = Rows[tableIndex];
                }
            }
            else
            {
                row = Rows.FirstOrDefault(entry => entry.DataBoundItem == value);
            }
            if (CurrentRow != row)
            {
                ClearSelection();
                CurrentRow = row;
                if (CurrentRow != null)
                {
                    CurrentRow.IsCurrent = true;
                    CurrentRow.IsSelected = true;
                    CurrentRow.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Gives combo box custom columns their item lists: ComboBox columns use PossibleValues,
        /// TableEntries columns use the entries of the referenced table, and in both cases the
        /// stored value serves as both display text and value. Columns that are not combo box
        /// columns, and positions past the Delete column, are skipped.
        /// </summary>
        public void SetDataSourceCustomColumn()
        {
            if (IsHandlingCustomColumns && CustomColumnModel != null && Columns.Count > CustomColumnOffset + 1)
            {
                for (int index = 0; index < CustomColumnModel.VisibleCustomColumns.Count; index++)
                {
                    var customColumn = CustomColumnModel.VisibleCustomColumns[index];
                    if (Columns.Count - (AllowUserToDeleteRows ? 1 : 0) > (CustomColumnOffset + 1 + index))
                    {
                        var column = Columns[CustomColumnOffset + 1 + index] as GridViewComboBoxColumn;
                        if (column == null)
                        {
                            continue;
                        }

                        switch (customColumn.Type)
                        {
                            case CustomColumnType.ComboBox:
                                if (customColumn.PossibleValues == null)
                                {
                                    continue;
                                }
                                column.DataSource = customColumn.PossibleValues.Select(p => new KeyValuePair<string, string>(p.Value, p.Value)).ToList();
                                column.DisplayMember = "Key";
                                column.ValueMember = "Value";
                                break;
                            case CustomColumnType.TableEntries:
                                if (CustomColumnModel.TableLibrary != null && !string.IsNullOrEmpty(customColumn.TableId))
                                {
                                    var table = CustomColumnModel.TableLibrary.GetTableById(customColumn.TableId);
                                    if (table != null && table.Entries != null)
                                    {
                                        column.DataSource = table.Entries.Select(p => new KeyValuePair<string, string>(p.Value, p.Value)).ToList();
                                        column.DisplayMember = "Key";
                                        column.ValueMember = "Value";
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A set, so two visible columns bound to the same field contribute one name.
        /// </summary>
        public HashSet<string> GetVisibleColumnFieldNames()
        {
            var fieldNames = new HashSet<string>();
            foreach (var column in Columns)
            {
                if (column.IsVisible)
                {
                    fieldNames.Add(column.FieldName);
                }
            }
            return fieldNames;
        }

        /// <summary>
        /// Reloads the custom cells of every data row from its bound model; rows whose item is not
        /// an ICustomColumnEntryModel are left unchanged.
        /// </summary>
        public void UpdateAllRowCustomColumns()
        {
            if (IsHandlingCustomColumns)
            {
                foreach (var row in Rows)
                {
                    if (row is GridViewDataRowInfo)
                    {
                        var entry = row.DataBoundItem as ICustomColumnEntryModel;
                        UpdateRowCustomColumn((GridViewDataRowInfo)row, entry, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds tab-separated text: one line of visible column headers, then one line per data
        /// row, descending into group rows through GetRowStringContent.
        /// </summary>
        public string GetGridStringContent()
        {
            var result = new StringBuilder();
            for (int i = 0; i < Columns.Count; i++)
            {
                var col = Columns[i] as GridViewDataColumn;
                if (col.IsVisible)
                {
                    result.Append(col.HeaderText).Append(i < Columns.Count - 1 ? "\t" : string.Empty);
                }
            }
            result.Append(Environment.NewLine);

            GetRowStringContent(ChildRows, ref result);

            return result.ToString();
        }

        /// <summary>
        /// Data rows add their visible cell values, with null written as an empty string; non-data
        /// rows that have children, such as group rows, are walked recursively with the same
        /// builder.
        /// </summary>
        public void GetRowStringContent(GridViewChildRowCollection currentRowCollection, ref StringBuilder builder)
        {
            for (int j = 0; j < currentRowCollection.Count; j++)
            {
                var val = currentRowCollection[j];
                if (val is GridViewDataRowInfo)
                {
                    for (int i = 0; i < val.Cells.Count; i++)
                    {
                        var col = Columns.Count > i ? Columns[i] : null;
                        if (col != null && col.IsVisible)
                        {
                            var cell = val.Cells[i];
                            builder.Append(cell.Value != null ? cell.Value.ToString() : string.Empty).Append(i < val.Cells.Count - 1 ? "\t" : string.Empty);
                        }
                    }

                    if (j < Rows.Count - 1)
                    builder.Append(Environment.NewLine);
                }
                else if(val.ChildRows.Count > 0)
                {
                    GetRowStringContent(val.ChildRows, ref builder);
                }
            }
        }

        /// <summary>
        /// Clears the selection first; an index at or past RowCount leaves nothing selected. The
        /// index must not be negative.
        /// </summary>
        public void SelectRow(int index)
        {
            ClearSelection();
            if (RowCount > index)
            {
                Rows[index].IsSelected = true;
                Rows[index].IsCurrent = true;
            }
        }

        public bool IsAddButtonVisible()
        {
            return AllowUserToAddRows && !ReadOnly;
        }

        public bool IsImportButtonVisible()
        {
            return AllowUserToImportRows && !ReadOnly;
        }

        /// <summary>
        /// Removes the column and inserts it at newPosition when that is still inside the shortened
        /// collection, otherwise appends it. With 5 columns, moving one to position 4 leaves 4
        /// columns after removal, so it is appended and ends at index 4 anyway.
        /// </summary>
        public void MoveColumn(string columnName, int newPosition)
        {
            GridViewDataColumn column = Columns[columnName];
            if (column != null)
            {
                Columns.Remove(columnName);
                if (ColumnCount > newPosition)
                {
                    Columns.Insert(newPosition, column);
                }
                else
                {
                    Columns.Add(column); // add default
                }
            }
        }

        public void ClearSelectionAndCurrentRow()
        {
            ClearSelection();
            CurrentRow = null;
        }

        /// <summary>
        /// Produces independent copies through Clone, so later changes to the grid's grouping,
        /// filtering or sorting do not affect them. Group descriptors are rebuilt from their
        /// expression and format, with cloned group names.
        /// </summary>
        public void CopyGroupFilterSortCollection(
            out GroupDescriptorCollection groupDescriptorCollection,
            out FilterDescriptorCollection filterDescriptorCollection,
            out SortDescriptorCollection sortDescriptorCollection)
        {
            groupDescriptorCollection = new GroupDescriptorCollection();
            filterDescriptorCollection = new FilterDescriptorCollection();
            sortDescriptorCollection = new SortDescriptorCollection();

            // Group Descriptors
            foreach (GroupDescriptor groupDescriptor in GroupDescriptors)
            {
                GroupDescriptor groupDescriptorCopy = new GroupDescriptor(groupDescriptor.Expression, groupDescriptor.Format);
                foreach (SortDescriptor sortDescriptor in groupDescriptor.GroupNames)
                {
                    groupDescriptorCopy.GroupNames.Add(sortDescriptor.Clone() as SortDescriptor);
                }
                groupDescriptorCollection.Add(groupDescriptorCopy);
            }

            // Filter Descriptors
            foreach (FilterDescriptor filterDescriptor in FilterDescriptors)
            {
                filterDescriptorCollection.Add(filterDescriptor.Clone() as FilterDescriptor);
            }

            // Sort Descriptors
            foreach (SortDescriptor sortDescriptor in SortDescriptors)
            {
                sortDescriptorCollection.Add(sortDescriptor.Clone() as SortDescriptor);
            }
        }

        /// <summary>
        /// Replaces the grid's filters, groups and sorts with the given ones, keeping only
        /// descriptors whose property names match an existing column name; a group descriptor is
        /// kept when any of its group names matches. The descriptor objects are added as they are,
        /// not copied.
        /// </summary>
        public void MergeGroupFilterSortCollection(
            GroupDescriptorCollection groupDescriptorCollection,
            FilterDescriptorCollection filterDescriptorCollection,
            SortDescriptorCollection sortDescriptorCollection)
        {
            FilterDescriptors.Clear();
            GroupDescriptors.Clear();
            SortDescriptors.Clear();

            // Filter Descriptors
            foreach (FilterDescriptor filterDescriptor in filterDescriptorCollection)
            {
                if (Columns.Any(entry => entry.Name == filterDescriptor.PropertyName))
                {
                    FilterDescriptors.Add(filterDescriptor);
                }
            }

            // Group Descriptors
            foreach (GroupDescriptor groupDescriptor in groupDescriptorCollection)
            {
                if (Columns.Any(column => groupDescriptor.GroupNames.Any(groupName => column.Name == groupName.PropertyName)))
                {
                    GroupDescriptors.Add(groupDescriptor);
                }
            }

            // Sort Descriptors
            foreach (SortDescriptor sortDescriptor in sortDescriptorCollection)
            {
                if (Columns.Any(entry => entry.Name == sortDescriptor.PropertyName))
                {
                    SortDescriptors.Add(sortDescriptor);
                }
            }
        }

        public void Export(string filename)
        {
            Export(filename, null);
        }

        /// <summary>
        /// Asks for a target through the save dialog, waits until the file is not in use, deletes
        /// any existing file and exports with the exporter matching the file's package type,
        /// leaving hidden rows out. When the file exists afterwards, it is imported into the
        /// document library if the user chose the library, and then opened with its associated
        /// program. Any exception is logged and shown as an error.
        /// </summary>
        public void Export(string filename, HashSet<DocumentPackageType> filters)
        {
            Form parentForm = FormUtil.GetTopForm(this);
            try
            {
                // Without a file name, the default name comes from the resources; without filters,
                // Excel, CSV and PDF are offered.
                if (string.IsNullOrEmpty(filename))
                {
                    filename = ResourceUtil.GetResource(Resource.ResourceManager, "lblCxGridView_ExportGridFilename");
                }

                if (filters == null)
                {
                    filters = new HashSet<DocumentPackageType> { DocumentPackageType.Excel, DocumentPackageType.Csv, DocumentPackageType.Pdf };
                }

                string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCxGridView_ExportGrid");
                var model = new OpenSaveLibraryItemModel()
                {
                    Title = title,
                    FileName = filename,
                    Filters = filters,
                    Type = OpenSaveLibraryItemType.Excel
                };

                var saveResult = FormUtil.ShowSaveDialog(parentForm, model);

                if (saveResult == null ||
                    saveResult.SaveEntry == null ||
                    string.IsNullOrEmpty(saveResult.LocalFullName))
                {
                    return;
                }

                // A .xlsx target is redirected to a .xls local file through SetLocalFile, since
                // the spreadsheet exporter used below produces ExcelML.
                if (saveResult.LocalFullName.EndsWith(".xlsx"))
                {
                    var tempFile = saveResult.LocalFullName.Replace(".xlsx", ".xls");
                    saveResult.SaveEntry.SetLocalFile(tempFile);
                }

                // Asks Retry or Cancel for as long as the file is in use; Cancel ends the export
                // without writing anything.
                while (FileUtil.FileInUse(saveResult.LocalFullName))
                {
                    title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCxGridView_TargetFileInUse");
                    string lbl = ResourceUtil.GetResource(Resource.ResourceManager, "lblCxGridView_TargetFileInUse");
                    var retCode = FormUtil.ShowQuestion(parentForm, new QuestionMessage(title, lbl, MessageBoxButton.RetryCancel));
                    if (retCode == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                FileUtil.DeleteFile(saveResult.LocalFullName);

                var packageType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(saveResult.LocalFullName);
                switch (packageType)
                {
                    case DocumentPackageType.Spreadsheet:
                        {
                            var excelML = new ExportToExcelML(this);
                            excelML.HiddenRowOption = HiddenOption.Excluded;
                            excelML.RunExport(saveResult.LocalFullName);
                            break;
                        }
                    case DocumentPackageType.Csv:
                        {
                            var csv = new ExportToCSV(this);
                            csv.HiddenRowOption = HiddenOption.Excluded;
                            csv.RunExport(saveResult.LocalFullName);
                            break;
                        }
                    case DocumentPackageType.Pdf:
                        {
                            var pdf = new ExportToPDF(this);
                            pdf.HiddenRowOption = HiddenOption.Excluded;
                            pdf.RunExport(saveResult.LocalFullName);
                            break;
                        }
                    default:
                        title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCxGridView_ExportUnsupportedFormat");
                        string lbl = ResourceUtil.GetResource(Resource.ResourceManager, "lblCxGridView_ExportUnsupportedFormat");
                        FormUtil.ShowWarning(parentForm, new WarningMessage(title, lbl));
                        break;

                }

                // The local file may be missing when an unsupported format was picked, in which
                // case nothing is imported or opened.
                if (saveResult.SaveEntry.LocalExists)
                {
                    if (saveResult.UseLibrary)
                    {
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveResult.SaveEntry);
                    }

                    Process.Start(saveResult.LocalFullName);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCxGridView_ExportError");
                string lbl = ResourceUtil.GetResource(Resource.ResourceManager, "lblCxGridView_ExportError");

                FormUtil.ShowError(parentForm, new ErrorMessage(ErrorType.Error, title, lbl, null));
            }
        }

        /// <summary>
        /// Adds one text column per data table column, named after it, when the table has columns,
        /// then shows the rows in virtual mode. The BindingSource wraps a new list copied from the
        /// table's rows, so rows added to the table later are not shown until this is called again.
        /// </summary>
        public void SetDataTableDataSource(CxDataTable dataTable)
        {
            if (dataTable != null)
            {
                if(dataTable.ContainsColumn)
                {
                    foreach(CxDataColumn column in dataTable.Columns)
                    {
                        Telerik.WinControls.UI.GridViewTextBoxColumn textBoxColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
                        textBoxColumn.FieldName = column.ColumnName;
                        textBoxColumn.HeaderText = column.ColumnName;
                        textBoxColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
                        // The minimum width is the header width plus 21 pixels, as for custom
                        // columns.
                        textBoxColumn.MinWidth = TextRenderer.MeasureText(column.ColumnName, this.Font).Width + 21;
                        textBoxColumn.Name = column.ColumnName;
                        this.Columns.Add(textBoxColumn);
                    }
                }                
                VirtualDataSource = new BindingSource { DataSource = new List<CxDataRow>(dataTable.Rows) };
            }
        }

        /// <summary>
        /// Reads a value by row index and column name from the virtual list: CxDataRow items by
        /// name through GetDataEntry, other items through the public property named by the column's
        /// FieldName, falling back to ICustomColumnEntryModel. Returns null for an index out of
        /// range, a null item, an empty name or an unknown column; VirtualDataSource must be set.
        /// </summary>
        public object GetVirtualProperty(int rowIndex, string columnName)
        {
            if (rowIndex >= 0 && rowIndex < VirtualDataSource.List.Count)
            {
                var dataBoundItem = VirtualDataSource.List[rowIndex];
                if (dataBoundItem != null && !String.IsNullOrEmpty(columnName))
                {
                    if(dataBoundItem is CxDataRow)
                    {
                        return (dataBoundItem as CxDataRow).GetDataEntry(columnName);
                    }
                    else
                    {
                        if(Columns.Contains(columnName))
                        {
                            var gridViewDataColumn = Columns[columnName];
                            string fieldName = gridViewDataColumn.FieldName;
                            var propertyInfo = GetPropertyInfo(gridViewDataColumn.Index, fieldName, dataBoundItem);
                            if (propertyInfo != null)
                            {
                                return propertyInfo.GetValue(dataBoundItem, null);
                            }
                            else if (dataBoundItem is ICustomColumnEntryModel)
                            {
                                return (dataBoundItem as ICustomColumnEntryModel).GetCustomPropertyValue(fieldName);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the owning grid from a cell, first through the cell's grid control and then
        /// through its grid view element; null when neither is a CxGridView.
        /// </summary>
        public static CxGridView GetGridViewFrom(GridCellElement cellElement)
        {
            CxGridView gridView = null;
            if(cellElement != null)
            {
                gridView = cellElement.GridControl as CxGridView;
                if(gridView == null && cellElement.GridViewElement != null)
                {
                    gridView = cellElement.GridViewElement.GridControl as CxGridView;
                }
            }
            return gridView;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Ignored unless adding is allowed and the grid is writable. A failure while creating the
        /// row is logged, and AddClick is still raised afterwards.
        /// </summary>
        protected void OnAddClick(object sender, EventArgs e)
        {
            if (AllowUserToAddRows && !ReadOnly)
            {
                try
                {
                    if (AddRowOnAddClick)
                    {
                        if (DataSource == null)
                        {
                            Rows.AddNew();
                        }
                        else
                        {
                            (DataSource as BindingSource).AddNew();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }

                if (AddClick != null)
                {
                    AddClick(sender, e);
                }
            }
        }

        /// <summary>
        /// Ignored unless deleting is allowed and the grid is writable. Removing the row raises the
        /// Rows Remove notification, so RowRemoved handlers run before DeleteClick handlers.
        /// </summary>
        protected void OnDeleteClick(object sender, GridViewCellEventArgs e)
        {
            if(AllowUserToDeleteRows && !ReadOnly)
            {
                try
                {
                    if (DeleteRowOnDeleteClick)
                    {
                        Rows.Remove(e.Row);
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }

                if (DeleteClick != null)
                {
                    DeleteClick(sender, e);
                }
            }
        }
        
        protected void OnImportClick(object sender, EventArgs e)
        {
            if (AllowUserToImportRows && !ReadOnly)
            {
                if (ImportClick != null)
                {
                    ImportClick(sender, e);
                }
            }
        }

        /// <summary>
        /// Returns false when a handler cancelled the export.
        /// </summary>
        protected bool OnExportClick(ExportEventArgs e)
        {
            if (ExportClick != null)
            {
                ExportClick(this, e);
            }
            return !e.Cancel;
        }

        protected void OnMoveDownClick(object sender, GridViewCellEventArgs e)
        {
            if (MoveDownClick != null)
            {
                MoveDownClick(sender, e);
            }
        }

        protected void OnMoveUpClick(object sender, GridViewCellEventArgs e)
        {
            if (MoveUpClick != null)
            {
                MoveUpClick(sender, e);
            }
        }

        /// <summary>
        /// With no RowAdded subscriber, date-time columns of the new row default to today, but only
        /// when the row has exactly one cell per column; failures are swallowed.
        /// </summary>
        protected void OnRowAdded(object sender, GridViewRowEventArgs e)
        {
            if (RowAdded != null)
            {
                RowAdded(sender, e);
            }
            else
            {
                try
                {
                    GridViewCellInfoCollection cells = (e != null && e.Row != null) ? e.Row.Cells : null;
                    if (cells != null && Columns.Count == cells.Count)
                    {
                        // Set datetime to today by default
                        for (int index = 0; index < Columns.Count; index++)
                        {
                            if (Columns[index] is GridViewDateTimeColumn)
                            {
                                cells[index].Value = DateTime.Today;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        protected void OnRowRemoved(object sender, EventArgs e)
        {
            if (RowRemoved != null)
            {
                RowRemoved(sender, e);
            }
        }

        protected void OnRowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            if (RowSelectionChanged != null)
            {
                RowSelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns false when a handler cancelled, and ShowCtxActions then shows no menu.
        /// </summary>
        protected bool OnActions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
            return !e.Cancel;
        }

        protected void OnColumnVisibilityChanged(object sender, RadPropertyChangedEventArgs e)
        {
            if (ColumnVisibilityChanged != null)
            {
                ColumnVisibilityChanged(sender, e);
            }
        }

        protected void OnEditCellClick(object sender, GridViewCellEventArgs e)
        {
            if (EditCellClick != null)
            {
                EditCellClick(sender, e);
            }
        }

        protected void OnEditClick(object sender, GridViewCellEventArgs e)
        {
            if (EditClick != null)
            {
                EditClick(sender, e);
            }
        }

        /// <summary>
        /// Public so that code outside the grid can raise DeleteAll_Clicked and CheckAll_Clicked on
        /// it.
        /// </summary>
        public void OnDeleteAll_Clicked()
        {
            if (DeleteAll_Clicked != null)
                DeleteAll_Clicked(this, EventArgs.Empty);
        }

        public void OnCheckAll_Clicked(CheckAllClickedEventArgs e)
        {
            if (CheckAll_Clicked != null)
                CheckAll_Clicked(this, e);
        }

        /// <summary>
        /// Returns true when no handler set Handled, meaning the grid's own formatting should still
        /// be applied.
        /// </summary>
        protected bool OnCustomCellFormatting(object sender, CustomCellFormattingEventArgs e)
        {
            if (CustomCellFormatting != null)
            {
                CustomCellFormatting(sender, e);
            }
            return !e.Handled;
        }

        protected void OnRowMoved(RowMovedEventArgs e)
        {
            if (RowMoved != null)
            {
                RowMoved(this, e);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Creates a strip on first read, and re-applies the professional render mode and shared
        /// renderer on every read, so a strip assigned through the setter also gets them once read.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                if (base.ContextMenuStrip == null)
                    base.ContextMenuStrip = new ContextMenuStrip();

                base.ContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
                base.ContextMenuStrip.Renderer = MenuRenderer.Instance;

                return base.ContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the drop-down editor of a custom column cell with that column's choices. The
        /// current column index is turned into a custom column index, excluding the trailing Delete
        /// column when deletion is allowed. Entries are pairs of display text and stored value;
        /// TableEntries shows the description when there is one, otherwise the value.
        /// </summary>
        private void HandleCustomColumns(IInputEditor activeEditor)
        {
            try
            {
                if (IsHandlingCustomColumns && CurrentCell != null && CurrentCell.ColumnIndex > CustomColumnOffset
                    && (!AllowUserToDeleteRows || CurrentCell.ColumnIndex < ColumnCount - 1))
                {
                    // With offset 1, editing column 3 gives custom column index 1, the second
                    // visible custom column.
                    _customColumnIndex = CurrentCell.ColumnIndex - CustomColumnOffset - 1;
                    if (_customColumnIndex >= 0 &&
                        CustomColumnModel.VisibleCustomColumns.Count > _customColumnIndex)
                    {
                        var customColumn = CustomColumnModel.VisibleCustomColumns[_customColumnIndex];

                        RadDropDownListEditor dropDownListEditor = activeEditor as RadDropDownListEditor;
                        if (dropDownListEditor != null)
                        {
                            var possibleValues = new List<KeyValuePair<string, string>>(); // key: display property value[0], value: datasource property value[1] (as in combox datasource value)
                            switch (customColumn.Type)
                            {
                                case CustomColumnType.ComboBox:
                                    if (customColumn.PossibleValues != null)
                                    {
                                        possibleValues = new List<KeyValuePair<string, string>>(customColumn.PossibleValues);
                                    }
                                    break;
                                case CustomColumnType.TableEntries:
                                    if (CustomColumnModel.TableLibrary != null && !string.IsNullOrEmpty(customColumn.TableId))
                                    {
                                        var table = CustomColumnModel.TableLibrary.GetTableById(customColumn.TableId);
                                        if (table != null && table.Entries != null)
                                        {                                            
                                            possibleValues = table.Entries.Select(p => new KeyValuePair<string, string>(!string.IsNullOrEmpty(p.Description) ? p.Description : p.Value, p.Value)).ToList();
                                        }
                                    }
                                    break;
                            }
                            // A blank first entry lets the user clear the value, but it is added
                            // only when there are real choices; an empty list stays empty.
                            if(possibleValues.Count > 0)
                            {
                                possibleValues.Insert(0, new KeyValuePair<string, string>(string.Empty, string.Empty));
                            }

                            ((RadDropDownListElement)((RadDropDownListEditor)dropDownListEditor).EditorElement).DataSource = possibleValues;
                            ((RadDropDownListElement)((RadDropDownListEditor)dropDownListEditor).EditorElement).DisplayMember = "Key";
                            ((RadDropDownListElement)((RadDropDownListEditor)dropDownListEditor).EditorElement).ValueMember = "Value";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the accessible role and theme name inside BeginInit/EndInit on the control and its
        /// master template, with layout suspended meanwhile.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // CxGridView
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.ThemeName = "AlmevanTheme";
            ((System.ComponentModel.ISupportInitialize)(this.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// In read-only mode both links and the separator are hidden. Otherwise each link follows
        /// its AllowUserTo* flag, and the separator is shown only when the vertical scrollbar is
        /// visible, the horizontal one is not, and at least one link is allowed.
        /// </summary>
        private void ManageBottomPanelVisibility()
        {
            if (!ReadOnly)
            {
                _bottomPanel.ShowAddLink = AllowUserToAddRows;
                _bottomPanel.ShowImportLink = AllowUserToImportRows;
                _bottomPanel.ShowSeparator = IsVerticalScrollVisible && !IsHorizontalScrollVisible && (AllowUserToAddRows || AllowUserToImportRows);
            }
            else
            {
                _bottomPanel.ShowAddLink = false;
                _bottomPanel.ShowImportLink = false;
                _bottomPanel.ShowSeparator = false;
            }
        }

        /// <summary>
        /// The Delete column is visible only while deletion is allowed and the grid is writable;
        /// grids without a column of that name are left unchanged.
        /// </summary>
        private void ManageDeleteColumnVisibility()
        {
            try
            {
                if (Columns.Contains(DELETE_COLUMN_NAME))
                {
                    Columns[DELETE_COLUMN_NAME].IsVisible = AllowUserToDeleteRows && !ReadOnly;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Selects the item whose value, compared as text, equals the cell value, then the item
        /// whose display text equals it, else no item; a cell without a value also selects none.
        /// The popup width is then set to the widest display text and 12 items are shown at once.
        /// </summary>
        private void SetDropDownListProperties(IInputEditor activeEditor)
        {
            try
            {
                var dropDownListEditor = activeEditor as RadDropDownListEditor;
                if (dropDownListEditor != null)
                {
                    RadDropDownListEditorElement dropDownEditorElement = dropDownListEditor.EditorElement as RadDropDownListEditorElement;
                    if (dropDownEditorElement != null)
                    {
                        // By default, select the Item that has value = to the current cell value. Else, select the Item that has 
                        // DisplayValue = to the current cell value, else select none
                        GridComboBoxCellElement oCurrentElement = ((RadDropDownListEditor)activeEditor).OwnerElement as GridComboBoxCellElement;
                        if (oCurrentElement != null && oCurrentElement.Value != null)
                        {
                            string textToSelect = oCurrentElement.Value.ToString();
                            RadListDataItem oSourceItem = dropDownEditorElement.Items.FirstOrDefault(item => (item.Value == null ? null : item.Value.ToString()) == textToSelect);
                            if (oSourceItem != null)
                            {
                                dropDownEditorElement.SelectedItem = oSourceItem;
                            }
                            else
                            {
                                oSourceItem = dropDownEditorElement.Items.FirstOrDefault(item => (item.DisplayValue).ToString() == textToSelect);
                                if (oSourceItem != null)
                                {
                                    dropDownEditorElement.SelectedItem = oSourceItem;
                                }
                                else
                                {
                                    dropDownEditorElement.SelectedIndex = -1;
                                }
                            }
                        }
                        else
                        {
                            dropDownEditorElement.SelectedIndex = -1;
                        }

                        // Because by default the DropDownListElement.DropDownWidth TRUNCATES to the column width, 
                        // make sure not to get truncated, and to display the longest Item.
                        dropDownEditorElement.DropDownWidth = 0;
                        // Each width is the measured text plus 30 pixels, and the widest wins:
                        // texts of 80 and 120 pixels give a popup width of 150.
                        foreach (RadListDataItem oListItem in dropDownEditorElement.Items)
                        {
                            string txt = oListItem.DisplayValue as string;
                            if (txt != null)
                            {
                                int width = TextRenderer.MeasureText(txt, dropDownEditorElement.Font).Width + 30;
                                if (width > dropDownEditorElement.DropDownWidth)
                                {
                                    dropDownEditorElement.DropDownWidth = width;
                                }
                            }
                        }

                        dropDownEditorElement.DefaultItemsCountInDropDown = 12;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Stores the edited text in the row's model under the custom column's name, then reloads
        /// all custom cells of the row from the model so they show the stored form. A row whose
        /// item is not an ICustomColumnEntryModel is not written, and the reload then does nothing.
        /// </summary>
        private void UpdateCustomColumnValue(GridViewDataRowInfo row, GridViewDataColumn column, string value)
        {
            try
            {
                if (column.Index > CustomColumnOffset)
                {
                    _customColumnIndex = column.Index - CustomColumnOffset - 1;
                    var model = row.DataBoundItem as ICustomColumnEntryModel;
                    if (CustomColumnModel != null &&
                        CustomColumnModel.VisibleCustomColumns != null &&
                        _customColumnIndex >= 0 &&
                        _customColumnIndex < CustomColumnModel.VisibleCustomColumns.Count &&
                        model != null)
                    {
                        var customColumn = CustomColumnModel.VisibleCustomColumns[_customColumnIndex];
                        model.SetCustomPropertyValue(customColumn.Name, value);
                    }
                    UpdateRowCustomColumn(row, model, true);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// For each visible custom column that has a cell in the row, reads the stored string from
        /// the model and writes its display form to the cell, only when it differs. A continue
        /// inside the switch skips to the next custom column without writing. The trailing Delete
        /// cell is excluded when deletion is allowed.
        /// </summary>
        private void UpdateRowCustomColumn(GridViewDataRowInfo row, ICustomColumnEntryModel entry, bool setDataSource)
        {
            try
            {
                if (IsHandlingCustomColumns && CustomColumnModel != null && row != null && entry != null && row.Cells.Count > (CustomColumnOffset + 1))
                {
                    for (int index = 0; index < CustomColumnModel.VisibleCustomColumns.Count; index++)
                    {
                        if (row.Cells.Count - (AllowUserToDeleteRows ? 1 : 0) > (CustomColumnOffset + 1 + index))
                        {
                            var customColumn = CustomColumnModel.VisibleCustomColumns[index];
                            var cell = row.Cells[CustomColumnOffset + 1 + index];
                            string value = entry.GetCustomPropertyValue(customColumn.Name);
                            if (cell != null)
                            {
                                switch (customColumn.Type)
                                {
                                    case CustomColumnType.Text:
                                    case CustomColumnType.ComboBox:
                                    case CustomColumnType.TableEntries:
                                        {
                                            if (StringUtil.Compare(cell.Value as string, value))
                                            {
                                                continue;
                                            }
                                            cell.Value = value;
                                            break;
                                        }
                                    case CustomColumnType.CheckBox:
                                        {
                                            // Empty or missing values become an empty string
                                            // before parsing; the cell receives the parsed bool as
                                            // the text "True" or "False".
                                            value = (string.IsNullOrEmpty(value) ? string.Empty : value.ToLower());
                                            bool result = FormatUtil.TryParseBool(value);

                                            if (result.Equals(cell.Value))
                                            {
                                                continue;
                                            }
                                            cell.Value = result.ToString(); // Use indirect method to allow empty value to be set (without casting exception and setting the value to false. When null is passed as value to parse method)
                                            break;
                                        }
                                    case CustomColumnType.Date:
                                        {
                                            value = (value ?? string.Empty);
                                            DateTime today = DateTime.Today;
                                            // When the text does not give a date other than today,
                                            // a positive number is read as a day count instead:
                                            // the date becomes today plus that count minus 2 days,
                                            // so 10 gives today plus 8 days.
                                            DateTime result = FormatUtil.TryParseDateTime(value, today);
                                            if (result.Equals(today))
                                            {
                                                double oaDate = FormatUtil.TryParseDouble(value);
                                                if (oaDate > 0)
                                                {
                                                    oaDate -= 2d; // to make it out of leap year bug
                                                    result = today.AddDays(oaDate);
                                                }
                                            }
                                            if (result.Equals(cell.Value))
                                            {
                                                continue;
                                            }
                                            cell.Value = result.ToShortDateString();
                                            break;
                                        }
                                    case CustomColumnType.Link:
                                        {
                                            // A value of the form "target|Label" splits at the
                                            // first bar into the Tag, kept for click handling, and
                                            // the displayed text. A bar at the start or end, as in
                                            // "|Label" or "target|", keeps the whole string for
                                            // both.
                                            value = (value ?? string.Empty);
                                            string displayName = value;
                                            string url = value;

                                            int separatorIndex = value.IndexOf("|");
                                            if (separatorIndex > 0 && separatorIndex + 1 < value.Length)
                                            {
                                                url = value.Substring(0, separatorIndex);
                                                displayName = value.Substring(separatorIndex + 1);
                                            }

                                            cell.Tag = url; // temporarily store URL for Click handle

                                            if (!StringUtil.Compare(cell.Value as string, displayName))
                                            {
                                                cell.Value = displayName;
                                            }
                                            break;
                                        }
                                }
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
        /// Returns the larger of the column's minimum width and the widest measured value in that
        /// column, looking only at the data rows currently realized on screen, not at every row.
        /// </summary>
        private int ComputeDesiredWidth(GridViewDataColumn column)
        {
            int width = column.MinWidth;

            var dataRows = TableElement.VisualRows.OfType<GridDataRowElement>();
            int rowCount = dataRows.Count();

            for (int i = 0; i < rowCount; i++)
            {
                var rowItem = dataRows.ElementAt(i);
                var value = rowItem.Data.Cells[column.Index].Value;
                var strValue = (value != null) ? value.ToString() : string.Empty;
                width = Math.Max(width, TextRenderer.MeasureText(strValue, Font).Width);
            }

            return width;
        }

        /// <summary>
        /// Compares the control width, less the vertical scrollbar, with two sums over visible
        /// columns: their minimum widths and their current widths, each grouped column counting 20.
        /// If the current widths leave spare room, Fill mode is set and headers best-fitted; if the
        /// minimum widths do not fit, mode None is set so a horizontal scrollbar appears; otherwise
        /// None is also set when the content widths do not fit. With 600 pixels less a 17-pixel
        /// scrollbar, minimums of 100 and 150 and widths of 120 and 160, the result is Fill, unless
        /// the measured contents exceed 583.
        /// </summary>
        private void ResizeGridToFit()
        {
            if (!DisableAutomaticResize)
            {
                SuspendLayout();
                if (DisplayedColumnCount(true) > 0 && MasterTemplate.Columns.Count > 0)
                {
                    int totalWidth = this.Width;
                    int vScroolbarDesiredWidth = TableElement.VScrollBar.Visibility == ElementVisibility.Visible ? (int)TableElement.VScrollBar.DesiredSize.Width : 0;
                    totalWidth -= vScroolbarDesiredWidth;

                    int fullVisibleWidth = 0; // stores the width for when there is vertical scrollbar
                    int visibleTotalWidth = 0;

                    foreach (GridViewDataColumn column in Columns)
                    {
                        if (column.IsVisible)
                        {
                            if (column.IsGrouped)
                            {
                                fullVisibleWidth += GRIDVIEW_INDENT_COLUMN_WIDTH;
                                visibleTotalWidth += GRIDVIEW_INDENT_COLUMN_WIDTH;
                            }
                            else
                            {
                                fullVisibleWidth += column.MinWidth;
                                visibleTotalWidth += column.Width;
                            }
                        }
                    }

                    // There is too much space, change to fill mode
                    if (totalWidth > visibleTotalWidth)
                    {
                        AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                        BestFitColumns(BestFitColumnMode.HeaderCells);
                    }

                    // Never use fill mode because it's too wide
                    if (fullVisibleWidth > totalWidth)
                    {
                        AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
                    }
                    else
                    {
                        // if totalSize is too small, use fill, and a scrollbar will appear
                        int computeVisibleTotalWidth = 0;
                        foreach (GridViewDataColumn column in Columns)
                        {
                            if (column.IsVisible)
                            {
                                if (column.IsGrouped)
                                {
                                    computeVisibleTotalWidth += GRIDVIEW_INDENT_COLUMN_WIDTH;
                                }
                                else
                                {
                                    computeVisibleTotalWidth += ComputeDesiredWidth(column);
                                }
                            }
                        }

                        if (computeVisibleTotalWidth > totalWidth)
                        {
                            AutoSizeColumnsMode =GridViewAutoSizeColumnsMode.None;
                        }
                    }
                }
                // The measure is invalidated even when no column is visible, so the panel is laid
                // out again in every case.
                GridViewElement.Panel.InvalidateMeasure(true);
                ResumeLayout();
            }
        }

        /// <summary>
        /// Width counted for a grouped column in the resize sums instead of its own width.
        /// </summary>
        static int GRIDVIEW_INDENT_COLUMN_WIDTH = 20;

        /// <summary>
        /// Returns the hit row's index, or the next one when the drop point is below the middle of
        /// the row: for a 24-pixel row, a drop at Y 15 goes after it and one at Y 10 before it.
        /// </summary>
        private int GetTargetRowIndex(GridDataRowElement row, Point dropLocation)
        {
            int middleOfRow = row.Size.Height / 2;
            int index = row.RowInfo.Index;
            if (dropLocation.Y > middleOfRow)
            {
                index += 1; // insert after current hit target row
            }
            return index;
        }

        /// <summary>
        /// Moves the dragged rows one after another to consecutive positions, with updates
        /// suspended on both grids. A DataSet source moves rows between the first tables by copying
        /// cell values into a new DataRow; a list source moves the bound item itself and raises
        /// RowMoved. Other sources move nothing.
        /// </summary>
        private void MoveRows(RadGridView targetGrid, RadGridView dragGrid, IList<GridViewRowInfo> dragRows, int index)
        {
            dragGrid.BeginUpdate();
            targetGrid.BeginUpdate();

            // The rows are copied to a list first because removing rows changes the selected rows
            // collection being walked.
            dragRows = dragRows.ToList();
            for (int rowIndex = 0; rowIndex < dragRows.Count; rowIndex++)
            {
                var sourceRow = dragRows[rowIndex];

                if (sourceRow is GridViewSummaryRowInfo)
                {
                    continue;
                }

                if (typeof(DataSet).IsAssignableFrom(targetGrid.DataSource.GetType()))
                {
                    var sourceTable = ((DataSet)dragGrid.DataSource).Tables[0];
                    var targetTable = ((DataSet)targetGrid.DataSource).Tables[0];

                    var newRow = targetTable.NewRow();
                    for (var cellIndex = 0; cellIndex < sourceRow.Cells.Count; cellIndex++)
                    {
                        newRow[cellIndex] = sourceRow.Cells[cellIndex].Value;
                    }

                    // When the row is removed from the same table at a position before the insert
                    // point, every later row shifts up by one, so the index is reduced to keep the
                    // drop position.
                    if (sourceTable == targetTable && sourceTable.Rows.IndexOf(((DataRowView)sourceRow.DataBoundItem).Row) < index)
                    {
                        index--;
                    }
                    sourceTable.Rows.Remove(((DataRowView)sourceRow.DataBoundItem).Row);

                    index = Math.Min(index, targetTable.Rows.Count);
                    targetTable.Rows.InsertAt(newRow, index);
                }
                else if (typeof(IList).IsAssignableFrom(targetGrid.DataSource.GetType()))
                {
                    var targetList = (IList)targetGrid.DataSource;
                    var sourceList = (IList)dragGrid.DataSource;
                    int oldIndex = sourceList.IndexOf(sourceRow.DataBoundItem);

                    sourceList.Remove(sourceRow.DataBoundItem);
                    // In the same list [a, b, c, d], dropping a at index 3 removes it to give [b,
                    // c, d], lowers the index to 2 and inserts there, giving [b, c, a, d];
                    // RowMoved reports 0 and 2.
                    if (sourceList == targetList && oldIndex >= 0 && oldIndex < index)
                    {
                        index--;
                    }

                    index = Math.Min(index, targetList.Count);
                    targetList.Insert(index, sourceRow.DataBoundItem);

                    OnRowMoved(new RowMovedEventArgs(sourceRow, oldIndex, index));
                }

                // The next dragged row goes right after the one just placed, keeping their
                // relative order.
                index++;
            }

            dragGrid.EndUpdate(true);
            targetGrid.EndUpdate(true);
        }

        /// <summary>
        /// Used by both the Actions column click and the right click: clears previous items, asks
        /// subscribers for actions through Actions_Needed, adds them and shows the menu at the
        /// pointer, unless a subscriber cancelled.
        /// </summary>
        private void ShowCtxActions(GridViewSelectionType selectionType, string columnName, object dataBoundItem)
        {
            // Load menu entries in a uniform manner through the Actions_Needed event
            MenuUtil.ClearToolStripItemCollection(ContextMenuStrip.Items, ctxActions_Item_Clicked);

            GridViewActionsNeededEventArgs actionsNeededEventArgs = new GridViewActionsNeededEventArgs(selectionType, columnName, dataBoundItem);
            if (OnActions_Needed(actionsNeededEventArgs))
            {
                MenuUtil.AddToolStripItemsToCollection(ContextMenuStrip.Items, actionsNeededEventArgs.Actions, true, ctxActions_Item_Clicked);
                ContextMenuStrip.Show(MousePosition);
            }
        }

        /// <summary>
        /// Walks from the element under the point up the parent chain and returns the first element
        /// of type T, or null when none is found.
        /// </summary>
        public static T GetElementAtPoint<T>(RadElementTree componentTree, System.Drawing.Point point) where T: RadElement
        {
            RadElement element = componentTree.GetElementAtPoint(point);

            while (element != null)
            {
                T foundElement = element as T;
                if (foundElement != null)
                {
                    return foundElement;
                }
                element = element.Parent;
            }

            return default(T);
        }

        /// <summary>
        /// Reads a cell value for CellValueNeeded by row and column index: from the public property
        /// named by the column's FieldName, or else from ICustomColumnEntryModel. Unlike
        /// GetVirtualProperty it has no CxDataRow branch. Out-of-range indexes and null items give
        /// null.
        /// </summary>
        private object GetVirtualPropertyValue(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 0 && rowIndex < VirtualDataSource.List.Count)
            {
                var dataBoundItem = VirtualDataSource.List[rowIndex];
                if (dataBoundItem != null && columnIndex >= 0 && columnIndex < Columns.Count)
                {
                    string fieldName = Columns[columnIndex].FieldName;
                    var propertyInfo = GetPropertyInfo(columnIndex, fieldName, dataBoundItem);
                    if (propertyInfo != null)
                    {
                        return propertyInfo.GetValue(dataBoundItem, null);
                    }
                    else if (dataBoundItem is ICustomColumnEntryModel)
                    {
                        return (dataBoundItem as ICustomColumnEntryModel).GetCustomPropertyValue(fieldName);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Caches the property lookup per column index using the type of the first item asked for;
        /// later items reuse that entry whatever their type, and a missing property is cached as
        /// null. The dictionary exists only once VirtualDataSource has been set.
        /// </summary>
        private System.Reflection.PropertyInfo GetPropertyInfo(int columnIndex, string fieldName, object objectValue)
        {
            if (!_propertyInfoDictionary.ContainsKey(columnIndex))
            {
                _propertyInfoDictionary[columnIndex] = objectValue.GetType().GetProperty(fieldName);
            }
            return _propertyInfoDictionary[columnIndex];
        }

        /// <summary>
        /// Only the horizontal position is checked, because the cell was already hit: the zone runs
        /// from the cell's right edge minus the icon width and twice the right padding up to the
        /// right edge. With the right edge at 300, a 16-pixel icon and 3 pixels of right padding, X
        /// from 278 to 300 is inside.
        /// </summary>
        private bool IsLocationInCustomEditButtonZone(Point location, GridDataCellElement cell)
        {
            if(cell != null)
            {
                if((location.X >= cell.ControlBoundingRectangle.Right - EDIT_CELL_ICON.Width - (cell.Padding.Right * 2))
                    && (location.X <= cell.ControlBoundingRectangle.Right))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A column offers the cell edit button only when its Tag is a GridViewColumnOptions with
        /// IsCustomEditEnabled set; any other Tag, or an exception, means no button.
        /// </summary>
        private bool IsCustomEditEnabled(GridViewColumn column)
        {
            bool isCustomEditEnabled = false;
            try
            {
                if (column.Tag is GridViewColumnOptions)
                {
                    isCustomEditEnabled = ((GridViewColumnOptions)column.Tag).IsCustomEditEnabled;
                }
            }
            catch { }
            return isCustomEditEnabled;
        }

        private bool IsOverCustomEditButton(Point location)
        {
            GridDataCellElement cell = RootElement.ElementTree.GetElementAtPoint(location) as GridDataCellElement;
            return IsCustomEditAvailable(cell) && IsLocationInCustomEditButtonZone(location, cell);
        }

        /// <summary>
        /// The button is offered for a cell that is writable, not being edited and in an enabled
        /// column.
        /// </summary>
        private bool IsCustomEditAvailable(GridDataCellElement cell)
        {
            return (cell != null && !cell.RowInfo.Cells[cell.ColumnInfo.Name].ReadOnly && !cell.IsInEditMode && IsCustomEditEnabled(cell.ColumnInfo));
        }

        private void ClearLastEditCell()
        {
            if(_lastEditCell != null)
            {
                SetCellImage(_lastEditCell, null);
                _lastEditCell = null;
            }
        }

        /// <summary>
        /// The padding is chosen from the image being replaced, before the new one is assigned:
        /// replacing an existing image sets a 3-pixel right padding, replacing none sets empty
        /// padding.
        /// </summary>
        private void SetCellImage(GridCellElement cell, Image image)
        {
            if(cell != null && cell.Image != image)
            {
                cell.Padding = cell.Image != null ? new System.Windows.Forms.Padding(0, 0, 3, 0) : System.Windows.Forms.Padding.Empty;
                cell.Image = image;
            }
        }

        /// <summary>
        /// The previous cursor is saved only when the cursor actually changes, so repeated calls
        /// with the same cursor keep the first saved one for RevertCursor.
        /// </summary>
        private void ChangeCursor(Cursor cursor)
        {
            if (Cursor != cursor)
            {
                _originalCursor = Cursor;
                Cursor = cursor;
            }
        }

        /// <summary>
        /// Restores the saved cursor once; later calls do nothing until ChangeCursor saves another.
        /// </summary>
        private void RevertCursor()
        {
            if (_originalCursor != null)
            {
                Cursor = _originalCursor;
                _originalCursor = null;
            }
        }

        private void UnRegisterBoundModeRowReorderBehavior(RadGridViewDragDropService dragDropService)
        {
            dragDropService.PreviewDragStart -= DragDropService_PreviewDragStart;
            dragDropService.PreviewDragDrop -= DragDropService_PreviewDragDrop;
            dragDropService.PreviewDragOver -= DragDropService_PreviewDragOver;

            var baseBehavior = GridBehavior as BaseGridBehavior;
            baseBehavior?.UnregisterBehavior(typeof(GridViewDataRowInfo));
        }

        private void RegisterBoundModeRowReorderBehavior(RadGridViewDragDropService dragDropService)
        {
            dragDropService.PreviewDragStart += DragDropService_PreviewDragStart;
            dragDropService.PreviewDragDrop += DragDropService_PreviewDragDrop;
            dragDropService.PreviewDragOver += DragDropService_PreviewDragOver;

            var baseBehavior = GridBehavior as BaseGridBehavior;
            baseBehavior?.RegisterBehavior(typeof(GridViewDataRowInfo), new CxGridDataRowBehavior());
        }

        /// <summary>
        /// Finds this grid's entry by PersistLayoutGuid in the GridLayouts setting and applies it;
        /// no entry leaves the layout unchanged, and failures are only logged.
        /// </summary>
        private void TryLoadLayout()
        {
            try
            {
                if (ShouldPersistLayout())
                {
                    var layouts = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<List<GridLayout>>(AppSettingType.GridLayouts, new List<GridLayout>(), false);
                    var gridLayout = layouts.FirstOrDefault(x => x.Guid == PersistLayoutGuid);
                    if (gridLayout != null)
                        SetLayout(gridLayout.Layout);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Replaces any saved entry with the same key by the current layout and writes the settings
        /// to storage right away.
        /// </summary>
        private void TrySaveLayout()
        {
            try
            {
                if (ShouldPersistLayout())
                {
                    var layout = GetLayout();
                    var layouts = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<List<GridLayout>>(AppSettingType.GridLayouts, new List<GridLayout>(), false);
                    layouts.RemoveAll(x => x.Guid == PersistLayoutGuid);
                    layouts.Add(new GridLayout(PersistLayoutGuid, layout));

                    ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.GridLayouts, layouts);
                    ApplicationContext.Instance.SaveAppSettings();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The layout passes through memory as the byte array stored in the settings; SetLayout
        /// reads it back the same way.
        /// </summary>
        private byte[] GetLayout()
        {
            using (var stream = new System.IO.MemoryStream())
            {
                this.SaveLayout(stream);
                return stream.ToArray();
            }
        }

        private void SetLayout(byte[] layout)
        {
            using (var stream = new System.IO.MemoryStream(layout))
            {
                this.LoadLayout(stream);
            }
        }

        /// <summary>
        /// Persistence never runs in the designer, and needs both PersistLayout and a non-empty
        /// key.
        /// </summary>
        private bool ShouldPersistLayout()
        {
            return !DesignMode && PersistLayout && !String.IsNullOrEmpty(PersistLayoutGuid);
        }

        #endregion

        #region Accessibility

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new CxGridAccessibility(this);
        }

        #endregion

        #region UI Automation

        /// <summary>
        /// Answers UI Automation's request for the root object with this grid's provider; every
        /// other message goes to the base. Exceptions, including those from the base, are
        /// swallowed.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == PInvoke.WM_GETOBJECT)
                {
                    if ((int)m.LParam == PInvoke.UiaRootObjectId)
                    {
                        m.Result = ReturnRawElementProvider(m);
                        return;
                    }
                }

                base.WndProc(ref m);
            }
            catch { }
        }

        /// <summary>
        /// The UI Automation provider of the grid, in a method of its own so that WndProc compiles where the
        /// UIAutomationProvider assembly is missing (Mono): the assembly is loaded only when a client asks for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IntPtr ReturnRawElementProvider(Message m)
        {
            // The message's WParam and LParam are passed through unchanged, with a new provider
            // built for each request.
            return System.Windows.Automation.Provider.AutomationInteropProvider.ReturnRawElementProvider(
                Handle,
                m.WParam,
                m.LParam,
                new CxGridViewProvider(this));
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Columns are recognized as action columns by these Name values, not by their header text.
        /// </summary>
        private const string DELETE_COLUMN_NAME = "Delete";
        private const string MOVEDOWN_COLUMN_NAME = "MoveDown";
        private const string MOVEUP_COLUMN_NAME = "MoveUp";
        private const string ACTIONS_COLUMN_NAME = "Actions";
        private const string EDIT_COLUMN_NAME = "Edit";
        /// <summary>
        /// Static, so the icon bitmaps are shared by every grid instance.
        /// </summary>
        private static Bitmap DELETE_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Delete;
        private static Bitmap MOVEDOWN_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_MoveDown;
        private static Bitmap MOVEUP_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_MoveUp;
        private static Bitmap ACTION_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Actions;
        private static Bitmap ACTION_HOVERED_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Actions_Hovered;
        private static Bitmap EDIT_ROW_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridRow_Edit;
        private static Bitmap EDIT_CELL_ICON = Almevan.Shared.UI.Resources.ResourceBranding.DataGridCell_Edit;
                
        private bool _allowUserToAddRows;
        private bool _allowUserToDeleteRows;
        private bool _allowUserToImportRows;

        private BottomPanel _bottomPanel;
        /// <summary>
        /// Last computed zero-based position in VisibleCustomColumns, written by
        /// HandleCustomColumns and UpdateCustomColumnValue.
        /// </summary>
        private int _customColumnIndex;
        private bool _allowBoundModeRowReorder;
        private CxGridViewEventListener _columnVisibilityEventListener;
        private BindingSource _virtualDataSource; //new for virtual data
        private bool _autoCommitOnValueChanged = true;
        private Timer _resizeGridToFitTimer;

        /// <summary>
        /// Reflection cache for virtual mode, keyed by column index; created and emptied by the
        /// VirtualDataSource setter.
        /// </summary>
        private Dictionary<int, System.Reflection.PropertyInfo> _propertyInfoDictionary;

        // Used to display custom edit cell button
        private Cursor _originalCursor;
        /// <summary>
        /// The cell currently showing the edit icon, so the icon can be removed when the pointer
        /// leaves it.
        /// </summary>
        private GridCellElement _lastEditCell;
                       
        #endregion

        /// <summary>
        /// Backing field of DrawBorders, which also reads it when building header borders.
        /// </summary>
        private bool _drawBorders;
    }
}
