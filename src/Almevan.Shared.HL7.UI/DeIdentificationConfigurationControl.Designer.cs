namespace Almevan.Shared.HL7.UI {
   partial class DeIdentificationConfigurationControl {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

     
      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeIdentificationConfigurationControl));
         this.chkIgnoreQuote = new System.Windows.Forms.CheckBox();
         this.chkGenerateValueOnEmptyField = new System.Windows.Forms.CheckBox();
         this.panPersistDeIdentificationContextPath = new System.Windows.Forms.Panel();
         this.btnBrowsePersistDeIdentificationContextPath = new Almevan.Shared.UI.CommonActionButton();
         this.lblPersistDeIdentificationContextPath = new System.Windows.Forms.Label();
         this.txtPersistDeIdentificationContextPath = new System.Windows.Forms.TextBox();
         this.lblPersistDeIdentificationContext = new System.Windows.Forms.Label();
         this.chkPersistDeIdentificationContext = new System.Windows.Forms.CheckBox();
         this.chkIncludeLeadingZerosExample = new System.Windows.Forms.Label();
         this.chkIncludeLeadingZeros = new System.Windows.Forms.CheckBox();
         this.lblSaveFrequency = new System.Windows.Forms.Label();
         this.panSaveFrequencyAlways = new System.Windows.Forms.Panel();
         this.radSaveFrequencyAlways = new Almevan.Shared.UI.CxRadioButton();
         this.panSaveFrequencyOnce = new System.Windows.Forms.Panel();
         this.radSaveFrequencyOnce = new Almevan.Shared.UI.CxRadioButton();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.panPersistDeIdentificationContextPath.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.btnBrowsePersistDeIdentificationContextPath)).BeginInit();
         this.panSaveFrequencyAlways.SuspendLayout();
         this.panSaveFrequencyOnce.SuspendLayout();
         this.SuspendLayout();
         // 
         // chkIgnoreQuote
         // 
         this.chkIgnoreQuote.AccessibleName = "chkIgnoreQuote";
         this.chkIgnoreQuote.AutoSize = true;
         this.chkIgnoreQuote.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.chkIgnoreQuote.Location = new System.Drawing.Point(3, 26);
         this.chkIgnoreQuote.Name = "chkIgnoreQuote";
         this.chkIgnoreQuote.Size = new System.Drawing.Size(153, 17);
         this.chkIgnoreQuote.TabIndex = 49;
         this.chkIgnoreQuote.Text = "Ignore quotes in field value";
         this.chkIgnoreQuote.UseVisualStyleBackColor = true;
         // 
         // chkGenerateValueOnEmptyField
         // 
         this.chkGenerateValueOnEmptyField.AccessibleName = "chkGenerateValueOnEmptyField";
         this.chkGenerateValueOnEmptyField.AutoSize = true;
         this.chkGenerateValueOnEmptyField.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.chkGenerateValueOnEmptyField.Location = new System.Drawing.Point(3, 3);
         this.chkGenerateValueOnEmptyField.Name = "chkGenerateValueOnEmptyField";
         this.chkGenerateValueOnEmptyField.Size = new System.Drawing.Size(167, 17);
         this.chkGenerateValueOnEmptyField.TabIndex = 48;
         this.chkGenerateValueOnEmptyField.Text = "Generate value on empty field";
         this.chkGenerateValueOnEmptyField.UseVisualStyleBackColor = true;
         // 
         // panPersistDeIdentificationContextPath
         // 
         this.panPersistDeIdentificationContextPath.AccessibleName = "panPersistDeIdentificationContextPath";
         this.panPersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.panPersistDeIdentificationContextPath.Controls.Add(this.lblSaveFrequency);
         this.panPersistDeIdentificationContextPath.Controls.Add(this.panSaveFrequencyOnce);
         this.panPersistDeIdentificationContextPath.Controls.Add(this.panSaveFrequencyAlways);
         this.panPersistDeIdentificationContextPath.Controls.Add(this.btnBrowsePersistDeIdentificationContextPath);
         this.panPersistDeIdentificationContextPath.Controls.Add(this.lblPersistDeIdentificationContextPath);
         this.panPersistDeIdentificationContextPath.Controls.Add(this.txtPersistDeIdentificationContextPath);
         this.panPersistDeIdentificationContextPath.Enabled = false;
         this.panPersistDeIdentificationContextPath.Location = new System.Drawing.Point(23, 130);
         this.panPersistDeIdentificationContextPath.Name = "panPersistDeIdentificationContextPath";
         this.panPersistDeIdentificationContextPath.Size = new System.Drawing.Size(511, 49);
         this.panPersistDeIdentificationContextPath.TabIndex = 47;
         // 
         // btnBrowsePersistDeIdentificationContextPath
         // 
         this.btnBrowsePersistDeIdentificationContextPath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
         this.btnBrowsePersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnBrowsePersistDeIdentificationContextPath.Location = new System.Drawing.Point(486, 2);
         this.btnBrowsePersistDeIdentificationContextPath.Name = "btnBrowsePersistDeIdentificationContextPath";
         this.btnBrowsePersistDeIdentificationContextPath.Padding = new System.Windows.Forms.Padding(3);
         this.btnBrowsePersistDeIdentificationContextPath.Size = new System.Drawing.Size(22, 20);
         this.btnBrowsePersistDeIdentificationContextPath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.btnBrowsePersistDeIdentificationContextPath.TabIndex = 41;
         this.btnBrowsePersistDeIdentificationContextPath.TabStop = false;
         this.btnBrowsePersistDeIdentificationContextPath.ToolTipDuration = 1500;
         this.btnBrowsePersistDeIdentificationContextPath.Click += new System.EventHandler(this.btnBrowsePersistDeIdentificationContextPath_Click);
         // 
         // lblPersistDeIdentificationContextPath
         // 
         this.lblPersistDeIdentificationContextPath.AccessibleName = "lblPersistDeIdentificationContextPath";
         this.lblPersistDeIdentificationContextPath.AutoSize = true;
         this.lblPersistDeIdentificationContextPath.Location = new System.Drawing.Point(3, 5);
         this.lblPersistDeIdentificationContextPath.Name = "lblPersistDeIdentificationContextPath";
         this.lblPersistDeIdentificationContextPath.Size = new System.Drawing.Size(26, 13);
         this.lblPersistDeIdentificationContextPath.TabIndex = 37;
         this.lblPersistDeIdentificationContextPath.Text = "File:";
         // 
         // txtPersistDeIdentificationContextPath
         // 
         this.txtPersistDeIdentificationContextPath.AccessibleName = "txtPersistDeIdentificationContextPath";
         this.txtPersistDeIdentificationContextPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.txtPersistDeIdentificationContextPath.Location = new System.Drawing.Point(35, 2);
         this.txtPersistDeIdentificationContextPath.Name = "txtPersistDeIdentificationContextPath";
         this.txtPersistDeIdentificationContextPath.Size = new System.Drawing.Size(445, 20);
         this.txtPersistDeIdentificationContextPath.TabIndex = 38;
         // 
         // lblPersistDeIdentificationContext
         // 
         this.lblPersistDeIdentificationContext.AccessibleName = "lblPersistDeIdentificationContext";
         this.lblPersistDeIdentificationContext.AutoSize = true;
         this.lblPersistDeIdentificationContext.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
         this.lblPersistDeIdentificationContext.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
         this.lblPersistDeIdentificationContext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.lblPersistDeIdentificationContext.Location = new System.Drawing.Point(20, 100);
         this.lblPersistDeIdentificationContext.Margin = new System.Windows.Forms.Padding(0);
         this.lblPersistDeIdentificationContext.Name = "lblPersistDeIdentificationContext";
         this.lblPersistDeIdentificationContext.Size = new System.Drawing.Size(517, 26);
         this.lblPersistDeIdentificationContext.TabIndex = 46;
         this.lblPersistDeIdentificationContext.Text = resources.GetString("lblPersistDeIdentificationContext.Text");
         // 
         // chkPersistDeIdentificationContext
         // 
         this.chkPersistDeIdentificationContext.AccessibleName = "chkPersistDeIdentificationContext";
         this.chkPersistDeIdentificationContext.AutoSize = true;
         this.chkPersistDeIdentificationContext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.chkPersistDeIdentificationContext.Location = new System.Drawing.Point(3, 84);
         this.chkPersistDeIdentificationContext.Name = "chkPersistDeIdentificationContext";
         this.chkPersistDeIdentificationContext.Size = new System.Drawing.Size(292, 17);
         this.chkPersistDeIdentificationContext.TabIndex = 45;
         this.chkPersistDeIdentificationContext.Text = "Re-apply rules and replacement data across multiple files";
         this.chkPersistDeIdentificationContext.UseVisualStyleBackColor = true;
         // 
         // chkIncludeLeadingZerosExample
         // 
         this.chkIncludeLeadingZerosExample.AccessibleName = "chkIncludeLeadingZerosExample";
         this.chkIncludeLeadingZerosExample.AutoSize = true;
         this.chkIncludeLeadingZerosExample.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
         this.chkIncludeLeadingZerosExample.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
         this.chkIncludeLeadingZerosExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.chkIncludeLeadingZerosExample.Location = new System.Drawing.Point(20, 65);
         this.chkIncludeLeadingZerosExample.Margin = new System.Windows.Forms.Padding(0);
         this.chkIncludeLeadingZerosExample.Name = "chkIncludeLeadingZerosExample";
         this.chkIncludeLeadingZerosExample.Size = new System.Drawing.Size(425, 13);
         this.chkIncludeLeadingZerosExample.TabIndex = 44;
         this.chkIncludeLeadingZerosExample.Text = "If unchecked, the process will ignore leading zeros (001234 will be recognized as" +
    " 1234).";
         // 
         // chkIncludeLeadingZeros
         // 
         this.chkIncludeLeadingZeros.AccessibleName = "chkIncludeLeadingZeros";
         this.chkIncludeLeadingZeros.AutoSize = true;
         this.chkIncludeLeadingZeros.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.chkIncludeLeadingZeros.Location = new System.Drawing.Point(3, 49);
         this.chkIncludeLeadingZeros.Name = "chkIncludeLeadingZeros";
         this.chkIncludeLeadingZeros.Size = new System.Drawing.Size(224, 17);
         this.chkIncludeLeadingZeros.TabIndex = 43;
         this.chkIncludeLeadingZeros.Text = "Include leading zeros in numeric identifiers";
         this.chkIncludeLeadingZeros.UseVisualStyleBackColor = true;
         // 
         // lblSaveFrequency
         // 
         this.lblSaveFrequency.AutoSize = true;
         this.lblSaveFrequency.Location = new System.Drawing.Point(3, 30);
         this.lblSaveFrequency.Name = "lblSaveFrequency";
         this.lblSaveFrequency.Size = new System.Drawing.Size(85, 13);
         this.lblSaveFrequency.TabIndex = 50;
         this.lblSaveFrequency.Text = "Save frequency:";
         // 
         // panSaveFrequencyAlways
         // 
         this.panSaveFrequencyAlways.AutoSize = true;
         this.panSaveFrequencyAlways.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panSaveFrequencyAlways.Controls.Add(this.radSaveFrequencyAlways);
         this.panSaveFrequencyAlways.Location = new System.Drawing.Point(94, 28);
         this.panSaveFrequencyAlways.Name = "panSaveFrequencyAlways";
         this.panSaveFrequencyAlways.Size = new System.Drawing.Size(58, 17);
         this.panSaveFrequencyAlways.TabIndex = 51;
         // 
         // radSaveFrequencyAlways
         // 
         this.radSaveFrequencyAlways.AutoSize = true;
         this.radSaveFrequencyAlways.Location = new System.Drawing.Point(0, 0);
         this.radSaveFrequencyAlways.Margin = new System.Windows.Forms.Padding(0);
         this.radSaveFrequencyAlways.Name = "radSaveFrequencyAlways";
         this.radSaveFrequencyAlways.Size = new System.Drawing.Size(58, 17);
         this.radSaveFrequencyAlways.TabIndex = 0;
         this.radSaveFrequencyAlways.TabStop = true;
         this.radSaveFrequencyAlways.Text = "Always";
         this.toolTip.SetToolTip(this.radSaveFrequencyAlways, "Optimizes for safety over speed by saving to the disk after every data replacemen" +
        "t.");
         this.radSaveFrequencyAlways.UseVisualStyleBackColor = true;
         // 
         // panSaveFrequencyOnce
         // 
         this.panSaveFrequencyOnce.AutoSize = true;
         this.panSaveFrequencyOnce.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panSaveFrequencyOnce.Controls.Add(this.radSaveFrequencyOnce);
         this.panSaveFrequencyOnce.Location = new System.Drawing.Point(158, 28);
         this.panSaveFrequencyOnce.Name = "panSaveFrequencyOnce";
         this.panSaveFrequencyOnce.Size = new System.Drawing.Size(51, 17);
         this.panSaveFrequencyOnce.TabIndex = 52;
         // 
         // radSaveFrequencyOnce
         // 
         this.radSaveFrequencyOnce.AutoSize = true;
         this.radSaveFrequencyOnce.Location = new System.Drawing.Point(0, 0);
         this.radSaveFrequencyOnce.Margin = new System.Windows.Forms.Padding(0);
         this.radSaveFrequencyOnce.Name = "radSaveFrequencyOnce";
         this.radSaveFrequencyOnce.Size = new System.Drawing.Size(51, 17);
         this.radSaveFrequencyOnce.TabIndex = 0;
         this.radSaveFrequencyOnce.TabStop = true;
         this.radSaveFrequencyOnce.Text = "Once";
         this.toolTip.SetToolTip(this.radSaveFrequencyOnce, "Optimizes for speed over safety by saving to the disk only after the de-identifica" +
        "tion is completed.");
         this.radSaveFrequencyOnce.UseVisualStyleBackColor = true;
         // 
         // toolTip
         // 
         this.toolTip.AutoPopDelay = 10000;
         this.toolTip.InitialDelay = 500;
         this.toolTip.ReshowDelay = 100;
         // 
         // DeIdentificationConfigurationControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.Controls.Add(this.chkIgnoreQuote);
         this.Controls.Add(this.chkGenerateValueOnEmptyField);
         this.Controls.Add(this.panPersistDeIdentificationContextPath);
         this.Controls.Add(this.lblPersistDeIdentificationContext);
         this.Controls.Add(this.chkPersistDeIdentificationContext);
         this.Controls.Add(this.chkIncludeLeadingZerosExample);
         this.Controls.Add(this.chkIncludeLeadingZeros);
         this.Name = "DeIdentificationConfigurationControl";
         this.Size = new System.Drawing.Size(537, 182);
         this.panPersistDeIdentificationContextPath.ResumeLayout(false);
         this.panPersistDeIdentificationContextPath.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.btnBrowsePersistDeIdentificationContextPath)).EndInit();
         this.panSaveFrequencyAlways.ResumeLayout(false);
         this.panSaveFrequencyAlways.PerformLayout();
         this.panSaveFrequencyOnce.ResumeLayout(false);
         this.panSaveFrequencyOnce.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion
      private System.Windows.Forms.CheckBox chkIgnoreQuote;
      private System.Windows.Forms.CheckBox chkGenerateValueOnEmptyField;
      private System.Windows.Forms.Panel panPersistDeIdentificationContextPath;
      private Almevan.Shared.UI.CommonActionButton btnBrowsePersistDeIdentificationContextPath;
      private System.Windows.Forms.Label lblPersistDeIdentificationContextPath;
      private System.Windows.Forms.TextBox txtPersistDeIdentificationContextPath;
      private System.Windows.Forms.Label lblPersistDeIdentificationContext;
      private System.Windows.Forms.CheckBox chkPersistDeIdentificationContext;
      private System.Windows.Forms.Label chkIncludeLeadingZerosExample;
      private System.Windows.Forms.CheckBox chkIncludeLeadingZeros;
      private System.Windows.Forms.Label lblSaveFrequency;
      private System.Windows.Forms.Panel panSaveFrequencyAlways;
      private Almevan.Shared.UI.CxRadioButton radSaveFrequencyAlways;
      private System.Windows.Forms.Panel panSaveFrequencyOnce;
      private Almevan.Shared.UI.CxRadioButton radSaveFrequencyOnce;
      private System.Windows.Forms.ToolTip toolTip;
   }
}
