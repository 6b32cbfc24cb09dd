using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// The view component used to choose which specification represents the sending system.
    /// </summary>
    public class SendingSystemSpecification : BaseControl, ISendingSystemSpecificationView
    {
        public event EventHandler<ComparisonSendingSystemTypeChangedEventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        SendingSystemSpecificationPresenter _presenter;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="presenter">The presenter to interact with this view.</param>
        public SendingSystemSpecification(SendingSystemSpecificationPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Handle the OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ComparisonSendingSystemTypeChangedEventArgs newArgs = new ComparisonSendingSystemTypeChangedEventArgs();
            newArgs.ComparisonSendingSystemType = SendingSystemType;
            OnOk_Clicked(sender, newArgs);
        }

        /// <summary>
        /// Handle the Cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }


        /// <summary>
        /// RadioButton changed event for the Profile 1 button.
        /// This will hide the "Not Applicable" panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radSendingSystemSpecification1_CheckedChanged(object sender, EventArgs e)
        {
            if (radSendingSystemSpecification1.Checked)
            {
                panSendingSystemNotApplicable.Visible = false;
            }
        }

        /// <summary>
        /// RadioButton changed event for the Profile 2 button.
        /// This will hide the "Not Applicable" panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radSendingSystemSpecification2_CheckedChanged(object sender, EventArgs e)
        {
            if (radSendingSystemSpecification2.Checked)
            {
                panSendingSystemNotApplicable.Visible = false;
            }
        }

        /// <summary>
        /// RadioButton changed event for the Not Applicable button.
        /// This will show the "Not Applicable" panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radSendingSystemNotApplicable_CheckedChanged(object sender, EventArgs e)
        {
            if (radSendingSystemNotApplicable.Checked)
            {
                panSendingSystemNotApplicable.Visible = true;
            }
        }


        /// <summary>
        /// Get or set the comparison sending system type.
        /// </summary>
        public Almevan.Shared.HL7.ComparisonSendingSystemType SendingSystemType
        {
            get
            {
                if (radSendingSystemNotApplicable.Checked && radSendingSystemBoth.Checked)
                {
                    return ComparisonSendingSystemType.NotApplicable;
                }
                else if (radSendingSystemSpecification1.Checked)
                {
                    return ComparisonSendingSystemType.Specification1;
                }
                else if (radSendingSystemSpecification2.Checked)
                {
                    return ComparisonSendingSystemType.Specification2;
                }
                else
                {
                    return ComparisonSendingSystemType.NotApplicable | ComparisonSendingSystemType.None;
                }
            }
            set
            {
                switch (value)
                {
                    case ComparisonSendingSystemType.NotApplicable:
                        radSendingSystemNotApplicable.Checked = true;
                        radSendingSystemBoth.Checked = true;
                        break;
                    case ComparisonSendingSystemType.Specification1:
                        radSendingSystemSpecification1.Checked = true;
                        break;
                    case ComparisonSendingSystemType.Specification2:
                        radSendingSystemSpecification2.Checked = true;
                        break;
                    case ComparisonSendingSystemType.NotApplicable | ComparisonSendingSystemType.None:
                        radSendingSystemNotApplicable.Checked = true;
                        radSendingSystemNone.Checked = true;
                        break;
                }
            }
        }


        /// <summary>
        /// Get or set the text of the Profile 1 Button.
        /// </summary>
        public string SendingSystemSpecification1Text
        {
            get { return radSendingSystemSpecification1.Text; }
            set { radSendingSystemSpecification1.Text = value; }
        }

        /// <summary>
        /// Get or set the text of the Profile 2 Button.
        /// </summary>
        public string SendingSystemSpecification2Text
        {
            get { return radSendingSystemSpecification2.Text; }
            set { radSendingSystemSpecification2.Text = value; }
        }

        /// <summary>
        /// Get or set the description label of the Profile 1 Button.
        /// </summary>
        public string SendingSystemSpecification1Description
        {
            get { return lblSendingSystemSpecification1.Text; }
            set { lblSendingSystemSpecification1.Text = value; }
        }

        /// <summary>
        /// Get or set the description label of the Profile 2 Button.
        /// </summary>
        public string SendingSystemSpecification2Description
        {
            get { return lblSendingSystemSpecification2.Text; }
            set { lblSendingSystemSpecification2.Text = value; }
        }

        /// <summary>
        /// Show or hide the Ok and Cancel buttons
        /// </summary>
        public bool NavigationVisible
        {
            get { return panBottom.Visible; }
            set { panBottom.Visible = value; }
        }

        protected void OnOk_Clicked(object sender, ComparisonSendingSystemTypeChangedEventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }


        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                try
                {
                    btnOk.Click -= btnOk_Click;
                    btnCancel.Click -= btnCancel_Click;
                    radSendingSystemSpecification1.CheckedChanged -= radSendingSystemSpecification1_CheckedChanged;
                    radSendingSystemSpecification2.CheckedChanged -= radSendingSystemSpecification2_CheckedChanged;
                    radSendingSystemNotApplicable.CheckedChanged -= radSendingSystemNotApplicable_CheckedChanged;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch 
                {                
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panSendingSystemNotApplicable = new System.Windows.Forms.Panel();
            this.lblSendingSystemNotApplicable = new System.Windows.Forms.Label();
            this.radSendingSystemNone = new System.Windows.Forms.RadioButton();
            this.lblSendingSystemBoth = new System.Windows.Forms.Label();
            this.radSendingSystemBoth = new System.Windows.Forms.RadioButton();
            this.lblSendingSystemNone = new System.Windows.Forms.Label();
            this.radSendingSystemNotApplicable = new System.Windows.Forms.RadioButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.radSendingSystemSpecification2 = new System.Windows.Forms.RadioButton();
            this.radSendingSystemSpecification1 = new System.Windows.Forms.RadioButton();
            this.lblSendingSystemSpecification2 = new System.Windows.Forms.Label();
            this.lblSendingSystemSpecification1 = new System.Windows.Forms.Label();
            this.panBody = new System.Windows.Forms.Panel();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.panSendingSystemNotApplicable.SuspendLayout();
            this.panBody.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panSendingSystemNotApplicable
            // 
            this.panSendingSystemNotApplicable.AccessibleName = "panSendingSystemNotApplicable";
            this.panSendingSystemNotApplicable.Controls.Add(this.lblSendingSystemNotApplicable);
            this.panSendingSystemNotApplicable.Controls.Add(this.radSendingSystemNone);
            this.panSendingSystemNotApplicable.Controls.Add(this.lblSendingSystemBoth);
            this.panSendingSystemNotApplicable.Controls.Add(this.radSendingSystemBoth);
            this.panSendingSystemNotApplicable.Controls.Add(this.lblSendingSystemNone);
            this.panSendingSystemNotApplicable.Location = new System.Drawing.Point(25, 152);
            this.panSendingSystemNotApplicable.Name = "panSendingSystemNotApplicable";
            this.panSendingSystemNotApplicable.Size = new System.Drawing.Size(380, 103);
            this.panSendingSystemNotApplicable.TabIndex = 10;
            // 
            // lblSendingSystemNotApplicable
            // 
            this.lblSendingSystemNotApplicable.AccessibleName = "lblSendingSystemNotApplicable";
            this.lblSendingSystemNotApplicable.AutoSize = true;
            this.lblSendingSystemNotApplicable.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSendingSystemNotApplicable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSendingSystemNotApplicable.Location = new System.Drawing.Point(36, 0);
            this.lblSendingSystemNotApplicable.Name = "lblSendingSystemNotApplicable";
            this.lblSendingSystemNotApplicable.Size = new System.Drawing.Size(333, 14);
            this.lblSendingSystemNotApplicable.TabIndex = 11;
            this.lblSendingSystemNotApplicable.Text = "If you answered \"Not applicable\", choose an answer below.";
            // 
            // radSendingSystemNone
            // 
            this.radSendingSystemNone.AccessibleName = "radSendingSystemNone";
            this.radSendingSystemNone.AutoSize = true;
            this.radSendingSystemNone.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radSendingSystemNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radSendingSystemNone.Location = new System.Drawing.Point(39, 59);
            this.radSendingSystemNone.Name = "radSendingSystemNone";
            this.radSendingSystemNone.Size = new System.Drawing.Size(257, 18);
            this.radSendingSystemNone.TabIndex = 3;
            this.radSendingSystemNone.Text = "Ignore. Do not show gaps based on data length.";
            this.radSendingSystemNone.UseVisualStyleBackColor = true;
            // 
            // lblSendingSystemBoth
            // 
            this.lblSendingSystemBoth.AccessibleName = "lblSendingSystemBoth";
            this.lblSendingSystemBoth.AutoSize = true;
            this.lblSendingSystemBoth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblSendingSystemBoth.ForeColor = Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblSendingSystemBoth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSendingSystemBoth.Location = new System.Drawing.Point(56, 40);
            this.lblSendingSystemBoth.Name = "lblSendingSystemBoth";
            this.lblSendingSystemBoth.Size = new System.Drawing.Size(257, 14);
            this.lblSendingSystemBoth.TabIndex = 4;
            this.lblSendingSystemBoth.Text = "Highlight all data items not having the same length.";
            // 
            // radSendingSystemBoth
            // 
            this.radSendingSystemBoth.AccessibleName = "radSendingSystemBoth";
            this.radSendingSystemBoth.AutoSize = true;
            this.radSendingSystemBoth.Checked = true;
            this.radSendingSystemBoth.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radSendingSystemBoth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radSendingSystemBoth.Location = new System.Drawing.Point(39, 25);
            this.radSendingSystemBoth.Name = "radSendingSystemBoth";
            this.radSendingSystemBoth.Size = new System.Drawing.Size(247, 18);
            this.radSendingSystemBoth.TabIndex = 0;
            this.radSendingSystemBoth.TabStop = true;
            this.radSendingSystemBoth.Text = "Both are important. Show all data length gaps.";
            this.radSendingSystemBoth.UseVisualStyleBackColor = true;
            // 
            // lblSendingSystemNone
            // 
            this.lblSendingSystemNone.AccessibleName = "lblSendingSystemNone";
            this.lblSendingSystemNone.AutoSize = true;
            this.lblSendingSystemNone.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblSendingSystemNone.ForeColor = Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblSendingSystemNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSendingSystemNone.Location = new System.Drawing.Point(56, 74);
            this.lblSendingSystemNone.Name = "lblSendingSystemNone";
            this.lblSendingSystemNone.Size = new System.Drawing.Size(214, 14);
            this.lblSendingSystemNone.TabIndex = 7;
            this.lblSendingSystemNone.Text = "Length of data items will not be compared.";
            // 
            // radSendingSystemNotApplicable
            // 
            this.radSendingSystemNotApplicable.AccessibleName = "radSendingSystemNotApplicable";
            this.radSendingSystemNotApplicable.AutoSize = true;
            this.radSendingSystemNotApplicable.Checked = true;
            this.radSendingSystemNotApplicable.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radSendingSystemNotApplicable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radSendingSystemNotApplicable.Location = new System.Drawing.Point(25, 131);
            this.radSendingSystemNotApplicable.Name = "radSendingSystemNotApplicable";
            this.radSendingSystemNotApplicable.Size = new System.Drawing.Size(95, 18);
            this.radSendingSystemNotApplicable.TabIndex = 9;
            this.radSendingSystemNotApplicable.TabStop = true;
            this.radSendingSystemNotApplicable.Text = "Not applicable.";
            this.radSendingSystemNotApplicable.UseVisualStyleBackColor = true;
            this.radSendingSystemNotApplicable.CheckedChanged += new System.EventHandler(this.radSendingSystemNotApplicable_CheckedChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleName = "lblTitle";
            this.lblTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(8, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(462, 32);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Which profile represents the sending application?";
            // 
            // radSendingSystemSpecification2
            // 
            this.radSendingSystemSpecification2.AccessibleName = "radSendingSystemSpecification2";
            this.radSendingSystemSpecification2.AutoSize = true;
            this.radSendingSystemSpecification2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radSendingSystemSpecification2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radSendingSystemSpecification2.Location = new System.Drawing.Point(25, 85);
            this.radSendingSystemSpecification2.Name = "radSendingSystemSpecification2";
            this.radSendingSystemSpecification2.Size = new System.Drawing.Size(181, 18);
            this.radSendingSystemSpecification2.TabIndex = 2;
            this.radSendingSystemSpecification2.Text = "Comparison Profile/Log: Profile 2";
            this.radSendingSystemSpecification2.UseVisualStyleBackColor = true;
            this.radSendingSystemSpecification2.CheckedChanged += new System.EventHandler(this.radSendingSystemSpecification2_CheckedChanged);
            // 
            // radSendingSystemSpecification1
            // 
            this.radSendingSystemSpecification1.AccessibleName = "radSendingSystemSpecification1";
            this.radSendingSystemSpecification1.AutoSize = true;
            this.radSendingSystemSpecification1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.radSendingSystemSpecification1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radSendingSystemSpecification1.Location = new System.Drawing.Point(25, 39);
            this.radSendingSystemSpecification1.Name = "radSendingSystemSpecification1";
            this.radSendingSystemSpecification1.Size = new System.Drawing.Size(154, 18);
            this.radSendingSystemSpecification1.TabIndex = 1;
            this.radSendingSystemSpecification1.Text = "Reference Profile: Profile 1";
            this.radSendingSystemSpecification1.UseVisualStyleBackColor = true;
            this.radSendingSystemSpecification1.CheckedChanged += new System.EventHandler(this.radSendingSystemSpecification1_CheckedChanged);
            // 
            // lblSendingSystemSpecification2
            // 
            this.lblSendingSystemSpecification2.AccessibleName = "lblSendingSystemSpecification2";
            this.lblSendingSystemSpecification2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblSendingSystemSpecification2.ForeColor = Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblSendingSystemSpecification2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSendingSystemSpecification2.Location = new System.Drawing.Point(42, 100);
            this.lblSendingSystemSpecification2.Name = "lblSendingSystemSpecification2";
            this.lblSendingSystemSpecification2.Size = new System.Drawing.Size(410, 28);
            this.lblSendingSystemSpecification2.TabIndex = 6;
            this.lblSendingSystemSpecification2.Text = "Show gaps where length data items in Profile 2 is greater than items in Profile 1.";
            // 
            // lblSendingSystemSpecification1
            // 
            this.lblSendingSystemSpecification1.AccessibleName = "lblSendingSystemSpecification1";
            this.lblSendingSystemSpecification1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblSendingSystemSpecification1.ForeColor = Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblSendingSystemSpecification1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSendingSystemSpecification1.Location = new System.Drawing.Point(42, 54);
            this.lblSendingSystemSpecification1.Name = "lblSendingSystemSpecification1";
            this.lblSendingSystemSpecification1.Size = new System.Drawing.Size(410, 28);
            this.lblSendingSystemSpecification1.TabIndex = 5;
            this.lblSendingSystemSpecification1.Text = "Show gaps where length of data items in Profile 1 is greater then items in Profile " +
                "2.";
            // 
            // panBody
            // 
            this.panBody.AccessibleName = "panBody";
            this.panBody.Controls.Add(this.lblTitle);
            this.panBody.Controls.Add(this.lblSendingSystemSpecification1);
            this.panBody.Controls.Add(this.radSendingSystemSpecification1);
            this.panBody.Controls.Add(this.lblSendingSystemSpecification2);
            this.panBody.Controls.Add(this.panSendingSystemNotApplicable);
            this.panBody.Controls.Add(this.radSendingSystemNotApplicable);
            this.panBody.Controls.Add(this.radSendingSystemSpecification2);
            this.panBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBody.Location = new System.Drawing.Point(0, 0);
            this.panBody.Name = "panBody";
            this.panBody.Size = new System.Drawing.Size(478, 256);
            this.panBody.TabIndex = 11;
            // 
            // panBottom
            // 
            this.panBottom.AccessibleName = "panBottom";
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 256);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(478, 40);
            this.panBottom.TabIndex = 11;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(396, 8);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(316, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SendingSystemSpecification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panBody);
            this.Controls.Add(this.panBottom);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(478, 266);
            this.Name = "SendingSystemSpecification";
            this.Size = new System.Drawing.Size(478, 296);
            this.panSendingSystemNotApplicable.ResumeLayout(false);
            this.panSendingSystemNotApplicable.PerformLayout();
            this.panBody.ResumeLayout(false);
            this.panBody.PerformLayout();
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panSendingSystemNotApplicable;
        private System.Windows.Forms.Label lblSendingSystemNotApplicable;
        private System.Windows.Forms.RadioButton radSendingSystemNone;
        private System.Windows.Forms.Label lblSendingSystemBoth;
        private System.Windows.Forms.RadioButton radSendingSystemBoth;
        private System.Windows.Forms.Label lblSendingSystemNone;
        private System.Windows.Forms.RadioButton radSendingSystemNotApplicable;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.RadioButton radSendingSystemSpecification2;
        private System.Windows.Forms.RadioButton radSendingSystemSpecification1;
        private System.Windows.Forms.Label lblSendingSystemSpecification2;
        private System.Windows.Forms.Label lblSendingSystemSpecification1;
        private System.Windows.Forms.Panel panBody;
        private System.Windows.Forms.Panel panBottom;
        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.Button btnCancel;
    }
}
