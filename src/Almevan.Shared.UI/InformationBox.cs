/*
 * A closable notice control made of a left icon panel, a body holding a multipart label, and a
 * right panel with a close picture. The constructor caps the label's width to the outer size minus
 * both side panels and a right margin, then registers with a presenter, which Dispose unregisters.
 * Clicking close raises Close_Clicked and then disposes the box. A static helper lets callers
 * check whether a parent already shows a box with identical text parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    public class InformationBox : BaseControl, IInformationBoxView
    {
        private InformationBoxPresenter _presenter;
        public event EventHandler<EventArgs> Close_Clicked;

        /// <summary>
        /// The presenter is used without a null check here, though Dispose tolerates null. For
        /// example, size.Width 300, panLeft 26, panRight 21 and rightSpace 10 give a label
        /// MaximumWidth of 243.
        /// </summary>
        public InformationBox(InformationBoxPresenter presenter, Size size, int rightSpace)
        {
            _presenter = presenter;
            InitializeComponent();
            this.RightSpace = rightSpace;
            this.mlblTip.IsInInformationBox = true;
            // This must follow InitializeComponent, because the side panel widths come from the
            // designer layout.
            this.mlblTip.MaximumWidth = size.Width - (this.panLeft.Width + this.panRight.Width + rightSpace);
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        int RightSpace { get; set; }

        private void pbClose_Click(object sender, System.EventArgs e)
        {
            // The event is raised before Dispose, so handlers still see a live control.
            this.OnClose_Clicked(sender, e);
            this.Dispose();
        }

        public void panelInfo_SizeChanged(object sender, EventArgs e)
        {
            // Repeats the constructor's subtraction using the sending panel's new width, so the
            // label re-wraps to the space left between the side panels.
            int width = (sender as Panel).Size.Width - (this.panLeft.Width + this.panRight.Width + RightSpace);
            this.mlblTip.infoBox_SizeChanged(width);
        }

        public StringPart[] StringParts
        {
            // ToArray builds a new array on each read, so editing it does not change the label's
            // list.
            get => this.mlblTip.StringParts.ToArray();
            set
            {
                // A null value is ignored and the old parts stay. Otherwise all parts are
                // replaced, and the box width becomes the minimum width plus the label width, e.g.
                // 24 + 200 = 224.
                if (value != null)
                {
                    this.mlblTip.StringParts.Clear();
                    foreach (StringPart part in value)
                    {
                        this.mlblTip.StringParts.Add(part);
                    }
                    this.Width = MinimumSize.Width + this.mlblTip.Width;
                }
            }
        }

        /// <summary>
        /// Two boxes match when their parts agree pairwise, in order, on Text and PartType. Boxes
        /// with a different part count are skipped, and a null stringParts always yields false.
        /// </summary>
        public static bool IsInformationAlreadyShown(Control parent, StringPart[] stringParts)
        {
            IEnumerable<InformationBox> informationBoxes = parent.Controls.OfType<InformationBox>();
            foreach (InformationBox ib in informationBoxes)
            {
                StringPart[] ibStringParts = ib.StringParts;
                if (stringParts != null && ibStringParts != null && stringParts.Length == ibStringParts.Length)
                {
                    bool isSame = true;
                    for (int i = 0; i < stringParts.Length; i++)
                    {
                        if (stringParts[i].Text != ibStringParts[i].Text || stringParts[i].PartType != ibStringParts[i].PartType)
                        {
                            isSame = false;
                            break;
                        }
                    }
                    if (isSame)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected void OnClose_Clicked(object sender, System.EventArgs e)
        {
            if (this.Close_Clicked != null)
            {
                this.Close_Clicked(sender, e);
            }
        }

        private Font GetFont(StringPartType partType)
        {
            Font font = this.mlblTip.NormalFont;
            // Any part type other than Special1 or Special2 keeps NormalFont.
            switch (partType)
            {
                case StringPartType.Special1:
                    font = this.mlblTip.Special1Font;
                    break;
                case StringPartType.Special2:
                    font = this.mlblTip.Special2Font;
                    break;
            }
            return font;
        }

        #region Overriden Exit Procs
        /// <summary>
        /// Detaches the close handler and unregisters from the presenter before freeing designer
        /// components. Any exception during disposal is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.picClose.Click -= pbClose_Click;
                    if(_presenter != null)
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
            catch
            {/*Managed disposing*/
            }
        }
        #endregion

        #region WindowsFormDesigner generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panBody;
        private System.Windows.Forms.Panel panRight;
        private System.Windows.Forms.PictureBox picClose;
        private MultipartLabel mlblTip;
        private System.Windows.Forms.PictureBox picTipIcon;
        private System.Windows.Forms.Panel panLeft;

        private void InitializeComponent()
        {
            this.panBody = new System.Windows.Forms.Panel();
            this.mlblTip = new Almevan.Shared.UI.MultipartLabel();
            this.panRight = new System.Windows.Forms.Panel();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picTipIcon = new System.Windows.Forms.PictureBox();
            this.panLeft = new System.Windows.Forms.Panel();
            this.panBody.SuspendLayout();
            this.panRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTipIcon)).BeginInit();
            this.panLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBody
            // 
            this.panBody.AccessibleName = "panBody";
            this.panBody.AutoSize = true;
            this.panBody.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panBody.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBody.Controls.Add(this.mlblTip);
            this.panBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBody.Location = new System.Drawing.Point(26, 0);
            this.panBody.Margin = new System.Windows.Forms.Padding(0);
            this.panBody.Name = "panBody";
            this.panBody.Size = new System.Drawing.Size(18, 26);
            this.panBody.TabIndex = 4;
            // 
            // mlblTip
            // 
            this.mlblTip.BackColor = System.Drawing.Color.Transparent;
            this.mlblTip.IsInInformationBox = false;
            this.mlblTip.Location = new System.Drawing.Point(3, 5);
            this.mlblTip.MaximumWidth = 0;
            this.mlblTip.Name = "mlblTip";
            this.mlblTip.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.mlblTip.NormalFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mlblTip.Size = new System.Drawing.Size(12, 16);
            this.mlblTip.Special1Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(72)))), ((int)(((byte)(68)))));
            this.mlblTip.Special1Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mlblTip.Special2Color = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(2)))), ((int)(((byte)(3)))));
            this.mlblTip.Special2Font = new System.Drawing.Font("Arial", 8F);
            this.mlblTip.TabIndex = 0;
            // 
            // panRight
            // 
            this.panRight.AutoSize = true;
            this.panRight.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panRight.Controls.Add(this.picClose);
            this.panRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panRight.Location = new System.Drawing.Point(44, 0);
            this.panRight.Margin = new System.Windows.Forms.Padding(0);
            this.panRight.MinimumSize = new System.Drawing.Size(16, 16);
            this.panRight.Name = "panRight";
            this.panRight.Size = new System.Drawing.Size(21, 26);
            this.panRight.TabIndex = 5;
            // 
            // picClose
            // 
            this.picClose.AccessibleName = "pbClose";
            this.picClose.ErrorImage = null;
            this.picClose.Image = global::Almevan.Shared.UI.Properties.Resources.InformationBox_Close;
            this.picClose.InitialImage = null;
            this.picClose.Location = new System.Drawing.Point(0, 0);
            this.picClose.Name = "picClose";
            this.picClose.Padding = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.picClose.Size = new System.Drawing.Size(18, 24);
            this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // picTipIcon
            // 
            this.picTipIcon.ErrorImage = null;
            this.picTipIcon.Image = global::Almevan.Shared.UI.Properties.Resources.InformationBox_Icon;
            this.picTipIcon.InitialImage = null;
            this.picTipIcon.Location = new System.Drawing.Point(0, 0);
            this.picTipIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picTipIcon.Name = "picTipIcon";
            this.picTipIcon.Padding = new System.Windows.Forms.Padding(5, 5, 2, 5);
            this.picTipIcon.Size = new System.Drawing.Size(26, 26);
            this.picTipIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTipIcon.TabIndex = 1;
            this.picTipIcon.TabStop = false;
            // 
            // panLeft
            // 
            this.panLeft.AccessibleName = "panLeft";
            this.panLeft.AutoSize = true;
            this.panLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panLeft.Controls.Add(this.picTipIcon);
            this.panLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panLeft.Location = new System.Drawing.Point(0, 0);
            this.panLeft.Margin = new System.Windows.Forms.Padding(0);
            this.panLeft.Name = "panLeft";
            this.panLeft.Size = new System.Drawing.Size(26, 26);
            this.panLeft.TabIndex = 3;
            // 
            // InformationBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(129)))));
            this.Controls.Add(this.panBody);
            this.Controls.Add(this.panRight);
            this.Controls.Add(this.panLeft);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(24, 26);
            this.Name = "InformationBox";
            this.Size = new System.Drawing.Size(65, 26);
            this.panBody.ResumeLayout(false);
            this.panRight.ResumeLayout(false);
            this.panRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTipIcon)).EndInit();
            this.panLeft.ResumeLayout(false);
            this.panLeft.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IInformationBoxView Members

        /// <summary>
        /// The explicit interface member routes the view's Show to the control's own Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }
        #endregion
    }
}
