/*
 * Hosts one content control in a white panel that fills the dialog below a 20-pixel top strip.
 * AddControl and AddAutoSizeControl dispose whatever content is there and put the new control in
 * its place. When the form is about to close, a GenericDialogControl in the content panel can veto
 * the close through Closing. Once the form has closed, that control is told through Closed.
 * UpdateHeaderText also keeps the latest header text in DefaultTitle.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class GenericDialog : BaseForm
    {
        public GenericDialog()
        {
            InitializeComponent();
        }

        public GenericDialogControl GenericDialogContentControl
        {
            get
            {
                // Looks only at the direct children of panelContent. If the content is some other
                // kind of Control, or the panel is empty, this returns null.
                return panelContent.Controls.OfType<GenericDialogControl>().FirstOrDefault();
            }
        }

        public string DefaultTitle { get; set; }

        public void AddControl(Control newControl)
        {
            // The children are copied to a list first because disposing a child removes it from
            // panelContent.Controls while that collection is being enumerated.
            foreach (var contentControl in panelContent.Controls.OfType<Control>().ToList()) { contentControl.Dispose(); }
            panelContent.Controls.Clear();

            // A null argument just leaves the content panel empty.
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panelContent.Controls.Add(newControl);
                // The panel takes on the new control's minimum size, so the dialog cannot shrink
                // the content below it.
                panelContent.MinimumSize = newControl.MinimumSize;
            }
        }

        public void AddAutoSizeControl(GenericDialogControl newControl)
        {
            // The defaults are an 8-pixel margin on the left, right and bottom, no top margin, and
            // a visible top strip.
            AddAutoSizeControl(newControl, new Padding(8, 0, 8, 8), true);
        }
        public void AddAutoSizeControl(GenericDialogControl newControl, Padding margin, bool showTopPadding)
        {
            // A null control does nothing, and the current content stays.
            if (newControl != null)
            {
                foreach (var contentControl in panelContent.Controls) { ((Control)contentControl).Dispose(); }
                panelContent.Controls.Clear();

                // The form grows and shrinks to fit the content. Hiding panelTop removes the
                // 20-pixel strip above it.
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                panelTop.Visible = showTopPadding;

                panelContent.AutoSize = true;
                panelContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                newControl.AutoSize = true;
                newControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                // The control is placed at the margin's left and top offsets. With the defaults
                // that is (8, 0).
                newControl.Location = new Point(margin.Left, margin.Top);
                newControl.Margin = margin;
                panelContent.Controls.Add(newControl);
            }
        }

        public override void UpdateHeaderText(string text)
        {
            // The text is stored in DefaultTitle before the base class updates the header.
            DefaultTitle = text;
            base.UpdateHeaderText(text);
        }

        private void GenericDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the content is not a GenericDialogControl, closing is never cancelled.
            var control = GenericDialogContentControl;

            if (control != null)
                e.Cancel = !control.Closing(); // Closing returns true for Ok to close - for some odd reason
        }

        private void GenericDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            var control = GenericDialogContentControl;

            // This runs only after the close has gone ahead, so Closed follows a Closing that
            // returned true.
            if (control != null)
                control.Closed();

        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The handlers are detached before the base disposal.
                    FormClosed -= GenericDialog_FormClosed;
                    FormClosing -= GenericDialog_FormClosing;

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch { }
        }

    }
}
