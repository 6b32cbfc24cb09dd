/*
 * A WinForms view that hosts the child controls of a log filter dialog and passes its button, link
 * and menu clicks to subscribers as events. The presenter handed to the constructor registers this
 * view. It then asks for child controls through the Show* methods, which go through
 * NavigationManager, and places them with the AddControlTo* methods. Two tab controls, tabData and
 * tabMessage, are kept in step: the distribution fields tab pairs with the data distribution page,
 * and every other tab pairs with the message page or the data filter tab. The visibility of the
 * filter-mode links is recomputed from the selected tab and the current DataFilteringMode whenever
 * either changes.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tx = Almevan.Shared.UI.Resources.ResourceBranding;

namespace Almevan.Shared.HL7.UI
{
  public partial class LogFilterSelectorControl : Almevan.Shared.UI.GenericDialogControl, ILogFilterSelectorControlView
  {
    #region Fields

    private LogFilterSelectorControlPresenter _presenter;
    private LogFilterSelectionModel _logFilterSelection = null;
    /// <summary>
    /// Starts as Advanced, but InitializeDisplay switches it to Basic through the property while
    /// the constructor runs.
    /// </summary>
    private DataFilteringMode _dataFilteringMode = DataFilteringMode.Advanced;

    #endregion

    #region Properties

    /// <summary>
    /// Read only by UpdateBasicAdvancedActionsDataFilterVisibility, so a new value shows on
    /// btnDataFilterActions after the next tab change, mode change or SelectedTabLogData
    /// assignment.
    /// </summary>
    public bool DataFilterActionsAvailable
    {
      get;
      set;
    }

    public bool SaveResultVisible { get; set; }

    public bool NavigationEnabled
    {
      get { return this.panelNavigation.Visible; }
      set { this.panelNavigation.Visible = value; }
    }

    public bool CancelVisible
    {
      set { this.panelCancel.Visible = value; }
    }

    public bool PreviousVisible
    {
      set { this.panelPrevious.Visible = value; }
    }

    public bool NextVisible
    {
      set { this.panelNext.Visible = value; }
    }

    /// <summary>
    /// Enabling also gives the Next button keyboard focus; disabling leaves focus where it is.
    /// </summary>
    public bool NextEnabled
    {
      set
      {
        this.btnNext.Enabled = value;
        if (value)
        {
          this.btnNext.Focus();
        }
      }
    }

    public bool LogOrderEnabled
    {
      set
      {
        // The tab is changed and the whole tab control repainted only when the value differs;
        // Invalidate(true) also repaints the child controls.
        if (value != this.tabDataOrder.Displayed)
        {
          this.tabDataOrder.Displayed = value;
          this.tabData.Invalidate(true);
        }
      }
    }

    public bool ApplyChangesEnabled
    {
      set
      {
        this.btnApplyChanges.Visible = value;
      }
    }

    /// <summary>
    /// Converts between the tab index and the enum, so the TabLogData values must match the tab
    /// order of tabData.
    /// </summary>
    public TabLogData SelectedTabLogData
    {
      get
      {
        return (TabLogData)this.tabData.SelectedIndex;
      }
      set
      {
        this.tabData.SelectedIndex = (int)value;
        UpdateBasicAdvancedActionsDataFilterVisibility();
      }
    }

    public LogFilterSelectionModel LogFilterSelection
    {
      get
      {
        return this._logFilterSelection;
      }
      set
      {
        this._logFilterSelection = value;
      }
    }

    public bool ShowDataDistribution
    {
      // Only tabPageDataDistribution is read, but the setter keeps both distribution tabs in the
      // same state.
      get { return this.tabPageDataDistribution.Displayed; }
      set
      {
        this.tabDistributionFields.Displayed = value;
        this.tabPageDataDistribution.Displayed = value;
      }
    }

    public DataFilteringMode DataFilteringMode
    {
      get
      {
        return this._dataFilteringMode;
      }
      set
      {
        this._dataFilteringMode = value;
        // Refreshes the mode links at once, so the links follow the new mode without a tab change.
        UpdateBasicAdvancedActionsDataFilterVisibility();
      }
    }

    #endregion

    #region Constructor

    public LogFilterSelectorControl(LogFilterSelectorControlPresenter presenter)
    {
      // Initialize Presenter and View
      this._presenter = presenter;
      // The designer controls must exist before InitializeDisplay touches them, and the presenter
      // is registered last so that it gets a fully set-up view.
      InitializeComponent();
      InitializeDisplay();
      this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }

    #endregion

    #region Events    

    public event EventHandler<EventArgs> ApplyChanges_Clicked;
    private void btnApplyChanges_Click(object sender, System.EventArgs e)
    {
      OnApplyChanges_Clicked(sender, e);
    }

    public event EventHandler<EventArgs> Previous_Clicked;
    private void btnPrevious_Click(object sender, EventArgs e)
    {
      OnPrevious_Cliked(sender, e);
    }

    public event EventHandler<EventArgs> Next_Clicked;
    private void btnNext_Click(object sender, EventArgs e)
    {
      OnNext_Clicked(sender, e);
    }

    public event EventHandler<EventArgs> Cancel_Clicked;
    private void btnCancel_Click(object sender, EventArgs e)
    {
      OnCancel_Clicked(sender, e);
    }

    public event EventHandler<EventArgs> BasicFilteringMode_Clicked;
    /// <summary>
    /// The link arguments are passed on as plain EventArgs to fit the shared handler signature.
    /// </summary>
    private void btnBasicFilteringMode_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      OnBasicFilteringMode_Clicked(sender, e);
    }

    public event EventHandler<EventArgs> AdvancedFilteringMode_Clicked;
    private void btnAdvancedFilteringMode_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      OnAdvancedFilteringMode_Clicked(sender, e);
    }

    private void tabData_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Refreshes the links first, then mirrors the choice into tabMessage: the distribution
        // fields tab selects the data distribution page, and any other tab selects the message
        // page.
        UpdateBasicAdvancedActionsDataFilterVisibility();

        Almevan.Shared.UI.TabPage pageToSelect = tabData.SelectedTab == this.tabDistributionFields ? this.tabPageDataDistribution : this.tabMessagePage;
        // Assigning only on a difference avoids a redundant selection change in the other tab
        // control.
        if (this.tabMessage.SelectedTab != pageToSelect)
        {
          this.tabMessage.SelectedTab = pageToSelect;
        }
      }
      catch (Exception exception)
      {
        // Exceptions are logged and swallowed so a failure while syncing tabs does not escape the
        // UI event.
        Shared.Util.ErrorUtil.LogError(exception);
      }
    }

    private void tabMessage_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // The reverse mapping: the data distribution page selects the distribution fields tab, and
        // any other page selects the data filter tab.
        Almevan.Shared.UI.TabPage pageToSelect = tabMessage.SelectedTab == this.tabPageDataDistribution ? this.tabDistributionFields : this.tabDataFilter;
        if (this.tabData.SelectedTab != pageToSelect)
        {
          this.tabData.SelectedTab = pageToSelect;
          UpdateBasicAdvancedActionsDataFilterVisibility();
        }
      }
      catch (Exception exception)
      {
        Shared.Util.ErrorUtil.LogError(exception);
      }
    }

    public event EventHandler<EventArgs> ImportSearchAndFilterRules_Clicked;
    private void ctxFilterImportSearchAndFilterRules_Click(object sender, EventArgs e)
    {
      // The menu item is not used as the sender; subscribers get this control and empty arguments.
      OnImportSearchAndFilterRules_Clicked(this, EventArgs.Empty);
    }

    public event EventHandler<EventArgs> ExportSearchAndFilterRules_Clicked;
    private void ctxFilterExportSearchAndFilterRules_Click(object sender, EventArgs e)
    {
      OnExportSearchAndFilterRules_Clicked(this, EventArgs.Empty);
    }
    #endregion

    public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
    {
      // The editor is shown against the top-level form, while the other Show* calls pass this
      // control as the host.
      return NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
    }

    public LogMessageListControlPresenter ShowLogMessageListControl()
    {
      return NavigationManager.Instance.ShowLogMessageListControl(this);
    }

    public LogMessageSegmentFilterControlPresenter ShowLogMessageSegmentFilterControl()
    {
      return NavigationManager.Instance.ShowLogMessageSegmentFilterControl(this);
    }

    public LogDataFilterControlPresenter ShowLogDataFilterControl()
    {
      return NavigationManager.Instance.ShowLogDataFilterControl(this);
    }

    public LogDataOrderControlPresenter ShowLogDataOrderControl()
    {
      return NavigationManager.Instance.ShowLogDataOrderControl(this);
    }

    public LogDataDistributionControlPresenter ShowLogDataDistribution()
    {
      return NavigationManager.Instance.ShowLogDataDistribution(this);
    }

    public void UpdateSelectedMessageNumber(int selected, int total)
    {
      // A total of int.MaxValue is shown as "?". For example, selected 3 with total int.MaxValue
      // passes "3" and "?" to the resource format, and total 40 passes "3" and "40".
      var message = String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblLogFilterSelectorSelectedMessageNumber"), selected, total != int.MaxValue ? total.ToString() : "?");
      tabMessagePage.Text = message;
    }

    public DataDistributionFieldsControlPresenter ShowDataDistributionFieldsControl()
    {
      return NavigationManager.Instance.ShowDataDistributionFieldsControl(this);
    }

    public void ShowTabMessagePage()
    {
      tabMessage.SelectedTab = tabMessagePage;
    }

    /// <summary>
    /// A null control is ignored. Any existing child of exactly the same runtime type is disposed
    /// and removed before the new one is added. Children of other types stay.
    /// </summary>
    public void AddControlToMessages(Control control)
    {
      if (control != null)
      {
        control.Dock = DockStyle.Fill;

        // The controls are copied into a new list first, so that removing items does not change
        // the collection being enumerated.
        foreach (var item in new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(this.tabMessagePage.Controls.GetEnumerator())))
        {
          if (item.GetType() == control.GetType())
          {
            item.Dispose();
            this.tabMessagePage.Controls.Remove(item);
          }
        }

        this.tabMessagePage.Controls.Add(control);
      }
    }

    public void AddControlToMessageSegmentFilter(Control control)
    {
      if (control != null)
      {
        // Location and Size are set before docking. Once Dock is Fill, the docking layout governs
        // the final bounds.
        control.Location = new System.Drawing.Point(8, 16);
        control.Size = new System.Drawing.Size(this.sptFilter.Panel2.Size.Width - 15, this.sptFilter.Panel2.Size.Height - 25);
        control.Dock = DockStyle.Fill;

        // The same same-type replacement is applied to Panel1 of sptFilter.
        foreach (var item in new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(this.sptFilter.Panel1.Controls.GetEnumerator())))
        {
          if (item.GetType() == control.GetType())
          {
            item.Dispose();
            this.sptFilter.Panel1.Controls.Remove(item);
          }
        }

        this.sptFilter.Panel1.Controls.Add(control);
      }
    }

    public void AddControlToDataFilter(Control control)
    {
      if (control != null)
      {
        control.Location = new System.Drawing.Point(8, 16);
        control.Size = new System.Drawing.Size(this.tabDataFilter.Size.Width - 15, this.tabDataFilter.Size.Height - 25);
        control.Dock = DockStyle.Fill;

        // Replaces an earlier child of the same runtime type on the data filter tab, as in
        // AddControlToMessages.
        foreach (var item in new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(this.tabDataFilter.Controls.GetEnumerator())))
        {
          if (item.GetType() == control.GetType())
          {
            item.Dispose();
            this.tabDataFilter.Controls.Remove(item);
          }
        }

        this.tabDataFilter.Controls.Add(control);

        // Selects the data filter tab briefly and then returns to the earlier tab. For example,
        // with tabDataOrder selected it goes to the filter tab and back to the order tab. If the
        // filter tab was already selected, there is nothing to restore.
        var selectedTab = this.tabData.SelectedTab;
        this.tabData.SelectedTab = this.tabDataFilter;

        if (this.tabData.SelectedTab != selectedTab)
        {
          this.tabData.SelectedTab = selectedTab;
        }
      }
    }

    public void AddControlToDataOrder(Control control)
    {
      if (control != null)
      {
        control.Location = new System.Drawing.Point(8, 16);
        control.Size = new System.Drawing.Size(this.tabDataOrder.Size.Width - 15, this.tabDataOrder.Size.Height - 25);
        control.Dock = DockStyle.Fill;

        // Replaces an earlier child of the same runtime type on the data order tab.
        foreach (var item in new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(this.tabDataOrder.Controls.GetEnumerator())))
        {
          if (item.GetType() == control.GetType())
          {
            item.Dispose();
            this.tabDataOrder.Controls.Remove(item);
          }
        }

        this.tabDataOrder.Controls.Add(control);

        // The same brief round trip as in AddControlToDataFilter, this time through the order tab.
        var selectedTab = this.tabData.SelectedTab;
        this.tabData.SelectedTab = this.tabDataOrder;

        if (this.tabData.SelectedTab != selectedTab)
        {
          this.tabData.SelectedTab = selectedTab;
        }
      }
    }

    public void AddControlToDataDistribution(Control control)
    {
      // There is no null check here, so control must not be null. Unlike the other AddControlTo*
      // methods, every existing child is disposed and cleared, whatever its type.
      control.Dock = DockStyle.Fill;
      foreach (Control c in this.tabPageDataDistribution.Controls)
      {
        c.Dispose();
      }
      this.tabPageDataDistribution.Controls.Clear();
      this.tabPageDataDistribution.Controls.Add(control);
    }

    public void AddControlToDistributionFields(Control control)
    {
      // Follows the same clear-all replacement as AddControlToDataDistribution, on the
      // distribution fields tab.
      control.Dock = DockStyle.Fill;
      foreach (Control c in this.tabDistributionFields.Controls)
      {
        c.Dispose();
      }
      this.tabDistributionFields.Controls.Clear();
      this.tabDistributionFields.Controls.Add(control);
    }

    #region Event Handler Implementations

    /// <summary>
    /// Raises the event only when there is at least one subscriber; with none, the click does
    /// nothing.
    /// </summary>
    private void OnApplyChanges_Clicked(object sender, EventArgs e)
    {
      if (ApplyChanges_Clicked != null)
      {
        ApplyChanges_Clicked(sender, e);
      }
    }

    private void OnPrevious_Cliked(object sender, EventArgs e)
    {
      if (Previous_Clicked != null)
      {
        Previous_Clicked(sender, e);
      }
    }

    private void OnNext_Clicked(object sender, EventArgs e)
    {
      if (Next_Clicked != null)
      {
        Next_Clicked(sender, e);
      }
    }

    private void OnCancel_Clicked(object sender, EventArgs e)
    {
      if (Cancel_Clicked != null)
      {
        Cancel_Clicked(sender, e);
      }
    }

    /// <summary>
    /// Protected, so a derived control can raise the mode events without a real link click.
    /// </summary>
    protected void OnBasicFilteringMode_Clicked(object sender, EventArgs e)
    {
      if (BasicFilteringMode_Clicked != null)
      {
        BasicFilteringMode_Clicked(sender, e);
      }
    }

    protected void OnAdvancedFilteringMode_Clicked(object sender, EventArgs e)
    {
      if (AdvancedFilteringMode_Clicked != null)
      {
        AdvancedFilteringMode_Clicked(sender, e);
      }
    }

    /// <summary>
    /// Called from the context menu with this control as the sender and empty arguments.
    /// </summary>
    protected void OnImportSearchAndFilterRules_Clicked(object sender, EventArgs e)
    {
      if (ImportSearchAndFilterRules_Clicked != null)
      {
        ImportSearchAndFilterRules_Clicked(sender, e);
      }
    }

    protected void OnExportSearchAndFilterRules_Clicked(object sender, EventArgs e)
    {
      if (ExportSearchAndFilterRules_Clicked != null)
      {
        ExportSearchAndFilterRules_Clicked(sender, e);
      }
    }

    #endregion

    #region Utility Functions

    private void InitializeDisplay()
    {
      // Keeps the second panel of the main splitter at least 200 pixels wide.
      this.sptMain.Panel2MinSize = 200;
      this.tabData.SelectedTab = tabDataFilter;
      this.tabMessage.SelectedTab = tabMessagePage;
      this.btnApplyChanges.Location = new System.Drawing.Point(980, 12);
      this.ctxFilter.Renderer = MenuRenderer.Instance;
      // Set through the property rather than the field, so the link visibility is computed once
      // during construction.
      this.DataFilteringMode = DataFilteringMode.Basic;
      this.btnDataFilterActions.InitialImage = Tx.DataGridCell_Actions;
      this.btnDataFilterActions.ImageHovered = Tx.DataGridCell_Actions_Hovered;
    }

    void UpdateBasicAdvancedActionsDataFilterVisibility()
    {
      // The filter action group shows only on the data filter tab. In Advanced mode only the Basic
      // link shows, and in SemiGuided mode only the Advanced link. In Basic mode neither link
      // shows. For example, SemiGuided on the filter tab shows the group with the Advanced link.
      this.flpBasicAdvancedActionsDataFilter.Visible = tabData.SelectedTab == this.tabDataFilter;
      this.btnBasicFilteringMode.Visible = _dataFilteringMode == DataFilteringMode.Advanced;
      this.btnAdvancedFilteringMode.Visible = _dataFilteringMode == DataFilteringMode.SemiGuided;
      this.btnDataFilterActions.Visible = this.DataFilterActionsAvailable; 
    }

    #endregion

    private void btnDataFilterActions_Click(object sender, EventArgs e)
    {
      // Opens the filter context menu, which holds the import and export rule items, at the mouse
      // position in screen coordinates.
      this.ctxFilter.Show(Control.MousePosition);
    }
  }
}
