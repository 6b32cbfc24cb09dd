using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;

namespace Almevan.Test.Shared
{
    partial class ValidationDetailControl
    {
        #region Fields

        private IContainer components = null;
        private FlowLayoutPanel flpValidationType;
        private Panel panValidation;
        private Label lblValidationType;
        private Panel panValidationTypeBasic;
        private CxRadioButton rbValidationTypeBasic;
        private Panel panValidationTypeER7;
        private CxRadioButton rbValidationTypeER7;
        private Panel panValidationTypeXML;
        private CxRadioButton rbValidationTypeXML;
        private Panel panValidationTypeDataSet;
        private CxRadioButton rbValidationTypeDataSet;
        private Panel panValidationTypeCheckList;
        private CxRadioButton rbValidationTypeCheckList;
        private CxRadioButton rbValidationTypeJson;
        private Panel panValidationTypeJson;
        private Panel panValidationTypeHttpRequestResult;
        private CxRadioButton rbValidationTypeHttpRequestResult;
        private Panel panValidationTypeJavascript;
        private CxRadioButton rbValidationTypeJavascript;
        #endregion Fields

        #region Methods
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flpValidationType = new System.Windows.Forms.FlowLayoutPanel();
            this.lblValidationType = new System.Windows.Forms.Label();
            this.panValidationTypeBasic = new Panel();
            this.rbValidationTypeBasic = new CxRadioButton();
            this.panValidationTypeCheckList = new Panel();
            this.rbValidationTypeCheckList = new CxRadioButton();
            this.panValidationTypeDataSet = new Panel();
            this.rbValidationTypeDataSet = new CxRadioButton();
            this.panValidationTypeER7 = new Panel();
            this.rbValidationTypeER7 = new CxRadioButton();
            this.panValidationTypeXML = new Panel();
            this.rbValidationTypeXML = new CxRadioButton();
            this.panValidationTypeJson = new Panel();
            this.rbValidationTypeJson = new CxRadioButton();
            this.panValidationTypeHttpRequestResult = new Panel();
            this.rbValidationTypeHttpRequestResult = new CxRadioButton();
            this.panValidationTypeJavascript = new Panel();
            this.rbValidationTypeJavascript = new CxRadioButton();
            this.panValidation = new System.Windows.Forms.Panel();
            this.flpValidationType.SuspendLayout();
            this.panValidationTypeBasic.SuspendLayout();
            this.panValidationTypeCheckList.SuspendLayout();
            this.panValidationTypeDataSet.SuspendLayout();
            this.panValidationTypeER7.SuspendLayout();
            this.panValidationTypeXML.SuspendLayout();
            this.panValidationTypeJson.SuspendLayout();
            this.panValidationTypeHttpRequestResult.SuspendLayout();
            this.panValidationTypeJavascript.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpValidationType
            // 
            this.flpValidationType.AccessibleName = "flpValidationType";
            this.flpValidationType.Controls.Add(this.lblValidationType);
            this.flpValidationType.Controls.Add(this.panValidationTypeBasic);
            this.flpValidationType.Controls.Add(this.panValidationTypeCheckList);
            this.flpValidationType.Controls.Add(this.panValidationTypeDataSet);
            this.flpValidationType.Controls.Add(this.panValidationTypeER7);
            this.flpValidationType.Controls.Add(this.panValidationTypeXML);
            this.flpValidationType.Controls.Add(this.panValidationTypeJson);
            this.flpValidationType.Controls.Add(this.panValidationTypeHttpRequestResult);
            this.flpValidationType.Controls.Add(this.panValidationTypeJavascript);
            this.flpValidationType.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpValidationType.Location = new System.Drawing.Point(0, 0);
            this.flpValidationType.Name = "flpValidationType";
            this.flpValidationType.Size = new System.Drawing.Size(779, 34);
            this.flpValidationType.TabIndex = 0;
            // 
            // lblValidationType
            // 
            this.lblValidationType.AccessibleName = "lblValidationType";
            this.lblValidationType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lblValidationType.AutoSize = true;
            this.lblValidationType.Location = new System.Drawing.Point(3, 5);
            this.lblValidationType.Name = "lblValidationType";
            this.lblValidationType.Size = new System.Drawing.Size(83, 13);
            this.lblValidationType.TabIndex = 0;
            this.lblValidationType.Text = "Validation Type:";
            // 
            // panValidationTypeBasic
            // 
            this.panValidationTypeBasic.AccessibleName = "panValidationTypeBasic";
            this.panValidationTypeBasic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.panValidationTypeBasic.AutoSize = true;
            this.panValidationTypeBasic.Controls.Add(this.rbValidationTypeBasic);
            this.panValidationTypeBasic.Location = new System.Drawing.Point(92, 3);
            this.panValidationTypeBasic.Name = "panValidationTypeBasic";
            this.panValidationTypeBasic.Size = new System.Drawing.Size(110, 17);
            this.panValidationTypeBasic.TabIndex = 1;
            // 
            // rbValidationTypeBasic
            // 
            this.rbValidationTypeBasic.AccessibleName = "rbValidationTypeBasic";
            this.rbValidationTypeBasic.AutoSize = true;
            this.rbValidationTypeBasic.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeBasic.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeBasic.Name = "rbValidationTypeBasic";
            this.rbValidationTypeBasic.Size = new System.Drawing.Size(110, 17);
            this.rbValidationTypeBasic.TabIndex = 0;
            this.rbValidationTypeBasic.TabStop = true;
            this.rbValidationTypeBasic.Text = "String Comparison";
            this.rbValidationTypeBasic.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeCheckList
            // 
            this.panValidationTypeCheckList.AccessibleName = "panValidationTypeCheckList";
            this.panValidationTypeCheckList.AutoSize = true;
            this.panValidationTypeCheckList.Controls.Add(this.rbValidationTypeCheckList);
            this.panValidationTypeCheckList.Location = new System.Drawing.Point(208, 3);
            this.panValidationTypeCheckList.Name = "panValidationTypeCheckList";
            this.panValidationTypeCheckList.Size = new System.Drawing.Size(75, 17);
            this.panValidationTypeCheckList.TabIndex = 5;
            // 
            // rbValidationTypeCheckList
            // 
            this.rbValidationTypeCheckList.AccessibleName = "rbValidationTypeCheckList";
            this.rbValidationTypeCheckList.AutoSize = true;
            this.rbValidationTypeCheckList.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeCheckList.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeCheckList.Name = "rbValidationTypeCheckList";
            this.rbValidationTypeCheckList.Size = new System.Drawing.Size(75, 17);
            this.rbValidationTypeCheckList.TabIndex = 0;
            this.rbValidationTypeCheckList.TabStop = true;
            this.rbValidationTypeCheckList.Text = "Check-List";
            this.rbValidationTypeCheckList.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeDataSet
            // 
            this.panValidationTypeDataSet.AccessibleName = "panValidationTypeDataSet";
            this.panValidationTypeDataSet.AutoSize = true;
            this.panValidationTypeDataSet.Controls.Add(this.rbValidationTypeDataSet);
            this.panValidationTypeDataSet.Location = new System.Drawing.Point(289, 3);
            this.panValidationTypeDataSet.Name = "panValidationTypeDataSet";
            this.panValidationTypeDataSet.Size = new System.Drawing.Size(71, 17);
            this.panValidationTypeDataSet.TabIndex = 4;
            // 
            // rbValidationTypeDataSet
            // 
            this.rbValidationTypeDataSet.AccessibleName = "rbValidationTypeDataSet";
            this.rbValidationTypeDataSet.AutoSize = true;
            this.rbValidationTypeDataSet.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeDataSet.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeDataSet.Name = "rbValidationTypeDataSet";
            this.rbValidationTypeDataSet.Size = new System.Drawing.Size(71, 17);
            this.rbValidationTypeDataSet.TabIndex = 0;
            this.rbValidationTypeDataSet.TabStop = true;
            this.rbValidationTypeDataSet.Text = "Database";
            this.rbValidationTypeDataSet.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeER7
            // 
            this.panValidationTypeER7.AccessibleName = "panValidationTypeER7";
            this.panValidationTypeER7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.panValidationTypeER7.AutoSize = true;
            this.panValidationTypeER7.Controls.Add(this.rbValidationTypeER7);
            this.panValidationTypeER7.Location = new System.Drawing.Point(366, 3);
            this.panValidationTypeER7.Name = "panValidationTypeER7";
            this.panValidationTypeER7.Size = new System.Drawing.Size(68, 17);
            this.panValidationTypeER7.TabIndex = 2;
            // 
            // rbValidationTypeER7
            // 
            this.rbValidationTypeER7.AccessibleName = "rbValidationTypeER7";
            this.rbValidationTypeER7.AutoSize = true;
            this.rbValidationTypeER7.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeER7.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeER7.Name = "rbValidationTypeER7";
            this.rbValidationTypeER7.Size = new System.Drawing.Size(68, 17);
            this.rbValidationTypeER7.TabIndex = 1;
            this.rbValidationTypeER7.TabStop = true;
            this.rbValidationTypeER7.Text = "HL7 v2.x";
            this.rbValidationTypeER7.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeXML
            // 
            this.panValidationTypeXML.AccessibleName = "panValidationTypeXML";
            this.panValidationTypeXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.panValidationTypeXML.AutoSize = true;
            this.panValidationTypeXML.Controls.Add(this.rbValidationTypeXML);
            this.panValidationTypeXML.Location = new System.Drawing.Point(440, 3);
            this.panValidationTypeXML.Name = "panValidationTypeXML";
            this.panValidationTypeXML.Size = new System.Drawing.Size(47, 17);
            this.panValidationTypeXML.TabIndex = 3;
            // 
            // rbValidationTypeXML
            // 
            this.rbValidationTypeXML.AccessibleName = "rbValidationTypeXML";
            this.rbValidationTypeXML.AutoSize = true;
            this.rbValidationTypeXML.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeXML.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeXML.Name = "rbValidationTypeXML";
            this.rbValidationTypeXML.Size = new System.Drawing.Size(47, 17);
            this.rbValidationTypeXML.TabIndex = 2;
            this.rbValidationTypeXML.TabStop = true;
            this.rbValidationTypeXML.Text = "XML";
            this.rbValidationTypeXML.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeJson
            // 
            this.panValidationTypeJson.AutoSize = true;
            this.panValidationTypeJson.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panValidationTypeJson.Controls.Add(this.rbValidationTypeJson);
            this.panValidationTypeJson.Location = new System.Drawing.Point(493, 3);
            this.panValidationTypeJson.Name = "panValidationTypeJson";
            this.panValidationTypeJson.Size = new System.Drawing.Size(53, 17);
            this.panValidationTypeJson.TabIndex = 7;
            // 
            // rbValidationTypeJson
            // 
            this.rbValidationTypeJson.AutoSize = true;
            this.rbValidationTypeJson.Location = new System.Drawing.Point(0,0);
            this.rbValidationTypeJson.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeJson.Name = "rbValidationTypeJson";
            this.rbValidationTypeJson.Size = new System.Drawing.Size(53, 17);
            this.rbValidationTypeJson.TabIndex = 6;
            this.rbValidationTypeJson.TabStop = true;
            this.rbValidationTypeJson.Text = "JSON";
            this.rbValidationTypeJson.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeHttpRequestResult
            // 
            this.panValidationTypeHttpRequestResult.AutoSize = true;
            this.panValidationTypeHttpRequestResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panValidationTypeHttpRequestResult.Controls.Add(this.rbValidationTypeHttpRequestResult);
            this.panValidationTypeHttpRequestResult.Location = new System.Drawing.Point(552, 3);
            this.panValidationTypeHttpRequestResult.Name = "panValidationTypeHttpRequestResult";
            this.panValidationTypeHttpRequestResult.Size = new System.Drawing.Size(87, 17);
            this.panValidationTypeHttpRequestResult.TabIndex = 8;
            // 
            // rbValidationTypeHttpRequestResult
            // 
            this.rbValidationTypeHttpRequestResult.AutoSize = true;
            this.rbValidationTypeHttpRequestResult.Location = new System.Drawing.Point(0, 0);
            this.rbValidationTypeHttpRequestResult.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeHttpRequestResult.Name = "rbValidationTypeHttpRequestResult";
            this.rbValidationTypeHttpRequestResult.Size = new System.Drawing.Size(87, 17);
            this.rbValidationTypeHttpRequestResult.TabIndex = 6;
            this.rbValidationTypeHttpRequestResult.TabStop = true;
            this.rbValidationTypeHttpRequestResult.Text = "HTTP Result";
            this.rbValidationTypeHttpRequestResult.UseVisualStyleBackColor = true;
            // 
            // panValidationTypeJavascript
            // 
            this.panValidationTypeJavascript.AutoSize = true;
            this.panValidationTypeJavascript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panValidationTypeJavascript.Controls.Add(this.rbValidationTypeJavascript);
            this.panValidationTypeJavascript.Location = new System.Drawing.Point(645, 3);
            this.panValidationTypeJavascript.Name = "panValidationTypeJavascript";
            this.panValidationTypeJavascript.Size = new System.Drawing.Size(124, 17);
            this.panValidationTypeJavascript.TabIndex = 9;
            // 
            // rbValidationTypeJavascript
            // 
            this.rbValidationTypeJavascript.AutoSize = true;
            this.rbValidationTypeJavascript.Location = new System.Drawing.Point(0, 0);
            this.rbValidationTypeJavascript.Margin = new System.Windows.Forms.Padding(0);
            this.rbValidationTypeJavascript.Name = "rbValidationTypeJavascript";
            this.rbValidationTypeJavascript.Size = new System.Drawing.Size(124, 17);
            this.rbValidationTypeJavascript.TabIndex = 6;
            this.rbValidationTypeJavascript.TabStop = true;
            this.rbValidationTypeJavascript.Text = "JavaScript Validation";
            this.rbValidationTypeJavascript.UseVisualStyleBackColor = true;
            // 
            // panValidation
            // 
            this.panValidation.AccessibleName = "panValidation";
            this.panValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panValidation.Location = new System.Drawing.Point(0, 34);
            this.panValidation.Name = "panValidation";
            this.panValidation.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.panValidation.Size = new System.Drawing.Size(779, 612);
            this.panValidation.TabIndex = 1;
            // 
            // ValidationDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panValidation);
            this.Controls.Add(this.flpValidationType);
            this.Name = "ValidationDetailControl";
            this.Size = new System.Drawing.Size(779, 646);
            this.flpValidationType.ResumeLayout(false);
            this.flpValidationType.PerformLayout();
            this.panValidationTypeBasic.ResumeLayout(false);
            this.panValidationTypeBasic.PerformLayout();
            this.panValidationTypeCheckList.ResumeLayout(false);
            this.panValidationTypeCheckList.PerformLayout();
            this.panValidationTypeDataSet.ResumeLayout(false);
            this.panValidationTypeDataSet.PerformLayout();
            this.panValidationTypeER7.ResumeLayout(false);
            this.panValidationTypeER7.PerformLayout();
            this.panValidationTypeXML.ResumeLayout(false);
            this.panValidationTypeXML.PerformLayout();
            this.panValidationTypeJson.ResumeLayout(false);
            this.panValidationTypeJson.PerformLayout();
            this.panValidationTypeHttpRequestResult.ResumeLayout(false);
            this.panValidationTypeHttpRequestResult.PerformLayout();
            this.panValidationTypeJavascript.ResumeLayout(false);
            this.panValidationTypeJavascript.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #endregion Methods
    }
}
