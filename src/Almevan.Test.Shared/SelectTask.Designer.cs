using System.ComponentModel;
using Almevan.Shared.UI;

namespace Almevan.Test.Shared
{
    partial class SelectTask
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTask));
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.tabTriggerEvent = new Almevan.Shared.UI.TabControl();
            this.tabTriggerEventPage = new Almevan.Shared.UI.TabPage();
            this.trvSuite = new Almevan.Shared.UI.CxTreeView();
            this.tabTriggerEvent.SuspendLayout();
            this.tabTriggerEventPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trvSuite)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(484, 243);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOk.Enabled = false;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(564, 243);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabTriggerEvent
            // 
            this.tabTriggerEvent.AccessibleName = "tabTriggerEvent";
            this.tabTriggerEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabTriggerEvent.Controls.Add(this.tabTriggerEventPage);
            this.tabTriggerEvent.Location = new System.Drawing.Point(15, 9);
            this.tabTriggerEvent.Margin = new System.Windows.Forms.Padding(0);
            this.tabTriggerEvent.Name = "tabTriggerEvent";
            this.tabTriggerEvent.SelectedIndex = 0;
            this.tabTriggerEvent.SelectedTab = this.tabTriggerEventPage;
            this.tabTriggerEvent.Size = new System.Drawing.Size(623, 226);
            this.tabTriggerEvent.TabIndex = 4;
            this.tabTriggerEvent.Text = "tabControl1";
            // 
            // tabTriggerEventPage
            // 
            this.tabTriggerEventPage.AccessibleName = "tabTriggerEventPage";
            this.tabTriggerEventPage.BackColor = System.Drawing.Color.White;
            this.tabTriggerEventPage.Controls.Add(this.trvSuite);
            this.tabTriggerEventPage.Displayed = true;
            this.tabTriggerEventPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTriggerEventPage.ImageIndex = -1;
            this.tabTriggerEventPage.IsHighlighted = false;
            this.tabTriggerEventPage.Location = new System.Drawing.Point(4, 30);
            this.tabTriggerEventPage.Name = "tabTriggerEventPage";
            this.tabTriggerEventPage.Size = new System.Drawing.Size(615, 192);
            this.tabTriggerEventPage.TabIndex = 0;
            this.tabTriggerEventPage.Text = "Scenario Explorer";
            // 
            // trvSuite
            // 
            this.trvSuite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvSuite.Location = new System.Drawing.Point(0, 0);
            this.trvSuite.Name = "trvSuite";
            this.trvSuite.ShowRootLines = false;
            this.trvSuite.Size = new System.Drawing.Size(615, 192);
            this.trvSuite.SpacingBetweenNodes = -1;
            this.trvSuite.TabIndex = 5;
            this.trvSuite.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.trvSuite_SelectedNodeChanged);
            this.trvSuite.NodeMouseDoubleClick += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvSuite_NodeMouseDoubleClick);
            // 
            // SelectTask
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleName = "SelectTask";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(650, 279);
            this.Controls.Add(this.tabTriggerEvent);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectTask";
            this.Text = "Select Task";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabTriggerEvent.ResumeLayout(false);
            this.tabTriggerEventPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trvSuite)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnCancel;
        private Button btnOk;
        private TabControl tabTriggerEvent;
        private TabPage tabTriggerEventPage;
        private CxTreeView trvSuite;

    }
}
