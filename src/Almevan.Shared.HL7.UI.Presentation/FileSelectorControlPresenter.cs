/*
 * Keeps the log selection of one file selector and shows it in the view. A selection arrives by
 * three routes: files dropped on the control, a recent file picked from the right-click menu, or
 * the HL7 reference selector opened by the browse button or the database menu entry. Every route
 * ends in SetSelection, which stores the selection in the view, rebuilds the path text and raises
 * LogReferenceSelection_Changed. RegisterView must run first, because the view field stays null
 * until it does, so SetFiles would throw and LogReferenceSelection returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of a file selector of the message gap analysis: the log of one side, chosen with the HL7 reference
    /// selector or dropped on the control.
    /// </summary>
    public class FileSelectorControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Set only after the base registration succeeds; the selection itself is held by the view,
        /// not by this presenter.
        /// </summary>
        private IFileSelectorControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Hint text handed to the view at registration; it never changes afterwards.
        /// </summary>
        private readonly string _hintLabel;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when another log is selected.
        /// </summary>
        public event EventHandler<LogReferenceSelectionEventArgs> LogReferenceSelection_Changed;

        #endregion

        #region Constructors

        public FileSelectorControlPresenter(string hintLabel)
        {
            _hintLabel = hintLabel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the log selected.
        /// </summary>
        public LogReferenceSelectionModel LogReferenceSelection
        {
            // Reads through to the view, so it is null until a view is registered.
            get { return _view != null ? _view.LogReferenceSelection : null; }
        }

        #endregion

        #region Methods

        public void RegisterView(IFileSelectorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration decides IsViewRegistered; when it is false, no state is
                // set and no handler is attached.
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Hint = _hintLabel;
                    // Starts with an empty selection of type FileOrDatabase, so the first browse
                    // opens the selector in that mode and the path is shown as empty.
                    _view.LogReferenceSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.FileOrDatabase);
                    _view.PathEmpty = true;
                    _view.Browse_Clicked += View_Browse_Clicked;
                    _view.Drag_Drop += View_Drag_Drop;
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception ex)
            {
                // Registration errors go to the base error handling instead of propagating to the
                // caller.
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Selects the log of these files, as a drop of them on the selector does.
        /// </summary>
        /// <param name="files">Files of the log.</param>
        public void SetFiles(List<OpenSaveEntry> files)
        {
            // Builds a new selection from the current one with the type forced to FileOrDatabase,
            // then puts the files into it.
            var selection = new LogReferenceSelectionModel(_view.LogReferenceSelection) { SelectionType = LogReferenceSelectionType.FileOrDatabase };
            selection.SetFileMessages(files);
            SetSelection(selection);
            // Records the files in the recent-file list of HL7 message packages for the current
            // library path.
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.HL7Messages, files, Adapter.Instance.CurrentLibraryPath);
        }

        /// <summary>
        /// Gets the actions of a right click on the files: the logs opened lately, then the database selection.
        /// </summary>
        public List<MenuEntry> GetActions()
        {
            var actions = new List<MenuEntry>();
            // One menu entry per recent file; the name is both the label and the value that
            // OpenRecentFile reads back.
            foreach (string file in ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7Messages, Adapter.Instance.CurrentLibraryPath))
            {
                actions.Add(new MenuEntry { DisplayName = file, Value = file, EventHandler = OpenRecentFile });
            }
            // The database entry always comes last and opens the selector in DatabaseOrFile mode,
            // whatever the current type.
            actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblFileSelectorControl_DatabaseSelection"), EventHandler = args => ShowHL7ReferenceSelector(LogReferenceSelectionType.DatabaseOrFile) });
            return actions;
        }

        private void SetSelection(LogReferenceSelectionModel selection)
        {
            _view.LogReferenceSelection = selection;
            // Lists each file's display name; for example, files A.hl7 and B.hl7 with connection
            // Db1 in DatabaseOrFile mode give "A.hl7; B.hl7; Db1". A null selection gives an empty
            // list, so the path is flagged empty.
            var files = selection != null && selection.FileMessages != null ? selection.FileMessages.Keys.Select(file => file.DisplayFullName).ToList() : new List<string>();
            // The connection name is shown only in DatabaseOrFile mode; in file mode, a connection
            // left on the selection is not listed.
            if (selection != null && selection.SelectionType == LogReferenceSelectionType.DatabaseOrFile && selection.DataAccessConnection != null)
            {
                files.Add(selection.DataAccessConnection.Name);
            }
            _view.PathEmpty = files.Count == 0;
            _view.PathText = string.Join("; ", files);
            // Raised on every call, even when the new selection equals the old one.
            LogReferenceSelection_Changed?.Invoke(this, new LogReferenceSelectionEventArgs(selection));
        }

        #endregion

        #region Event handlers

        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            // Opens the selector in the mode of the current selection.
            ShowHL7ReferenceSelector(_view.LogReferenceSelection.SelectionType);
        }

        /// <summary>
        /// Opens the HL7 reference selector on the log of the side, its files or its database (the query of a data access connection).
        /// </summary>
        private void ShowHL7ReferenceSelector(LogReferenceSelectionType selectionType)
        {
            try
            {
                // The selector gets a new selection built from the current one with the requested
                // type; the view's selection is replaced only when the selector reports a choice.
                HL7ReferenceSelectorPresenter presenter = _view.ShowHL7ReferenceSelector(new LogReferenceSelectionModel(_view.LogReferenceSelection) { SelectionType = selectionType });
                // The handler detaches itself when this presenter reports a selection, so each
                // opening leads to at most one SetSelection.
                presenter.Reference_Selected += ReferenceSelector_Reference_Selected;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void ReferenceSelector_Reference_Selected(object sender, LogReferenceSelectionEventArgs e)
        {
            var presenter = sender as HL7ReferenceSelectorPresenter;
            if (presenter != null)
            {
                presenter.Reference_Selected -= ReferenceSelector_Reference_Selected;
            }
            // A report without a selection leaves the current one in place.
            if (e != null && e.LogReferenceSelection != null)
            {
                SetSelection(e.LogReferenceSelection);
            }
        }

        private void View_Drag_Drop(object sender, LibraryDragDropEventArgs e)
        {
            // Drops that carry no library entries are ignored.
            if (e != null && e.ContainsOpenEntry)
            {
                SetFiles(e.OpenEntries);
            }
        }

        /// <summary>
        /// Right click on the files: the logs opened lately, each selected by a click, and the database selection.
        /// </summary>
        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // Appends to the list the view supplies, so any entries the view added first stay
                // ahead of these.
                e.Actions.AddRange(GetActions());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void OpenRecentFile(MenuEntryEventArgs e)
        {
            string file = e.MenuEntry.Value as string;
            // A recent file may no longer resolve; a null entry means its name could not be turned
            // into a library entry.
            OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file);
            if (openEntry != null)
            {
                SetFiles(new List<OpenSaveEntry> { openEntry });
            }
            else
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlFileSelectorControl_RecentFileNotFound");
                string message = ResourceUtil.GetResource(_resourceManager, "lblFileSelectorControl_RecentFileNotFound");
                _view.ShowWarning(new WarningMessage(title, message));
                // Takes the unresolved name off the recent-file list of the current library.
                RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.HL7Messages, file, Adapter.Instance.CurrentLibraryPath);
            }
        }

        #endregion
    }
}
