/*
 * A borderless progress window whose label and bar are refreshed by a background polling thread.
 * Callers on any thread call UpdateText or UpdateProgress; these marshal to the UI thread and
 * store the message, current count and total in volatile fields. The thread started in the
 * constructor copies those fields into the controls every 20 ms through UpdateStatus. The shared
 * CloseProgressIcon flag ends that loop; it is set on closing or disposing. The thread then posts
 * a close-and-dispose to the UI thread, and a form without a window yet closes itself in OnLoad.
 */
namespace Almevan.Shared.UI
{
    using Almevan.Shared.UI.Resources;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Threading;

    public class ProgressIcon : BaseForm
    {      
        #region Private Fields

        /// <summary>
        /// Formatted text from UpdateProgress; it stays null until the first call, and while it is
        /// null UpdateStatus leaves the label unchanged.
        /// </summary>
        private volatile string _messageProgress;

        /// <summary>
        /// Used as the bar's Maximum, except int.MaxValue, for which UpdateStatus uses twice the
        /// current count.
        /// </summary>
        private volatile int _totalElement;

        private volatile int _currentElement;

        /// <summary>
        /// Stop signal read by the polling thread on every pass and by OnLoad; it is set by
        /// FormClosed, Dispose, or the CloseForm fallback.
        /// </summary>
        public volatile bool CloseProgressIcon;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblMessage;

        private System.Windows.Forms.ProgressBar pgrProgress;

        private Button btnCancel;

        private System.Windows.Forms.TableLayoutPanel tlpMain;

        #endregion

        #region Event

        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public ProgressIcon()
        {
            try
            {
                // Cleared before the thread starts so its loop runs at least once.
                CloseProgressIcon = false;
                InitializeComponent();
                this.Focus();
                this.BringToFront();
                this.FormClosed += View_FormClosed;
                // IsBackground is left false, so this is a foreground thread that runs until
                // CloseProgressIcon turns true.
                Thread drawingThread = new Thread(ThreadUpdate);
                drawingThread.Start();
            }
            catch
            { }
        }

        private void View_FormClosed(object sender, EventArgs e)
        {
            // The polling loop sees this within one 20 ms pass and stops.
            this.CloseProgressIcon = true;
        }

        #endregion Constructor

        #region Events
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel_Clicked(sender, e);
        }
        #endregion Events

