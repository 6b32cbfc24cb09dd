/*
 * Shows the file choice for one side of the gap analysis as a passive view. It has a hint label
 * above a read-only path text box and a browse button. Browse clicks, dropped files and
 * context-menu openings become events for the presenter. The presenter registers at the end of
 * construction and pushes text back through the write-only properties PathText, Hint and
 * PathEmpty. The context menu is rebuilt each time it opens, from the actions a handler puts into
 * ActionsNeededEventArgs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// File selector of one side of the message gap analysis: the files of the log, a browse button, and files may
    /// be dropped on it.
    /// </summary>
    public class FileSelectorControl : BaseControl, IFileSelectorControlView
    {
        #region Members

        private readonly FileSelectorControlPresenter _presenter;
        private readonly Label _lblHint;
        private readonly TextBox _txtPath;
        private readonly Button _btnBrowse;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Browse_Clicked;
        public event EventHandler<LibraryDragDropEventArgs> Drag_Drop;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        #endregion

        #region Constructors

        public FileSelectorControl(FileSelectorControlPresenter presenter)
        {
            _presenter = presenter;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _lblHint = new Label { AutoSize = true };
            // Read-only but AllowDrop, so a path arrives only through browsing or dropping files
            // on the box.
            _txtPath = new TextBox { Dock = DockStyle.Fill, ReadOnly = true, AllowDrop = true };
            _btnBrowse = new Button { Text = "...", AutoSize = true };
            layout.Controls.Add(_lblHint, 0, 0);
            layout.SetColumnSpan(_lblHint, 2);
            layout.Controls.Add(_txtPath, 0, 1);
            layout.Controls.Add(_btnBrowse, 1, 1);
            Controls.Add(layout);
            // Fixed height that holds the hint row and the path row.
            Height = 50;

            _btnBrowse.Click += (sender, e) => Browse_Clicked?.Invoke(this, EventArgs.Empty);
            // Only file lists are accepted; any other data shows the no-drop cursor.
            _txtPath.DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            _txtPath.DragDrop += TxtPath_DragDrop;
            // Its own menu, in place of the text box's edit menu (Undo, Cut, Copy...), which Mono shows over a ContextMenuStrip.
            _txtPath.ContextMenu = new ContextMenu();
            _txtPath.ContextMenu.Popup += TxtPath_ContextMenu_Popup;

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public LogReferenceSelectionModel LogReferenceSelection { get; set; }

        /// <summary>
        /// True draws the path in gray text; false draws it in the normal window text color.
        /// </summary>
        public bool PathEmpty
        {
            set { _txtPath.ForeColor = value ? SystemColors.GrayText : SystemColors.WindowText; }
        }

        public string PathText
        {
            set { _txtPath.Text = value; }
        }

        public string Hint
        {
            set { _lblHint.Text = value; }
        }

        #endregion

        #region Methods

        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            // Opens the HL7 reference selector with the form hosting this control as owner and
            // returns that selector's presenter.
            return NavigationManager.Instance.ShowHL7ReferenceSelector(data, TopForm);
        }

        private void TxtPath_DragDrop(object sender, DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // Raises no event for a drop without a file list or with an empty one.
            if (files != null && files.Length > 0)
            {
                Drag_Drop?.Invoke(this, new LibraryDragDropEventArgs(files));
            }
        }

        private void TxtPath_ContextMenu_Popup(object sender, EventArgs e)
        {
            // Handlers fill args.Actions; the menu is cleared and refilled on every popup, so its
            // items and their enabled states follow the current state.
            var args = new ActionsNeededEventArgs();
            Actions_Needed?.Invoke(this, args);
            _txtPath.ContextMenu.MenuItems.Clear();
            foreach (var action in args.Actions)
            {
                // Copies the loop variable, so each menu item's click handler calls its own
                // action.
                var entry = action;
                _txtPath.ContextMenu.MenuItems.Add(new MenuItem(entry.DisplayName, (s, a) => entry.PerformAction()) { Enabled = entry.Enabled });
            }
        }

        #endregion
    }
}
