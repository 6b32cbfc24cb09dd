/*
 * Shows a modal message dialog with a chosen icon, one to three buttons, an optional checkbox and
 * a contact panel for errors, and returns which button was pressed. Every Show overload ends in
 * the eleven-argument one, which creates a new form, copies its arguments into static fields and
 * calls Display. Display reads those statics, fills the controls, sets a fallback result and
 * blocks in ShowDialog. The button click handlers write the static _result that Show returns, and
 * the checkbox writes the static DontAskMeAgain. Because all this state is static and shared, it
 * always describes the most recent call to Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class MessageBox : BaseForm
    {
        /// <summary>
        /// Instance that Display shows; Show replaces it on every call. This initializer also runs
        /// the constructor once when the type is first used.
        /// </summary>
        private static MessageBox _messageBox = new MessageBox();
        private static Form _owner;
        private static string _title;
        private static string _message;
        private static bool _displayScrollBar = false;
        private static MessageBoxButton _buttons = MessageBoxButton.Ok;
        private static MessageBoxIcon _icon = MessageBoxIcon.None;
        /// <summary>
        /// Value returned by Show: Display sets a fallback before the dialog opens, and a button
        /// click overwrites it.
        /// </summary>
        private static DialogResult _result = DialogResult.OK;
        private static string _checkBoxText;
        private static bool _showCheckBox;
        
        /// <summary>
        /// Reset to false at the start of each Show and set only by the checkbox handler, so read
        /// it after Show returns to learn the choice for that call.
        /// </summary>
        public static bool DontAskMeAgain { get; set; }
        /// <summary>
        /// Optional captions that replace the resource text; the slot each one fills depends on the
        /// button set chosen in Display.
        /// </summary>
        private static string _button1Text;
        private static string _button2Text;
        private static string _button3Text;

        /// <summary>
        /// Every construction resets the shared static fields to defaults, which is why Show
        /// creates the form before assigning its arguments.
        /// </summary>
        public MessageBox()
        {
            InitializeComponent();
            // These statics belong to the class, not the instance, so creating any MessageBox
            // clears the settings of the last call.
            _owner = null;
            _title = string.Empty;
            _message = string.Empty;
            _checkBoxText = null;
            _showCheckBox = false;
            _displayScrollBar = false;
            _buttons = MessageBoxButton.Ok;
            _icon = MessageBoxIcon.None;
            _result = DialogResult.OK;
            Text = string.Empty;
            lblMessage.Text = string.Empty;
            picIcon.Visible = false;
            chkDontAskMeAgain.Visible = false;
            btn3.Visible = false;
            btn2.Visible = false;
            btn1.Visible = false;
            FocusHandler.AddControl(btn1);
            FocusHandler.AddControl(btn2);
            FocusHandler.AddControl(btn3);
            FormClosed += View_Closed;
        }

        /// <summary>
        /// Defers bringing the dialog forward until the message loop is idle, after the form has
        /// been shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //We want the message box to display over all other Almevan windows.
            //Calling BringToFront in the on load will only bring to front of the current application.
            //BringToFront will be called in view_load event which is call when the application is idle.
            Application.Idle += View_Load;
        }

        /// <summary>
        /// Runs once per dialog: it unsubscribes itself first so later idle events do not call it
        /// again.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            // TopMost is set only when the application is active, which lets the form rise above
            // other windows; it is cleared right after BringToFront so the form does not stay
            // pinned on top.
            if(ApplicationContext.Instance.ApplicationIsActivated())
            {
                //This will bring the message box to front of all other applications
                TopMost = true;
            }
            BringToFront();
            TopMost = false;
        }

        /// <summary>
        /// Disposing methods
        /// </summary>
        private void View_Closed(object sender, EventArgs e)
        {
            // Exceptions thrown while disposing the buttons are swallowed so closing the dialog
            // never fails.
            try
            {
                btn1.Dispose();
                btn2.Dispose();
                btn3.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each click handler copies the DialogResult that Display gave its button into _result,
        /// which is what Show returns.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            _result = btn1.DialogResult;
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            _result = btn2.DialogResult;
        }

        private void btn3_Click(object sender, EventArgs e)
        {
            _result = btn3.DialogResult;
        }

        /// <summary>
        /// Mirrors the checkbox into the static property while the dialog is open, so unticking it
        /// again returns the value to false.
        /// </summary>
        private void chkDontAskMeAgain_CheckedChanged(object sender, EventArgs e)
        {
            DontAskMeAgain = chkDontAskMeAgain.Checked;
        }

        /// <summary>
        /// Overloads add one parameter at a time and pass null or false for the rest: no scroll
        /// bar, no checkbox, resource caption text and resource button texts.
        /// </summary>
        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons)
        {
            return Show(owner, msg, title, icon, buttons, false, false);
        }

        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons, bool displayScrollBar, bool showCheckBox)
        {
            return Show(owner, msg, title, icon, buttons, displayScrollBar, showCheckBox, null);
        }

        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons, bool displayScrollBar, bool showCheckBox, string checkBoxText)
        {
            return Show(owner, msg, title, icon, buttons, displayScrollBar, showCheckBox, checkBoxText, null);
        }

        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons, bool displayScrollBar, bool showCheckBox, string checkBoxText, string button1Text)
        {
            return Show(owner, msg, title, icon, buttons, displayScrollBar, showCheckBox, checkBoxText, button1Text, null);
        }

        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons, bool displayScrollBar, bool showCheckBox, string checkBoxText, string button1Text, string button2Text)
        {
            return Show(owner, msg, title, icon, buttons, displayScrollBar, showCheckBox, checkBoxText, button1Text, button2Text, null);
        }

        /// <summary>
        /// The order here matters: DontAskMeAgain is cleared and the form is created first, because
        /// the constructor resets the statics, and only then are the arguments stored. Display
        /// reads them, then blocks until the dialog closes.
        /// </summary>
        public static DialogResult Show(Form owner, string msg, string title, MessageBoxIcon icon, MessageBoxButton buttons, bool displayScrollBar, bool showCheckBox, string checkBoxText, string button1Text, string button2Text, string button3Text)
        {
            DontAskMeAgain = false;
            _messageBox = new MessageBox();
            _owner = owner;
            _message = msg;
            _checkBoxText = checkBoxText;
            _title = title;
            _icon = icon;
            _buttons = buttons;
            _displayScrollBar = displayScrollBar;
            _showCheckBox = showCheckBox;
            _button1Text = button1Text;
            _button2Text = button2Text;
            _button3Text = button3Text;
            _messageBox.Display();

            // Holds the result of the last button clicked, or the fallback from Display if the
            // dialog was closed without a click.
            return _result;
        }

        /// <summary>
        /// Reads only the static fields set by Show, and shows the static _messageBox rather than
        /// this, so it relies on Show having just made them the same form.
        /// </summary>
        public void Display()
        {
            Text = _title;
            // Newlines are normalized: "a\r\nb" loses its "\r" to become "a\nb", then "\n" becomes
            // Environment.NewLine. Because Replace is called on _message, msg must not be null.
            lblMessage.Text = _message.Replace("\r", string.Empty).Replace("\n", Environment.NewLine);
            // Sizing the label to its preferred size within MaximumSize makes long text wrap at
            // the maximum width and gives the label the height it needs.
            lblMessage.MinimumSize = lblMessage.GetPreferredSize(lblMessage.MaximumSize);
            // A null caption keeps the checkbox text the form already has; an empty string would
            // set it blank.
            if (_checkBoxText != null)
            {
                chkDontAskMeAgain.Text = _checkBoxText;
            }
            chkDontAskMeAgain.Visible = _showCheckBox;
            // With MessageBoxIcon.None the picture box is hidden and the switch below sets no
            // image.
            picIcon.Visible = (_icon != MessageBoxIcon.None);
            
            // Only the Hand icon reveals the contact panel with the e-mail link; other icons leave
            // it as the designer set it.
            if (_icon == MessageBoxIcon.Hand)
            {
                panelContact.Visible = true;
            }

            // Hand is drawn with the system Error icon; any value without a case leaves the image
            // unset.
            switch (_icon)
            {
                case MessageBoxIcon.Asterisk:
                    picIcon.Image = SystemIcons.Asterisk.ToBitmap();
                    break;
                case MessageBoxIcon.Hand:
                    picIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    picIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    picIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
            }

            // Parameter order runs from btn3 down to btn1: with three buttons button1Text fills
            // btn3, and with two it fills btn2. For example, YesNoCancel with button1Text "Keep"
            // shows "Keep" on btn3, which still returns Yes. Each caption falls back to its
            // resource string when null.
            switch (_buttons)
            {
                case MessageBoxButton.AbortRetryIgnore:
                    
                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Abort");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Retry");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Ignore");
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.Abort;
                    btn2.DialogResult = DialogResult.Retry;
                    btn1.DialogResult = DialogResult.Ignore;
                    // Here Ignore (btn1) gets focus and is the accept button, unlike the other
                    // multi-button sets, where the btn3 or btn2 slot does.
                    btn1.Focus();

                    // AcceptButton matches the focused button, so pressing Enter picks it.
                    AcceptButton = btn1;
                    break;
                // The single-button case is the only one where button1Text lands on btn1.
                case MessageBoxButton.Ok:

                    btn1.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Ok");
                    btn1.Visible = true;
                    btn1.DialogResult = DialogResult.OK;
                    btn1.ButtonStyle = ButtonStyle.Highlight;
                    btn1.Focus();

                    AcceptButton = btn1;
                    break;
                case MessageBoxButton.OkCancel:

                    btn2.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Ok");
                    btn1.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Cancel");
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn2.DialogResult = DialogResult.OK;
                    btn1.DialogResult = DialogResult.Cancel;
                    btn2.ButtonStyle = ButtonStyle.Highlight;
                    btn2.Focus();

                    AcceptButton = btn2;
                    break;
                case MessageBoxButton.RetryCancel:

                    btn2.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Retry");
                    btn1.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Cancel");
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn2.DialogResult = DialogResult.Retry;
                    btn1.DialogResult = DialogResult.Cancel;
                    btn2.ButtonStyle = ButtonStyle.Highlight;
                    btn2.Focus();

                    AcceptButton = btn2;
                    break;
                case MessageBoxButton.YesNo:

                    btn2.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Yes");
                    btn1.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_No");
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn2.DialogResult = DialogResult.Yes;
                    btn1.DialogResult = DialogResult.No;
                    btn2.ButtonStyle = ButtonStyle.Highlight;
                    btn2.Focus();

                    AcceptButton = btn2;
                    break;
                // Same layout and results as YesNo, but without the Highlight style on btn2.
                case MessageBoxButton.YesNoDontSave:
                    btn2.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Yes");
                    btn1.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_No");
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn2.DialogResult = DialogResult.Yes;
                    btn1.DialogResult = DialogResult.No;
                    btn2.Focus();

                    AcceptButton = btn2;
                    break;
                case MessageBoxButton.YesNoCancel:

                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Yes");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_No");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Cancel");
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.Yes;
                    btn2.DialogResult = DialogResult.No;
                    btn1.DialogResult = DialogResult.Cancel;
                    btn3.ButtonStyle = ButtonStyle.Highlight;
                    btn3.Focus();

                    AcceptButton = btn3;
                    break;
                // Succeeded and Failed report their outcome as Yes and No, so callers compare
                // against those values.
                case MessageBoxButton.SucceededFailed:

                    btn2.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Succeeded");
                    btn1.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Failed");
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn2.DialogResult = DialogResult.Yes;
                    btn1.DialogResult = DialogResult.No;
                    btn2.ButtonStyle = ButtonStyle.Highlight;
                    btn2.Focus();

                    AcceptButton = btn2;
                    break;
                case MessageBoxButton.SucceededFailedIgnore:

                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Succeeded");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Failed");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Ignore");
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.Yes;
                    btn2.DialogResult = DialogResult.No;
                    btn1.DialogResult = DialogResult.Ignore;
                    btn3.ButtonStyle = ButtonStyle.Highlight;
                    btn3.Focus();

                    AcceptButton = btn3;
                    break;
                // Replace returns OK and Import returns Yes, so the result tells the three choices
                // apart even though the captions are not OK or Yes.
                case MessageBoxButton.ReplaceImportCancel:

                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Replace");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Import");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Cancel");
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.OK;
                    btn2.DialogResult = DialogResult.Yes;
                    btn1.DialogResult = DialogResult.Cancel;
                    btn3.Focus();

                    AcceptButton = btn3;
                    break;
                // The btn3 caption comes from the Discard resource and returns Abort, Overwrite
                // returns Yes and SaveAs returns No.
                case MessageBoxButton.SaveOverwriteSaveAs:

                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Discard");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Overwrite");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_SaveAs");
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.Abort;
                    btn2.DialogResult = DialogResult.Yes;
                    btn1.DialogResult = DialogResult.No;
                    btn3.Focus();

                    AcceptButton = btn3;
                    break;
                // All returns Yes and FirstOnly returns No; this case and the two above it set no
                // Highlight style.
                case MessageBoxButton.AllFirstCancel:

                    btn3.Text = _button1Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_All");
                    btn2.Text = _button2Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_FirstOnly");
                    btn1.Text = _button3Text ?? ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblMessageBoxButton_Cancel");                    
                    btn3.Visible = true;
                    btn2.Visible = true;
                    btn1.Visible = true;

                    btn3.DialogResult = DialogResult.Yes;
                    btn2.DialogResult = DialogResult.No;
                    btn1.DialogResult = DialogResult.Cancel;
                    btn3.Focus();

                    AcceptButton = btn3;
                    break;
            }

            // Fallback when the dialog closes without a button click, for example through the
            // title bar: OK for the Ok set and Cancel for every other set.
            _result = _buttons == MessageBoxButton.Ok ? DialogResult.OK : DialogResult.Cancel;
            // With an owner the dialog is modal to that form; without one, ShowDialog uses the
            // active window. Either call blocks until the dialog closes.
            if (_owner != null)
            {
                _messageBox.ShowDialog(_owner);
            }
            else
            {
                _messageBox.ShowDialog();
            }
            //This will bring the message box to front of all other applications
            _messageBox.TopMost = true;
            _messageBox.TopMost = false;
        }

        private void linkEMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link text is appended to "mailto:" and handed to the shell, which opens the
            // system's default mail handler.
            System.Diagnostics.Process.Start("mailto:" + linkEMail.Text);
        }

        /// <summary>
        /// Disposes designer components and the base form; any exception raised while disposing is
        /// swallowed.
        /// </summary>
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
            catch { }
        }
    }
}
