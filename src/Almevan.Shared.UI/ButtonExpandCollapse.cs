using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Button with up/down or left/right arrow to toggle expand/collapse mode
    /// </summary>
    public class ButtonExpandCollapse : System.Windows.Forms.Button
    {
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }

        private bool _collapsed;

        private IContainer components;
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public ButtonExpandCollapse()
        {
            InitializeComponent();
            Collapsed = false;
        }

        #region Properties

        public Orientation Orientation { get; set; }

        public Direction CollapseDirection { get; set; }

        /// <summary>
        /// Get or set the state of the button
        /// </summary>
        public bool Collapsed
        {
            get
            {
                return _collapsed;
            }
            set
            {
                _collapsed = value;

                if (Collapsed)
                {
                    // Expand mode
                    this.Text = "Show";
                }
                else
                {
                    // Collapse mode
                    this.Text = "Hide";
                }
            }
        }
        
        #endregion

        #region Overrides

        /// <summary>
        /// Toggle the state of the button on click
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnClick(System.EventArgs e)
        {
            Collapsed = !Collapsed;
            base.OnClick(e);
            Invalidate();
        }

        /// <summary>
        /// Paint the custom button 
        /// </summary>
        /// <param name="pevent">Paint event arguments</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            Image backgroundImage = null;
            Image arrowImage = null;
            Brush textBrush = null;

            // only support the horizontal mode for now
            backgroundImage = ResourceBranding.ButtonExpandCollapse_Horizontal;
            arrowImage = Collapsed ? GetExpandImage() : GetCollapseImage();
            textBrush = Brushes.White;

            // width of the arrow 
            int arrowWidth = arrowImage.Width;

            Graphics graphics = pevent.Graphics;
            Rectangle rectangle = new Rectangle(  0,
                                                  0,
                                                  Size.Width - arrowWidth,
                                                  Size.Height);

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;

            // draw the background at this position
            graphics.DrawImage( backgroundImage,
                                new Rectangle(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height),
                                new Rectangle(0, 0, 1, backgroundImage.Height),
                                GraphicsUnit.Pixel);

            // draw the arrow at this position 
            graphics.DrawImage( arrowImage,
                                new Rectangle(rectangle.Left + rectangle.Width, rectangle.Top, arrowImage.Width, rectangle.Height),
                                new Rectangle(0, 0, arrowImage.Width, arrowImage.Height),
                                GraphicsUnit.Pixel);

            // shift the text of 5 pixel
            rectangle.X += 5;

            // draw the text at that position
            graphics.DrawString(base.Text, base.Font, textBrush, rectangle, stringFormat);
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Get the image to display for expanding the panel
        /// </summary>
        /// <returns>Image to display</returns>
        private Image GetExpandImage()
        {
            if (CollapseDirection == Direction.Up)
            {
                return ResourceBranding.ButtonExpandCollapse_Horizontal_Down;
            }

            return ResourceBranding.ButtonExpandCollapse_Horizontal_Up;
        }

        /// <summary>
        /// Get the image to display for collapsing the panel
        /// </summary>
        /// <returns>Image to display</returns>
        private Image GetCollapseImage()
        {            
            if (CollapseDirection == Direction.Up)
            {
                return ResourceBranding.ButtonExpandCollapse_Horizontal_Up;
            }

            return ResourceBranding.ButtonExpandCollapse_Horizontal_Down;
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
                // do nothing
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
