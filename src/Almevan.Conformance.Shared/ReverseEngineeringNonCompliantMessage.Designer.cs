using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared
{
    partial class ReverseEngineeringNonCompliantMessage
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseEngineeringNonCompliantMessage));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.tabMessage = new Almevan.Shared.UI.TabControl();
            this.tabMessagePage = new Almevan.Shared.UI.TabPage();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tabMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabMessage
            // 
            resources.ApplyResources(this.tabMessage, "tabMessage");
            this.tabMessage.Controls.Add(this.tabMessagePage);
            this.tabMessage.Name = "tabMessage";
            this.tabMessage.SelectedIndex = 0;
            this.tabMessage.SelectedTab = this.tabMessagePage;
            // 
            // tabMessagePage
            // 
            resources.ApplyResources(this.tabMessagePage, "tabMessagePage");
            this.tabMessagePage.BackColor = System.Drawing.Color.White;
            this.tabMessagePage.Displayed = true;
            this.tabMessagePage.ImageIndex = -1;
            this.tabMessagePage.IsHighlighted = false;
            this.tabMessagePage.Name = "tabMessagePage";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblDescription.Name = "lblDescription";
            // 
            // ReverseEngineeringNonCompliantMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.tabMessage);
            this.Controls.Add(this.btnOk);
            this.Name = "ReverseEngineeringNonCompliantMessage";
            this.tabMessage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
