namespace Almevan.Test.Shared
{
    partial class ManualTaskDetailControl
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
                try
                {
                    this.ClearManualTaskDetailBindings();
                    this.txtInstruction.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtDescription_Actions_Needed);

                    // Remove the view from the presenter
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (_manualTaskDetail != null)
                    {
                        _manualTaskDetail.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(manualTaskDetail_PropertyChanged);
                    }
                }
                catch { }
                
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
            this.lblInstruction = new System.Windows.Forms.Label();
            this.txtInstruction = new Almevan.Shared.UI.CxTextBox();
            this.SuspendLayout();
            // 
            // lblInstruction
            // 
            this.lblInstruction.AccessibleName = "lblInstruction";
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstruction.Location = new System.Drawing.Point(3, 3);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblInstruction.Size = new System.Drawing.Size(64, 16);
            this.lblInstruction.TabIndex = 8;
            this.lblInstruction.Text = "Instructions:";
            // 
            // txtInstruction
            // 
            this.txtInstruction.AccessibleName = "txtInstruction";
            this.txtInstruction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInstruction.Location = new System.Drawing.Point(3, 19);
            this.txtInstruction.Multiline = true;
            this.txtInstruction.Name = "txtInstruction";
            this.txtInstruction.Size = new System.Drawing.Size(701, 614);
            this.txtInstruction.TabIndex = 9;
            this.txtInstruction.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtDescription_Actions_Needed);
            // 
            // ManualTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtInstruction);
            this.Controls.Add(this.lblInstruction);
            this.Name = "ManualTaskDetailControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(707, 636);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblInstruction;
        private Almevan.Shared.UI.CxTextBox txtInstruction;


    }
}
