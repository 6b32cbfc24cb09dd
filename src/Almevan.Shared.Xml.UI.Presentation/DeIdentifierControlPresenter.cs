/*
 * Coordinates XML message de-identification: a child settings presenter edits the fields and data
 * types to replace, and two message list presenters show the messages before and after. Settings
 * are started, opened, imported and saved through this presenter, which remembers their file in
 * _deIdentificationSettingsEntry. Each display of settings rebuilds the view's DeIdentifierModel
 * while keeping the loaded messages. A run merges the settings into one field list, de-identifies
 * each message with one shared context, drops the messages that give no result and shows both
 * sides with the changed parts highlighted. A full run then writes the results to a chosen folder
 * and can produce a PDF report. RegisterView must come first, as it obtains the child presenters
 * that most other methods use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Report.DeIdentification;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML de-identifier control: the messages before and after de-identification and the settings applied to them.
    /// </summary>
    public class DeIdentifierControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Number of loaded messages, taken from the start of the list, that the example view
        /// de-identifies without saving anything.
        /// </summary>
        private const int PREVIEW_MESSAGE_COUNT = 10;

        #endregion

        #region Members

        private IDeIdentifierControlView _view;

        /// <summary>
        /// Context of the latest run, replaced on each run; the report reads its distinct ID count,
        /// so a report always describes the last run made.
        /// </summary>
        private GenericDeIdentificationContext _deIdentificationContext;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Obtained from the view during registration; every settings operation goes through it,
        /// and it holds the settings object that GetDeIdentificationSettings returns.
        /// </summary>
        private DeIdentificationSettingsControlPresenter _deIdentificationSettingsPresenter;
        private MessageListControlPresenter _messageListBeforePresenter;
        private MessageListControlPresenter _messageListAfterPresenter;
        /// <summary>
        /// File the current settings belong to. Opening and Save As set it, starting new settings
        /// clears it, and import leaves it as is; while it is null, SaveDeIdentificationSettings
        /// asks for a file.
        /// </summary>
        private OpenSaveEntry _deIdentificationSettingsEntry;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the user asks to set the reference profile.
        /// </summary>
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        /// <summary>
        /// Raised when the settings change.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationSettings_Changed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IDeIdentifierControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentify_Clicked += View_DeIdentify_Clicked;
                    _view.ViewExample_Clicked += View_ViewExample_Clicked;

                    // The child presenters are obtained before StartNewDeIdentificationSettings,
                    // because DisplayDeIdentificationSettings reads both the before list and the
                    // settings presenter.
                    _deIdentificationSettingsPresenter = _view.ShowDeIdentificationSettings();
                    _deIdentificationSettingsPresenter.DeIdentificationSettings_Changed += DeIdentificationSettingsPresenter_DeIdentificationSettings_Changed;
                    _deIdentificationSettingsPresenter.SetReferenceProfile_Clicked += DeIdentificationSettingsPresenter_SetReferenceProfile_Clicked;
                    _deIdentificationSettingsPresenter.OpenDeIdentificationSettings_Clicked += DeIdentificationSettingsPresenter_OpenDeIdentificationSettings_Clicked;
                    _deIdentificationSettingsPresenter.SaveDeIdentificationSettings_Clicked += DeIdentificationSettingsPresenter_SaveDeIdentificationSettings_Clicked;
                    _deIdentificationSettingsPresenter.DeIdentificationSettings_DragDrop += DeIdentificationSettingsPresenter_DeIdentificationSettings_DragDrop;
                    _messageListBeforePresenter = _view.ShowMessageListBefore();
                    _messageListAfterPresenter = _view.ShowMessageListAfter();
                    _messageListBeforePresenter.LoadMessage_Clicked += MessageListBeforePresenter_LoadMessage_Clicked;
                    _messageListBeforePresenter.Messages_Scroll += MessageListBeforePresenter_Messages_Scroll;
                    _messageListAfterPresenter.Messages_Scroll += MessageListAfterPresenter_Messages_Scroll;

                    // Registration starts with empty settings, not the CDA defaults, and with no
                    // settings file.
                    StartNewDeIdentificationSettings(false);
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
                _view.DeIdentify_Clicked -= View_DeIdentify_Clicked;
                _view.ViewExample_Clicked -= View_ViewExample_Clicked;
            }

            if (_deIdentificationSettingsPresenter != null)
            {
                _deIdentificationSettingsPresenter.DeIdentificationSettings_Changed -= DeIdentificationSettingsPresenter_DeIdentificationSettings_Changed;
                _deIdentificationSettingsPresenter.SetReferenceProfile_Clicked -= DeIdentificationSettingsPresenter_SetReferenceProfile_Clicked;
                _deIdentificationSettingsPresenter.OpenDeIdentificationSettings_Clicked -= DeIdentificationSettingsPresenter_OpenDeIdentificationSettings_Clicked;
                _deIdentificationSettingsPresenter.SaveDeIdentificationSettings_Clicked -= DeIdentificationSettingsPresenter_SaveDeIdentificationSettings_Clicked;
                _deIdentificationSettingsPresenter.DeIdentificationSettings_DragDrop -= DeIdentificationSettingsPresenter_DeIdentificationSettings_DragDrop;
            }

            if (_messageListBeforePresenter != null)
            {
                _messageListBeforePresenter.LoadMessage_Clicked -= MessageListBeforePresenter_LoadMessage_Clicked;
                _messageListBeforePresenter.Messages_Scroll -= MessageListBeforePresenter_Messages_Scroll;
                _messageListAfterPresenter.Messages_Scroll -= MessageListAfterPresenter_Messages_Scroll;
            }

            _view = null;
        }

        /// <summary>
        /// Returns the settings being edited.
        /// </summary>
        public DeIdentificationSettings GetDeIdentificationSettings()
        {
            // Depends on registration, since the settings presenter is only assigned there.
            return _deIdentificationSettingsPresenter.GetDeIdentificationSettings();
        }

        /// <summary>
        /// Starts new settings: empty, or the default settings of CDA documents.
        /// </summary>
        public void StartNewDeIdentificationSettings(bool loadDefault)
        {
            _deIdentificationSettingsEntry = null;
            // Clearing the entry first means the next Save asks for a file instead of overwriting
            // the file opened before.
            DisplayDeIdentificationSettings(loadDefault ? DeIdentificationSettings.CreateDefaultDeIdentificationSettingsCDA() : new DeIdentificationSettings());
        }

        /// <summary>
        /// Asks for settings files and opens the first.
        /// </summary>
        public void OpenDeIdentificationSettings()
        {
            OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_OpenDeIdentificationSettings"), DocumentPackageType.DeIdentificationSettingsXml, OpenDialogType.Default);

            // Only the single OpenEntry is read; a null result or entry leaves the settings and
            // their file unchanged.
            if (result != null && result.OpenEntry != null)
            {
                OpenDeIdentificationSettings(result.OpenEntry);
            }
        }

        /// <summary>
        /// Opens a settings file.
        /// </summary>
        public void OpenDeIdentificationSettings(OpenSaveEntry openEntry)
        {
            // The file is loaded before anything changes, so a null result keeps both the
            // displayed settings and the file they are saved to.
            DeIdentificationSettings settings = DeIdentificationSettingsUtil.LoadDeIdentificationSettings(openEntry.LocalFullName);

            if (settings != null)
            {
                _deIdentificationSettingsEntry = openEntry;
                DisplayDeIdentificationSettings(settings);
            }
        }

        /// <summary>
        /// Asks for a settings file and adds its fields and data types to the current settings.
        /// </summary>
        public void ImportDeIdentificationSettings()
        {
            OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_ImportDeIdentificationSettings"), DocumentPackageType.DeIdentificationSettingsXml, OpenDialogType.Default);

            if (result != null && result.OpenEntry != null)
            {
                DeIdentificationSettings imported = DeIdentificationSettingsUtil.LoadDeIdentificationSettings(result.OpenEntry.LocalFullName);

                if (imported != null)
                {
                    // The imported entries, duplicates included, are appended to the settings
                    // object being edited, and DisplayDeIdentificationSettings then rebuilds the
                    // rows from it; the settings file stays the one already open.
                    DeIdentificationSettings settings = GetDeIdentificationSettings();
                    settings.Fields.AddRange(imported.Fields);
                    settings.DataTypes.AddRange(imported.DataTypes);
                    DisplayDeIdentificationSettings(settings);
                    // The change is announced here because it was made on the settings object
                    // rather than through the grid rows.
                    DeIdentificationSettings_Changed?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Saves the settings to their file, asking for one when they have none.
        /// </summary>
        public bool SaveDeIdentificationSettings()
        {
            if (_deIdentificationSettingsEntry == null)
            {
                // New settings have no file yet, so saving falls back to Save As, and its result
                // tells whether anything was written.
                return SaveAsDeIdentificationSettings();
            }

            DeIdentificationSettingsUtil.SaveDeIdentificationSettings(_deIdentificationSettingsEntry.LocalFullName, GetDeIdentificationSettings());
            return true;
        }

        /// <summary>
        /// Asks for a file and saves the settings to it.
        /// </summary>
        public bool SaveAsDeIdentificationSettings()
        {
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_SaveDeIdentificationSettings"), DocumentPackageType.DeIdentificationSettingsXml);

            if (result == null || result.SaveEntry == null)
            {
                return false;
            }

            // The chosen file becomes the settings' file, so later plain saves write there without
            // asking.
            _deIdentificationSettingsEntry = result.SaveEntry;
            DeIdentificationSettingsUtil.SaveDeIdentificationSettings(_deIdentificationSettingsEntry.LocalFullName, GetDeIdentificationSettings());
            return true;
        }

        /// <summary>
        /// Asks for message files and opens them.
        /// </summary>
        public void OpenMessages()
        {
            OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_OpenMessages"), DocumentPackageType.XmlMessage, OpenDialogType.Multiple);

            if (result != null && result.OpenEntries != null && result.OpenEntries.Count > 0)
            {
                OpenMessages(result.OpenEntries);
            }
        }

        /// <summary>
        /// Opens message files in the list of messages to de-identify; null clears the lists.
        /// </summary>
        public void OpenMessages(List<OpenSaveEntry> openEntries)
        {
            // Each file is wrapped in a MessagePointer that records only its source entry; a null
            // list becomes an empty one, so both lists are cleared.
            List<IMessage> messages = (openEntries ?? new List<OpenSaveEntry>()).Select(entry => (IMessage)new MessagePointer { OpenSourceEntry = entry }).ToList();

            _view.DeIdentifier.Messages.Clear();
            _view.DeIdentifier.Messages.AddRange(messages);
            _messageListBeforePresenter.DisplayData(messages, null);
            // The after list is emptied because its earlier results belong to the messages being
            // replaced.
            _messageListAfterPresenter.DisplayData(new List<IMessage>(), null);
            // The counters read 0 de-identified out of the number loaded, for example 0 of 25
            // after opening 25 files.
            _view.UpdateDisplayedMessageNumber(0, messages.Count);
        }

        /// <summary>
        /// Shows the settings again after the configuration (reference profile) changed.
        /// </summary>
        public void RefreshConfiguration()
        {
            // The model and the rows are rebuilt from the same settings object, so they pick up
            // the current _view.SpecificationDefinition; the settings file is kept.
            DisplayDeIdentificationSettings(GetDeIdentificationSettings());
        }

        /// <summary>
        /// De-identifies all the messages and shows them, the de-identified parts highlighted, then writes them into the folder the user picks.
        /// </summary>
        public List<MessageDeIdentificationResult> DeIdentify()
        {
            // A copy is passed because the private DeIdentify removes failed messages from its
            // list. Afterwards this list and results match index by index, which
            // SaveDeIdentifiedMessages needs to pair each result with its source file.
            List<IMessage> messages = new List<IMessage>(_view.DeIdentifier.Messages);
            List<MessageDeIdentificationResult> results = DeIdentify(messages);
            // The folder is asked for after the run, so the results are already shown if the user
            // cancels, and in that case nothing is written.
            OpenDialogResult folder = _view.ShowSelectFolderDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_DeIdentify"));
            if (folder != null && folder.OpenEntry != null)
            {
                SaveDeIdentifiedMessages(messages, results, folder.OpenEntry.LocalFullName);
            }
            return results;
        }

        #endregion

        #region Private methods

        private List<MessageDeIdentificationResult> DeIdentify(List<IMessage> messages)
        {
            DeIdentificationSettings settings = GetDeIdentificationSettings();
            List<DeIdentificationField> fields = new List<DeIdentificationField>(settings.Fields);
            // Data types are turned into fields through the profile and added after the explicit
            // fields: two fields plus data types that give three fields make five fields, applied
            // to every message.
            fields.AddRange(DeIdentificationDataType.GetDeIdentificationFields(_view.SpecificationDefinition, settings.DataTypes));

            XmlMessageDeIdentifier deIdentifier = new XmlMessageDeIdentifier();
            // The previous run's identities file is closed before the next run opens it again.
            if (_deIdentificationContext != null && _deIdentificationContext.IsProcessedElementsInstantiated)
            {
                _deIdentificationContext.ProcessedElements.Dispose();
            }
            // One context serves every message of this run, and it is stored so the report can
            // count distinct IDs afterwards.
            GenericDeIdentificationContext context = _deIdentificationContext = new GenericDeIdentificationContext();
            List<MessageDeIdentificationResult> results = new List<MessageDeIdentificationResult>();

            // The loop runs over a copy because failed messages are removed from messages inside
            // it.
            foreach (IMessage message in messages.ToList())
            {
                MessageDeIdentificationResult result = deIdentifier.DeIdentifySingleMessage(fields, message.GetXmlDocumentWithNamespaces(), DeIdentificationOptions.None, context);

                if (result != null)
                {
                    results.Add(result);
                }
                else
                {
                    // A message with no result is dropped so that messages[i] and results[i] stay
                    // the same message: with A, B and C where B fails, both lists end up holding A
                    // and C.
                    messages.Remove(message);
                }
            }

            // The before list shows each source message with the de-identified elements marked
            // SpecialType1, and the after list shows the result messages with the same elements
            // marked SpecialType2. Zip pairs items by index, which relies on the removal above.
            _messageListBeforePresenter.DisplayData(messages, messages.Zip(results, (message, result) => new IMessageWithSpecialParts(message, result.Elements, StringPartType.SpecialType1)).ToList());
            _messageListAfterPresenter.DisplayData(results.Select(result => (IMessage)result.Message).ToList(), results.Select(result => new IMessageWithSpecialParts(result.Message, result.Elements, StringPartType.SpecialType2)).ToList());
            // The counters compare results with all loaded messages: a preview of 10 out of 25
            // loaded, with all 10 succeeding, reads 10 of 25.
            _view.UpdateDisplayedMessageNumber(results.Count, _view.DeIdentifier.Messages.Count);

            return results;
        }

        /// <summary>
        /// Writes each de-identified message into the folder under its source file's name (the source folder is refused,
        /// a file already there is replaced only when the user agrees), then offers to save the PDF report of the run.
        /// </summary>
        private void SaveDeIdentifiedMessages(List<IMessage> messages, List<MessageDeIdentificationResult> results, string folder)
        {
            // Source paths come from each message's pointer in the same order as results, so
            // sources[i] is the file of results[i].
            List<string> sources = messages.Select(message => message.GetMessagePointer().OpenSourceEntry.LocalFullName).ToList();
            // Directories are compared after GetFullPath and after trimming a trailing separator:
            // a source C:\in\a.xml and a chosen folder C:\in\ both become C:\in. If any single
            // source lies in the folder, the whole save is refused. The comparison is ordinal, so
            // paths that differ only in case count as different.
            if (sources.Any(source => string.Equals(Path.GetFullPath(Path.GetDirectoryName(source)).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar))))
            {
                _view.ShowWarning(new WarningMessage(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_SourceFolderMustDifferFromDestination"),
                    ResourceUtil.GetResource(_resourceManager, "lblDeIdentifierControl_SourceFolderMustDifferFromDestination")));
                return;
            }

            List<string> written = new List<string>();
            for (int i = 0; i < results.Count; i++)
            {
                // The output keeps the source file name, so two sources with the same name from
                // different folders map to one path, and the second asks before replacing the
                // first.
                string path = Path.Combine(folder, Path.GetFileName(sources[i]));
                // An existing file is skipped unless the user answers Yes; skipped files stay out
                // of written and so out of the report.
                if (File.Exists(path) && _view.ShowQuestion(new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_DocumentAlreadyExists"),
                    ResourceUtil.GetResource(_resourceManager, "lblDeIdentifierControl_DocumentMayAlreadyExists"), MessageBoxButton.YesNo)) != DialogResult.Yes)
                {
                    continue;
                }
                results[i].Message.GetXmlDocumentWithNamespaces().Document.Save(path);
                written.Add(path);
            }

            // The report is offered even when no file was written.
            if (_view.ShowQuestion(new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_SaveDeIdenticationReportQuestion"),
                ResourceUtil.GetResource(_resourceManager, "lblDeIdentifierControl_SaveDeIdenticationReportQuestion"), MessageBoxButton.YesNo)) == DialogResult.Yes)
            {
                SaveDialogResult report = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlDeIdentifierControl_SaveDeIdenticationReport"), DocumentPackageType.PDF);
                if (report != null && report.SaveEntry != null)
                {
                    DeIdentificationSettings settings = GetDeIdentificationSettings();
                    // DistinctId comes from the context of the last run, which is the run whose
                    // results were just saved.
                    DeIdentificationReportXmlArgs args = new DeIdentificationReportXmlArgs
                    {
                        ReportFilename = report.SaveEntry.LocalFullName,
                        SpecificationDefinition = _view.SpecificationDefinition,
                        DistinctId = _deIdentificationContext.GetDistinctIdCount()
                    };
                    // The report lists every source file but only the result files actually
                    // written.
                    args.InitialsFiles.AddRange(sources);
                    args.ResultsFiles.AddRange(written);
                    args.DeIdentificationFields.AddRange(settings.Fields);
                    args.DeIdentificationDataTypes.AddRange(settings.DataTypes);
                    DeIdentificationReportXml.GenerateReport(args);
                }
            }
        }

        private void DisplayDeIdentificationSettings(DeIdentificationSettings settings)
        {
            // A new DeIdentifierModel built from the settings replaces the previous one, and the
            // messages shown in the before list are copied into it, so loaded messages survive
            // opening, importing or starting settings.
            _view.DeIdentifier = new DeIdentifierModel(settings);
            _view.DeIdentifier.Messages.AddRange(_messageListBeforePresenter.GetDisplayedMessages());
            _deIdentificationSettingsPresenter.DisplayData(settings, _view.SpecificationDefinition);
        }

        #endregion

        #region Event handlers

        private void View_DeIdentify_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The returned results are not used here, since the run already shows its own
                // output.
                DeIdentify();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_ViewExample_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only the first PREVIEW_MESSAGE_COUNT messages are run: with 25 loaded, messages
                // 1 to 10 are de-identified and shown, and nothing is saved.
                DeIdentify(_view.DeIdentifier.Messages.Take(PREVIEW_MESSAGE_COUNT).ToList());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void MessageListBeforePresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void DeIdentificationSettingsPresenter_DeIdentificationSettings_Changed(object sender, EventArgs e)
        {
            DeIdentificationSettings_Changed?.Invoke(this, e);
        }

        private void DeIdentificationSettingsPresenter_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            SetReferenceProfile_Clicked?.Invoke(this, e);
        }

        private void DeIdentificationSettingsPresenter_OpenDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void DeIdentificationSettingsPresenter_SaveDeIdentificationSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The menu's save always asks for a file, unlike SaveDeIdentificationSettings.
                SaveAsDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void DeIdentificationSettingsPresenter_DeIdentificationSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    // Only the first dropped file is opened, and a drop without an entry does
                    // nothing.
                    OpenDeIdentificationSettings(e.OpenEntries.First());
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The list of the messages after de-identification follows the list before as it is scrolled.
        /// </summary>
        private void MessageListBeforePresenter_Messages_Scroll(object sender, CxScrollEventArgs e)
        {
            _messageListAfterPresenter.SetMessagesScrollPosition(e);
        }

        /// <summary>
        /// The list of the messages before de-identification follows the list after as it is scrolled.
        /// </summary>
        private void MessageListAfterPresenter_Messages_Scroll(object sender, CxScrollEventArgs e)
        {
            _messageListBeforePresenter.SetMessagesScrollPosition(e);
        }

        #endregion
    }
}
