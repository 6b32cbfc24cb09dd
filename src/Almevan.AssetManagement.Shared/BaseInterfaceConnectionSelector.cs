/*
 * Builds its controls at run time in InitializeSelector as a two-column grid: a caller-supplied
 * label and field on the first row, a read-only connection drop-down on the second and a
 * "Connections..." link beneath it, with Cancel and the caller's accept button docked at the
 * bottom. User actions are not handled here but re-raised as events with the dialog as sender, for
 * the presenter that the subclass wires up in RegisterView once loading ends and the application
 * goes idle. InitializeSelector must run before the connection properties or Dispose touch the
 * combo box, since it is the one that creates it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Base of the dialogs choosing an interface engine connection: a first row of the dialog's own, the connection and
    /// the link to the connections below it, then the accept and Cancel buttons. The dialog registers with its presenter once loaded.
    /// </summary>
    public abstract class BaseInterfaceConnectionSelector : BaseForm
    {
        #region Fields

        /// <summary>
        /// Created by InitializeSelector rather than a constructor; null until it runs.
        /// </summary>
        private TableLayoutPanel tlpMain;
        private ComboBox cbxDataAccessConnection;
        private System.Windows.Forms.LinkLabel btnConnections;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Connections_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public DataAccessConnection SelectedDataAccessConnection
        {
            get { return cbxDataAccessConnection.SelectedItem as DataAccessConnection; }
        }

        public List<DataAccessConnection> DataAccessConnections
        {
            // Null until a list is assigned.
            get { return cbxDataAccessConnection.DataSource as List<DataAccessConnection>; }
            set
            {
                // Binding a new list resets the selection and can raise SelectedIndexChanged,
                // which reaches DataAccessConnection_SelectionChanged listeners.
                cbxDataAccessConnection.DataSource = value;
                cbxDataAccessConnection.DisplayMember = "Name";
            }
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Deferring to Application.Idle lets the form finish loading and showing before the
            // presenter registers; the handler removes itself so registration happens only once.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            Application.Idle -= View_Load;
            RegisterView();
        }

        /// <summary>
        /// Registers the dialog with its presenter.
        /// </summary>
        protected abstract void RegisterView();

        public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data)
        {
            // Opens the connection editor with this dialog as owner and hands back its presenter.
            return NavigationManager.Instance.ShowDataAccessConnectionEditor(this, data);
        }

        protected void cbxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-raised with the dialog, not the combo box, as sender.
            DataAccessConnection_SelectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Lays the dialog out.
        /// </summary>
        /// <param name="label">The label of the first row.</param>
        /// <param name="field">The control of the first row.</param>
        /// <param name="acceptButton">The button accepting the choice.</param>
        /// <param name="name">The name of the dialog.</param>
        /// <param name="text">The title of the dialog.</param>
        protected void InitializeSelector(string label, Control field, System.Windows.Forms.Button acceptButton, string name, string text)
        {
            cbxDataAccessConnection = new ComboBox { Name = "cbxDataAccessConnection", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            btnConnections = new System.Windows.Forms.LinkLabel { Name = "btnConnections", Text = "Connections...", AutoSize = true };
            // Labels take an auto-sized first column and fields the remaining width of the second.
            tlpMain = new TableLayoutPanel { Name = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(new Label { Text = label, AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(field, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Connection:", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(cbxDataAccessConnection, 1, 1);
            // The link sits in the field column of a third row, under the combo box.
            tlpMain.Controls.Add(btnConnections, 1, 2);
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", AutoSize = true };
            // RightToLeft flow puts the first control, Cancel, at the right edge with the accept
            // button to its left.
            flpActions = new FlowLayoutPanel { Name = "flpActions", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            flpActions.Controls.AddRange(new Control[] { btnCancel, acceptButton });
            cbxDataAccessConnection.SelectedIndexChanged += cbxSelection_SelectedIndexChanged;
            // The link and Cancel clicks are re-raised with the dialog as sender.
            btnConnections.LinkClicked += (sender, e) => Connections_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);
            // WinForms docks the last added control first, so the bottom bar claims its height
            // before the Fill grid takes the rest.
            Controls.Add(tlpMain);
            Controls.Add(flpActions);
            Name = name;
            Text = text;
            Size = new System.Drawing.Size(460, 200);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cbxDataAccessConnection.SelectedIndexChanged -= cbxSelection_SelectedIndexChanged;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
