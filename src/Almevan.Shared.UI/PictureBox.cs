/*
 * A PictureBox that pops up its own tooltip when the mouse enters, as long as ToolTipText is not
 * empty. The tooltip stays up for ToolTipDuration milliseconds.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI
{
    public partial class PictureBox : System.Windows.Forms.PictureBox
    {
        string _toolTipText;
        /// <summary>
        /// This is in milliseconds and is passed to ToolTip.Show, so by default the tip hides after
        /// 1.5 seconds.
        /// </summary>
        int _toolTipDuration = 1500;

        public PictureBox()
        {
            InitializeComponent();

        }

        public PictureBox(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);

            // With null or empty text no tooltip is shown.
            if (!string.IsNullOrEmpty(_toolTipText))
            {
                tipToolTip.Show(_toolTipText, this, ToolTipDuration);
            }

        }

        public string ToolTipText
        {
            get
            {
                // A stored null or empty value is always returned as string.Empty, so callers
                // never get null.
                if (string.IsNullOrEmpty(_toolTipText))
                {
                    return string.Empty;
                }
                else
                {
                    return _toolTipText.ToString();
                }
            }
            set { _toolTipText = value; }
        }

        public int ToolTipDuration
        {
            get { return _toolTipDuration; }
            set { _toolTipDuration = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // Any exception thrown during disposal is swallowed.
                base.Dispose(disposing);
            }
            catch { }
        }


    }
}
