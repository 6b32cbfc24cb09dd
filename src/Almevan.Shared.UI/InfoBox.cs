#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Properties;
using Almevan.Shared.UI.Util;

#endregion

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Infobox control which is used to display information
    /// </summary>
    public partial class InfoBox : BaseControl
    {
        #region Fields

        /// <summary>
        /// The horizontal margin
        /// </summary>
        private int _marginHorizontal = 0;

        private bool _initCompleted;

        #endregion

        #region Events

        /// <summary>
        /// The close clicked event
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> CloseClicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InfoBox"/> class.
        /// </summary>
        public InfoBox()
        {
            this.InitializeComponent();
            this._marginHorizontal = this.Width - this.rtbInfo.Width;
            this.rtbInfo.DisplayAsLabel = true;
            _initCompleted = true;
        }

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Rtf
        {
            get
            {
                return this.rtbInfo.Rtf;
            }
            set
            {
                if (this.rtbInfo.Rtf != value)
                {
                    this.rtbInfo.Rtf = value;
                    this.UpdateTextDisplay();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this.rtbInfo.Text;
            }
            set
            {
                if (this.rtbInfo.Text != value)
                {
                    this.rtbInfo.Text = value;
                    this.UpdateTextDisplay();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTipType? ToolTipType{ get; set;}

        #endregion

        #region Methods

        #region Events

        /// <summary>
        /// Handles the Click event of the picClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void picClose_Click(object sender, EventArgs e)
        {
            OnClose_Clicked(sender, e);
            this.rtbInfo.Clear();
            this.UpdateTextDisplay();
            if (this.ToolTipType.HasValue)
            {
                // this prevents an issue where
                // when you hide a right click tooltip
                // left clicking the tiune that it was
                // launched from will show the old tooltip
                ToolTipUtil.HideToolTip(this.ToolTipType.Value);
            }
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateTextDisplay();
        }

        #endregion

        #region OnEvents

        /// <summary>
        /// Raises the <see cref="E:Close_Clicked" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnClose_Clicked(object sender, EventArgs e)
        {
            if (CloseClicked != null)
            {
                CloseClicked(sender, e);
            }
        }


        #endregion

        private void UpdateTextDisplay()
        {
            if (!_initCompleted) return;

            {
                var width = Width - _marginHorizontal;
                var newSize = new System.Drawing.Size(width, int.MaxValue);

                if (rtbInfo.MaximumSize != newSize) rtbInfo.MaximumSize = newSize;
                rtbInfo.Size = rtbInfo.PreferredSize;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
           
            }
        }
    }
}
