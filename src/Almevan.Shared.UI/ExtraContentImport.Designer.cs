namespace Almevan.Shared.UI
{
  partial class ExtraContentImport
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtraContentImport));
      this.tabTableImport = new TabControl();
      this.tabTableImportPage = new TabPage();
      this.panSettings = new System.Windows.Forms.Panel();
      this.cbxDataSourceType = new System.Windows.Forms.ComboBox();
      this.lblDataSourceType = new System.Windows.Forms.Label();
      this.btnOk = new Button();
      this.panelMenu = new System.Windows.Forms.Panel();
      this.btnCancel = new Button();
      this.tabTableImport.SuspendLayout();
      this.tabTableImportPage.SuspendLayout();
      this.panelMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabTableImport
      // 
      resources.ApplyResources(this.tabTableImport, "tabTableImport");
      this.tabTableImport.Controls.Add(this.tabTableImportPage);
      this.tabTableImport.Name = "tabTableImport";
      this.tabTableImport.SelectedIndex = 0;
      this.tabTableImport.SelectedTab = this.tabTableImportPage;
      // 
      // tabTableImportPage
      // 
      resources.ApplyResources(this.tabTableImportPage, "tabTableImportPage");
      this.tabTableImportPage.BackColor = System.Drawing.Color.White;
      this.tabTableImportPage.Controls.Add(this.panSettings);
      this.tabTableImportPage.Controls.Add(this.cbxDataSourceType);
      this.tabTableImportPage.Controls.Add(this.lblDataSourceType);
      this.tabTableImportPage.Displayed = true;
      this.tabTableImportPage.ImageIndex = -1;
      this.tabTableImportPage.IsHighlighted = false;
      this.tabTableImportPage.Name = "tabTableImportPage";
      // 
      // panSettings
      // 
      resources.ApplyResources(this.panSettings, "panSettings");
      this.panSettings.Name = "panSettings";
      // 
      // cbxDataSourceType
      // 
      resources.ApplyResources(this.cbxDataSourceType, "cbxDataSourceType");
      this.cbxDataSourceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxDataSourceType.FormattingEnabled = true;
      this.cbxDataSourceType.Name = "cbxDataSourceType";
      // 
      // lblDataSourceType
      // 
      resources.ApplyResources(this.lblDataSourceType, "lblDataSourceType");
      this.lblDataSourceType.Name = "lblDataSourceType";
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.BackColor = System.Drawing.Color.White;
      this.btnOk.ButtonStyle = ButtonStyle.Highlight;
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnOk.FlatAppearance.BorderSize = 0;
      this.btnOk.ForeColor = System.Drawing.Color.White;
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // panelMenu
      // 
      this.panelMenu.Controls.Add(this.btnCancel);
      this.panelMenu.Controls.Add(this.btnOk);
      resources.ApplyResources(this.panelMenu, "panelMenu");
      this.panelMenu.Name = "panelMenu";
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackColor = System.Drawing.Color.White;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnCancel.FlatAppearance.BorderSize = 0;
      this.btnCancel.ForeColor = System.Drawing.Color.White;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // ExtraContentImport
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.tabTableImport);
      this.Controls.Add(this.panelMenu);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ExtraContentImport";
      this.tabTableImport.ResumeLayout(false);
      this.tabTableImportPage.ResumeLayout(false);
      this.tabTableImportPage.PerformLayout();
      this.panelMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private TabControl tabTableImport;
    private TabPage tabTableImportPage;
    private System.Windows.Forms.Label lblDataSourceType;
    private System.Windows.Forms.ComboBox cbxDataSourceType;
    private System.Windows.Forms.Panel panSettings;
    private Button btnOk;
    private System.Windows.Forms.Panel panelMenu;
    private Button btnCancel;
  }
}
