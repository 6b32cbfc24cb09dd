/*
 * Drives the save dialog through the ServerCommitEntryModel items of the ServerCommitModel one at
 * a time, with _currentIndex marking the entry shown. RegisterView must run first: it wires the
 * view's events, sets the title and visible buttons by the number of entries, and shows the first
 * entry. Apply and Next step forward and close on the last entry. Apply All copies the current
 * choice to the rest and closes, and Cancel closes with Cancelled set. Closing closes the view and
 * raises ServerCommit_Closed with the same model, whose entries now hold the user's choices. The
 * AlwaysSaveWithoutVersioning setting preselects None on each entry that allows it.
 */
using System;
using System.Drawing;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the dialog that saves documents on the server: for each document (or for all at once)
    /// the version it gets and a comment.
    /// </summary>
    public class ServerCommitPresenter : PresenterBase
    {
        #region Variables

        private readonly ServerCommitModel _data;
        private IServerCommitView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Index into _data.Entries of the entry shown. It starts at 0 and is only ever increased,
        /// by one step in View_Apply_Clicked.
        /// </summary>
        private int _currentIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerCommitPresenter"/> class.
        /// </summary>
        /// <param name="data">The documents saved.</param>
        public ServerCommitPresenter(ServerCommitModel data)
        {
            _data = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether documents are always saved without a new version (kept in the settings).
        /// </summary>
        public bool AlwaysSaveWithoutVersioning
        {
            // Reads false when the setting has never been stored. The setter stores the value and
            // saves the settings at once, so the choice outlives the dialog.
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysSaveWithoutVersioning, false); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AlwaysSaveWithoutVersioning, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        private ServerCommitEntryModel CurrentEntry
        {
            // Null once the index passes the end, which is already the case at index 0 when the
            // list is empty.
            get { return _currentIndex < _data.Entries.Count ? _data.Entries[_currentIndex] : null; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the dialog closes: the model tells whether the save was cancelled.
        /// </summary>
        public event EventHandler<ServerCommitEventArgs> ServerCommit_Closed;

        #endregion

        #region Methods

        public void RegisterView(IServerCommitView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Apply_Clicked += View_Apply_Clicked;
                _view.ApplyAll_Clicked += View_ApplyAll_Clicked;
                _view.Next_Clicked += View_Next_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.DisableVersioning_CheckedChanged += View_DisableVersioning_CheckedChanged;
                _view.WithoutVersionning_CheckedChanged += View_WithoutVersionning_CheckedChanged;
                _view.AddComment_Enter += View_AddComment_Enter;
                _view.AddComment_Leave += View_AddComment_Leave;

                // With a single entry, Apply All and Next are hidden, and Apply closes the dialog
                // straight away.
                bool multiple = _data.Entries.Count > 1;
                _view.WindowTitle = ResourceUtil.GetResource(_resourceManager, multiple ? "ttlServerCommit_MultipleEntries" : "ttlServerCommit_SingleEntry");
                _view.ShowApply = true;
                _view.ShowApplyAll = multiple;
                _view.ShowNext = multiple;
                _view.ShowAddComment = true;

                // With no entries, DisplayCurrentEntry returns early, and the view is never given
                // a current model.
                DisplayCurrentEntry();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Apply_Clicked -= View_Apply_Clicked;
                _view.ApplyAll_Clicked -= View_ApplyAll_Clicked;
                _view.Next_Clicked -= View_Next_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.DisableVersioning_CheckedChanged -= View_DisableVersioning_CheckedChanged;
                _view.WithoutVersionning_CheckedChanged -= View_WithoutVersionning_CheckedChanged;
                _view.AddComment_Enter -= View_AddComment_Enter;
                _view.AddComment_Leave -= View_AddComment_Leave;
            }
        }

        private void DisplayCurrentEntry()
        {
            ServerCommitEntryModel entry = CurrentEntry;
            if (entry == null)
            {
                return;
            }

            // Done before the view receives the model, so the binding shows None already selected.
            // Entries whose NoneEnabled is false keep their type.
            if (AlwaysSaveWithoutVersioning && entry.NoneEnabled)
            {
                entry.CommitVersionTypeNoneSelected = true;
            }

            _view.CurrentServerCommitModel = entry;
            _view.FileNameToolTip = entry.Name;
            // False on the last entry, since Next would then only close.
            _view.EnabledNext = _currentIndex < _data.Entries.Count - 1;
            UpdateVersioning();
        }

        private void UpdateVersioning()
        {
            // Reads the view's without-versioning check box rather than the entry's version type.
            bool withVersion = !_view.SelectWithoutVersionning;
            _view.EnabledComment = withVersion;
            // Minor and major stay enabled when the entry cannot be saved without a version, even
            // if the box is checked. Only their text colour then turns gray.
            _view.EnabledMinor = withVersion || !CurrentEntry.NoneEnabled;
            _view.EnabledMajor = withVersion || !CurrentEntry.NoneEnabled;
            _view.MinorTextColor = withVersion ? SystemColors.ControlText : SystemColors.GrayText;
            _view.MajorTextColor = withVersion ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void Close(bool cancelled)
        {
            // Set before the view closes and the event fires, so handlers read the final value
            // from the model passed in the event arguments.
            _data.Cancelled = cancelled;
            _view.CloseServerCommit();

            if (ServerCommit_Closed != null)
            {
                ServerCommit_Closed(this, new ServerCommitEventArgs(_data));
            }
        }

        #endregion

        #region Handlers

        private void View_Apply_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Example with 3 entries: Apply on index 0 or 1 shows the next entry. On index 2
                // it closes with Cancelled false.
                if (_currentIndex < _data.Entries.Count - 1)
                {
                    _currentIndex++;
                    DisplayCurrentEntry();
                }
                else
                {
                    Close(false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Gives the remaining documents the version type and comment of the current one.
        /// </summary>
        private void View_ApplyAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                ServerCommitEntryModel current = CurrentEntry;
                // Only entries after the current one are overwritten. Earlier ones keep what was
                // chosen while they were shown, and if the current entry is the last, the loop
                // runs zero times.
                for (int i = _currentIndex + 1; i < _data.Entries.Count; i++)
                {
                    // Assigned through CommitVersionType itself, so the copy does not pass through
                    // the NoneEnabled test of CommitVersionTypeNoneSelected.
                    _data.Entries[i].CommitVersionType = current.CommitVersionType;
                    _data.Entries[i].Comment = current.Comment;
                }

                Close(false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Next_Clicked(object sender, EventArgs e)
        {
            // Next behaves exactly as Apply, including closing on the last entry.
            View_Apply_Clicked(sender, e);
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                Close(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_DisableVersioning_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // When the always-save setting is on, the shown entry switches to None if it
                // allows it. When the setting is off, the entry's current type is left as it is.
                if (AlwaysSaveWithoutVersioning && CurrentEntry != null && CurrentEntry.NoneEnabled)
                {
                    CurrentEntry.CommitVersionTypeNoneSelected = true;
                }

                UpdateVersioning();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_WithoutVersionning_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateVersioning();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_AddComment_Enter(object sender, EventArgs e)
        {
            // While the comment box has focus, its text uses the normal colour and the add-comment
            // prompt is hidden.
            _view.CommentTextColor = SystemColors.WindowText;
            _view.ShowAddComment = false;
        }

        private void View_AddComment_Leave(object sender, EventArgs e)
        {
            // The text the box holds: its binding writes the comment only once the box is validated, after Leave.
            bool empty = string.IsNullOrEmpty(((System.Windows.Forms.Control)sender).Text);
            // An empty box goes back to gray text with the prompt shown. Typed text keeps the
            // normal colour.
            _view.CommentTextColor = empty ? SystemColors.GrayText : SystemColors.WindowText;
            _view.ShowAddComment = empty;
        }

        #endregion
    }
}
