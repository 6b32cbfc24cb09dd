/*
 * A header strip for a collapsible section, made of an arrow picture docked on the left and a
 * label filling the rest. Clicks on either child are forwarded to the single public Header_Clicked
 * event. Nothing here hides or shows content: a host listens for the event, decides the new state
 * and sets Collapsed, which stores the flag and swaps the arrow image.
 */
using Almevan.Shared.UI.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// This control allows the user to expand or close a content panel.
    /// </summary>
    public class ExpandCollapsePanel : System.Windows.Forms.UserControl
    {
        #region Constants and enums
        /// <summary>
        /// Defines the minimum window header height in pixels
        /// </summary>
        public const int HEADER_MINIMUM_HEIGHT = 21;
        #endregion

        #region Fields
        private bool _collapsed;
        #endregion

        public ExpandCollapsePanel()
        {
            InitializeComponent();
        }

        #region Events
        /// <summary>
        /// Indicates that the header was clicked
        /// </summary>
        public event EventHandler<EventArgs> Header_Clicked;

        /// <summary>
        /// Shared by the picture box and the label, so a click anywhere on the header raises the
        /// same event, with the clicked child passed on as sender.
        /// </summary>
        private void Header_Click(object sender, EventArgs e)
        {
            OnHeader_Clicked(sender, e);
        }
        #endregion Events

        #region Properties
        /// <summary>
        /// The text displayed in the title bar.
        /// </summary>
        /// <value>The header text.</value>
        public string HeaderText
        {
            get => lblHeader.Text;
            set => lblHeader.Text = value;
        }

        /// <summary>
        /// Indicates if the view is collapsed.
        /// </summary>
        /// <value><c>true</c> if collapsed; otherwise, <c>false</c>.</value>
        public bool Collapsed
        {
            get => _collapsed;
            set
            {
                _collapsed = value;
                // There is no change check, so assigning the current value again still reloads the
                // image.
                UpdatePictureStatus();
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Raises the <see cref="Header_Clicked"/> event.
        /// </summary>
        protected void OnHeader_Clicked(object sender, System.EventArgs e)
        {
            // With no subscribers the click is dropped without error.
            Header_Clicked?.Invoke(sender, e);
        }

        private void UpdatePictureStatus()
        {
            pbExpandCollapse.Image = Collapsed ? ResourceBranding.ButtonExpandCollapse_Collapsed : ResourceBranding.ButtonExpandCollapse_Expanded;

        }
        #endregion Methods

        #region Overrides
        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:System.Windows.Forms.Control"></see> is reclaimed by garbage collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaches the two handlers that InitializeComponent attached, before the
                    // children are released by the base disposal.
                    pbExpandCollapse.Click -= Header_Click;
                    lblHeader.Click -= Header_Click;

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
        #endregion Overrides

        #region Designer code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pbExpandCollapse;
        private System.Windows.Forms.Label lblHeader;

        /// <summary>
        /// Docking is laid out starting from the last-added control, so the picture box takes the
        /// left HEADER_MINIMUM_HEIGHT pixels first and the label fills the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.pbExpandCollapse = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbExpandCollapse)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AccessibleName = "lblHeader";
            this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(201)))), ((int)(((byte)(194)))));
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(HEADER_MINIMUM_HEIGHT, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(369, HEADER_MINIMUM_HEIGHT);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Click += Header_Click;
            // 
            // pbExpandCollapse
            // 
            this.pbExpandCollapse.AccessibleName = "pbExpandCollapse";
            this.pbExpandCollapse.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbExpandCollapse.Image = global::Almevan.Shared.UI.Properties.Resources.ButtonExpandCollapse_Expanded;
            this.pbExpandCollapse.InitialImage = null;
            this.pbExpandCollapse.Location = new System.Drawing.Point(0, 0);
            this.pbExpandCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.pbExpandCollapse.Name = "pbExpandCollapse";
            this.pbExpandCollapse.Size = new System.Drawing.Size(HEADER_MINIMUM_HEIGHT, HEADER_MINIMUM_HEIGHT);
            this.pbExpandCollapse.TabIndex = 0;
            this.pbExpandCollapse.TabStop = false;
            this.pbExpandCollapse.Click += Header_Click;
            // 
            // ExpandCollapsePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pbExpandCollapse);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExpandCollapsePanel";
            this.Size = new System.Drawing.Size(390, HEADER_MINIMUM_HEIGHT);
            ((System.ComponentModel.ISupportInitialize)(this.pbExpandCollapse)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
