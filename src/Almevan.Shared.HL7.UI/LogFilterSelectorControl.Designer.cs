namespace Almevan.Shared.HL7.UI
{
  partial class LogFilterSelectorControl
  {
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.btnApplyChanges.Click -= new System.EventHandler(this.btnApplyChanges_Click);
        this.btnPrevious.Click -= new System.EventHandler(this.btnPrevious_Click);
        this.btnNext.Click -= new System.EventHandler(this.btnNext_Click);
        this.btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);
        this.btnBasicFilteringMode.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicFilteringMode_LinkClicked);
        this.btnAdvancedFilteringMode.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedFilteringMode_LinkClicked);
        this.tabData.SelectedIndexChanged -= new System.EventHandler(this.tabData_SelectedIndexChanged);
        this.tabMessage.SelectedIndexChanged -= new System.EventHandler(this.tabMessage_SelectedIndexChanged);
        this.ctxFilterImportSearchAndFilterRules.Click -= new System.EventHandler(this.ctxFilterImportSearchAndFilterRules_Click);
        this.ctxFilterExportSearchAndFilterRules.Click -= new System.EventHandler(this.ctxFilterExportSearchAndFilterRules_Click);
        this.btnDataFilterActions.Click -= new System.EventHandler(this.btnDataFilterActions_Click);
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.sptFilter.Panel1.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.tabDataFilter.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.tabDataOrder.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.tabDistributionFields.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.tabMessagePage.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        foreach (var control in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.tabPageDataDistribution.Controls.GetEnumerator()))
        {
          control.Dispose();
        }
        sptFilter.Panel1.Controls.Clear();
        tabDataFilter.Controls.Clear();
        tabDataOrder.Controls.Clear();
        tabDistributionFields.Controls.Clear();
        tabMessagePage.Controls.Clear();
        tabPageDataDistribution.Controls.Clear();

        if (_presenter != null)
        {
          _presenter.UnregisterView(false);
          _presenter = null;
        }
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogFilterSelectorControl));
      this.sptMain = new System.Windows.Forms.SplitContainer();
      this.sptFilter = new System.Windows.Forms.SplitContainer();
      this.flpBasicAdvancedActionsDataFilter = new System.Windows.Forms.FlowLayoutPanel();
      this.btnDataFilterActions = new Almevan.Shared.UI.MouseHoverPictureBox();
      this.btnAdvancedFilteringMode = new Almevan.Shared.UI.LinkLabel();
      this.btnBasicFilteringMode = new Almevan.Shared.UI.LinkLabel();
      this.tabData = new Almevan.Shared.UI.TabControl();
      this.tabDataFilter = new Almevan.Shared.UI.TabPage();
      this.ctxFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ctxFilterImportSearchAndFilterRules = new System.Windows.Forms.ToolStripMenuItem();
      this.ctxFilterExportSearchAndFilterRules = new System.Windows.Forms.ToolStripMenuItem();
      this.tabDataOrder = new Almevan.Shared.UI.TabPage();
      this.tabDistributionFields = new Almevan.Shared.UI.TabPage();
      this.btnApplyChanges = new System.Windows.Forms.PictureBox();
      this.tabMessage = new Almevan.Shared.UI.TabControl();
      this.tabMessagePage = new Almevan.Shared.UI.TabPage();
      this.tabPageDataDistribution = new Almevan.Shared.UI.TabPage();
      this.btnCancel = new Almevan.Shared.UI.Button();
      this.btnNext = new Almevan.Shared.UI.Button();
      this.btnPrevious = new Almevan.Shared.UI.Button();
      this.panelNavigation = new System.Windows.Forms.Panel();
      this.panelCancel = new System.Windows.Forms.Panel();
      this.panelPrevious = new System.Windows.Forms.Panel();
      this.panelNext = new System.Windows.Forms.Panel();
      this.panMargin = new System.Windows.Forms.Panel();
      this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.sptMain.Panel1.SuspendLayout();
      this.sptMain.Panel2.SuspendLayout();
      this.sptMain.SuspendLayout();
      this.sptFilter.Panel2.SuspendLayout();
      this.sptFilter.SuspendLayout();
      this.flpBasicAdvancedActionsDataFilter.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.btnDataFilterActions)).BeginInit();
      this.tabData.SuspendLayout();
      this.ctxFilter.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.btnApplyChanges)).BeginInit();
      this.tabMessage.SuspendLayout();
      this.panelNavigation.SuspendLayout();
      this.panelCancel.SuspendLayout();
      this.panelPrevious.SuspendLayout();
      this.panelNext.SuspendLayout();
      this.SuspendLayout();
      // 
      // sptMain
      // 
      resources.ApplyResources(this.sptMain, "sptMain");
      this.sptMain.Name = "sptMain";
      // 
      // sptMain.Panel1
      // 
      resources.ApplyResources(this.sptMain.Panel1, "sptMain.Panel1");
      this.sptMain.Panel1.Controls.Add(this.sptFilter);
      // 
      // sptMain.Panel2
      // 
      this.sptMain.Panel2.BackColor = System.Drawing.Color.White;
      this.sptMain.Panel2.Controls.Add(this.btnApplyChanges);
      this.sptMain.Panel2.Controls.Add(this.tabMessage);
      resources.ApplyResources(this.sptMain.Panel2, "sptMain.Panel2");
      // 
      // sptFilter
      // 
      resources.ApplyResources(this.sptFilter, "sptFilter");
      this.sptFilter.Name = "sptFilter";
      // 
      // sptFilter.Panel1
      // 
      resources.ApplyResources(this.sptFilter.Panel1, "sptFilter.Panel1");
      this.sptFilter.Panel1.BackColor = System.Drawing.Color.White;
      // 
      // sptFilter.Panel2
      // 
      this.sptFilter.Panel2.BackColor = System.Drawing.Color.White;
      this.sptFilter.Panel2.Controls.Add(this.flpBasicAdvancedActionsDataFilter);
      this.sptFilter.Panel2.Controls.Add(this.tabData);
      // 
      // flpBasicAdvancedActionsDataFilter
      // 
      resources.ApplyResources(this.flpBasicAdvancedActionsDataFilter, "flpBasicAdvancedActionsDataFilter");
      this.flpBasicAdvancedActionsDataFilter.Controls.Add(this.btnDataFilterActions);
      this.flpBasicAdvancedActionsDataFilter.Controls.Add(this.btnAdvancedFilteringMode);
      this.flpBasicAdvancedActionsDataFilter.Controls.Add(this.btnBasicFilteringMode);
      this.flpBasicAdvancedActionsDataFilter.Name = "flpBasicAdvancedActionsDataFilter";
      // 
      // btnDataFilterActions
      // 
      resources.ApplyResources(this.btnDataFilterActions, "btnDataFilterActions");
      this.btnDataFilterActions.Name = "btnDataFilterActions";
      this.btnDataFilterActions.TabStop = false;
      // 
      // btnAdvancedFilteringMode
      // 
      resources.ApplyResources(this.btnAdvancedFilteringMode, "btnAdvancedFilteringMode");
      this.btnAdvancedFilteringMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.btnAdvancedFilteringMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnAdvancedFilteringMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnAdvancedFilteringMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnAdvancedFilteringMode.Name = "btnAdvancedFilteringMode";
      this.btnAdvancedFilteringMode.TabStop = true;
      this.btnAdvancedFilteringMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnAdvancedFilteringMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedFilteringMode_LinkClicked);
      // 
      // btnBasicFilteringMode
      // 
      resources.ApplyResources(this.btnBasicFilteringMode, "btnBasicFilteringMode");
      this.btnBasicFilteringMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.btnBasicFilteringMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnBasicFilteringMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnBasicFilteringMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnBasicFilteringMode.Name = "btnBasicFilteringMode";
      this.btnBasicFilteringMode.TabStop = true;
      this.btnBasicFilteringMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnBasicFilteringMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicFilteringMode_LinkClicked);
      // 
      // tabData
      // 
      resources.ApplyResources(this.tabData, "tabData");
      this.tabData.Controls.Add(this.tabDataFilter);
      this.tabData.Controls.Add(this.tabDataOrder);
      this.tabData.Controls.Add(this.tabDistributionFields);
      this.tabData.Name = "tabData";
      this.tabData.SelectedIndex = 0;
      this.tabData.SelectedTab = this.tabDataFilter;
      this.tabData.SelectedIndexChanged += new System.EventHandler(this.tabData_SelectedIndexChanged);
      // 
      // tabDataFilter
      // 
      resources.ApplyResources(this.tabDataFilter, "tabDataFilter");
      this.tabDataFilter.BackColor = System.Drawing.Color.White;
      this.tabDataFilter.ContextMenuStrip = this.ctxFilter;
      this.tabDataFilter.Displayed = true;
      this.tabDataFilter.ImageIndex = -1;
      this.tabDataFilter.IsHighlighted = false;
      this.tabDataFilter.Name = "tabDataFilter";
      // 
      // ctxFilter
      // 
      resources.ApplyResources(this.ctxFilter, "ctxFilter");
      this.ctxFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxFilterImportSearchAndFilterRules,
            this.ctxFilterExportSearchAndFilterRules});
      this.ctxFilter.Name = "ctxFilter";
      this.ctxFilter.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      // 
      // ctxFilterImportSearchAndFilterRules
      // 
      resources.ApplyResources(this.ctxFilterImportSearchAndFilterRules, "ctxFilterImportSearchAndFilterRules");
      this.ctxFilterImportSearchAndFilterRules.Name = "ctxFilterImportSearchAndFilterRules";
      this.ctxFilterImportSearchAndFilterRules.Click += new System.EventHandler(this.ctxFilterImportSearchAndFilterRules_Click);
      // 
      // ctxFilterExportSearchAndFilterRules
      // 
      resources.ApplyResources(this.ctxFilterExportSearchAndFilterRules, "ctxFilterExportSearchAndFilterRules");
      this.ctxFilterExportSearchAndFilterRules.Name = "ctxFilterExportSearchAndFilterRules";
      this.ctxFilterExportSearchAndFilterRules.Click += new System.EventHandler(this.ctxFilterExportSearchAndFilterRules_Click);
      // 
      // tabDataOrder
      // 
      resources.ApplyResources(this.tabDataOrder, "tabDataOrder");
      this.tabDataOrder.BackColor = System.Drawing.Color.White;
      this.tabDataOrder.ContextMenuStrip = this.ctxFilter;
      this.tabDataOrder.Displayed = true;
      this.tabDataOrder.ImageIndex = -1;
      this.tabDataOrder.IsHighlighted = false;
      this.tabDataOrder.Name = "tabDataOrder";
      // 
      // tabDistributionFields
      // 
      resources.ApplyResources(this.tabDistributionFields, "tabDistributionFields");
      this.tabDistributionFields.BackColor = System.Drawing.Color.White;
      this.tabDistributionFields.ContextMenuStrip = this.ctxFilter;
      this.tabDistributionFields.Displayed = true;
      this.tabDistributionFields.ImageIndex = -1;
      this.tabDistributionFields.IsHighlighted = false;
      this.tabDistributionFields.Name = "tabDistributionFields";
      // 
      // btnApplyChanges
      // 
      resources.ApplyResources(this.btnApplyChanges, "btnApplyChanges");
      this.btnApplyChanges.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnApplyChanges.Image = global::Almevan.Shared.HL7.UI.Properties.Resources.Refresh;
      this.btnApplyChanges.Name = "btnApplyChanges";
      this.btnApplyChanges.TabStop = false;
      this.tipToolTip.SetToolTip(this.btnApplyChanges, resources.GetString("btnApplyChanges.ToolTip"));
      this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
      // 
      // tabMessage
      // 
      resources.ApplyResources(this.tabMessage, "tabMessage");
      this.tabMessage.Controls.Add(this.tabMessagePage);
      this.tabMessage.Controls.Add(this.tabPageDataDistribution);
      this.tabMessage.Name = "tabMessage";
      this.tabMessage.SelectedIndex = 0;
      this.tabMessage.SelectedTab = this.tabMessagePage;
      this.tabMessage.SelectedIndexChanged += new System.EventHandler(this.tabMessage_SelectedIndexChanged);
      // 
      // tabMessagePage
      // 
      resources.ApplyResources(this.tabMessagePage, "tabMessagePage");
      this.tabMessagePage.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTab;
      this.tabMessagePage.BackColor = System.Drawing.Color.White;
      this.tabMessagePage.Displayed = true;
      this.tabMessagePage.ImageIndex = -1;
      this.tabMessagePage.IsHighlighted = false;
      this.tabMessagePage.Name = "tabMessagePage";
      // 
      // tabPageDataDistribution
      // 
      resources.ApplyResources(this.tabPageDataDistribution, "tabPageDataDistribution");
      this.tabPageDataDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTab;
      this.tabPageDataDistribution.BackColor = System.Drawing.Color.White;
      this.tabPageDataDistribution.Displayed = true;
      this.tabPageDataDistribution.ImageIndex = -1;
      this.tabPageDataDistribution.IsHighlighted = false;
      this.tabPageDataDistribution.Name = "tabPageDataDistribution";
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackColor = System.Drawing.Color.White;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnCancel.FlatAppearance.BorderSize = 0;
      this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnCancel.ForeColor = System.Drawing.Color.White;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = false;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnNext
      // 
      resources.ApplyResources(this.btnNext, "btnNext");
      this.btnNext.BackColor = System.Drawing.Color.White;
      this.btnNext.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Confirm;
      this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnNext.FlatAppearance.BorderSize = 0;
      this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnNext.ForeColor = System.Drawing.Color.White;
      this.btnNext.Name = "btnNext";
      this.btnNext.UseVisualStyleBackColor = false;
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // btnPrevious
      // 
      resources.ApplyResources(this.btnPrevious, "btnPrevious");
      this.btnPrevious.BackColor = System.Drawing.Color.White;
      this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnPrevious.FlatAppearance.BorderSize = 0;
      this.btnPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnPrevious.ForeColor = System.Drawing.Color.White;
      this.btnPrevious.Name = "btnPrevious";
      this.btnPrevious.UseVisualStyleBackColor = false;
      this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
      // 
      // panelNavigation
      // 
      resources.ApplyResources(this.panelNavigation, "panelNavigation");
      this.panelNavigation.Controls.Add(this.panelCancel);
      this.panelNavigation.Controls.Add(this.panelPrevious);
      this.panelNavigation.Controls.Add(this.panelNext);
      this.panelNavigation.Controls.Add(this.panMargin);
      this.panelNavigation.Name = "panelNavigation";
      // 
      // panelCancel
      // 
      resources.ApplyResources(this.panelCancel, "panelCancel");
      this.panelCancel.Controls.Add(this.btnCancel);
      this.panelCancel.Name = "panelCancel";
      // 
      // panelPrevious
      // 
      resources.ApplyResources(this.panelPrevious, "panelPrevious");
      this.panelPrevious.Controls.Add(this.btnPrevious);
      this.panelPrevious.Name = "panelPrevious";
      // 
      // panelNext
      // 
      resources.ApplyResources(this.panelNext, "panelNext");
      this.panelNext.Controls.Add(this.btnNext);
      this.panelNext.Name = "panelNext";
      // 
      // panMargin
      // 
      resources.ApplyResources(this.panMargin, "panMargin");
      this.panMargin.Name = "panMargin";
      // 
      // LogFilterSelectorControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.sptMain);
      this.Controls.Add(this.panelNavigation);
      this.Name = "LogFilterSelectorControl";
      this.sptMain.Panel1.ResumeLayout(false);
      this.sptMain.Panel2.ResumeLayout(false);
      this.sptMain.ResumeLayout(false);
      this.sptFilter.Panel2.ResumeLayout(false);
      this.sptFilter.Panel2.PerformLayout();
      this.sptFilter.ResumeLayout(false);
      this.flpBasicAdvancedActionsDataFilter.ResumeLayout(false);
      this.flpBasicAdvancedActionsDataFilter.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.btnDataFilterActions)).EndInit();
      this.tabData.ResumeLayout(false);
      this.ctxFilter.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.btnApplyChanges)).EndInit();
      this.tabMessage.ResumeLayout(false);
      this.panelNavigation.ResumeLayout(false);
      this.panelCancel.ResumeLayout(false);
      this.panelPrevious.ResumeLayout(false);
      this.panelNext.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private Almevan.Shared.UI.Button btnCancel;
    private Almevan.Shared.UI.Button btnNext;
    private Almevan.Shared.UI.Button btnPrevious;
    private System.Windows.Forms.SplitContainer sptMain;
    private System.Windows.Forms.SplitContainer sptFilter;
    private Almevan.Shared.UI.TabControl tabData;
    private Almevan.Shared.UI.TabPage tabDataFilter;
    private Almevan.Shared.UI.TabPage tabDataOrder;
    private Almevan.Shared.UI.TabControl tabMessage;
    private Almevan.Shared.UI.TabPage tabMessagePage;
    private System.Windows.Forms.Panel panelNavigation;
    private System.Windows.Forms.Panel panelPrevious;
    private System.Windows.Forms.Panel panelNext;
    private System.Windows.Forms.Panel panMargin;
    private System.Windows.Forms.Panel panelCancel;
    private Almevan.Shared.UI.TabPage tabPageDataDistribution;
    private Almevan.Shared.UI.TabPage tabDistributionFields;
    private System.Windows.Forms.PictureBox btnApplyChanges;
    private Almevan.Shared.UI.LinkLabel btnAdvancedFilteringMode;
    private Almevan.Shared.UI.LinkLabel btnBasicFilteringMode;
    private System.Windows.Forms.ToolTip tipToolTip;
    private System.Windows.Forms.ContextMenuStrip ctxFilter;
    private System.Windows.Forms.ToolStripMenuItem ctxFilterImportSearchAndFilterRules;
    private System.Windows.Forms.ToolStripMenuItem ctxFilterExportSearchAndFilterRules;
    private System.Windows.Forms.FlowLayoutPanel flpBasicAdvancedActionsDataFilter;
    private Shared.UI.MouseHoverPictureBox btnDataFilterActions;
  }
}
