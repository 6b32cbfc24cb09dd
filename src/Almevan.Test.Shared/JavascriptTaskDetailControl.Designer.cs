namespace Almevan.Test.Shared
{
    partial class JavascriptTaskDetailControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpWaitConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
            this.lblAfterEndPart3 = new System.Windows.Forms.Label();
            this.lblAfterEndPart1 = new System.Windows.Forms.Label();
            this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
            this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart2 = new System.Windows.Forms.Label();
            this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
            this.panJavascriptEditorControl = new System.Windows.Forms.Panel();
            this.tlpWaitConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpWaitConfiguration
            // 
            this.tlpWaitConfiguration.AccessibleName = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.AutoSize = true;
            this.tlpWaitConfiguration.ColumnCount = 5;
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart1, 0, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart3, 4, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart1, 0, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart3, 4, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitAfterEnd, 3, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitAfterEnd, 1, 1);
            this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart2, 2, 1);
            this.tlpWaitConfiguration.Controls.Add(this.txtMaxWaitBeforeStart, 3, 0);
            this.tlpWaitConfiguration.Controls.Add(this.txtMinWaitBeforeStart, 1, 0);
            this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart2, 2, 0);
            this.tlpWaitConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpWaitConfiguration.Location = new System.Drawing.Point(0, 0);
            this.tlpWaitConfiguration.Name = "tlpWaitConfiguration";
            this.tlpWaitConfiguration.RowCount = 3;
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpWaitConfiguration.Size = new System.Drawing.Size(742, 62);
            this.tlpWaitConfiguration.TabIndex = 51;
            // 
            // lblBeforeStartPart1
            // 
            this.lblBeforeStartPart1.AccessibleName = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBeforeStartPart1.AutoSize = true;
            this.lblBeforeStartPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart1.Location = new System.Drawing.Point(5, 6);
            this.lblBeforeStartPart1.Name = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Size = new System.Drawing.Size(130, 13);
            this.lblBeforeStartPart1.TabIndex = 38;
            this.lblBeforeStartPart1.Text = "Before start, wait between";
            // 
            // lblAfterEndPart3
            // 
            this.lblAfterEndPart3.AccessibleName = "lblAfterEndPart3";
            this.lblAfterEndPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAfterEndPart3.AutoSize = true;
            this.lblAfterEndPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart3.Location = new System.Drawing.Point(264, 32);
            this.lblAfterEndPart3.Name = "lblAfterEndPart3";
            this.lblAfterEndPart3.Size = new System.Drawing.Size(53, 13);
            this.lblAfterEndPart3.TabIndex = 43;
            this.lblAfterEndPart3.Text = "second(s)";
            // 
            // lblAfterEndPart1
            // 
            this.lblAfterEndPart1.AccessibleName = "lblAfterEndPart1";
            this.lblAfterEndPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAfterEndPart1.AutoSize = true;
            this.lblAfterEndPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart1.Location = new System.Drawing.Point(3, 32);
            this.lblAfterEndPart1.Name = "lblAfterEndPart1";
            this.lblAfterEndPart1.Size = new System.Drawing.Size(132, 13);
            this.lblAfterEndPart1.TabIndex = 39;
            this.lblAfterEndPart1.Text = "When done, wait between";
            // 
            // lblBeforeStartPart3
            // 
            this.lblBeforeStartPart3.AccessibleName = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBeforeStartPart3.AutoSize = true;
            this.lblBeforeStartPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart3.Location = new System.Drawing.Point(264, 6);
            this.lblBeforeStartPart3.Name = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Size = new System.Drawing.Size(53, 13);
            this.lblBeforeStartPart3.TabIndex = 42;
            this.lblBeforeStartPart3.Text = "second(s)";
            // 
            // txtMaxWaitAfterEnd
            // 
            this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(218, 29);
            this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitAfterEnd.TabIndex = 47;
            // 
            // txtMinWaitAfterEnd
            // 
            this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(141, 29);
            this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitAfterEnd.TabIndex = 46;
            // 
            // lblAfterEndPart2
            // 
            this.lblAfterEndPart2.AccessibleName = "lblAfterEndPart2";
            this.lblAfterEndPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAfterEndPart2.AutoSize = true;
            this.lblAfterEndPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart2.Location = new System.Drawing.Point(187, 32);
            this.lblAfterEndPart2.Name = "lblAfterEndPart2";
            this.lblAfterEndPart2.Size = new System.Drawing.Size(25, 13);
            this.lblAfterEndPart2.TabIndex = 41;
            this.lblAfterEndPart2.Text = "and";
            // 
            // txtMaxWaitBeforeStart
            // 
            this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(218, 3);
            this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitBeforeStart.TabIndex = 45;
            // 
            // txtMinWaitBeforeStart
            // 
            this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(141, 3);
            this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitBeforeStart.TabIndex = 44;
            // 
            // lblBeforeStartPart2
            // 
            this.lblBeforeStartPart2.AccessibleName = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBeforeStartPart2.AutoSize = true;
            this.lblBeforeStartPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart2.Location = new System.Drawing.Point(187, 6);
            this.lblBeforeStartPart2.Name = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Size = new System.Drawing.Size(25, 13);
            this.lblBeforeStartPart2.TabIndex = 40;
            this.lblBeforeStartPart2.Text = "and";
            // 
            // panJavascriptEditorControl
            // 
            this.panJavascriptEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panJavascriptEditorControl.Location = new System.Drawing.Point(0, 62);
            this.panJavascriptEditorControl.Name = "panJavascriptEditorControl";
            this.panJavascriptEditorControl.Size = new System.Drawing.Size(742, 396);
            this.panJavascriptEditorControl.TabIndex = 52;
            // 
            // JavascriptTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panJavascriptEditorControl);
            this.Controls.Add(this.tlpWaitConfiguration);
            this.Name = "JavascriptTaskDetailControl";
            this.Size = new System.Drawing.Size(742, 458);
            this.tlpWaitConfiguration.ResumeLayout(false);
            this.tlpWaitConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpWaitConfiguration;
        private System.Windows.Forms.Label lblBeforeStartPart1;
        private System.Windows.Forms.Label lblAfterEndPart3;
        private System.Windows.Forms.Label lblAfterEndPart1;
        private System.Windows.Forms.Label lblBeforeStartPart3;
        private System.Windows.Forms.TextBox txtMaxWaitAfterEnd;
        private System.Windows.Forms.TextBox txtMinWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart2;
        private System.Windows.Forms.TextBox txtMaxWaitBeforeStart;
        private System.Windows.Forms.TextBox txtMinWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart2;
        private System.Windows.Forms.Panel panJavascriptEditorControl;
    }
}
