using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
  partial class GeneratorSettingsControl
  {
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorSettingsControl));
      this.lblType = new System.Windows.Forms.Label();
      this.cbxType = new CxComboBox();
      this.panGeneratorSettings = new System.Windows.Forms.Panel();
      this.panType = new System.Windows.Forms.Panel();
      this.panExample = new System.Windows.Forms.Panel();
      this.lblExampleValue = new System.Windows.Forms.Label();
      this.lblExample = new System.Windows.Forms.Label();
      this.txtFormat = new CxValidationTextBox();
      this.picFormatTip = new System.Windows.Forms.PictureBox();
      this.lblFormat = new System.Windows.Forms.Label();
      this.grpConfiguration = new System.Windows.Forms.GroupBox();
      this.panGeneratorSettingsPadding = new System.Windows.Forms.Panel();
      this.tabGenerator = new TabControl();
      this.tabGeneratorPage = new TabPage();
      this.panConfiguration = new System.Windows.Forms.Panel();
      this.tlpFormat = new System.Windows.Forms.TableLayoutPanel();
      this.panFormat = new System.Windows.Forms.Panel();
      this.flpGeneratorSelectorSection = new System.Windows.Forms.FlowLayoutPanel();
      this.pshGeneratorSelector = new ActionPushButtonBar();
      this.btnShowPreprocessors = new LinkLabel();
      this.btnAdvancedMode = new LinkLabel();
      this.btnBasicMode = new LinkLabel();
      this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
      this.panValueGenerator = new System.Windows.Forms.Panel();
      this.flpGeneratorActions = new System.Windows.Forms.FlowLayoutPanel();
      this.btnRemovePrecondition = new LinkLabel();
      this.btnEditPrecondition = new System.Windows.Forms.LinkLabel();
      this.tabControlPreview = new TabControl();
      this.tabPagePreview = new TabPage();
      this.panType.SuspendLayout();
      this.panExample.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtFormat)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).BeginInit();
      this.grpConfiguration.SuspendLayout();
      this.panGeneratorSettingsPadding.SuspendLayout();
      this.tabGenerator.SuspendLayout();
      this.tabGeneratorPage.SuspendLayout();
      this.panConfiguration.SuspendLayout();
      this.tlpFormat.SuspendLayout();
      this.panFormat.SuspendLayout();
      this.flpGeneratorSelectorSection.SuspendLayout();
      this.tlpMain.SuspendLayout();
      this.panValueGenerator.SuspendLayout();
      this.flpGeneratorActions.SuspendLayout();
      this.tabControlPreview.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblType
      // 
      this.lblType.AccessibleName = "lblType";
      this.lblType.AutoSize = true;
      this.lblType.Location = new System.Drawing.Point(3, 6);
      this.lblType.Name = "lblType";
      this.lblType.Size = new System.Drawing.Size(34, 13);
      this.lblType.TabIndex = 0;
      this.lblType.Text = "Type:";
      // 
      // cbxType
      // 
      this.cbxType.AccessibleName = "cbxType";
      this.cbxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxType.FormattingEnabled = true;
      this.cbxType.Location = new System.Drawing.Point(43, 3);
      this.cbxType.Name = "cbxType";
      this.cbxType.Size = new System.Drawing.Size(366, 21);
      this.cbxType.TabIndex = 1;
      this.cbxType.SelectionChangeCommitted += new System.EventHandler(this.cbxType_SelectionChangeCommitted);
      // 
      // panGeneratorSettings
      // 
      this.panGeneratorSettings.AccessibleName = "panGeneratorSettings";
      this.panGeneratorSettings.AutoScroll = true;
      this.panGeneratorSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panGeneratorSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panGeneratorSettings.Location = new System.Drawing.Point(8, 8);
      this.panGeneratorSettings.Margin = new System.Windows.Forms.Padding(8);
      this.panGeneratorSettings.Name = "panGeneratorSettings";
      this.panGeneratorSettings.Padding = new System.Windows.Forms.Padding(8);
      this.panGeneratorSettings.Size = new System.Drawing.Size(458, 192);
      this.panGeneratorSettings.TabIndex = 2;
      // 
      // panType
      // 
      this.panType.AccessibleName = "panType";
      this.panType.Controls.Add(this.cbxType);
      this.panType.Controls.Add(this.lblType);
      this.panType.Dock = System.Windows.Forms.DockStyle.Top;
      this.panType.Location = new System.Drawing.Point(3, 16);
      this.panType.Name = "panType";
      this.panType.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.panType.Size = new System.Drawing.Size(474, 28);
      this.panType.TabIndex = 0;
      // 
      // panExample
      // 
      this.panExample.AccessibleName = "panExample";
      this.panExample.AutoSize = true;
      this.panExample.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panExample.Controls.Add(this.lblExampleValue);
      this.panExample.Controls.Add(this.lblExample);
      this.panExample.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panExample.Location = new System.Drawing.Point(3, 302);
      this.panExample.Name = "panExample";
      this.panExample.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.panExample.Size = new System.Drawing.Size(490, 21);
      this.panExample.TabIndex = 3;
      // 
      // lblExampleValue
      // 
      this.lblExampleValue.AccessibleName = "lblExampleValue";
      this.lblExampleValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lblExampleValue.AutoEllipsis = true;
      this.lblExampleValue.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblExampleValue.Location = new System.Drawing.Point(59, 5);
      this.lblExampleValue.Name = "lblExampleValue";
      this.lblExampleValue.Size = new System.Drawing.Size(366, 13);
      this.lblExampleValue.TabIndex = 5;
      // 
      // lblExample
      // 
      this.lblExample.AccessibleName = "lblExample";
      this.lblExample.AutoSize = true;
      this.lblExample.Location = new System.Drawing.Point(3, 5);
      this.lblExample.Name = "lblExample";
      this.lblExample.Size = new System.Drawing.Size(50, 13);
      this.lblExample.TabIndex = 4;
      this.lblExample.Text = "Example:";
      // 
      // txtFormat
      // 
      this.txtFormat.AccessibleName = "txtFormat";
      this.txtFormat.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtFormat.Location = new System.Drawing.Point(0, 0);
      this.txtFormat.Name = "txtFormat";
      this.txtFormat.RootElement.MaxSize = new System.Drawing.Size(0, 0);
      this.txtFormat.Size = new System.Drawing.Size(350, 20);
      this.txtFormat.TabIndex = 3;
      this.txtFormat.ThemeName = "AlmevanTheme";
      this.txtFormat.Value = "";
      // 
      // picFormatTip
      // 
      this.picFormatTip.AccessibleName = "picFormatTip";
      this.picFormatTip.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.picFormatTip.ErrorImage = null;
      this.picFormatTip.Image = Almevan.Shared.UI.Resources.ResourceBranding.Info_ToolTip;
      this.picFormatTip.InitialImage = null;
      this.picFormatTip.Location = new System.Drawing.Point(471, 5);
      this.picFormatTip.Name = "picFormatTip";
      this.picFormatTip.Size = new System.Drawing.Size(16, 16);
      this.picFormatTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.picFormatTip.TabIndex = 2;
      this.picFormatTip.TabStop = false;
      this.tipToolTip.SetToolTip(this.picFormatTip, resources.GetString("picFormatTip.ToolTip"));
      // 
      // lblFormat
      // 
      this.lblFormat.AccessibleName = "lblFormat";
      this.lblFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblFormat.AutoSize = true;
      this.lblFormat.Location = new System.Drawing.Point(3, 6);
      this.lblFormat.Name = "lblFormat";
      this.lblFormat.Size = new System.Drawing.Size(106, 13);
      this.lblFormat.TabIndex = 0;
      this.lblFormat.Text = "Generator formatting:";
      // 
      // grpConfiguration
      // 
      this.grpConfiguration.AccessibleName = "grpConfiguration";
      this.grpConfiguration.Controls.Add(this.panGeneratorSettingsPadding);
      this.grpConfiguration.Controls.Add(this.panType);
      this.grpConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grpConfiguration.Location = new System.Drawing.Point(5, 5);
      this.grpConfiguration.Name = "grpConfiguration";
      this.grpConfiguration.Size = new System.Drawing.Size(480, 255);
      this.grpConfiguration.TabIndex = 5;
      this.grpConfiguration.TabStop = false;
      this.grpConfiguration.Text = "Configuration";
      // 
      // panGeneratorSettingsPadding
      // 
      this.panGeneratorSettingsPadding.Controls.Add(this.panGeneratorSettings);
      this.panGeneratorSettingsPadding.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panGeneratorSettingsPadding.Location = new System.Drawing.Point(3, 44);
      this.panGeneratorSettingsPadding.Name = "panGeneratorSettingsPadding";
      this.panGeneratorSettingsPadding.Padding = new System.Windows.Forms.Padding(8);
      this.panGeneratorSettingsPadding.Size = new System.Drawing.Size(474, 208);
      this.panGeneratorSettingsPadding.TabIndex = 0;
      // 
      // tabGenerator
      // 
      this.tabGenerator.AccessibleName = "tabGenerator";
      this.tabGenerator.Controls.Add(this.tabGeneratorPage);
      this.tabGenerator.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabGenerator.Location = new System.Drawing.Point(0, 0);
      this.tabGenerator.Margin = new System.Windows.Forms.Padding(0);
      this.tabGenerator.Name = "tabGenerator";
      this.tabGenerator.SelectedIndex = 0;
      this.tabGenerator.SelectedTab = this.tabGeneratorPage;
      this.tabGenerator.Size = new System.Drawing.Size(504, 361);
      this.tabGenerator.TabIndex = 6;
      this.tabGenerator.Text = "tabControl1";
      // 
      // tabGeneratorPage
      // 
      this.tabGeneratorPage.AccessibleName = "tabGeneratorPage";
      this.tabGeneratorPage.BackColor = System.Drawing.Color.White;
      this.tabGeneratorPage.Controls.Add(this.panConfiguration);
      this.tabGeneratorPage.Controls.Add(this.tlpFormat);
      this.tabGeneratorPage.Controls.Add(this.panExample);
      this.tabGeneratorPage.Controls.Add(this.flpGeneratorSelectorSection);
      this.tabGeneratorPage.Displayed = true;
      this.tabGeneratorPage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabGeneratorPage.ImageIndex = -1;
      this.tabGeneratorPage.IsHighlighted = false;
      this.tabGeneratorPage.Location = new System.Drawing.Point(4, 30);
      this.tabGeneratorPage.Name = "tabGeneratorPage";
      this.tabGeneratorPage.Padding = new System.Windows.Forms.Padding(3);
      this.tabGeneratorPage.Size = new System.Drawing.Size(496, 326);
      this.tabGeneratorPage.TabIndex = 0;
      this.tabGeneratorPage.Text = "Value Generator";
      // 
      // panConfiguration
      // 
      this.panConfiguration.AccessibleName = "panConfiguration";
      this.panConfiguration.Controls.Add(this.grpConfiguration);
      this.panConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panConfiguration.Location = new System.Drawing.Point(3, 11);
      this.panConfiguration.Name = "panConfiguration";
      this.panConfiguration.Padding = new System.Windows.Forms.Padding(5);
      this.panConfiguration.Size = new System.Drawing.Size(490, 265);
      this.panConfiguration.TabIndex = 3;
      // 
      // tlpFormat
      // 
      this.tlpFormat.AccessibleName = "tlpFormat";
      this.tlpFormat.AutoSize = true;
      this.tlpFormat.ColumnCount = 3;
      this.tlpFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tlpFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tlpFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tlpFormat.Controls.Add(this.picFormatTip, 2, 0);
      this.tlpFormat.Controls.Add(this.lblFormat, 0, 0);
      this.tlpFormat.Controls.Add(this.panFormat, 1, 0);
      this.tlpFormat.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tlpFormat.Location = new System.Drawing.Point(3, 276);
      this.tlpFormat.Name = "tlpFormat";
      this.tlpFormat.RowCount = 1;
      this.tlpFormat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
      this.tlpFormat.Size = new System.Drawing.Size(490, 26);
      this.tlpFormat.TabIndex = 0;
      this.tlpFormat.Visible = false;
      // 
      // panFormat
      // 
      this.panFormat.AccessibleName = "panFormat";
      this.panFormat.Controls.Add(this.txtFormat);
      this.panFormat.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panFormat.Location = new System.Drawing.Point(115, 3);
      this.panFormat.Name = "panFormat";
      this.panFormat.Size = new System.Drawing.Size(350, 20);
      this.panFormat.TabIndex = 3;
      // 
      // flpGeneratorSelectorSection
      // 
      this.flpGeneratorSelectorSection.AutoSize = true;
      this.flpGeneratorSelectorSection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flpGeneratorSelectorSection.Controls.Add(this.pshGeneratorSelector);
      this.flpGeneratorSelectorSection.Dock = System.Windows.Forms.DockStyle.Top;
      this.flpGeneratorSelectorSection.Location = new System.Drawing.Point(3, 3);
      this.flpGeneratorSelectorSection.Margin = new System.Windows.Forms.Padding(0);
      this.flpGeneratorSelectorSection.Name = "flpGeneratorSelectorSection";
      this.flpGeneratorSelectorSection.Size = new System.Drawing.Size(490, 8);
      this.flpGeneratorSelectorSection.TabIndex = 2;
      // 
      // pshGeneratorSelector
      // 
      this.pshGeneratorSelector.AccessibleName = "pshGeneratorSelector";
      this.pshGeneratorSelector.AutoSize = true;
      this.pshGeneratorSelector.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.pshGeneratorSelector.BackColor = System.Drawing.Color.WhiteSmoke;
      this.pshGeneratorSelector.BorderColor = System.Drawing.Color.DarkGray;
      this.pshGeneratorSelector.ButtonTexts = null;
      this.pshGeneratorSelector.Dock = System.Windows.Forms.DockStyle.Top;
      this.pshGeneratorSelector.Location = new System.Drawing.Point(3, 3);
      this.pshGeneratorSelector.Name = "pshGeneratorSelector";
      this.pshGeneratorSelector.Padding = new System.Windows.Forms.Padding(5, 1, 3, 1);
      this.pshGeneratorSelector.SelectionIndex = -1;
      this.pshGeneratorSelector.Size = new System.Drawing.Size(8, 2);
      this.pshGeneratorSelector.TabIndex = 3;
      this.pshGeneratorSelector.Visible = false;
      this.pshGeneratorSelector.AddClicked += new System.EventHandler(this.pshGeneratorSelector_AddClicked);
      this.pshGeneratorSelector.RemoveClicked += new System.EventHandler<IndexEventArgs>(this.pshGeneratorSelector_RemoveClicked);
      this.pshGeneratorSelector.SelectedIndexChanged += new System.EventHandler(this.pshGeneratorSelector_SelectedIndexChanged);
      this.pshGeneratorSelector.ButtonIndexChanged += new System.EventHandler<IndexChangedEventArgs>(this.pshGeneratorSelector_ButtonIndexChanged);
      // 
      // btnShowPreprocessors
      // 
      this.btnShowPreprocessors.AccessibleName = "btnShowPreprocessors";
      this.btnShowPreprocessors.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.btnShowPreprocessors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnShowPreprocessors.AutoSize = true;
      this.btnShowPreprocessors.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnShowPreprocessors.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnShowPreprocessors.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnShowPreprocessors.Location = new System.Drawing.Point(133, 0);
      this.btnShowPreprocessors.Name = "btnShowPreprocessors";
      this.btnShowPreprocessors.Size = new System.Drawing.Size(82, 13);
      this.btnShowPreprocessors.TabIndex = 6;
      this.btnShowPreprocessors.TabStop = true;
      this.btnShowPreprocessors.Text = "Preformat Value";
      this.btnShowPreprocessors.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnShowPreprocessors.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowPreprocessors_LinkClicked);
      // 
      // btnAdvancedMode
      // 
      this.btnAdvancedMode.AccessibleName = "btnAdvancedMode";
      this.btnAdvancedMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnAdvancedMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAdvancedMode.AutoSize = true;
      this.btnAdvancedMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnAdvancedMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnAdvancedMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnAdvancedMode.Location = new System.Drawing.Point(221, 0);
      this.btnAdvancedMode.Name = "btnAdvancedMode";
      this.btnAdvancedMode.Size = new System.Drawing.Size(86, 13);
      this.btnAdvancedMode.TabIndex = 7;
      this.btnAdvancedMode.TabStop = true;
      this.btnAdvancedMode.Text = "Advanced Mode";
      this.btnAdvancedMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnAdvancedMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedMode_LinkClicked);
      // 
      // btnBasicMode
      // 
      this.btnBasicMode.AccessibleName = "btnBasicMode";
      this.btnBasicMode.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
      this.btnBasicMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBasicMode.AutoSize = true;
      this.btnBasicMode.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnBasicMode.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnBasicMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnBasicMode.Location = new System.Drawing.Point(313, 0);
      this.btnBasicMode.Name = "btnBasicMode";
      this.btnBasicMode.Size = new System.Drawing.Size(63, 13);
      this.btnBasicMode.TabIndex = 8;
      this.btnBasicMode.TabStop = true;
      this.btnBasicMode.Text = "Basic Mode";
      this.btnBasicMode.Visible = false;
      this.btnBasicMode.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnBasicMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicMode_LinkClicked);
      // 
      // tipToolTip
      // 
      this.tipToolTip.AutoPopDelay = 32766;
      this.tipToolTip.InitialDelay = 500;
      this.tipToolTip.ReshowDelay = 100;
      // 
      // tlpMain
      // 
      this.tlpMain.AccessibleName = "tlpMain";
      this.tlpMain.ColumnCount = 2;
      this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
      this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tlpMain.Controls.Add(this.panValueGenerator, 0, 0);
      this.tlpMain.Controls.Add(this.tabControlPreview, 1, 0);
      this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tlpMain.Location = new System.Drawing.Point(0, 0);
      this.tlpMain.Name = "tlpMain";
      this.tlpMain.RowCount = 1;
      this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tlpMain.Size = new System.Drawing.Size(672, 361);
      this.tlpMain.TabIndex = 9;
      // 
      // panValueGenerator
      // 
      this.panValueGenerator.AccessibleName = "panValueGenerator";
      this.panValueGenerator.Controls.Add(this.flpGeneratorActions);
      this.panValueGenerator.Controls.Add(this.tabGenerator);
      this.panValueGenerator.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panValueGenerator.Location = new System.Drawing.Point(0, 0);
      this.panValueGenerator.Margin = new System.Windows.Forms.Padding(0);
      this.panValueGenerator.Name = "panValueGenerator";
      this.panValueGenerator.Size = new System.Drawing.Size(504, 361);
      this.panValueGenerator.TabIndex = 0;
      // 
      // flpGeneratorActions
      // 
      this.flpGeneratorActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.flpGeneratorActions.BackColor = System.Drawing.Color.Transparent;
      this.flpGeneratorActions.Controls.Add(this.btnBasicMode);
      this.flpGeneratorActions.Controls.Add(this.btnAdvancedMode);
      this.flpGeneratorActions.Controls.Add(this.btnShowPreprocessors);
      this.flpGeneratorActions.Controls.Add(this.btnRemovePrecondition);
      this.flpGeneratorActions.Controls.Add(this.btnEditPrecondition);
      this.flpGeneratorActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.flpGeneratorActions.Location = new System.Drawing.Point(122, 10);
      this.flpGeneratorActions.Name = "flpGeneratorActions";
      this.flpGeneratorActions.Size = new System.Drawing.Size(379, 13);
      this.flpGeneratorActions.TabIndex = 10;
      this.flpGeneratorActions.WrapContents = false;
      // 
      // btnRemovePrecondition
      // 
      this.btnRemovePrecondition.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.btnRemovePrecondition.AutoSize = true;
      this.btnRemovePrecondition.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnRemovePrecondition.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnRemovePrecondition.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnRemovePrecondition.Location = new System.Drawing.Point(18, 0);
      this.btnRemovePrecondition.Name = "btnRemovePrecondition";
      this.btnRemovePrecondition.Size = new System.Drawing.Size(109, 13);
      this.btnRemovePrecondition.TabIndex = 10;
      this.btnRemovePrecondition.TabStop = true;
      this.btnRemovePrecondition.Text = "Remove Precondition";
      this.btnRemovePrecondition.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnRemovePrecondition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnRemovePrecondition_LinkClicked);
      // 
      // btnEditPrecondition
      // 
      this.btnEditPrecondition.AccessibleName = "btnEditPrecondition";
      this.btnEditPrecondition.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.btnEditPrecondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEditPrecondition.AutoSize = true;
      this.btnEditPrecondition.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.btnEditPrecondition.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnEditPrecondition.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.btnEditPrecondition.Location = new System.Drawing.Point(-75, 0);
      this.btnEditPrecondition.Name = "btnEditPrecondition";
      this.btnEditPrecondition.Size = new System.Drawing.Size(87, 13);
      this.btnEditPrecondition.TabIndex = 9;
      this.btnEditPrecondition.TabStop = true;
      this.btnEditPrecondition.Text = "Edit Precondition";
      this.btnEditPrecondition.Visible = false;
      this.btnEditPrecondition.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.btnEditPrecondition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditPrecondition_LinkClicked);
      // 
      // tabControlPreview
      // 
      this.tabControlPreview.AccessibleName = "tabControlPreview";
      this.tabControlPreview.Controls.Add(this.tabPagePreview);
      this.tabControlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPreview.Location = new System.Drawing.Point(512, 0);
      this.tabControlPreview.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.tabControlPreview.Name = "tabControlPreview";
      this.tabControlPreview.SelectedIndex = 0;
      this.tabControlPreview.SelectedTab = this.tabPagePreview;
      this.tabControlPreview.Size = new System.Drawing.Size(160, 361);
      this.tabControlPreview.TabIndex = 1;
      // 
      // tabPagePreview
      // 
      this.tabPagePreview.AccessibleName = "tabPagePreview";
      this.tabPagePreview.BackColor = System.Drawing.Color.White;
      this.tabPagePreview.Displayed = true;
      this.tabPagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabPagePreview.ImageIndex = -1;
      this.tabPagePreview.IsHighlighted = false;
      this.tabPagePreview.Location = new System.Drawing.Point(4, 30);
      this.tabPagePreview.Name = "tabPagePreview";
      this.tabPagePreview.Size = new System.Drawing.Size(152, 326);
      this.tabPagePreview.TabIndex = 0;
      this.tabPagePreview.Text = "Preview";
      // 
      // GeneratorSettingsControl
      // 
      this.AccessibleName = "GeneratorSettingsControl";
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tlpMain);
      this.Name = "GeneratorSettingsControl";
      this.Size = new System.Drawing.Size(672, 361);
      this.panType.ResumeLayout(false);
      this.panType.PerformLayout();
      this.panExample.ResumeLayout(false);
      this.panExample.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtFormat)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).EndInit();
      this.grpConfiguration.ResumeLayout(false);
      this.panGeneratorSettingsPadding.ResumeLayout(false);
      this.tabGenerator.ResumeLayout(false);
      this.tabGeneratorPage.ResumeLayout(false);
      this.tabGeneratorPage.PerformLayout();
      this.panConfiguration.ResumeLayout(false);
      this.tlpFormat.ResumeLayout(false);
      this.tlpFormat.PerformLayout();
      this.panFormat.ResumeLayout(false);
      this.panFormat.PerformLayout();
      this.flpGeneratorSelectorSection.ResumeLayout(false);
      this.flpGeneratorSelectorSection.PerformLayout();
      this.tlpMain.ResumeLayout(false);
      this.panValueGenerator.ResumeLayout(false);
      this.flpGeneratorActions.ResumeLayout(false);
      this.flpGeneratorActions.PerformLayout();
      this.tabControlPreview.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label lblType;
    private CxComboBox cbxType;
    private System.Windows.Forms.Panel panGeneratorSettings;
    private System.Windows.Forms.Panel panType;
    private System.Windows.Forms.Panel panExample;
    private System.Windows.Forms.Label lblExample;
    private System.Windows.Forms.Label lblExampleValue;
    private System.Windows.Forms.Label lblFormat;
    private System.Windows.Forms.GroupBox grpConfiguration;
    private TabControl tabGenerator;
    private TabPage tabGeneratorPage;
    private LinkLabel btnAdvancedMode;
    private LinkLabel btnBasicMode;
    private ActionPushButtonBar pshGeneratorSelector;
    private System.Windows.Forms.Panel panConfiguration;
    private System.Windows.Forms.PictureBox picFormatTip;
    private System.Windows.Forms.ToolTip tipToolTip;
    private System.Windows.Forms.Panel panGeneratorSettingsPadding;
    private System.Windows.Forms.FlowLayoutPanel flpGeneratorSelectorSection;
    private CxValidationTextBox txtFormat;
    private System.Windows.Forms.TableLayoutPanel tlpFormat;
    private System.Windows.Forms.Panel panFormat;
    private System.Windows.Forms.TableLayoutPanel tlpMain;
    private System.Windows.Forms.Panel panValueGenerator;
    private TabControl tabControlPreview;
    private TabPage tabPagePreview;
    private LinkLabel btnShowPreprocessors;
    private System.Windows.Forms.LinkLabel btnEditPrecondition;
    private System.Windows.Forms.FlowLayoutPanel flpGeneratorActions;
    private LinkLabel btnRemovePrecondition;
  }
}
