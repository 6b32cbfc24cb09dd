/*
 * A bordered user control topped by a HeaderLabel that shows the panel's Text.
 * ParentControlDesigner lets other controls be dropped into it at design time. Text is kept in
 * _text and copied to the label whenever the label exists.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    [Designer(typeof(ParentControlDesigner))]
    public partial class HeaderPanel : UserControl
    {
        string _text;

        [System.ComponentModel.Browsable(true)]
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = value;
                // headerLabel exists only after InitializeComponent, so a value set before then
                // stays in _text. The constructor copies it to the label later.
                if (headerLabel != null)
                    headerLabel.Text = _text;

            }

        }

        public HeaderPanel()
        {
            InitializeComponent();
            // The label's background is replaced with a branded colour after the designer has set
            // its own colour.
            headerLabel.BackColor = BrandedColor.Element_Skipped;
            headerLabel.Text = Text;
        }

        /// <summary>
        /// This constructor leaves the label colour and text as InitializeComponent set them.
        /// </summary>
        public HeaderPanel(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // Width - 1 and Height - 1 keep the one-pixel frame inside the client area.
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(SystemColors.WindowFrame), 1), 0, 0, Width - 1, Height - 1);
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
