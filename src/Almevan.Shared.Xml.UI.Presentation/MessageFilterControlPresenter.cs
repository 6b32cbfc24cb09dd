/*
 * Runs the XML search and filter. Registration gets four child presenters from the view (data
 * filters, report fields, message list and report) and wires them; every other method assumes they
 * exist. DisplayData sets the files and the profile. ApplyFilters turns each checked file into a
 * message pointer, filters the pointers with the data filters, and shows the matches with their
 * matched elements in the list. It then refreshes the report from the report fields, sets the
 * counter and reports unreadable files. Refresh, dropped files, dropped settings and SaveMessages
 * all go through ApplyFilters.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML search and filter control: filters the messages of files with XPath criteria and reports the values of fields.
    /// </summary>
    public class MessageFilterControlPresenter : PresenterBase
    {
        #region Members

        private IMessageFilterControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The profile given to the last DisplayData; DisplayFilters reuses it. It is null before
        /// that.
        /// </summary>
        private SpecificationDefinitionXml _specificationDefinition;
        /// <summary>
        /// Obtained from the view once, at registration. UnregisterView detaches from these
        /// presenters but keeps the fields.
        /// </summary>
        private DataFilterControlPresenter _dataFilterPresenter;
        private ReportFieldControlPresenter _reportFieldPresenter;
        private MessageListControlPresenter _messageListPresenter;
        private ReportControlPresenter _reportPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Refresh_Clicked += View_Refresh_Clicked;
                    _view.DataFilterModeBasic_Clicked += View_DataFilterModeBasic_Clicked;
                    _view.DataFilterModeAdvanced_Clicked += View_DataFilterModeAdvanced_Clicked;
                    _view.DeleteFile_Clicked += View_DeleteFile_Clicked;
                    _view.DeleteAllFiles_Clicked += View_DeleteAllFiles_Clicked;
                    _view.CheckAllFiles_Clicked += View_CheckAllFiles_Clicked;
                    _view.Files_DragDrop += View_Files_DragDrop;
                    // Created only when registration succeeds.
                    _dataFilterPresenter = _view.ShowDataFilter();
                    _reportFieldPresenter = _view.ShowReportField();
                    _messageListPresenter = _view.ShowMessageList();
                    _reportPresenter = _view.ShowReport();
                    // Both presenters share one handler, so a settings file dropped on either one
                    // replaces both the filters and the report fields.
                    _dataFilterPresenter.SearchAndFilterSettings_DragDrop += SearchAndFilterSettings_DragDrop;
                    _reportFieldPresenter.SearchAndFilterSettings_DragDrop += SearchAndFilterSettings_DragDrop;
                    _messageListPresenter.Actions_Needed += MessageListPresenter_Actions_Needed;
                    _reportPresenter.EmptyReportFields_Clicked += ReportPresenter_EmptyReportFields_Clicked;
                }
            }
            catch (Exception ex)
            {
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
                _view.Refresh_Clicked -= View_Refresh_Clicked;
                _view.DataFilterModeBasic_Clicked -= View_DataFilterModeBasic_Clicked;
                _view.DataFilterModeAdvanced_Clicked -= View_DataFilterModeAdvanced_Clicked;
                _view.DeleteFile_Clicked -= View_DeleteFile_Clicked;
                _view.DeleteAllFiles_Clicked -= View_DeleteAllFiles_Clicked;
                _view.CheckAllFiles_Clicked -= View_CheckAllFiles_Clicked;
                _view.Files_DragDrop -= View_Files_DragDrop;
                // Detaches from the child presenters as well, since they would otherwise keep
                // calling this presenter.
                _dataFilterPresenter.SearchAndFilterSettings_DragDrop -= SearchAndFilterSettings_DragDrop;
                _reportFieldPresenter.SearchAndFilterSettings_DragDrop -= SearchAndFilterSettings_DragDrop;
                _messageListPresenter.Actions_Needed -= MessageListPresenter_Actions_Needed;
                _reportPresenter.EmptyReportFields_Clicked -= ReportPresenter_EmptyReportFields_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the files to filter, with the profile the XPaths come from.
        /// </summary>
        public void DisplayData(List<OpenSaveEntry> files, SpecificationDefinitionXml specificationDefinition)
        {
            _specificationDefinition = specificationDefinition;
            // A new model replaces the old one, so files from an earlier call are not kept.
            _view.MessageFilter = new MessageFilterModel(files);
            // Filters and report fields start empty. The list only gets the profile; messages
            // appear once ApplyFilters runs.
            _dataFilterPresenter.DisplayData(specificationDefinition, new List<DataFilter>());
            _reportFieldPresenter.DisplayData(specificationDefinition, new List<ReportField>());
            _messageListPresenter.UpdateSpecificationDefinition(specificationDefinition);
        }

        /// <summary>
        /// Shows the data filters and report fields of search-and-filter settings in place of the current ones.
        /// </summary>
        public void DisplayFilters(List<DataFilter> dataFilters, List<ReportField> reportFields)
        {
            // Uses the profile of the last DisplayData, which is null if it was never called.
            _dataFilterPresenter.DisplayData(_specificationDefinition, dataFilters);
            _reportFieldPresenter.DisplayData(_specificationDefinition, reportFields);
        }

        /// <summary>
        /// Opens the find/replace of the message list on the messages shown.
        /// </summary>
        public void ShowFindReplace()
        {
            _messageListPresenter.ShowFindReplace();
        }

        /// <summary>
        /// Filters the messages of the files and shows the matching ones and the report of their fields; returns the results.
        /// </summary>
        public List<MessageFilterResult> ApplyFilters()
        {
            // Each checked file becomes a MessagePointer that only names the file.
            List<IMessage> messages = _view.MessageFilter.CheckedFiles.Select(entry => (IMessage)new MessagePointer { OpenSourceEntry = entry }).ToList();
            List<DataFilter> dataFilters = _dataFilterPresenter.GetDataFilters();
            // The files that cannot be read, with a filter or without, are named in one box and not counted.
            LoadMessagesErrorEventArgs unreadFiles = new LoadMessagesErrorEventArgs();
            // loadErrors is the list of unreadFiles as created here. The filter path fills it
            // through the event handler; the path without filters hands unreadFiles to the reader
            // by reference.
            List<LoadMessageException> loadErrors = unreadFiles.MessageErrors;
            EventHandler<LoadMessagesErrorEventArgs> loadMessagesError = (sender, e) => loadErrors.AddRange(e.MessageErrors);
            // The handler is attached to the static event only around the filtering and is removed
            // right after.
            XmlMessageFilter.LoadMessages_Error += loadMessagesError;
            // With no data filter, every checked file that can be read counts as a match.
            List<MessageFilterResult> results = dataFilters.Count > 0
                ? XmlMessageFilter.FilterMessages(dataFilters, messages, false)
                : messages.Where(message => message.GetXmlDocumentWithNamespaces(ref unreadFiles) != null).Select(message => new MessageFilterResult(message)).ToList();
            XmlMessageFilter.LoadMessages_Error -= loadMessagesError;

            // The list gets the matching messages and, for each one, the elements the filter
            // matched, marked as SpecialType1.
            _messageListPresenter.DisplayData(results.Select(result => result.Message).ToList(), results.Select(result => new IMessageWithSpecialParts(result.Message, result.Elements, StringPartType.SpecialType1)).ToList());
            RefreshReport(results.Select(result => result.Message).ToList());
            // Unreadable files are left out of the total. For example, 10 checked files with 2
            // unreadable and 5 matching show "5 / 8".
            _view.DisplayedMessageCount = string.Format("{0} / {1}", results.Count, messages.Count - loadErrors.Count);
            if (loadErrors.Count > 0)
            {
                // All error messages are joined one per line, and the first error is attached as
                // the exception.
                _view.ShowError(new ErrorMessage(ErrorType.Message, ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_OpenMessages"), string.Join(Environment.NewLine, loadErrors.Select(error => error.Message)), loadErrors[0]));
            }

            // Returned so that SaveMessages can write the same matches that are now displayed.
            return results;
        }

        /// <summary>
        /// Saves the messages the filters keep in a folder the user selects, each under the name of its file.
        /// </summary>
        public void SaveMessages()
        {
            // The folder is asked for first; cancelling skips the filtering entirely.
            OpenDialogResult result = _view.ShowSelectFolderDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageFilterControl_SaveMessages"));

            if (result != null && result.OpenEntry != null)
            {
                // Runs the filters again, so the saved set follows the current filters and checked
                // files, and the list and report are refreshed as well.
                foreach (MessageFilterResult filterResult in ApplyFilters())
                {
                    // The target path is the chosen folder plus the source file's name.
                    string fileName = Path.GetFileName(filterResult.Message.GetMessagePointer().OpenSourceEntry.LocalFullName);
                    filterResult.Message.GetXmlDocumentWithNamespaces().Document.Save(Path.Combine(result.OpenEntry.LocalFullName, fileName));
                }
            }
        }

        /// <summary>
        /// Saves the data filters and report fields as search-and-filter rules in a file the user picks.
        /// </summary>
        public void SaveSearchAndFilterRules()
        {
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageFilterControl_SaveSearchAndFilterRules"), DocumentPackageType.XmlSearchAndFilterSettings);

            if (result != null && result.SaveEntry != null)
            {
                // The current filters and report fields are saved together; dropping the file back
                // on either pane restores both.
                MessageFilterPreference preference = new MessageFilterPreference { DataFilters = _dataFilterPresenter.GetDataFilters(), ReportFields = _reportFieldPresenter.GetReportFields() };
                MessageFilterPreferenceUtil.SaveMessageFilterPreference(result.SaveEntry.LocalFullName, preference);
            }
        }

        /// <summary>
        /// Creates a data filter for each message element that none of the existing filters targets yet:
        /// the element must contain its value, or must not be empty when it has none.
        /// </summary>
        /// <param name="messageElements">The selected message elements.</param>
        /// <param name="existingDataFilters">The data filters already defined.</param>
        /// <param name="newDataFilter">The filter (created or existing) of the last element, to be selected.</param>
        /// <returns>The created data filters.</returns>
        public static List<DataFilter> CreateDataFiltersFromMessageElements(List<MessageElement> messageElements, List<DataFilter> existingDataFilters, out DataFilter newDataFilter)
        {
            List<DataFilter> newDataFilters = new List<DataFilter>();
            // Stays null when messageElements is empty.
            newDataFilter = null;

            foreach (MessageElement messageElement in messageElements)
            {
                // Looks in the existing filters and in those created earlier in this loop, so two
                // elements with the same XPath give only one new filter.
                DataFilter dataFilter = existingDataFilters.Concat(newDataFilters).FirstOrDefault(entry => entry.XPath == messageElement.XPath);

                if (dataFilter == null)
                {
                    // For example, an element with value "x" gives the filter Is Like "x", and an
                    // element with an empty value gives IsNot Empty.
                    dataFilter = new DataFilter
                    {
                        Enabled = true,
                        XPath = messageElement.XPath,
                        IsType = string.IsNullOrEmpty(messageElement.Value) ? FilterIsType.IsNot : FilterIsType.Is,
                        OperationType = string.IsNullOrEmpty(messageElement.Value) ? FilterOperationType.Empty : FilterOperationType.Like,
                        Criteria = messageElement.Value
                    };
                    newDataFilters.Add(dataFilter);
                }

                // Set for every element, whether its filter is new or already existed, so it ends
                // as the last element's filter.
                newDataFilter = dataFilter;
            }

            return newDataFilters;
        }

        /// <summary>
        /// Shows the report of the report fields' values in the messages.
        /// </summary>
        private void RefreshReport(List<IMessage> messages)
        {
            // The report fields are read fresh each time, so fields just added are included.
            List<ReportField> reportFields = _reportFieldPresenter.GetReportFields();
            _reportPresenter.DisplayData(reportFields, XmlMessageReport.ExtractReportValues(reportFields, messages.Select(message => message.GetMessagePointer()).ToList()));
        }

        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The results are not used here; only the display matters.
                ApplyFilters();
            }
            catch (LoadMessageException ex)
            {
                _view.ShowError(new ErrorMessage(ErrorType.Message, ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_OpenMessages"), ex.Message, ex));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_DataFilterModeBasic_Clicked(object sender, EventArgs e)
        {
            // The child presenter and the view flag are switched to the same mode.
            _dataFilterPresenter.ChangeDataFilterMode(false);
            _view.AdvancedDataFilteringMode = false;
        }

        private void View_DataFilterModeAdvanced_Clicked(object sender, EventArgs e)
        {
            _dataFilterPresenter.ChangeDataFilterMode(true);
            _view.AdvancedDataFilteringMode = true;
        }

        private void View_DeleteFile_Clicked(object sender, ObjectEventArgs e)
        {
            // The shown results are not filtered again; they stay until the next ApplyFilters.
            _view.MessageFilter.Files.Remove(e.Object as OpenSaveEntry);
        }

        private void View_DeleteAllFiles_Clicked(object sender, EventArgs e)
        {
            _view.MessageFilter.Files.Clear();
        }

        private void View_CheckAllFiles_Clicked(object sender, ObjectEventArgs e)
        {
            // The event's object is a bool: true checks every file, and false unchecks every file
            // by putting them all in UncheckedFiles.
            _view.MessageFilter.UncheckedFiles.Clear();
            if (!(bool)e.Object)
            {
                _view.MessageFilter.UncheckedFiles.UnionWith(_view.MessageFilter.Files);
            }
            // Makes the bound list re-read the check states, since changing the set does not
            // notify it.
            _view.MessageFilter.Files.ResetBindings();
        }

        /// <summary>
        /// Adds the files dropped on the list (those not listed yet) and filters them with the others.
        /// </summary>
        private void View_Files_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    // Skips files whose LocalFullName is already listed. The check runs while
                    // files are being added, so a repeat within the same drop is skipped as well.
                    foreach (OpenSaveEntry openEntry in e.OpenEntries.Where(entry => !_view.MessageFilter.Files.Any(file => file.LocalFullName == entry.LocalFullName)))
                    {
                        _view.MessageFilter.Files.Add(openEntry);
                    }
                    // The filters run even when every dropped file was already listed.
                    ApplyFilters();
                }
            }
            catch (LoadMessageException ex)
            {
                _view.ShowError(new ErrorMessage(ErrorType.Message, ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_OpenMessages"), ex.Message, ex));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Opens the search-and-filter rules dropped on the data filters or the report fields: their filters and fields replace the current ones.
        /// </summary>
        private void SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                // Only the first dropped entry is read, through its UsableFullName.
                MessageFilterPreference preference = e.ContainsOpenEntry ? MessageFilterPreferenceUtil.LoadMessageFilterPreference(e.OpenEntries.First().UsableFullName) : null;

                if (preference != null)
                {
                    // Replaces the current filters and fields, then filters right away.
                    DisplayFilters(preference.DataFilters, preference.ReportFields);
                    ApplyFilters();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The message list's menu on the elements selected: add them as report fields or data filters, or edit their message.
        /// </summary>
        private void MessageListPresenter_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            // No entries are offered without a selection.
            if (e.SelectedElements != null && e.SelectedElements.Count > 0)
            {
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageFilterControl_AddReportField"), GroupID = 1, Value = e.SelectedElements, EventHandler = AddReportField });
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageFilterControl_AddDataFilter"), GroupID = 1, Value = e.SelectedElements, EventHandler = AddDataFilter });
                // Carries the root of the first selected element, which EditMessage treats as the
                // message.
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageFilterControl_EditMessage"), GroupID = 2, Value = e.SelectedElements[0].GetRootElement(), EventHandler = EditMessage });
            }
        }

        private void AddReportField(MenuEntryEventArgs e)
        {
            try
            {
                // The elements' XPaths become report fields. The report is recomputed on the
                // displayed messages without filtering again.
                _reportFieldPresenter.AddReportFields(((List<MessageElement>)e.MenuEntry.Value).Select(element => element.XPath));
                _view.SelectedMessageFilterTab = MessageFilterTab.ReportField;
                RefreshReport(_messageListPresenter.GetDisplayedMessages());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void AddDataFilter(MenuEntryEventArgs e)
        {
            try
            {
                DataFilter newDataFilter;
                List<DataFilter> newDataFilters = CreateDataFiltersFromMessageElements((List<MessageElement>)e.MenuEntry.Value, _dataFilterPresenter.GetDataFilters(), out newDataFilter);
                _dataFilterPresenter.AddDataFilters(newDataFilters, false);
                // Selects the last element's filter, which may be one that already existed rather
                // than one just added.
                _dataFilterPresenter.SelectDataFilter(newDataFilter);
                _view.SelectedMessageFilterTab = MessageFilterTab.DataFilter;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Opens the message of the selected element from its file in the XML message editor.
        /// </summary>
        private void EditMessage(MenuEntryEventArgs e)
        {
            try
            {
                MessagePointer messagePointer = ((IMessage)e.MenuEntry.Value).GetMessagePointer();
                // Opens the message's source file in a new editor, with no variables.
                _view.ShowMessageEditor().OpenFile(messagePointer.OpenSourceEntry, null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void ReportPresenter_EmptyReportFields_Clicked(object sender, EventArgs e)
        {
            // Brings the message list to the front of the result tabs.
            _view.SelectedMessageFilterResultTab = MessageFilterResultTab.MessageList;
        }
        #endregion
    }
}
