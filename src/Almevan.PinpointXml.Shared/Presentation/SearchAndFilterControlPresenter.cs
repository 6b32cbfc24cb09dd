/*
 * Connects the search-and-filter window to its hosted message filter. Registration wires twelve
 * view handlers, with find and replace sharing one, and shows an empty filter. Messages or
 * settings can be opened through an open dialog or from a recent-file entry. Each open loads data
 * or filters into the message filter presenter, records the file in the recent list for the
 * adapter's current library path, and reapplies the filters. New, save and find/replace are
 * forwarded to the message filter presenter, and UnregisterView detaches every handler and raises
 * Closed.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.ServerAdapter;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.PinpointXml.Shared.Presentation
{
    /// <summary>
    /// Presenter of the XML search and filter program: opens XML messages into its message filter and shows the options.
    /// </summary>
    public class SearchAndFilterControlPresenter : PresenterBase
    {
        #region Members

        private ISearchAndFilterControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The view creates this in RegisterView. Every open, save, new and find handler calls it
        /// without a null check, so those handlers rely on registration having reached that point.
        /// </summary>
        private MessageFilterControlPresenter _messageFilterPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the view is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view and shows an empty message filter.
        /// </summary>
        public void RegisterView(ISearchAndFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.New_Clicked += View_New_Clicked;
                    _view.OpenMessage_Clicked += View_OpenMessage_Clicked;
                    _view.OpenOptions_Clicked += View_OpenOptions_Clicked;
                    _view.SaveMessage_Clicked += View_SaveMessage_Clicked;
                    _view.OpenSearchAndFilterSettings_Clicked += View_OpenSearchAndFilterSettings_Clicked;
                    _view.SaveSearchAndFilterSettings_Clicked += View_SaveSearchAndFilterSettings_Clicked;
                    _view.RecentMessages_Needed += View_RecentMessages_Needed;
                    _view.RecentSearchAndFilterSettings_Needed += View_RecentSearchAndFilterSettings_Needed;
                    _view.RecentMessage_Clicked += View_RecentMessage_Clicked;
                    _view.RecentSearchAndFilterSettings_Clicked += View_RecentSearchAndFilterSettings_Clicked;
                    // Find and Replace both open the same find/replace control of the message
                    // filter.
                    _view.OpenFind_Clicked += View_OpenFindReplace_Clicked;
                    _view.OpenReplace_Clicked += View_OpenFindReplace_Clicked;

                    // The filter starts with an empty entry list and a null second argument; New
                    // restores this same state later.
                    _messageFilterPresenter = _view.ShowMessageFilter();
                    _messageFilterPresenter.DisplayData(new List<OpenSaveEntry>(), null);
                }
            }
            catch (Exception ex)
            {
                // A failure here is reported as a technical error; handlers attached before the
                // failure stay attached.
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.New_Clicked -= View_New_Clicked;
                _view.OpenMessage_Clicked -= View_OpenMessage_Clicked;
                _view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
                _view.SaveMessage_Clicked -= View_SaveMessage_Clicked;
                _view.OpenSearchAndFilterSettings_Clicked -= View_OpenSearchAndFilterSettings_Clicked;
                _view.SaveSearchAndFilterSettings_Clicked -= View_SaveSearchAndFilterSettings_Clicked;
                _view.RecentMessages_Needed -= View_RecentMessages_Needed;
                _view.RecentSearchAndFilterSettings_Needed -= View_RecentSearchAndFilterSettings_Needed;
                _view.RecentMessage_Clicked -= View_RecentMessage_Clicked;
                _view.RecentSearchAndFilterSettings_Clicked -= View_RecentSearchAndFilterSettings_Clicked;
                _view.OpenFind_Clicked -= View_OpenFindReplace_Clicked;
                _view.OpenReplace_Clicked -= View_OpenFindReplace_Clicked;
            }

            // Closed is raised even when no view was registered, because the null check above only
            // guards the detaching.
            _view = null;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens an XML message in the message filter and filters it.
        /// </summary>
        public void OpenMessage(OpenSaveEntry openEntry)
        {
            try
            {
                // Replaces whatever was shown with just this one message. Filters are applied only
                // after it is loaded and recorded.
                _messageFilterPresenter.DisplayData(new List<OpenSaveEntry> { openEntry }, null);
                // The recent entry is keyed by document type and the adapter's current library
                // path, the same pair the recent-list handlers read back.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.XmlMessage, openEntry, Adapter.Instance.CurrentLibraryPath);
                _messageFilterPresenter.ApplyFilters();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Opens XML search-and-filter settings: their data filters and report fields replace those of the message filter.
        /// </summary>
        public void OpenSearchAndFilterSettingsXML(OpenSaveEntry openEntry)
        {
            try
            {
                MessageFilterPreference preference;
                // XmlReader.Create reads UsableFullName as a file path or URI; the using block
                // disposes the reader before any filter is shown.
                using (XmlReader reader = XmlReader.Create(openEntry.UsableFullName))
                {
                    // MoveToContent skips the XML declaration, comments and whitespace, so the
                    // preference reader starts on the root element.
                    reader.MoveToContent();
                    preference = MessageFilterPreferenceReaderUtil.ReadMessageFilterPreference(reader);
                }

                // The file is recorded as recent once it has been read, even when no preference
                // came out of it; a read failure skips this and goes to the catch.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.XmlSearchAndFilterSettings, openEntry, Adapter.Instance.CurrentLibraryPath);
                // A null preference leaves the current filters as they are. Otherwise its data
                // filters and report fields replace the shown ones and are reapplied to the
                // messages already loaded.
                if (preference != null)
                {
                    _messageFilterPresenter.DisplayFilters(preference.DataFilters, preference.ReportFields);
                    _messageFilterPresenter.ApplyFilters();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion

        #region Event handlers

        private void View_RecentMessages_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Appends to the list the view supplies rather than replacing it; only XML
                // messages recorded for the current library path are added.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.XmlMessage, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_RecentSearchAndFilterSettings_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.XmlSearchAndFilterSettings, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The event object is taken as the recent file's path. A non-string gives null, which
        /// GetRecentEntry turns into null, so nothing is opened.
        /// </summary>
        private void View_RecentMessage_Clicked(object sender, ObjectEventArgs e)
        {
            OpenSaveEntry entry = GetRecentEntry(e.Object as string, DocumentPackageType.XmlMessage);
            if (entry != null)
            {
                OpenMessage(entry);
            }
        }

        /// <summary>
        /// Handles the path the same way as for messages, but the entry is opened as
        /// search-and-filter settings.
        /// </summary>
        private void View_RecentSearchAndFilterSettings_Clicked(object sender, ObjectEventArgs e)
        {
            OpenSaveEntry entry = GetRecentEntry(e.Object as string, DocumentPackageType.XmlSearchAndFilterSettings);
            if (entry != null)
            {
                OpenSearchAndFilterSettingsXML(entry);
            }
        }

        private void View_OpenFindReplace_Clicked(object sender, EventArgs e)
        {
            try
            {
                _messageFilterPresenter.ShowFindReplace();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Clears the displayed messages by passing an empty entry list, the same state set
                // at registration.
                _messageFilterPresenter.DisplayData(new List<OpenSaveEntry>(), null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_OpenMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Multiple selection: all chosen messages are displayed together and replace the
                // previous ones.
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControl_OpenMessage"), DocumentPackageType.XmlMessage, OpenDialogType.Multiple);

                // Nothing happens when the dialog returns null or no entries.
                if (result != null && result.OpenEntries != null && result.OpenEntries.Count > 0)
                {
                    _messageFilterPresenter.DisplayData(result.OpenEntries, null);
                    // Every chosen entry is recorded before filtering, so a filter failure still
                    // leaves them in the recent list.
                    RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.XmlMessage, result.OpenEntries, Adapter.Instance.CurrentLibraryPath);
                    _messageFilterPresenter.ApplyFilters();
                }
            }
            catch (LoadMessageException ex)
            {
                // A LoadMessageException is shown as a user-level message under the open dialog's
                // title, not as a technical error.
                _view.ShowError(new ErrorMessage(ErrorType.Message, ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControl_OpenMessage"), ex.Message, ex));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_SaveMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The message filter presenter handles the saving itself; this handler only
                // forwards the menu action.
                _messageFilterPresenter.SaveMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_OpenSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Single selection: only one settings file is opened at a time.
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControl_OpenSearchAndFilterSettings"), DocumentPackageType.XmlSearchAndFilterSettings, OpenDialogType.Single);

                if (result != null && result.OpenEntry != null)
                {
                    OpenSearchAndFilterSettingsXML(result.OpenEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_SaveSearchAndFilterSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                _messageFilterPresenter.SaveSearchAndFilterRules();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_OpenOptions_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The OptionPresenter returned by the view is not kept or subscribed to here.
                _view.ShowOption();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The entry of a recent file; when it is gone, warns and removes it from the recent files of its type.
        /// </summary>
        private OpenSaveEntry GetRecentEntry(string path, DocumentPackageType documentPackageType)
        {
            // This stays null on every path except a successful lookup, and callers treat null as
            // nothing to open.
            OpenSaveEntry entry = null;

            try
            {
                // A null or empty path returns null without any message.
                if (!string.IsNullOrEmpty(path))
                {
                    entry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(path);
                    // A null lookup result warns the user and removes the path from the recent
                    // list of the given type for the current library path.
                    if (entry == null)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlSearchAndFilterControl_RecentFileNotFound");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblSearchAndFilterControl_RecentFileNotFound");
                        _view.ShowWarning(new WarningMessage(title, message));
                        RecentlyOpenedFiles.RemoveRecentFile(documentPackageType, path, Adapter.Instance.CurrentLibraryPath);
                    }
                }
            }
            catch (GenericException ex)
            {
                // A GenericException is shown as a system error with its own title and message.
                // entry is still null at that point, so null is returned.
                _view.ShowError(new ErrorMessage(ErrorType.System, ex.Title, ex.Message));
            }

            return entry;
        }

        #endregion
    }
}
