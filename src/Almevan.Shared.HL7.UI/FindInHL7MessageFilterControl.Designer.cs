namespace Almevan.Shared.HL7.UI
{
    partial class FindInHL7MessageFilterControl
    {
        /// <summary> 
        /// Required designer variable.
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
                cbxSegment.SelectedValueChanged -= new System.EventHandler(cbxSegment_SelectedValueChanged);
                cbxField.SelectedValueChanged -= new System.EventHandler(cbxField_SelectedValueChanged);
                cbxComponent.SelectedValueChanged -= new System.EventHandler(cbxComponent_SelectedValueChanged);
                chkUseFilters.CheckedChanged -= new System.EventHandler(chkUseFilters_CheckedChanged);

                if (_presenter != null)
                {
                    _presenter.UnregisterView();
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
            this.cbxSegment = new System.Windows.Forms.ComboBox();
            this.lblSegment = new System.Windows.Forms.Label();
            this.lblField = new System.Windows.Forms.Label();
            this.lblComponent = new System.Windows.Forms.Label();
            this.lblSubComponent = new System.Windows.Forms.Label();
            this.tlpFilters = new System.Windows.Forms.TableLayoutPanel();
            this.cbxField = new System.Windows.Forms.ComboBox();
            this.cbxComponent = new System.Windows.Forms.ComboBox();
            this.cbxSubComponent = new System.Windows.Forms.ComboBox();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();
            this.chkUseFilters = new System.Windows.Forms.CheckBox();
            this.tlpFilters.SuspendLayout();
            this.flpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxSegment
            // 
            this.cbxSegment.AccessibleName = "cbxSegment";
            this.cbxSegment.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxSegment.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxSegment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSegment.FormattingEnabled = true;
            this.cbxSegment.Location = new System.Drawing.Point(21, 16);
            this.cbxSegment.Name = "cbxSegment";
            this.cbxSegment.Size = new System.Drawing.Size(59, 21);
            this.cbxSegment.TabIndex = 1;
            this.cbxSegment.SelectedValueChanged += new System.EventHandler(this.cbxSegment_SelectedValueChanged);
            // 
            // lblSegment
            // 
            this.lblSegment.AccessibleName = "lblSegment";
            this.lblSegment.AutoSize = true;
            this.lblSegment.Location = new System.Drawing.Point(21, 0);
            this.lblSegment.Name = "lblSegment";
            this.lblSegment.Size = new System.Drawing.Size(49, 13);
            this.lblSegment.TabIndex = 2;
            this.lblSegment.Text = "Segment";
            // 
            // lblField
            // 
            this.lblField.AccessibleName = "lblField";
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(86, 0);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(29, 13);
            this.lblField.TabIndex = 3;
            this.lblField.Text = "Field";
            // 
            // lblComponent
            // 
            this.lblComponent.AccessibleName = "lblComponent";
            this.lblComponent.AutoSize = true;
            this.lblComponent.Location = new System.Drawing.Point(281, 0);
            this.lblComponent.Name = "lblComponent";
            this.lblComponent.Size = new System.Drawing.Size(61, 13);
            this.lblComponent.TabIndex = 4;
            this.lblComponent.Text = "Component";
            // 
            // lblSubComponent
            // 
            this.lblSubComponent.AccessibleName = "lblSubComponent";
            this.lblSubComponent.AutoSize = true;
            this.lblSubComponent.Location = new System.Drawing.Point(476, 0);
            this.lblSubComponent.Name = "lblSubComponent";
            this.lblSubComponent.Size = new System.Drawing.Size(83, 13);
            this.lblSubComponent.TabIndex = 5;
            this.lblSubComponent.Text = "Sub-Component";
            // 
            // tlpFilters
            // 
            this.tlpFilters.AccessibleName = "tlpFilters";
            this.tlpFilters.AutoSize = true;
            this.tlpFilters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFilters.ColumnCount = 4;
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.Controls.Add(this.lblSegment, 0, 0);
            this.tlpFilters.Controls.Add(this.cbxSegment, 0, 1);
            this.tlpFilters.Controls.Add(this.lblField, 1, 0);
            this.tlpFilters.Controls.Add(this.cbxField, 1, 1);
            this.tlpFilters.Controls.Add(this.lblComponent, 2, 0);
            this.tlpFilters.Controls.Add(this.cbxComponent, 2, 1);
            this.tlpFilters.Controls.Add(this.lblSubComponent, 3, 0);
            this.tlpFilters.Controls.Add(this.cbxSubComponent, 3, 1);
            this.tlpFilters.Enabled = false;
            this.tlpFilters.Location = new System.Drawing.Point(3, 23);
            this.tlpFilters.Name = "tlpFilters";
            this.tlpFilters.Padding = new System.Windows.Forms.Padding(18, 0, 0, 8);
            this.tlpFilters.RowCount = 2;
            this.tlpFilters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFilters.Size = new System.Drawing.Size(562, 48);
            this.tlpFilters.TabIndex = 6;
            // 
            // cbxField
            // 
            this.cbxField.AccessibleName = "cbxField";
            this.cbxField.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxField.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxField.DisplayMember = "Key";
            this.cbxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxField.FormattingEnabled = true;
            this.cbxField.Location = new System.Drawing.Point(86, 16);
            this.cbxField.Name = "cbxField";
            this.cbxField.Size = new System.Drawing.Size(189, 21);
            this.cbxField.TabIndex = 6;
            this.cbxField.ValueMember = "Value";
            this.cbxField.SelectedValueChanged += new System.EventHandler(this.cbxField_SelectedValueChanged);
            // 
            // cbxComponent
            // 
            this.cbxComponent.AccessibleName = "cbxComponent";
            this.cbxComponent.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxComponent.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxComponent.DisplayMember = "Key";
            this.cbxComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxComponent.FormattingEnabled = true;
            this.cbxComponent.Location = new System.Drawing.Point(281, 16);
            this.cbxComponent.Name = "cbxComponent";
            this.cbxComponent.Size = new System.Drawing.Size(189, 21);
            this.cbxComponent.TabIndex = 7;
            this.cbxComponent.ValueMember = "Value";
            this.cbxComponent.SelectedValueChanged += new System.EventHandler(this.cbxComponent_SelectedValueChanged);
            // 
            // cbxSubComponent
            // 
            this.cbxSubComponent.AccessibleName = "cbxSubComponent";
            this.cbxSubComponent.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxSubComponent.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxSubComponent.DisplayMember = "Key";
            this.cbxSubComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSubComponent.FormattingEnabled = true;
            this.cbxSubComponent.Location = new System.Drawing.Point(476, 16);
            this.cbxSubComponent.Name = "cbxSubComponent";
            this.cbxSubComponent.Size = new System.Drawing.Size(81, 21);
            this.cbxSubComponent.TabIndex = 8;
            this.cbxSubComponent.ValueMember = "Value";
            // 
            // flpMain
            // 
            this.flpMain.AccessibleName = "flpMain";
            this.flpMain.AutoSize = true;
            this.flpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMain.Controls.Add(this.chkUseFilters);
            this.flpMain.Controls.Add(this.tlpFilters);
            this.flpMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpMain.Location = new System.Drawing.Point(3, 3);
            this.flpMain.Margin = new System.Windows.Forms.Padding(0);
            this.flpMain.Name = "flpMain";
            this.flpMain.Size = new System.Drawing.Size(568, 74);
            this.flpMain.TabIndex = 7;
            this.flpMain.WrapContents = false;
            // 
            // chkUseFilters
            // 
            this.chkUseFilters.AccessibleName = "chkUseFilters";
            this.chkUseFilters.AutoSize = true;
            this.chkUseFilters.Location = new System.Drawing.Point(3, 0);
            this.chkUseFilters.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.chkUseFilters.Name = "chkUseFilters";
            this.chkUseFilters.Size = new System.Drawing.Size(75, 17);
            this.chkUseFilters.TabIndex = 8;
            this.chkUseFilters.Text = "Use filters:";
            this.chkUseFilters.UseVisualStyleBackColor = true;
            this.chkUseFilters.CheckedChanged += new System.EventHandler(this.chkUseFilters_CheckedChanged);
            // 
            // FindInHL7MessageFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flpMain);
            this.Name = "FindInHL7MessageFilterControl";
            this.Size = new System.Drawing.Size(571, 77);
            this.AccessibleName = "FindInHL7MessageFilterControl";
            this.tlpFilters.ResumeLayout(false);
            this.tlpFilters.PerformLayout();
            this.flpMain.ResumeLayout(false);
            this.flpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.HL7.UI.Presentation.FindInHL7MessageFilterControlPresenter _presenter;
        private Almevan.Shared.HL7.UI.Presentation.FindInHL7MessageFilterModel _findInHL7MessageFilter;
        private System.Windows.Forms.ComboBox cbxSegment;
        private System.Windows.Forms.TableLayoutPanel tlpFilters;
        private System.Windows.Forms.Label lblSubComponent;
        private System.Windows.Forms.Label lblSegment;
        private System.Windows.Forms.Label lblComponent;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.ComboBox cbxField;
        private System.Windows.Forms.ComboBox cbxComponent;
        private System.Windows.Forms.ComboBox cbxSubComponent;
        private System.Windows.Forms.FlowLayoutPanel flpMain;
        private System.Windows.Forms.CheckBox chkUseFilters;
    }
}
