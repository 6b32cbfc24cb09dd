/*
 * A borderless tool window that paints its own frame. The top band is drawn from branded bitmaps
 * with the form's Text centred in it, the middle is filled with CenterColor between two-pixel
 * black side strips, and the bottom band is drawn from bitmaps too. Because BackColor and
 * TransparencyKey are both magenta, any pixel left unpainted shows through. Setting CenterColor
 * repaints the form at once.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Connectors;

namespace Almevan.Shared.UI
{
	public class ToolTipBox : BaseForm
	{
		// this constant enables us to keep the current focus while the form is being drawn
		const long WS_EX_NOACTIVATE		= 0x08000000L;
		// this constant tells Windows to treat the form as a tool window
		const long WS_EX_TOOLWINDOW		= 0x00000080L;
		Color _centerColor;
		private System.ComponentModel.IContainer components;

        public ToolTipBox()
		{
            DontCenterForm = true;
			InitializeComponent();
			_centerColor = System.Drawing.Color.White;
		}

		/// <summary>
		/// Showing the form leaves focus on the window that already had it, which matches the
		/// WS_EX_NOACTIVATE bit set in CreateParams.
		/// </summary>
		protected override bool ShowWithoutActivation { get { return true; } }

		// overrides base class function to pass additional parameter to the window class 
		// and defines extended window style
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// The flags are OR'd into the base style so its existing bits are kept; both
				// values fit in an int, so the cast loses nothing.
				cp.ExStyle = cp.ExStyle | (int)(WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW);
				return cp;
			}

		}
        
        [Category("Appearance")]
		public virtual Color CenterColor
		{
			get{ return _centerColor; }
			set
			{		
				_centerColor = value;
				// Passing true also invalidates child controls, so everything on the body repaints
				// in the new colour.
				this.Invalidate( true );
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Bitmap topLeft = ResourceBranding.ToolboxBackground_TopLeft;
			Bitmap topMiddle = ResourceBranding.ToolboxBackground_TopMiddle;
			Bitmap topRight = ResourceBranding.ToolboxBackground_TopRight;
			Bitmap bottomLeft = ResourceBranding.ToolboxBackground_BottomLeft;
			Bitmap bottomMiddle = ResourceBranding.ToolboxBackground_BottomMiddle;
			Bitmap bottomRight = ResourceBranding.ToolboxBackground_BottomRight;

			SolidBrush blackBrush = new SolidBrush( Color.Black );
			SolidBrush whiteBrush = new SolidBrush( CenterColor );
			SolidBrush textBrush = new SolidBrush( this.ForeColor );

			StringFormat titleStringFormat = new StringFormat();
			titleStringFormat.Alignment = StringAlignment.Center;
			titleStringFormat.LineAlignment = StringAlignment.Center;
			titleStringFormat.FormatFlags = StringFormatFlags.NoWrap;

			// The body height is whatever is left between the two bands; for example, a Height of
			// 262 with bands 30 and 20 high gives 212. witeHeight below is the same value.
			int vStretchHeight = Height - (topMiddle.Height + bottomMiddle.Height);
			// The top and bottom spans are worked out separately, so the top and bottom corner
			// bitmaps may differ in width.
			int hStretchWidth = Width - (topLeft.Width + topRight.Width);
			int bStretchWidth = Width - (bottomLeft.Width + bottomRight.Width);
			int witeHeight = Height - (topMiddle.Height + bottomMiddle.Height);

			Rectangle titleRect = new Rectangle( topLeft.Width, 0, hStretchWidth, topMiddle.Height );
			Rectangle bottomRect = new Rectangle( bottomLeft.Width, Height - bottomMiddle.Height, bStretchWidth, bottomMiddle.Height );

			ImageUtil.DrawUnstretchedImage( e.Graphics, topLeft, 0, 0 );
			ImageUtil.DrawImageTile( e.Graphics, topMiddle, titleRect );
			ImageUtil.DrawUnstretchedImage( e.Graphics, topRight, Width - topRight.Width, 0 );
			// The title is drawn on one line, centred in the top band between the corners.
			e.Graphics.DrawString( this.Text, this.Font, textBrush, titleRect, titleStringFormat );

			// The body fill runs from x=2 to the right edge, so the right strip must be drawn
			// after it or the fill would cover it.
			e.Graphics.FillRectangle( blackBrush, 0, topMiddle.Height, 2, vStretchHeight ); 
			e.Graphics.FillRectangle( whiteBrush, 2, topMiddle.Height, Width - 2, witeHeight );
			e.Graphics.FillRectangle( blackBrush, Width - 2, topMiddle.Height, 2, vStretchHeight ); 

			ImageUtil.DrawUnstretchedImage( e.Graphics, bottomLeft, 0, bottomRect.Y );
			ImageUtil.DrawImageTile( e.Graphics, bottomMiddle, bottomRect );
			ImageUtil.DrawUnstretchedImage( e.Graphics, bottomRight , Width - bottomRight.Width, bottomRect.Y );
		}

        /// <summary>
        /// Any exception raised while disposing components or the base form is swallowed, so a
        /// failure here is never reported.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose(); 
                }
                base.Dispose(disposing);
            }
            catch
            { 
                // ignore closing errors
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // ToolTipBox
            // 
            this.AccessibleName = "ToolTipBox";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Magenta;
            this.ClientSize = new System.Drawing.Size(213, 262);
            this.DontCenterForm = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolTipBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "EndPointInformation";
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.ResumeLayout(false);
        }
		#endregion
	}
}
