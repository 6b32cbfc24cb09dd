using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Base of the library server account dialogs: labelled rows of fields above an accept and a Cancel button.
    /// The dialog's presenter takes the view when the dialog loads and lets it go when the dialog is disposed.
    /// </summary>
    public abstract class BaseServerAccountDialog : BaseForm
    {
        #region Member Variables
        private readonly TableLayoutPanel tlpMain;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        protected BaseServerAccountDialog()
        {
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Load += View_Load;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the dialog with its presenter.
        /// </summary>
        protected abstract void RegisterWithPresenter();

        /// <summary>
        /// Unregisters the dialog from its presenter.
        /// </summary>
        protected abstract void UnregisterFromPresenter();

        protected void AddRow(string label, Control control)
        {
            int row = tlpMain.RowCount++;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            tlpMain.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// Lays out the rows added above the accept button (its name, text and click) and Cancel, and names and sizes the dialog.
        /// </summary>
        protected void InitializeDialog(string name, string text, int height, string acceptName, string acceptText, EventHandler acceptClick)
        {
            Button btnAccept = new Button { Text = acceptText, Name = acceptName, Size = new Size(75, 23), Location = new Point(212, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            Button btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(293, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnAccept.Click += acceptClick;
            btnCancel.Click += btnCancel_Click;
            Panel panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(380, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnAccept);
            panelMenu.Controls.Add(btnCancel);

            AcceptButton = btnAccept;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(380, height);
            Controls.Add(tlpMain);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = name;
            Text = text;
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            RegisterWithPresenter();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    UnregisterFromPresenter();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