        #region Overriden Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Hidden before its window existed: it closes as soon as its thread shows it.
            if (CloseProgressIcon)
            {
                Close();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // Nearest-neighbour sampling with no pixel offset keeps the stretched edge strips
            // crisp instead of blending them with neighbouring pixels.
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;

            Bitmap TLCorner = ResourceBranding.DialogHeaderless_TopLeft;
            Bitmap TRCorner = ResourceBranding.DialogHeaderless_TopRight;
            Bitmap BLCorner = ResourceBranding.DialogHeaderless_BottomLeft;
            Bitmap BRCorner = ResourceBranding.DialogHeaderless_BottomRight;

            Bitmap Top = ResourceBranding.DialogHeaderless_Top;
            Bitmap Bottom = ResourceBranding.DialogHeaderless_Bottom;
            Bitmap Left = ResourceBranding.DialogHeaderless_Left;
            Bitmap Right = ResourceBranding.DialogHeaderless_Right;

            // Corners are drawn at native size. Edges are stretched to fill the gaps: with a
            // 300-wide form and 10-wide top corners, Top is drawn at x=10 with width 280.
            DrawImage(e, TLCorner, 0, 0);
            DrawImage(e, TRCorner, this.Width - TRCorner.Width, 0);
            DrawImage(e, BLCorner, 0, this.Height - BLCorner.Height);
            DrawImage(e, BRCorner, this.Width - BRCorner.Width, this.Height - BRCorner.Height);

            // A -1 keeps the bitmap's own size in that dimension.
            DrawImage(e, Top, TLCorner.Width, 0, this.Width - TLCorner.Width - TRCorner.Width, -1);
            DrawImage(e, Bottom, BLCorner.Width, this.Height - Bottom.Height, this.Width - BLCorner.Width - BRCorner.Width, -1);
            DrawImage(e, Left, 0, TLCorner.Height, -1, this.Height - TLCorner.Height - BLCorner.Height);
            DrawImage(e, Right, this.Width - Right.Width, BLCorner.Width, -1, this.Height - TRCorner.Height - BRCorner.Height);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets a value indicating whether or not the cancel button is visible;
        /// </summary>
        public bool CancelEnabled
        {
            get
            {
                return this.btnCancel.Visible;
            }
            set
            {
                try
                {
                    this.btnCancel.Visible = value;
                    // The form is 27 pixels taller while the Cancel button is shown.
                    this.Height = (value ? 133 : 106);
                }
                catch
                { }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Update process text
        /// </summary>
        /// <param name="message">progress message</param>
        /// <param name="totalElement">total element</param>
        public void UpdateText(string message, int totalElement)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the caller blocks until the UI thread has applied
                    // the text.
                    this.Invoke(new DelegateUpdateText(UpdateText), new object[] { message, totalElement });
                    return;
                }
                // The message is a format string: {0} receives 0 and {1} the total, so "Item {0}
                // of {1}" with 50 gives "Item 0 of 50". A malformed format is swallowed by the
                // catch.
                lblMessage.Text = string.Format(message, 0, totalElement);
                this._totalElement = totalElement;
            }
            catch
            { }
        }

