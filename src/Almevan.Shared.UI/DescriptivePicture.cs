/*
 * Shows an optional image above a centered caption on a transparent panel that sizes itself to its
 * content. The panel is placed by its center point rather than its corner. A full-size overlay
 * control receives mouse input first. In edit mode, left-button presses and drags inside the
 * caption area become caption-relative selection points; other mouse input is re-raised as the
 * panel's own events. Location and size changes keep the stored center and the real bounds in
 * step, and CenterCoordonateChanged is raised only when the center actually moves.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Almevan.Shared.UI
{
    public class DescriptivePicture : Panel
    {
        /// <summary>
        /// One static font shared by every instance's caption box; it is never disposed per
        /// instance.
        /// </summary>
        protected static Font FONT = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        #region Constructor
        public DescriptivePicture()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize must run first so that the Text and Image setters find the child controls and
        /// size them.
        /// </summary>
        public DescriptivePicture(Image image, string text)
        {
            Initialize();
            Text = text;
            Image = image;
        }
        #endregion
        
        #region Event Handling

        /// <summary>
        /// Control.MouseButtons reads the live button state, so the drag branch runs only while the
        /// left button is held. A move outside the caption area during such a drag does nothing and
        /// is not forwarded.
        /// </summary>
        private void CaptureMouseEventControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_textBoxViewEdit.EditMode && Control.MouseButtons == MouseButtons.Left)
            {
                Point endSelectLocation = e.Location;

                // The overlay and _tlpanelMain both fill this panel, so overlay coordinates can be
                // tested against the caption panel's bounds directly.
                if (_tlpanelViewEdit.Bounds.Contains(endSelectLocation))
                {
                    Point testPointLocation = _tlpanelViewEdit.Location;
                    endSelectLocation.Offset(-testPointLocation.X, -testPointLocation.Y);
                    // The last argument is false while dragging; MouseUp repeats the call with
                    // true to end the selection.
                    _textBoxViewEdit.SelectText(_startSelectLocation, endSelectLocation, false);
                }
            }
            else
            {
                OnMouseMove(e);
            }
        }

        private void CaptureMouseEventControl_MouseUp(object sender, MouseEventArgs e)
        {
            // The end point is translated the same way as in MouseDown, so both selection points
            // share the caption panel's origin.
            if (_textBoxViewEdit.EditMode && e.Button == MouseButtons.Left)
            {
                Point endSelectLocation = e.Location;

                if (_tlpanelViewEdit.Bounds.Contains(endSelectLocation))
                {
                    Point testPointLocation = _tlpanelViewEdit.Location;
                    endSelectLocation.Offset(-testPointLocation.X, -testPointLocation.Y);
                    _textBoxViewEdit.SelectText(_startSelectLocation, endSelectLocation, true);
                }
            }
            else
            {
                OnMouseUp(e);
            }
        }

        private void CaptureMouseEventControl_MouseDown(object sender, MouseEventArgs e)
        {
            // In edit mode, a left press inside the caption area starts a selection. A left press
            // anywhere else leaves edit mode and is not forwarded.
            if (_textBoxViewEdit.EditMode && e.Button == MouseButtons.Left)
            {
                if (_tlpanelViewEdit.Bounds.Contains(e.Location))
                {
                    Point testPointLocation = _tlpanelViewEdit.Location;
                    // Example: a press at (30, 70) with the caption panel at (0, 64) gives a start
                    // point of (30, 6).
                    _startSelectLocation = e.Location;
                    _startSelectLocation.Offset(-testPointLocation.X, -testPointLocation.Y);
                    // Start and end are the same point, so the press places a collapsed selection
                    // at the cursor.
                    _textBoxViewEdit.SelectText(_startSelectLocation, _startSelectLocation, false);
                }
                else
                {
                    _startSelectLocation = Point.Empty;
                    _textBoxViewEdit.EditMode = false;
                }
            }
            else
            {
                OnMouseDown(e);
            }
        }

        private void CaptureMouseEventControl_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void CaptureMouseEventControl_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Empty here; derived classes can override it to react once the caption box has validated.
        /// </summary>
        protected virtual void textBoxViewEdit_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The caption box's size and key events are re-raised with this panel as sender and
        /// EventArgs.Empty, so any key data is dropped.
        /// </summary>
        private void textBoxViewEdit_SizeChanging(object sender, EventArgs e)
        {
            OnTextBoxViewEdit_SizeChanging();
        }

        private void textBoxViewEdit_SizeChanged(object sender, EventArgs e)
        {
            OnTextBoxViewEdit_SizeChanged();
        }

        private void textBoxViewEdit_KeyUp(object sender, KeyEventArgs e)
        {
            OnTextBoxViewEdit_KeyUp();
        }
        #endregion

        #region Properties

        [Category("Appearance")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                
                // Before CreateControls has built the caption box, only base.Text is stored.
                if (_textBoxViewEdit != null)
                {
                    _textBoxViewEdit.Text = value;
                    // An empty caption is hidden unless it is being edited, so the image alone
                    // sets the panel's size.
                    _textBoxViewEdit.Visible = !String.IsNullOrEmpty(_textBoxViewEdit.Text) || _textBoxViewEdit.EditMode;

                    if (_textBoxViewEdit.Visible)
                    {
                        // Measured with the panel's Font, not FONT. The width is capped by the
                        // caption box's maximum width and the height is always its maximum height.
                        // Example: a 140-pixel-wide text gives 100 x 40, and a 60-pixel-wide text
                        // gives 60 x 40.
                        Size preferredTextSize = TextRenderer.MeasureText(_textBoxViewEdit.Text, Font);
                        int width = Math.Min(_textBoxViewEdit.MaximumSize.Width, preferredTextSize.Width);
                        int height = _textBoxViewEdit.MaximumSize.Height;
                        _textBoxViewEdit.Size = new Size(width, height);
                    }
                }
            }
        }

        [Category("Appearance")]
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // Assigning the same Image instance again is a no-op and does not reset the
                // picture box size mode.
                if (!ReferenceEquals(_image, value))
                {
                    _image = value;

                    if (_pictureBox != null)
                    {
                        _pictureBox.Image = _image;

                        // Images over 60 pixels on either side are stretched into at most 60 x 60.
                        // Each axis is capped on its own, so a 120 x 40 image is shown at 60 x 40
                        // and the aspect ratio is not kept. Smaller images are shown at their
                        // natural size.
                        if (_image != null && (_image.Width > 60 || _image.Height > 60))
                        {
                            _pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                            _pictureBox.Size = new System.Drawing.Size((_image.Width > 60) ? 60 : _image.Width,
                                                                (_image.Height > 60) ? 60 : _image.Height);
                        }
                        else
                            _pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;

                        // With no image the picture box is hidden, so its table row collapses.
                        _pictureBox.Visible = _image != null;
                    }
                }
            }
        }

        [Category("Appearance")]
        public Color TextBackColor
        {
            // Reads and writes the caption box directly, so it needs the child controls created by
            // the constructor.
            get
            {
                return _textBoxViewEdit.BackColor;
            }
            set
            {
                _textBoxViewEdit.BackColor = value;
            }
        }

        [Category("Layout")]
        public Point CenterCoordonate
        {
            get
            {
                return _centerCoordonate;
            }
            set
            {
                // A value equal to the current center does not move the panel.
                if (_centerCoordonate != value)
                {
                    SetCenterCoordonate(value);
                }
            }
        }

        [Category("Layout")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Point Location
        {
            // Returns the last value set through this property. A move through SetBaseLocation, or
            // through a Control-typed reference, updates base.Location but not this value.
            get
            {
                return _location;
            }
            set
            {
                _location = value;
                SetBaseLocation(_location);
            }
        }

        [Category("Layout")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            // Goes through base.Size, so OnSizeChanged re-centers the panel on its stored center.
            set
            {
                base.Size = value;
            }
        }

        public bool EditMode
        {
            get
            {
                return _textBoxViewEdit.EditMode;
            }
            set
            {
                _textBoxViewEdit.EditMode = value;
            }
        }

        public Size PictureSize
        {
            get
            {
                return _pictureBox.Size;
            }
        }

        public Size TextPanelSize
        {
            get
            {
                return _tlpanelViewEdit.Size;
            }
        }

        #endregion

        #region Events

        public event EventHandler CenterCoordonateChanged;

        public event EventHandler TextBoxViewEdit_KeyUp;

        public event EventHandler TextBoxViewEdit_SizeChanging;

        public event EventHandler TextBoxViewEdit_SizeChanged;

        protected virtual void OnCenterCoordonateChanged()
        {
            if (CenterCoordonateChanged != null)
            {
                CenterCoordonateChanged(this, EventArgs.Empty);
            }
        }

        private void OnTextBoxViewEdit_SizeChanging()
        {
            if (TextBoxViewEdit_SizeChanging != null)
            {
                TextBoxViewEdit_SizeChanging(this, EventArgs.Empty);
            }
        }

        private void OnTextBoxViewEdit_SizeChanged()
        {
            if (TextBoxViewEdit_SizeChanged != null)
            {
                TextBoxViewEdit_SizeChanged(this, EventArgs.Empty);
            }
        }

        private void OnTextBoxViewEdit_KeyUp()
        {
            if (TextBoxViewEdit_KeyUp != null)
            {
                TextBoxViewEdit_KeyUp(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Fields

        private PictureBox _pictureBox;
        private Image _image;
        private TransparentControl _captureMouseEventControl;
        private TextBoxViewEdit _textBoxViewEdit;
        private TableLayoutPanel _tlpanelMain;
        private TableLayoutPanel _tlpanelImage;
        private TableLayoutPanel _tlpanelViewEdit;
        private Point _centerCoordonate;
        private Point _location;
        private Point _startSelectLocation;

        #endregion

        #region Methods

        /// <summary>
        /// Derives the center from the real bounds after any move. Example: Left 100, Top 50, Width
        /// 60, Height 80 gives (130, 90). Feeding that through SetCenterCoordonate computes the
        /// same corner, so the recursion stops.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            CalculateCenterCoordonate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Passing the current center keeps the panel centered as auto-sizing grows or shrinks
            // it. Example: with center (130, 90), a width change from 60 to 100 moves Left from
            // 100 to 80. No event is raised because the center is unchanged.
            SetCenterCoordonate(CenterCoordonate);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Each handler wired in CreateControls is detached before base disposal releases
                // the child controls.
                if (_captureMouseEventControl != null)
                {
                    _captureMouseEventControl.MouseMove -= new MouseEventHandler(CaptureMouseEventControl_MouseMove);
                    _captureMouseEventControl.MouseDown -= new MouseEventHandler(CaptureMouseEventControl_MouseDown);
                    _captureMouseEventControl.MouseUp -= new MouseEventHandler(CaptureMouseEventControl_MouseUp);
                    _captureMouseEventControl.MouseEnter -= new EventHandler(CaptureMouseEventControl_MouseEnter);
                    _captureMouseEventControl.MouseLeave -= new EventHandler(CaptureMouseEventControl_MouseLeave);
                }
                if (_textBoxViewEdit != null)
                {
                    _textBoxViewEdit.TextBox_KeyUp -= new EventHandler<KeyEventArgs>(textBoxViewEdit_KeyUp);
                    _textBoxViewEdit.TextBox_SizeChanging -= new EventHandler(textBoxViewEdit_SizeChanging);
                    _textBoxViewEdit.TextBox_SizeChanged -= new EventHandler(textBoxViewEdit_SizeChanged);
                    _textBoxViewEdit.Validated -= new EventHandler(textBoxViewEdit_Validated);
                }
                
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the control without updating the value returned by Location.
        /// </summary>
        public void SetBaseLocation(Point location)
        {
            base.Location = location;
        }

        private void Initialize()
        {
            CreateControls();
        }

        /// <summary>
        /// The overlay is added before _tlpanelMain, so it sits at the top of the z-order. It
        /// therefore receives mouse input over the image and the caption.
        /// </summary>
        private void CreateControls()
        {
            _captureMouseEventControl = new TransparentControl();
            _captureMouseEventControl.Dock = DockStyle.Fill;
            _captureMouseEventControl.MouseMove += new MouseEventHandler(CaptureMouseEventControl_MouseMove);
            _captureMouseEventControl.MouseDown += new MouseEventHandler(CaptureMouseEventControl_MouseDown);
            _captureMouseEventControl.MouseUp += new MouseEventHandler(CaptureMouseEventControl_MouseUp);
            _captureMouseEventControl.MouseEnter += new EventHandler(CaptureMouseEventControl_MouseEnter);
            _captureMouseEventControl.MouseLeave += new EventHandler(CaptureMouseEventControl_MouseLeave);
            
            Controls.Add(_captureMouseEventControl);

            _tlpanelMain = new TableLayoutPanel();
            _tlpanelImage = new TableLayoutPanel();
            _pictureBox = new PictureBox();
            _tlpanelViewEdit = new TableLayoutPanel();
            _textBoxViewEdit = new TextBoxViewEdit();

            // Layout is suspended on every container while they are configured, then resumed and
            // performed once at the end.
            _tlpanelMain.SuspendLayout();
            _tlpanelImage.SuspendLayout();
            _tlpanelViewEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).BeginInit();
            SuspendLayout();

            _tlpanelMain.AutoSize = true;
            _tlpanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tlpanelMain.BackColor = Color.Transparent;
            // Single column with the image in row 0 and the caption in row 1.
            _tlpanelMain.ColumnCount = 1;
            _tlpanelMain.ColumnStyles.Add(new ColumnStyle());            
            _tlpanelMain.Controls.Add(_tlpanelViewEdit, 0, 1);
            _tlpanelMain.Controls.Add(_tlpanelImage, 0, 0);
            _tlpanelMain.Dock = DockStyle.Fill;
            _tlpanelMain.Margin = new Padding(0);
            _tlpanelMain.Name = "_tlpanelMain";
            _tlpanelMain.RowCount = 2;
            _tlpanelMain.RowStyles.Add(new RowStyle());
            _tlpanelMain.RowStyles.Add(new RowStyle());
            
            //
            // _tlpanelImage
            //
            _tlpanelImage.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            _tlpanelImage.AutoSize = true;
            _tlpanelImage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Two 50% columns around an auto-sized middle column keep the picture horizontally
            // centered; the whole image area is capped at 100 x 100.
            _tlpanelImage.ColumnCount = 3;
            _tlpanelImage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tlpanelImage.ColumnStyles.Add(new ColumnStyle());
            _tlpanelImage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tlpanelImage.Controls.Add(_pictureBox, 1, 0);
            _tlpanelImage.Margin = new Padding(0);
            _tlpanelImage.Name = "tlpanelImage";            
            _tlpanelImage.RowCount = 1;
            _tlpanelImage.RowStyles.Add(new RowStyle());
            _tlpanelImage.MaximumSize = new Size(100, 100);
            //
            // _pictureBox
            //
            _pictureBox.Margin = new Padding(0);
            _pictureBox.Name = "pictureBox";
            _pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            _pictureBox.TabStop = false;
            _pictureBox.Visible = false;
            //
            // _tlpanelViewEdit
            //
            _tlpanelViewEdit.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            _tlpanelViewEdit.AutoSize = true;
            _tlpanelViewEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The same three-column layout centers the caption box.
            _tlpanelViewEdit.ColumnCount = 3;
            _tlpanelViewEdit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tlpanelViewEdit.ColumnStyles.Add(new ColumnStyle());
            _tlpanelViewEdit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tlpanelViewEdit.Controls.Add(_textBoxViewEdit, 1, 0);
            _tlpanelViewEdit.Margin = new Padding(0);
            _tlpanelViewEdit.Name = "tlpanelViewEdit";
            _tlpanelViewEdit.RowCount = 1;
            _tlpanelViewEdit.RowStyles.Add(new RowStyle());
            //
            // _textBoxViewEdit
            //
            _textBoxViewEdit.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            _textBoxViewEdit.Font = FONT;
            _textBoxViewEdit.Name = "textBoxViewEdit";
            _textBoxViewEdit.Visible = true;
            // The caption starts read-only in view mode, and the box is capped at 100 x 40.
            // ManualSizeManagement is set so that the Text setter, not the box itself, sizes it.
            _textBoxViewEdit.ReadOnly = true;
            _textBoxViewEdit.Multiline = true;
            _textBoxViewEdit.LabelTextAlign = ContentAlignment.MiddleCenter;
            _textBoxViewEdit.TextBoxTextAlign = HorizontalAlignment.Center;
            _textBoxViewEdit.Margin = new Padding(0);
            _textBoxViewEdit.ManualSizeManagement = true;
            _textBoxViewEdit.MaximumSize = new Size(100, 40);

             _textBoxViewEdit.TextBox_KeyUp += new EventHandler<KeyEventArgs>(textBoxViewEdit_KeyUp);
             _textBoxViewEdit.TextBox_SizeChanging += new EventHandler(textBoxViewEdit_SizeChanging);
             _textBoxViewEdit.TextBox_SizeChanged += new EventHandler(textBoxViewEdit_SizeChanged);
             _textBoxViewEdit.Validated += new EventHandler(textBoxViewEdit_Validated);
            // User painting, transparent back color support and double buffering let the
            // transparent panel draw over its parent without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(_tlpanelMain);

            _tlpanelMain.ResumeLayout(false);
            _tlpanelMain.PerformLayout();
            _tlpanelImage.ResumeLayout(false);
            _tlpanelImage.PerformLayout();
            _tlpanelViewEdit.ResumeLayout(false);
            _tlpanelViewEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void CalculateCenterCoordonate()
        {
            // Goes through the CenterCoordonate setter, so nothing happens when the center is
            // unchanged. Integer halves of Width and Height match the ones used by
            // SetCenterCoordonate, so an odd size does not drift.
            CenterCoordonate = new Point((Width/2) + Left, (Height/2) + Top);
        }

        private void SetCenterCoordonate(Point coordonate)
        {
            // The field is stored before Location is set. The OnLocationChanged call that the move
            // triggers then computes this same center and stops.
            bool raiseEvent = CenterCoordonate != coordonate;

            if (raiseEvent)
            {
                _centerCoordonate = coordonate;
            }

            // The panel is always repositioned, even when the center is unchanged, so that size
            // changes are absorbed around the fixed center.
            Location = new Point( CenterCoordonate.X - Width/2, CenterCoordonate.Y - Height/2);

            // The event is raised only after the panel has moved, so handlers see bounds that
            // match the new center.
            if (raiseEvent)
            {
                OnCenterCoordonateChanged();
            }
        }
        #endregion
    }
}
