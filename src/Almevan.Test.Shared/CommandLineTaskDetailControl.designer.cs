namespace Almevan.Test.Shared
{
    using Almevan.Shared.UI;


    partial class CommandLineTaskDetailControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                try
                {
                    this.ClearCommandLineTaskDetailBindings();

                    this.btnBrowse.Click -= this.btnBrowse_Click;
                    this.txtParameters.Actions_Needed -= this.txtParameters_Actions_Needed;
                    this.btnBrowseLogsFilePath.Click -= this.btnBrowseLogsFilePath_Click;
                    this.cboEncoding.KeyUp -= this.cboEncoding_KeyUp;
                    this.cboEncoding.SelectedValueChanged -= this.cboEncoding_SelectedValueChanged;

                    if ( this._commandLineTaskDetail != null )
                    {
                        this._commandLineTaskDetail.PropertyChanged -= this.CommandLineTaskDetailModel_PropertyChanged;
                    }

                    if ( this._presenter != null )
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Method for designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblParameters = new System.Windows.Forms.Label();
            this.tlpConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.lblAfterEndPart3 = new System.Windows.Forms.Label();
            this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
            this.lblAfterEndPart1 = new System.Windows.Forms.Label();
            this.lblAfterEndPart2 = new System.Windows.Forms.Label();
            this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
            this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
            this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
            this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
            this.panLogsFilePath = new System.Windows.Forms.Panel();
            this.cboEncoding = new Almevan.Shared.UI.CxComboBox();
            this.lblLogsFilePath = new System.Windows.Forms.Label();
            this.txtLogsFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseLogsFilePath = new Almevan.Shared.UI.CommonActionButton();
            this.ckLogFileAppend = new System.Windows.Forms.CheckBox();
            this.chkLogsEnabled = new System.Windows.Forms.CheckBox();
            this.panFilePath = new System.Windows.Forms.Panel();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.txtParameters = new Almevan.Shared.UI.CxTextBox();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpConfiguration.SuspendLayout();
            this.panLogsFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.btnBrowseLogsFilePath)).BeginInit();
            this.panFilePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.btnBrowse)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // lblPath
            this.lblPath.AccessibleName = "lblPath";
            this.lblPath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(13, 6);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(100, 13);
            this.lblPath.TabIndex = 8;
            this.lblPath.Text = "Command line path:";
            // txtPath
            this.txtPath.AccessibleName = "txtPath";
            this.txtPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtPath.Location = new System.Drawing.Point(3, 3);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(557, 20);
            this.txtPath.TabIndex = 9;
            // lblParameters
            this.lblParameters.AccessibleName = "lblParameters";
            this.lblParameters.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParameters.AutoSize = true;
            this.lblParameters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParameters.Location = new System.Drawing.Point(53, 30);
            this.lblParameters.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(60, 13);
            this.lblParameters.TabIndex = 10;
            this.lblParameters.Text = "Arguments:";
            // tlpConfiguration
            this.tlpConfiguration.AccessibleName = "tlpConfiguration";
            this.tlpConfiguration.AutoSize = true;
            this.tlpConfiguration.ColumnCount = 5;
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.Controls.Add(this.lblAfterEndPart3, 4, 1);
            this.tlpConfiguration.Controls.Add(this.txtMinWaitAfterEnd, 1, 1);
            this.tlpConfiguration.Controls.Add(this.txtMaxWaitAfterEnd, 3, 1);
            this.tlpConfiguration.Controls.Add(this.lblAfterEndPart1, 0, 1);
            this.tlpConfiguration.Controls.Add(this.lblAfterEndPart2, 2, 1);
            this.tlpConfiguration.Controls.Add(this.lblBeforeStartPart3, 4, 0);
            this.tlpConfiguration.Controls.Add(this.txtMaxWaitBeforeStart, 3, 0);
            this.tlpConfiguration.Controls.Add(this.lblBeforeStartPart2, 2, 0);
            this.tlpConfiguration.Controls.Add(this.txtMinWaitBeforeStart, 1, 0);
            this.tlpConfiguration.Controls.Add(this.lblBeforeStartPart1, 0, 0);
            this.tlpConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpConfiguration.Location = new System.Drawing.Point(0, 0);
            this.tlpConfiguration.Name = "tlpConfiguration";
            this.tlpConfiguration.RowCount = 3;
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpConfiguration.Size = new System.Drawing.Size(707, 62);
            this.tlpConfiguration.TabIndex = 13;
            // lblAfterEndPart3
            this.lblAfterEndPart3.AccessibleName = "lblAfterEndPart3";
            this.lblAfterEndPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAfterEndPart3.AutoSize = true;
            this.lblAfterEndPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart3.Location = new System.Drawing.Point(264, 32);
            this.lblAfterEndPart3.Name = "lblAfterEndPart3";
            this.lblAfterEndPart3.Size = new System.Drawing.Size(53, 13);
            this.lblAfterEndPart3.TabIndex = 33;
            this.lblAfterEndPart3.Text = "second(s)";
            // txtMinWaitAfterEnd
            this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(141, 29);
            this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
            this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitAfterEnd.TabIndex = 36;
            // txtMaxWaitAfterEnd
            this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(218, 29);
            this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
            this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitAfterEnd.TabIndex = 37;
            // lblAfterEndPart1
            this.lblAfterEndPart1.AccessibleName = "lblAfterEndPart1";
            this.lblAfterEndPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAfterEndPart1.AutoSize = true;
            this.lblAfterEndPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart1.Location = new System.Drawing.Point(3, 32);
            this.lblAfterEndPart1.Name = "lblAfterEndPart1";
            this.lblAfterEndPart1.Size = new System.Drawing.Size(132, 13);
            this.lblAfterEndPart1.TabIndex = 29;
            this.lblAfterEndPart1.Text = "When done, wait between";
            // lblAfterEndPart2
            this.lblAfterEndPart2.AccessibleName = "lblAfterEndPart2";
            this.lblAfterEndPart2.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAfterEndPart2.AutoSize = true;
            this.lblAfterEndPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAfterEndPart2.Location = new System.Drawing.Point(187, 32);
            this.lblAfterEndPart2.Name = "lblAfterEndPart2";
            this.lblAfterEndPart2.Size = new System.Drawing.Size(25, 13);
            this.lblAfterEndPart2.TabIndex = 31;
            this.lblAfterEndPart2.Text = "and";
            // lblBeforeStartPart3
            this.lblBeforeStartPart3.AccessibleName = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBeforeStartPart3.AutoSize = true;
            this.lblBeforeStartPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart3.Location = new System.Drawing.Point(264, 6);
            this.lblBeforeStartPart3.Name = "lblBeforeStartPart3";
            this.lblBeforeStartPart3.Size = new System.Drawing.Size(53, 13);
            this.lblBeforeStartPart3.TabIndex = 32;
            this.lblBeforeStartPart3.Text = "second(s)";
            // txtMaxWaitBeforeStart
            this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(218, 3);
            this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
            this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMaxWaitBeforeStart.TabIndex = 35;
            // lblBeforeStartPart2
            this.lblBeforeStartPart2.AccessibleName = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBeforeStartPart2.AutoSize = true;
            this.lblBeforeStartPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart2.Location = new System.Drawing.Point(187, 6);
            this.lblBeforeStartPart2.Name = "lblBeforeStartPart2";
            this.lblBeforeStartPart2.Size = new System.Drawing.Size(25, 13);
            this.lblBeforeStartPart2.TabIndex = 30;
            this.lblBeforeStartPart2.Text = "and";
            // txtMinWaitBeforeStart
            this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(141, 3);
            this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
            this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
            this.txtMinWaitBeforeStart.TabIndex = 34;
            // lblBeforeStartPart1
            this.lblBeforeStartPart1.AccessibleName = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBeforeStartPart1.AutoSize = true;
            this.lblBeforeStartPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeforeStartPart1.Location = new System.Drawing.Point(5, 6);
            this.lblBeforeStartPart1.Name = "lblBeforeStartPart1";
            this.lblBeforeStartPart1.Size = new System.Drawing.Size(130, 13);
            this.lblBeforeStartPart1.TabIndex = 28;
            this.lblBeforeStartPart1.Text = "Before start, wait between";
            // panLogsFilePath
            this.panLogsFilePath.AccessibleName = "panLogsFilePath";
            this.panLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panLogsFilePath.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.panLogsFilePath, 2);
            this.panLogsFilePath.Controls.Add(this.cboEncoding);
            this.panLogsFilePath.Controls.Add(this.lblLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.txtLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.btnBrowseLogsFilePath);
            this.panLogsFilePath.Controls.Add(this.ckLogFileAppend);
            this.panLogsFilePath.Location = new System.Drawing.Point(0, 547);
            this.panLogsFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panLogsFilePath.Name = "panLogsFilePath";
            this.panLogsFilePath.Size = new System.Drawing.Size(707, 27);
            this.panLogsFilePath.TabIndex = 53;
            // cboEncoding
            this.cboEncoding.AccessibleName = "cboEncoding";
            this.cboEncoding.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(590, 3);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.Size = new System.Drawing.Size(114, 21);
            this.cboEncoding.TabIndex = 40;
            this.cboEncoding.SelectedValueChanged += new System.EventHandler(this.cboEncoding_SelectedValueChanged);
            this.cboEncoding.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
            // lblLogsFilePath
            this.lblLogsFilePath.AccessibleName = "lblLogsFilePath";
            this.lblLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLogsFilePath.AutoSize = true;
            this.lblLogsFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLogsFilePath.Location = new System.Drawing.Point(22, 7);
            this.lblLogsFilePath.Name = "lblLogsFilePath";
            this.lblLogsFilePath.Size = new System.Drawing.Size(50, 13);
            this.lblLogsFilePath.TabIndex = 3;
            this.lblLogsFilePath.Text = "File path:";
            // txtLogsFilePath
            this.txtLogsFilePath.AccessibleName = "txtLogsFilePath";
            this.txtLogsFilePath.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogsFilePath.Location = new System.Drawing.Point(78, 3);
            this.txtLogsFilePath.Name = "txtLogsFilePath";
            this.txtLogsFilePath.Size = new System.Drawing.Size(404, 20);
            this.txtLogsFilePath.TabIndex = 4;
            // btnBrowseLogsFilePath
            this.btnBrowseLogsFilePath.AccessibleName = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowseLogsFilePath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseLogsFilePath.Location = new System.Drawing.Point(488, 3);
            this.btnBrowseLogsFilePath.Name = "btnBrowseLogsFilePath";
            this.btnBrowseLogsFilePath.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseLogsFilePath.Size = new System.Drawing.Size(22, 20);
            this.btnBrowseLogsFilePath.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseLogsFilePath.TabIndex = 13;
            this.btnBrowseLogsFilePath.TabStop = false;
            this.btnBrowseLogsFilePath.ToolTipDuration = 1500;
            this.btnBrowseLogsFilePath.Click += new System.EventHandler(this.btnBrowseLogsFilePath_Click);
            // ckLogFileAppend
            this.ckLogFileAppend.AccessibleName = "ckLogFileAppend";
            this.ckLogFileAppend.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ckLogFileAppend.AutoSize = true;
            this.ckLogFileAppend.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ckLogFileAppend.Location = new System.Drawing.Point(521, 6);
            this.ckLogFileAppend.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.ckLogFileAppend.Name = "ckLogFileAppend";
            this.ckLogFileAppend.Size = new System.Drawing.Size(63, 17);
            this.ckLogFileAppend.TabIndex = 6;
            this.ckLogFileAppend.Text = "Append";
            this.ckLogFileAppend.UseVisualStyleBackColor = true;
            // chkLogsEnabled
            this.chkLogsEnabled.AccessibleName = "chkLogsEnabled";
            this.chkLogsEnabled.AutoSize = true;
            this.chkLogsEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogsEnabled.Location = new System.Drawing.Point(6, 527);
            this.chkLogsEnabled.Margin = new System.Windows.Forms.Padding(6, 11, 3, 3);
            this.chkLogsEnabled.Name = "chkLogsEnabled";
            this.chkLogsEnabled.Size = new System.Drawing.Size(107, 17);
            this.chkLogsEnabled.TabIndex = 53;
            this.chkLogsEnabled.Text = "Save result to file";
            this.chkLogsEnabled.UseVisualStyleBackColor = true;
            // panFilePath
            this.panFilePath.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panFilePath.AutoSize = true;
            this.panFilePath.Controls.Add(this.btnBrowse);
            this.panFilePath.Controls.Add(this.txtPath);
            this.panFilePath.Location = new System.Drawing.Point(116, 0);
            this.panFilePath.Margin = new System.Windows.Forms.Padding(0);
            this.panFilePath.Name = "panFilePath";
            this.panFilePath.Size = new System.Drawing.Size(591, 26);
            this.panFilePath.TabIndex = 14;
            // btnBrowse
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowse.Location = new System.Drawing.Point(566, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 13;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // txtParameters
            this.txtParameters.AccessibleName = "txtParameters";
            this.txtParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtParameters.Location = new System.Drawing.Point(119, 29);
            this.txtParameters.Multiline = true;
            this.txtParameters.Name = "txtParameters";
            this.txtParameters.Size = new System.Drawing.Size(585, 484);
            this.txtParameters.TabIndex = 38;
            this.txtParameters.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtParameters_Actions_Needed);
            // tlpMain
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.txtParameters, 1, 1);
            this.tlpMain.Controls.Add(this.chkLogsEnabled, 0, 2);
            this.tlpMain.Controls.Add(this.lblPath, 0, 0);
            this.tlpMain.Controls.Add(this.panFilePath, 1, 0);
            this.tlpMain.Controls.Add(this.lblParameters, 0, 1);
            this.tlpMain.Controls.Add(this.panLogsFilePath, 0, 3);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 62);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(707, 574);
            this.tlpMain.TabIndex = 14;
            // CommandLineTaskDetailControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.tlpConfiguration);
            this.Name = "CommandLineTaskDetailControl";
            this.Size = new System.Drawing.Size(707, 636);
            this.tlpConfiguration.ResumeLayout(false);
            this.tlpConfiguration.PerformLayout();
            this.panLogsFilePath.ResumeLayout(false);
            this.panLogsFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.btnBrowseLogsFilePath)).EndInit();
            this.panFilePath.ResumeLayout(false);
            this.panFilePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.btnBrowse)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.TableLayoutPanel tlpConfiguration;
        private System.Windows.Forms.Label lblAfterEndPart3;
        private System.Windows.Forms.TextBox txtMinWaitAfterEnd;
        private System.Windows.Forms.TextBox txtMaxWaitAfterEnd;
        private System.Windows.Forms.Label lblAfterEndPart1;
        private System.Windows.Forms.Label lblAfterEndPart2;
        private System.Windows.Forms.Label lblBeforeStartPart3;
        private System.Windows.Forms.TextBox txtMaxWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart2;
        private System.Windows.Forms.TextBox txtMinWaitBeforeStart;
        private System.Windows.Forms.Label lblBeforeStartPart1;
        private System.Windows.Forms.Panel panFilePath;
        private CommonActionButton btnBrowse;
        private CxTextBox txtParameters;
        private System.Windows.Forms.CheckBox chkLogsEnabled;
        private System.Windows.Forms.Panel panLogsFilePath;
        private System.Windows.Forms.Label lblLogsFilePath;
        private System.Windows.Forms.TextBox txtLogsFilePath;
        private CommonActionButton btnBrowseLogsFilePath;
        private System.Windows.Forms.CheckBox ckLogFileAppend;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private CxComboBox cboEncoding;
    }
}