        /// <summary>
        /// Update progress processing 
        /// </summary>
        /// <param name="messageProgress">Message of Processing</param>
        /// <param name="currentElement">Number of element processed</param>
        /// <param name="totalElement">Total element to process</param>
        public void UpdateProgress(string messageProgress, int currentElement, int totalElement)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateUpdateProgress(UpdateProgress), new object[] { messageProgress, currentElement, totalElement });
                    return;
                }
                // Values are only stored here; the controls change on the next poll. Example:
                // "{0}/{1}" with 3 and 10 stores "3/10".
                this._messageProgress = string.Format(messageProgress, currentElement, totalElement);
                this._currentElement = currentElement;
                this._totalElement = totalElement;
            }
            catch
            { }
        }
        #endregion

        #region Private Methods

        private void DrawImage(PaintEventArgs e, Bitmap image, int x, int y)
        {
            DrawImage(e, image, x, y, -1, -1);
        }

        /// <summary>
        /// The source rectangle is the whole bitmap, so any width or height other than -1 scales
        /// the image into the destination.
        /// </summary>
        private void DrawImage(PaintEventArgs e, Bitmap image, int x, int y, int width, int height)
        {
            e.Graphics.DrawImage(image, new Rectangle(x, y,
            width == -1 ? image.Width : width, height == -1 ? image.Height : height),
            new Rectangle(0, 0, image.Width, image.Height),
            GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Update progressbar 
        /// </summary>
        private void ThreadUpdate()
        {
            try
            {
                while (!CloseProgressIcon)
                {
                    // UpdateStatus uses a synchronous Invoke, so each pass waits for the UI thread
                    // before sleeping.
                    UpdateStatus(this._messageProgress, _currentElement, _totalElement);
                    Thread.Sleep(20);
                }
                // Reached once the flag is set, so CloseForm runs whenever the loop ends without
                // an exception.
                if (CloseProgressIcon || _currentElement >= _totalElement)
                {
                    CloseForm();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Update progressbar 
        /// </summary>
        private void UpdateStatus(string message, int currentElement, int totalElement)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateUpdateStatus(UpdateStatus), new object[] { message, currentElement, totalElement });
                    return;
                }
                // Toggling TopMost raises the window above others once without keeping it on top.
                // This is done only while the application is active and this form lacks focus.
                if (Almevan.Shared.ApplicationContext.Instance.ApplicationIsActivated() && !this.Focused)
                {
                    TopMost = true;
                    this.BringToFront();
                    TopMost = false;
                }
                if (message != null)
                {
                    lblMessage.Text = message;
                }
                // The bar reads the fields, not the parameters. A total of 10 with current 3 fills
                // 30%; an int.MaxValue total with current 40 gives Maximum 80, so the bar is half
                // full. A Value above Maximum makes ProgressBar throw, which the catch swallows,
                // leaving the bar as it was.
                pgrProgress.Maximum = _totalElement == int.MaxValue ? _currentElement * 2 : _totalElement;
                pgrProgress.Value = _currentElement;
            }
            catch
            { }
        }

        #endregion

        #region DELEGATE
        /// <summary>
        /// Delegate types used to marshal calls through Invoke and BeginInvoke.
        /// </summary>
        protected delegate void DelegateCloseForm();
        protected delegate void DelegateUpdateProgress(string messageProgress, int currentElement, int totalElement);
        protected delegate void DelegateUpdateStatus(string message, int currentElement, int totalElement);
        protected delegate void DelegateUpdateText(string message, int totalElement);
        #endregion

        #region Private Methods

        /// <summary>
        /// Close progress bar 
        /// </summary>
        private void CloseForm()
        {
            try
            {
                // The window is closed by the thread that shows it (under Mono InvokeRequired is still false while that
                // thread creates the window: closed and disposed from here, its modal loop failed and left the other
                // windows disabled); a window not created yet closes itself when it loads.
                if (this.InvokeRequired || this.IsHandleCreated)
                {
                    // BeginInvoke only posts the call, so the polling thread does not wait for the
                    // close.
                    this.BeginInvoke(new DelegateCloseForm(CloseWindow), new object[] { });
                }
            }
            catch
            {
                try
                {
                    // With the flag set, OnLoad closes the form if its window is created later.
                    this.CloseProgressIcon = true;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Runs on the UI thread; the form is closed first, then disposed.
        /// </summary>
        private void CloseWindow()
        {
            Close();
            this.Dispose();
        }
        #endregion

        /// <summary>
        /// Cancel clicked event
        /// </summary>
        /// <param name="sender">Parameter</param>
        /// <param name="e">Parameter</param>
        private void OnCancel_Clicked(object sender, EventArgs e)
        {
            // With no subscribers, a Cancel click does nothing.
            if (this.Cancel_Clicked != null)
            {
                this.Cancel_Clicked(sender, e);
            }
        }

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Set first, so the polling thread stops even if the rest of disposal throws.
                this.CloseProgressIcon = true;
                if (disposing)
                {
                    // Detaches the handlers that InitializeComponent and the constructor attached.
                    this.FormClosed -= View_FormClosed;
                    this.btnCancel.Click -= btnCancel_Click;
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sizes and texts come from the form's resources. The table holds the bar in row 0, the
        /// label in row 1 and the button in row 2, and its width is kept between 200 and 500
        /// pixels. Magenta pixels painted on the form show through as transparent.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressIcon));
            this.lblMessage = new System.Windows.Forms.Label();
            this.pgrProgress = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new Button();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // pgrProgress
            // 
            resources.ApplyResources(this.pgrProgress, "pgrProgress");
            this.pgrProgress.Name = "pgrProgress";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.pgrProgress, 0, 0);
            this.tlpMain.Controls.Add(this.btnCancel, 0, 2);
            this.tlpMain.Controls.Add(this.lblMessage, 0, 1);
            this.tlpMain.MaximumSize = new System.Drawing.Size(500, 0);
            this.tlpMain.MinimumSize = new System.Drawing.Size(200, 0);
            this.tlpMain.Name = "tlpMain";
            // 
            // ProgressIcon
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(245, 250, 255);
            this.ControlBox = false;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressIcon";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
