/*
 * Runs a screen for de-identifying HL7 message logs. It does this by coordinating three child
 * presenters obtained from the view: a data-element presenter that owns the rules, a "before"
 * message list showing the loaded messages, and an "after" list showing their selected copies.
 * Messages load through the view's LogDeIdentifier model. Its progress events append to three
 * parallel lists in DeIdentificationSettings: SelectedMessages, ReferenceFields and CopyFields.
 * When loading ends, ListeningFinished hands the settings to the data-element presenter, whose
 * Messages_Processed event then refreshes both lists. RegisterView must run before DisplayData,
 * and most child events are re-raised unchanged as this presenter's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System.Resources;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogDeIdentifierControlPresenter : PresenterBase
    {
        /// <summary>
        /// Every piece of model state is read through _view.LogDeIdentifier rather than cached
        /// here, so replacing that model in DisplayData switches all later handlers to the new
        /// data.
        /// </summary>
        private ILogDeIdentifierControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Absolute index of the message open in the HL7 editor, counted across all pages of the
        /// after list. It is set in RetrieveSelectionEditMessage and used by the editor's
        /// DataChanged handler to address the same slot in Messages, SelectedMessages,
        /// ReferenceFields and CopyFields. It stays 0 until an editor has been opened.
        /// </summary>
        private int _editingMessageIndex;

        /// <summary>
        /// Child presenters come from the view. UnregisterView sets them to null, and some handlers
        /// recreate them on demand.
        /// </summary>
        private LogMessageListControlPresenter _logMessageListControlPresenterBefore;
        private LogMessageListControlPresenter _logMessageListControlPresenterAfter;
        private LogDataElementControlPresenter _logDataElementControlPresenter;

        #region Events

        /// <summary>
        /// Raised once per loading progress event with the loader's counts, then once more from
        /// ListeningFinished with the total message quantity.
        /// </summary>
        public event EventHandler<LoadingProgressEventArgs> LoadingMessage_Step;
        public event EventHandler<EventArgs> Messages_DeIdentified;
        public event EventHandler<EventArgs> DeIdentificationSettings_Changed;
        public event EventHandler<LogDeIdentifierEventArgs> DeIdentificationSource_Changed;
        public event EventHandler<EventArgs> SaveDeIdentificationSettings_Done;
        public event EventHandler<EnabledChangedEventArgs> SaveResultEnabled_Changed;
        public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required;
        public event EventHandler<UpdateDocumentPackageEventArgs> UpdateDocumentPackage_Required;
        public event EventHandler<EnabledChangedEventArgs> SaveDeIdentificationSettings_EnabledChanged;
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        public event EventHandler<EventArgs> LoadMessage_Clicked;
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Initialization

        /// <summary>
        /// Registers the view with the base class first; the children are created and wired only
        /// when the base reports the view as registered. The data-element presenter's processing
        /// events (Messages_Processed, Messages_DeIdentified and the settings events) are not
        /// attached here. DisplayData or ListeningFinished attaches them, so DisplayData is
        /// expected after registration.
        /// </summary>
        public void RegisterView(ILogDeIdentifierControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _logDataElementControlPresenter = _view.ShowLogDataElementControl();
                    _logDataElementControlPresenter.UpdateLibraryDocumentStatus_Required += LogDataElementControlPresenter_UpdateLibraryDocumentStatus_Required;
                    _logDataElementControlPresenter.UpdateDocumentPackage_Required += LogDataElementControlPresenter_UpdateDocumentPackage_Required;
                    _logDataElementControlPresenter.SetReferenceProfile_Clicked += LogDataElementControlPresenter_SetReferenceProfile_Clicked;

                    // Both lists share one SelectionChanged handler, so a selection in either list
                    // is highlighted in both. Only the before list accepts pasted or dropped
                    // content.
                    _logMessageListControlPresenterBefore = _view.ShowLogMessageListControlBefore();
                    _logMessageListControlPresenterBefore.SelectionChanged += LogMessageListControlPresenter_SelectionChanged;
                    _logMessageListControlPresenterBefore.LoadMessage_Clicked += LogMessageListControlPresenter_LoadMessage_Clicked;
                    _logMessageListControlPresenterBefore.Content_Pasted += LogMessageListControlPresenterBefore_Content_Pasted;
                    _logMessageListControlPresenterBefore.Messages_DragDrop += LogMessageListControlPresenterBefore_Messages_DragDrop;
                    _logMessageListControlPresenterBefore.Actions_Needed += LogMessageListControlPresenterBefore_Actions_Needed;
                    _logMessageListControlPresenterBefore.MessageDefinition_Actions_Needed += LogMessageListControlPresenterBefore_MessageDefinition_Actions_Needed;
                    _logMessageListControlPresenterBefore.ShowProfileDefinition_Clicked += LogMessageListControlPresenter_ShowProfileDefinition_Clicked;

                    _logMessageListControlPresenterAfter = _view.ShowLogMessageListControlAfter();
                    _logMessageListControlPresenterAfter.SelectionChanged += LogMessageListControlPresenter_SelectionChanged;
                    _logMessageListControlPresenterAfter.LoadMessage_Clicked += LogMessageListControlPresenter_LoadMessage_Clicked;
                    _logMessageListControlPresenterAfter.Actions_Needed += LogMessageListControlPresenterAfter_Actions_Needed;
                    _logMessageListControlPresenterAfter.MessageDefinition_Actions_Needed += LogMessageListControlPresenterAfter_MessageDefinition_Actions_Needed;
                    _logMessageListControlPresenterAfter.ShowProfileDefinition_Clicked += LogMessageListControlPresenter_ShowProfileDefinition_Clicked;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Stops any running load and detaches every handler attached by RegisterView, DisplayData
        /// and ListeningFinished, then drops the child presenters. Any exception during teardown is
        /// discarded, so this method never throws.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null && _view.LogDeIdentifier != null)
                {
                    _view.LogDeIdentifier.PreLoading_Start -= LogReferenceSelection_PreLoading_Start;
                    _view.LogDeIdentifier.PreLoading_End -= LogReferenceSelection_PreLoading_End;
                    _view.LogDeIdentifier.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                    _view.LogDeIdentifier.Loading_Error -= LogReferenceSelection_Loading_Error;
                    // Loading is stopped after the loader's handlers are removed, so no progress
                    // or completion event from this load reaches the presenter afterwards.
                    _view.LogDeIdentifier.StopLoading();
                }

                if (_logDataElementControlPresenter != null)
                {
                    _logDataElementControlPresenter.Messages_Processed -= LogDataElementControlPresenter_Messages_Processed;
                    _logDataElementControlPresenter.Messages_DeIdentified -= LogDataElementControlPresenter_Messages_DeIdentified;
                    _logDataElementControlPresenter.DeIdentificationSettings_Changed -= LogDataElementControlPresenter_DeIdentificationSettings_Changed;
                    _logDataElementControlPresenter.DeIdentificationSource_Changed -= LogDataElementControlPresenter_DeIdentificationSource_Changed;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_Done -= LogDataElementControlPresenter_SaveDeIdentificationSettings_Done;
                    _logDataElementControlPresenter.UpdateLibraryDocumentStatus_Required -= LogDataElementControlPresenter_UpdateLibraryDocumentStatus_Required;
                    _logDataElementControlPresenter.UpdateDocumentPackage_Required -= LogDataElementControlPresenter_UpdateDocumentPackage_Required;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_EnabledChanged -= LogDataElementControlPresenter_SaveDeIdentificationSettings_EnabledChanged;
                    _logDataElementControlPresenter.SetReferenceProfile_Clicked -= LogDataElementControlPresenter_SetReferenceProfile_Clicked;
                    _logDataElementControlPresenter = null;
                }

                if (_logMessageListControlPresenterBefore != null)
                {
                    _logMessageListControlPresenterBefore.SelectionChanged -= LogMessageListControlPresenter_SelectionChanged;
                    _logMessageListControlPresenterBefore.LoadMessage_Clicked -= LogMessageListControlPresenter_LoadMessage_Clicked;
                    _logMessageListControlPresenterBefore.Content_Pasted -= LogMessageListControlPresenterBefore_Content_Pasted;
                    _logMessageListControlPresenterBefore.Messages_DragDrop -= LogMessageListControlPresenterBefore_Messages_DragDrop;
                    _logMessageListControlPresenterBefore.Actions_Needed -= LogMessageListControlPresenterBefore_Actions_Needed;
                    _logMessageListControlPresenterBefore.MessageDefinition_Actions_Needed -= LogMessageListControlPresenterBefore_MessageDefinition_Actions_Needed;
                    _logMessageListControlPresenterBefore.ShowProfileDefinition_Clicked -= LogMessageListControlPresenter_ShowProfileDefinition_Clicked;
                    _logMessageListControlPresenterBefore = null;
                }

                if (_logMessageListControlPresenterAfter != null)
                {
                    _logMessageListControlPresenterAfter.SelectionChanged -= LogMessageListControlPresenter_SelectionChanged;
                    _logMessageListControlPresenterAfter.LoadMessage_Clicked -= LogMessageListControlPresenter_LoadMessage_Clicked;
                    _logMessageListControlPresenterAfter.Actions_Needed -= LogMessageListControlPresenterAfter_Actions_Needed;
                    _logMessageListControlPresenterAfter.MessageDefinition_Actions_Needed -= LogMessageListControlPresenterAfter_MessageDefinition_Actions_Needed;
                    _logMessageListControlPresenterAfter.ShowProfileDefinition_Clicked -= LogMessageListControlPresenter_ShowProfileDefinition_Clicked;
                    _logMessageListControlPresenterAfter = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Display data

        /// <summary>
        /// Has two paths. When loadMessages is set and the model has a source, it resets the
        /// parallel lists and starts asynchronous loading, and ListeningFinished completes the
        /// display later. Otherwise it shows the existing settings at once: null collections are
        /// filled with empty ones and the settings go straight to the data-element presenter.
        /// Either way the data-element presenter's displayed element is refreshed at the end if
        /// that presenter exists.
        /// </summary>
        public void DisplayData(LogDeIdentifierModel data, bool loadMessages)
        {
            try
            {
                _view.LogDeIdentifier = data;

                // A source exists when a DatabaseOrFile selection has a DataAccessConnection, or
                // when any other selection type has FileMessages. For example, a
                // non-DatabaseOrFile model whose FileMessages is null takes the else path and only
                // redisplays settings.
                if (loadMessages && data != null &&
                    (data.SelectionType == LogReferenceSelectionType.DatabaseOrFile && data.DataAccessConnection != null ||
                    data.SelectionType != LogReferenceSelectionType.DatabaseOrFile && data.FileMessages != null))
                {
                    if (_view.LogDeIdentifier.DeIdentificationSettings != null)
                    {
                        // The three lists are cleared together and only when all are present,
                        // which keeps them the same length. The progress handler appends to them
                        // in lockstep, so index i means the same message in each.
                        if (_view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages != null
                            && _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields != null
                            && _view.LogDeIdentifier.DeIdentificationSettings.CopyFields != null)
                        {
                            _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages.Clear();
                            _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields.Clear();
                            _view.LogDeIdentifier.DeIdentificationSettings.CopyFields.Clear();
                        }

                        // The settings are re-pointed at the model's current reference library
                        // document and specification before loading, so rules built during this
                        // load use the new references.
                        _view.LogDeIdentifier.DeIdentificationSettings.LibraryDocument = _view.LogDeIdentifier.ReferenceLibraryDocument;
                        _view.LogDeIdentifier.DeIdentificationSettings.SpecificationDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition;
                    }

                    if (_view.LogDeIdentifier != null)
                    {
                        // Each handler is removed before it is added, so calling DisplayData
                        // repeatedly on the same model leaves exactly one subscription per event
                        // instead of one per call.
                        _view.LogDeIdentifier.PreLoading_Start -= LogReferenceSelection_PreLoading_Start;
                        _view.LogDeIdentifier.PreLoading_End -= LogReferenceSelection_PreLoading_End;
                        _view.LogDeIdentifier.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                        _view.LogDeIdentifier.Loading_Error -= LogReferenceSelection_Loading_Error;
                        _view.LogDeIdentifier.PreLoading_Start += LogReferenceSelection_PreLoading_Start;
                        _view.LogDeIdentifier.PreLoading_End += LogReferenceSelection_PreLoading_End;
                        _view.LogDeIdentifier.Loading_Progress += LogReferenceSelection_Loading_Progress;
                        _view.LogDeIdentifier.Loading_Error += LogReferenceSelection_Loading_Error;
                        // Returns control before messages arrive; the work continues in
                        // LogReferenceSelection_Loading_Progress and ends in ListeningFinished.
                        _view.LogDeIdentifier.StartLoading();
                    }
                }
                else
                {
                    // The six processing handlers are detached from an existing presenter and then
                    // re-attached below, so each call leaves one subscription. A newly shown
                    // presenter has none to detach.
                    if (_logDataElementControlPresenter == null)
                        _logDataElementControlPresenter = _view.ShowLogDataElementControl();
                    else
                    {
                        _logDataElementControlPresenter.Messages_Processed -= LogDataElementControlPresenter_Messages_Processed;
                        _logDataElementControlPresenter.Messages_DeIdentified -= LogDataElementControlPresenter_Messages_DeIdentified;
                        _logDataElementControlPresenter.DeIdentificationSettings_Changed -= LogDataElementControlPresenter_DeIdentificationSettings_Changed;
                        _logDataElementControlPresenter.DeIdentificationSource_Changed -= LogDataElementControlPresenter_DeIdentificationSource_Changed;
                        _logDataElementControlPresenter.SaveDeIdentificationSettings_Done -= LogDataElementControlPresenter_SaveDeIdentificationSettings_Done;
                        _logDataElementControlPresenter.SaveDeIdentificationSettings_EnabledChanged -= LogDataElementControlPresenter_SaveDeIdentificationSettings_EnabledChanged;
                    }

                    if (_view.LogDeIdentifier.DeIdentificationSettings == null)
                        _view.LogDeIdentifier.DeIdentificationSettings = new DeIdentificationSettingsModel();

                    DeIdentificationSettingsModel deIdentificationSettingsModel = _view.LogDeIdentifier.DeIdentificationSettings;
                    deIdentificationSettingsModel.LibraryDocument = _view.LogDeIdentifier.ReferenceLibraryDocument;
                    deIdentificationSettingsModel.SpecificationDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition;
                    // An existing LogReferenceSelection is kept; only a missing one falls back to
                    // the current model.
                    deIdentificationSettingsModel.LogReferenceSelection = deIdentificationSettingsModel.LogReferenceSelection == null ? _view.LogDeIdentifier : deIdentificationSettingsModel.LogReferenceSelection;
                    deIdentificationSettingsModel.Messages = deIdentificationSettingsModel.Messages == null ? new List<Message.Message>() : deIdentificationSettingsModel.Messages;
                    deIdentificationSettingsModel.SelectedMessages = deIdentificationSettingsModel.SelectedMessages == null ? new List<Message.Message>() : deIdentificationSettingsModel.SelectedMessages;
                    deIdentificationSettingsModel.ReferenceFields = deIdentificationSettingsModel.ReferenceFields == null ? new List<List<Message.Field>>() : deIdentificationSettingsModel.ReferenceFields;
                    deIdentificationSettingsModel.CopyFields = deIdentificationSettingsModel.CopyFields == null ? new List<List<Message.Field>>() : deIdentificationSettingsModel.CopyFields;
                    // Segments are extracted from the selected copies, not from the originals.
                    // SegmentNames is a new set built from those segment keys, or an empty set
                    // when extraction yields null.
                    _view.LogDeIdentifier.Segments = MessageSegmentPair.ExtractSegmentFromMessage(deIdentificationSettingsModel.SelectedMessages);
                    deIdentificationSettingsModel.SegmentNames = _view.LogDeIdentifier.Segments != null ? new HashSet<string>(_view.LogDeIdentifier.Segments.Keys) : new HashSet<string>();

                    _logDataElementControlPresenter.Messages_Processed += LogDataElementControlPresenter_Messages_Processed;
                    _logDataElementControlPresenter.Messages_DeIdentified += LogDataElementControlPresenter_Messages_DeIdentified;
                    _logDataElementControlPresenter.DeIdentificationSettings_Changed += LogDataElementControlPresenter_DeIdentificationSettings_Changed;
                    _logDataElementControlPresenter.DeIdentificationSource_Changed += LogDataElementControlPresenter_DeIdentificationSource_Changed;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_Done += LogDataElementControlPresenter_SaveDeIdentificationSettings_Done;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_EnabledChanged += LogDataElementControlPresenter_SaveDeIdentificationSettings_EnabledChanged;

                    _logDataElementControlPresenter.DisplayData(deIdentificationSettingsModel);
                }

                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.UpdateDisplayedElement();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Builds a settings object from the model's rule and data-type collections using the
        /// model's own conversion methods. It returns null when there is no model or no settings
        /// yet, so callers must handle null.
        /// </summary>
        public DeIdentificationSettings GetDeIdentificationSettings()
        {
            if (_view.LogDeIdentifier != null && _view.LogDeIdentifier.DeIdentificationSettings != null)
                return new DeIdentificationSettings { Fields = _view.LogDeIdentifier.DeIdentificationSettings.GetDeIdentificationFieldObjectFromModel(),
                    DataTypes = _view.LogDeIdentifier.DeIdentificationSettings.GetDeIdentificationDataTypeObjectFromModel() };

            return null;
        }

        /// <summary>
        /// This and the following settings commands each forward to the data-element presenter when
        /// it exists and do nothing otherwise. Exceptions go to ManageException instead of reaching
        /// the caller.
        /// </summary>
        public void DeIdentify()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.DeIdentify();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void StartNewDeIdentificationSettings(bool loadDefaultAutomatically)
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.StartNewDeIdentificationSettings(loadDefaultAutomatically);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void OpenExistingDeIdentificationSettings()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.OpenExistingDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void ImportDeIdentificationSettings()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.ImportDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void OpenDeIdentificationSettings(OpenSaveEntry openEntry)
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.OpenDeIdentificationSettings(openEntry);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void SaveDeIdentificationSettings()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.SaveDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        public void SaveAsDeIdentificationSettings()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    _logDataElementControlPresenter.SaveAsDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Returns the child's answer when it can be asked. With no data-element presenter, or when
        /// the call throws, it returns true, so the caller treats the settings as closed.
        /// </summary>
        public bool CloseDeIdentificationSettings()
        {
            try
            {
                if (_logDataElementControlPresenter != null)
                    return _logDataElementControlPresenter.CloseDeIdentificationSettings();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }

            return true;
        }

        /// <summary>
        /// Stops the model's loader but leaves its event handlers attached; a later DisplayData
        /// replaces them.
        /// </summary>
        public void CancelLoading()
        {
            try
            {
                if (_view.LogDeIdentifier != null)
                    _view.LogDeIdentifier.StopLoading();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Empties the current source: message pointers, counts, per-file quantities and file lists
        /// are reset. Every settings collection is replaced with a new empty instance, so code
        /// still holding the old lists keeps their contents. LogReferenceSelection becomes a fresh
        /// model until DisplayData or ListeningFinished sets it again.
        /// </summary>
        public void ClearMessages()
        {
            try
            {
                if (_view.LogDeIdentifier != null)
                {
                    _view.LogDeIdentifier.ResetMessagesAndMessagePointers();
                    _view.LogDeIdentifier.TotalMessageQuantity = 0;
                    _view.LogDeIdentifier.MessageQuantityPerFile = new Dictionary<string, int>();
                    _view.LogDeIdentifier.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
                    if (_view.LogDeIdentifier.DeIdentificationSettings != null)
                    {
                        _view.LogDeIdentifier.DeIdentificationSettings.Messages = new List<Message.Message>();
                        _view.LogDeIdentifier.DeIdentificationSettings.LogReferenceSelection = new LogReferenceSelectionModel();
                        _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages = new List<Message.Message>();
                        _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields = new List<List<Message.Field>>();
                        _view.LogDeIdentifier.DeIdentificationSettings.CopyFields = new List<List<Message.Field>>();
                        _view.LogDeIdentifier.DeIdentificationSettings.SegmentNames = new HashSet<string>();
                        _view.LogDeIdentifier.DeIdentificationSettings.ElementList = new List<List<object>>();
                    }

                    // The data-element presenter reprocesses its elements so both lists and
                    // counters reflect the now-empty settings.
                    if (_logDataElementControlPresenter != null)
                        _logDataElementControlPresenter.ProcessDataElements();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Unlike the commands above, this and SetDeIdentificationEditorMode have no try/catch, so
        /// exceptions from the child reach the caller.
        /// </summary>
        public void ReloadDocument(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            if (_logDataElementControlPresenter != null)
                _logDataElementControlPresenter.ReloadDocument(libraryDocument, documentPackage);
        }

        public void SetDeIdentificationEditorMode(DeIdentificationEditorNeededEventArgs e)
        {
            if (_logDataElementControlPresenter != null)
                _logDataElementControlPresenter.SetDeIdentificationEditorMode(e);
        }

        #endregion

        #region Log reference selection event handling

        /// <summary>
        /// Shows a wait indicator with the localized loading message while the loader prepares.
        /// </summary>
        private void LogReferenceSelection_PreLoading_Start(object sender, EventArgs e)
        {
            try
            {
                var message = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogFile");
                _view.ShowWaitIcon(message, false, true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        private void LogReferenceSelection_PreLoading_End(object sender, EventArgs e)
        {
            try
            {
                _view.HideWaitIcon();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// For each loaded Message, the loaded instance (left) stays as the reference and a new
        /// Message built from it (right) becomes the editable copy. The copy goes into
        /// SelectedMessages, and each message's fields are flattened in segment order into
        /// ReferenceFields and CopyFields. For example, a message with 12 MSH fields and 5 PID
        /// fields contributes one 17-entry list to each field list. Progress for non-message
        /// elements is still forwarded.
        /// </summary>
        private void LogReferenceSelection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (e.CurrentElementObject != null && e.CurrentElementObject is Message.Message)
                    {
                        var leftMessage = e.CurrentElementObject as Message.Message;
                        var rightMessage = new Message.Message(leftMessage);
                        // Messages are collected only when settings exist. In that case this
                        // handler assumes the three lists are non-null, which DisplayData's
                        // clearing step expects.
                        if (_view.LogDeIdentifier.DeIdentificationSettings != null)
                        {
                            _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages.Add(rightMessage);
                            _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields.Add(leftMessage.Segments.SelectMany(p => p.Fields).ToList());
                            _view.LogDeIdentifier.DeIdentificationSettings.CopyFields.Add(rightMessage.Segments.SelectMany(p => p.Fields).ToList());
                        }
                    }

                    OnLoadingMessage_Step(this, new LoadingProgressEventArgs(e.CurrentElement, e.IndexCurrentElement, e.TotalElement));
                    // ListeningFinished checks whether it must switch threads before touching the
                    // view, so it can be called from the loader's callback.
                    if (e.Finished)
                        ListeningFinished();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Reports the loader's exception through the usual error handling. Loading is not stopped
        /// here.
        /// </summary>
        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            try
            {
                if (e != null)
                    base.ManageException(ErrorType.SoftwareError, e.Exception);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        #endregion

        #region LogDataElementControl event handling

        /// <summary>
        /// Refreshes both lists from the processed settings, recreating a list presenter if it was
        /// dropped. The before list shows Messages (the originals) and the after list shows
        /// SelectedMessages (the copies). Both lists share segment names, ElementList and the
        /// segment, field and component text part types.
        /// </summary>
        private void LogDataElementControlPresenter_Messages_Processed(object sender, DeIdentificationSettingsEventArgs e)
        {
            try
            {
                if (e != null && e.DeIdentificationSettings != null)
                {
                    if (_logMessageListControlPresenterBefore == null)
                        _logMessageListControlPresenterBefore = _view.ShowLogMessageListControlBefore();
                    if (_logMessageListControlPresenterAfter == null)
                        _logMessageListControlPresenterAfter = _view.ShowLogMessageListControlAfter();

                    var isEmptySource = _view.LogDeIdentifier.IsEmptySource;
                    var libraryDocument = _view.LogDeIdentifier.ReferenceLibraryDocument;
                    var specificationDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition;
                    var stringPartTypes = new List<StringPartType> { StringPartType.TextSegment, StringPartType.TextField, StringPartType.TextComponent };
                    _logMessageListControlPresenterBefore.DisplayData(new LogMessageListModel(libraryDocument, specificationDefinition, e.DeIdentificationSettings.Messages, e.DeIdentificationSettings.SegmentNames,
                        e.DeIdentificationSettings.ElementList, stringPartTypes, false, isEmptySource));
                    _logMessageListControlPresenterAfter.DisplayData(new LogMessageListModel(libraryDocument, specificationDefinition, e.DeIdentificationSettings.SelectedMessages, e.DeIdentificationSettings.SegmentNames,
                        e.DeIdentificationSettings.ElementList, stringPartTypes, false, isEmptySource));

                    // For DatabaseOrFile sources int.MaxValue is passed as the total, and for
                    // files the sum over loaded files is passed. For example, 40 selected messages
                    // from files holding 120 gives (40, 120).
                    _view.UpdateSelectedMessageNumber(e.DeIdentificationSettings.SelectedMessages.Count, _view.LogDeIdentifier.SelectionType == LogReferenceSelectionType.DatabaseOrFile ? int.MaxValue : _view.LogDeIdentifier.TotalMessageQuantityInFiles);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// This handler and the others in this region re-raise the child's event with the child as
        /// sender, so subscribers see the original source.
        /// </summary>
        private void LogDataElementControlPresenter_Messages_DeIdentified(object sender, EventArgs e)
        {
            OnMessages_DeIdentified(sender, e);
        }

        private void LogDataElementControlPresenter_DeIdentificationSettings_Changed(object sender, EventArgs e)
        {
            OnDeIdentificationSettings_Changed(sender, e);
        }

        private void LogDataElementControlPresenter_DeIdentificationSource_Changed(object sender, LogDeIdentifierEventArgs e)
        {
            OnDeIdentificationSource_Changed(sender, e);
        }

        private void LogDataElementControlPresenter_SaveDeIdentificationSettings_Done(object sender, EventArgs e)
        {
            OnSaveDeIdentificationSettings_Done(sender, e);
        }

        private void LogDataElementControlPresenter_UpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            OnUpdateLibraryDocumentStatus_Required(sender, e);
        }

        private void LogDataElementControlPresenter_UpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            OnUpdateDocumentPackage_Required(sender, e);
        }

        private void LogDataElementControlPresenter_SaveDeIdentificationSettings_EnabledChanged(object sender, EnabledChangedEventArgs e)
        {
            OnSaveDeIdentificationSettings_EnabledChanged(sender, e);
        }

        /// <summary>
        /// Unlike the other forwarders, this one raises with this presenter as sender and empty
        /// arguments, dropping the child's sender.
        /// </summary>
        private void LogDataElementControlPresenter_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            OnSetReferenceProfile_Clicked();
        }

        #endregion

        #region LogMessageListControl event handling

        /// <summary>
        /// Mirrors the selection into both lists no matter which one raised it. Both list
        /// presenters must exist, or the resulting exception is reported through ManageException.
        /// </summary>
        private void LogMessageListControlPresenter_SelectionChanged(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                _logMessageListControlPresenterAfter.HighlightSelection(e.MessageSelection, false, true);
                _logMessageListControlPresenterBefore.HighlightSelection(e.MessageSelection, false, true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        private void LogMessageListControlPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                OnLoadMessage_Clicked(sender, e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Pasting into the before list replaces the current source with the clipboard content,
        /// then marks the event handled.
        /// </summary>
        private void LogMessageListControlPresenterBefore_Content_Pasted(object sender, PasteContentOnMessageEventArgs e)
        {
            try
            {
                PasteMessageFromClipboard();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        private void LogMessageListControlPresenterBefore_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                ManageMessageDragDrop(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// The before list's menu starts with a Paste entry, enabled only while the clipboard holds
        /// text and bound to Ctrl+V, in group 3. The rule entries shared with the after list follow
        /// it.
        /// </summary>
        private void LogMessageListControlPresenterBefore_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                var pasteName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_Paste");
                e.Actions.Add(new MenuEntry { DisplayName = pasteName, GroupID = 3, Enabled = Clipboard.ContainsText(),
                    ShortcutKeys = Keys.Control | Keys.V, EventHandler = Paste });
                ManageLogMessageListControlPresenterActionsNeeded(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// The after list gets only the rule entries; pasting is not offered there.
        /// </summary>
        private void LogMessageListControlPresenterAfter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                ManageLogMessageListControlPresenterActionsNeeded(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Both lists build their message-definition menus with the same method, which offers only
        /// the most specific rule entry.
        /// </summary>
        private void LogMessageListControlPresenterBefore_MessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                ManageLogMessageListControlPresenterMessageDefinitionActionsNeeded(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        private void LogMessageListControlPresenterAfter_MessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                ManageLogMessageListControlPresenterMessageDefinitionActionsNeeded(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        private void LogMessageListControlPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Menu counterpart of the Ctrl+V paste. It reloads from the clipboard and marks the menu
        /// event handled.
        /// </summary>
        private void Paste(MenuEntryEventArgs e)
        {
            try
            {
                PasteMessageFromClipboard();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// The menu entry's Value holds the rule already built by CreateDataElement when the menu
        /// was opened. Entries whose Value is not a field model are ignored.
        /// </summary>
        private void DeIdentifyDataElement(MenuEntryEventArgs e)
        {
            try
            {
                var value = e.MenuEntry.Value as DeIdentificationFieldModel;
                if (value != null)
                    _logDataElementControlPresenter.AddField(value, true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Same as DeIdentifyDataElement, but for data-type rules built by CreateDataTypeElement.
        /// </summary>
        private void DeIdentifyDataType(MenuEntryEventArgs e)
        {
            try
            {
                var value = e.MenuEntry.Value as DeIdentificationDataTypeModel;
                if (value != null)
                    _logDataElementControlPresenter.AddDataType(value);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Applies an edit from the HL7 editor to the message at _editingMessageIndex. It proceeds
        /// only when the text is non-empty and the index is valid in all four parallel lists. Leaf
        /// values written as placeholders become new rules, and the fields that held them get their
        /// original content back from the stored message. The edited message then replaces its slot
        /// in every list, and the data-element presenter either adds the new rules or reprocesses.
        /// </summary>
        private void HL7MessageEditorPresenter_HL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            try
            {
                if (e != null && !string.IsNullOrEmpty(e.Message)
                    && _editingMessageIndex >= 0
                    && _view.LogDeIdentifier.DeIdentificationSettings.Messages != null && _view.LogDeIdentifier.DeIdentificationSettings.Messages.Count > _editingMessageIndex
                    && _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages != null && _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages.Count > _editingMessageIndex
                    && _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields != null && _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields.Count > _editingMessageIndex
                    && _view.LogDeIdentifier.DeIdentificationSettings.CopyFields != null && _view.LogDeIdentifier.DeIdentificationSettings.CopyFields.Count > _editingMessageIndex)
                {
                    var baseMessage = _view.LogDeIdentifier.DeIdentificationSettings.Messages[_editingMessageIndex];
                    var deidentificationFields = new List<DeIdentificationFieldModel>();
                    // A parse failure (null result) or a missing stored message leaves all lists
                    // unchanged.
                    var result = Message.Message.CreateMessageFromString(e.Message);
                    if (result != null && baseMessage != null)
                    {
                        foreach (var segment in result.Segments)
                        {
                            // Segments introduced by the edit are added to SegmentNames so the
                            // lists can show them.
                            if (!_view.LogDeIdentifier.DeIdentificationSettings.SegmentNames.Contains(segment.Name))
                                _view.LogDeIdentifier.DeIdentificationSettings.SegmentNames.Add(segment.Name);
                            if (segment.Fields != null)
                            {
                                for (int i = 0; i < segment.Fields.Count; i++)
                                {
                                    var isField = false;
                                    var field = segment.Fields[i];
                                    // Only leaf values are checked: a field without components, a
                                    // component without subcomponents, or a subcomponent. A
                                    // placeholder must start with "${" followed by that element's
                                    // Name and end with "}".
                                    if (field.Components == null || field.Components.Count == 0)
                                    {
                                        if (field.Value != null && field.Value.StartsWith("${" + field.Name) && field.Value.EndsWith("}"))
                                        {
                                            AddDataElementIfNotExisting(ref deidentificationFields, field.Value);
                                            isField = true;
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < field.Components.Count; j++)
                                        {
                                            var component = field.Components[j];
                                            if (component.SubComponents == null || component.SubComponents.Count == 0)
                                            {
                                                if (component.Value != null && component.Value.StartsWith("${" + component.Name) && component.Value.EndsWith("}"))
                                                {
                                                    AddDataElementIfNotExisting(ref deidentificationFields, component.Value);
                                                    isField = true;
                                                }
                                            }
                                            else
                                            {
                                                for (int k = 0; k < component.SubComponents.Count; k++)
                                                {
                                                    var subComponent = component.SubComponents[k];
                                                    if (subComponent.Value != null && subComponent.Value.StartsWith("${" + subComponent.Name) && subComponent.Value.EndsWith("}"))
                                                    {
                                                        AddDataElementIfNotExisting(ref deidentificationFields, subComponent.Value);
                                                        isField = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Restoration works on the whole field even when only one
                                    // component or subcomponent held a placeholder, so sibling
                                    // edits inside that field are replaced too.
                                    if (isField)
                                    {
                                        // The loop index is zero-based, while GetField is called
                                        // with a one-based position, hence i + 1.
                                        var oldfield = baseMessage.GetField(segment.Name, i + 1);
                                        if (oldfield != null)
                                        {
                                            field.Value = oldfield.Value;
                                            // Components are rebuilt as new Component instances
                                            // from the stored field's components, or set to null
                                            // when the stored field had none.
                                            field.Components = oldfield.Components != null && oldfield.Components.Count > 0 ? oldfield.Components.Select(c => new Component(c)).ToList() : null;
                                        }
                                        else
                                        {
                                            // When the stored message lacks this field, the
                                            // placeholder and every component and subcomponent
                                            // value are blanked instead.
                                            field.Value = string.Empty;
                                            if (field.Components != null)
                                            {
                                                foreach (var component in field.Components)
                                                {
                                                    component.Value = string.Empty;
                                                    if (component.SubComponents != null)
                                                    {
                                                        foreach (var subComponent in component.SubComponents)
                                                        {
                                                            subComponent.Value = string.Empty;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The edited result becomes the original, and a new Message built from it
                        // becomes the selected entry, mirroring how the progress handler pairs
                        // them. Both field lists are re-flattened from these two messages.
                        _view.LogDeIdentifier.DeIdentificationSettings.Messages[_editingMessageIndex] = result;
                        _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages[_editingMessageIndex] = new Message.Message(result);
                        _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields[_editingMessageIndex] = result.Segments.SelectMany(p => p.Fields).ToList();
                        _view.LogDeIdentifier.DeIdentificationSettings.CopyFields[_editingMessageIndex] = _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages[_editingMessageIndex].Segments.SelectMany(p => p.Fields).ToList();

                        if (_logDataElementControlPresenter != null)
                        {
                            // Found placeholders are added as rules with AddField(..., false).
                            // With none found, ProcessDataElements runs instead so the lists still
                            // show the edited message.
                            if (deidentificationFields.Count > 0)
                            {
                                foreach (var field in deidentificationFields)
                                {
                                    _logDataElementControlPresenter.AddField(field, false);
                                }
                            }
                            else
                                _logDataElementControlPresenter.ProcessDataElements();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Detaches both handlers from the closing editor so its later events no longer reach this
        /// presenter.
        /// </summary>
        private void HL7MessageEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                var hl7MessageEditorPresenter = sender as HL7MessageEditorPresenter;
                if (hl7MessageEditorPresenter != null)
                {
                    hl7MessageEditorPresenter.HL7Message_DataChanged -= HL7MessageEditorPresenter_HL7Message_DataChanged;
                    hl7MessageEditorPresenter.Closed -= HL7MessageEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        #endregion

        #region Event Invokers

        /// <summary>
        /// Each On* invoker raises its event only when at least one handler is subscribed.
        /// </summary>
        protected void OnLoadingMessage_Step(object sender, LoadingProgressEventArgs e)
        {
            if (LoadingMessage_Step != null)
                LoadingMessage_Step(sender, e);
        }

        protected void OnMessages_DeIdentified(object sender, EventArgs e)
        {
            if (Messages_DeIdentified != null)
                Messages_DeIdentified(sender, e);
        }

        protected void OnDeIdentificationSettings_Changed(object sender, EventArgs e)
        {
            if (DeIdentificationSettings_Changed != null)
                DeIdentificationSettings_Changed(sender, e);
        }

        protected void OnDeIdentificationSource_Changed(object sender, LogDeIdentifierEventArgs e)
        {
            if (DeIdentificationSource_Changed != null)
                DeIdentificationSource_Changed(sender, e);
        }

        protected void OnSaveResultEnabled_Changed(object sender, EnabledChangedEventArgs e)
        {
            if (SaveResultEnabled_Changed != null)
                SaveResultEnabled_Changed(sender, e);
        }

        protected void OnSaveDeIdentificationSettings_Done(object sender, EventArgs e)
        {
            if (SaveDeIdentificationSettings_Done != null)
                SaveDeIdentificationSettings_Done(sender, e);
        }

        protected void OnUpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            if (UpdateLibraryDocumentStatus_Required != null)
                UpdateLibraryDocumentStatus_Required(sender, e);
        }

        protected void OnUpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            if (UpdateDocumentPackage_Required != null)
                UpdateDocumentPackage_Required(sender, e);
        }

        protected void OnSaveDeIdentificationSettings_EnabledChanged(object sender, EnabledChangedEventArgs e)
        {
            if (SaveDeIdentificationSettings_EnabledChanged != null)
                SaveDeIdentificationSettings_EnabledChanged(sender, e);
        }

        protected void OnSetReferenceProfile_Clicked()
        {
            if (SetReferenceProfile_Clicked != null)
                SetReferenceProfile_Clicked(this, EventArgs.Empty);
        }

        protected void OnLoadMessage_Clicked(object sender, EventArgs e)
        {
            if (LoadMessage_Clicked != null)
                LoadMessage_Clicked(sender, e);
        }

        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
                ShowProfileDefinition_Clicked(sender, e);
        }

        #endregion

        #region Specific Methods

        /// <summary>
        /// Builds a new enabled, non-ID field rule for a one-based segment position. It is named
        /// from the current rule count, so with 3 rules it becomes "Rule4 (rename to a meaningful
        /// name)". A null component or subcomponent is stored as an empty string.
        /// </summary>
        private DeIdentificationFieldModel CreateDataElement(string segment, int? field, int? component, int? subComponent)
        {
            var deidentificationField = new DeIdentificationFieldModel
            {
                Enabled = true,
                Name = $"Rule{_view.LogDeIdentifier.DeIdentificationSettings.Fields.Count + 1} (rename to a meaningful name)",
                CreationHandled = true,
                IsId = false,
                Segment = segment,
                Field = field.ToString()
            };
            deidentificationField.Component = component.HasValue ? component.Value.ToString() : string.Empty;
            deidentificationField.SubComponent = subComponent.HasValue ? subComponent.Value.ToString() : string.Empty;
            // Relies on the new model's generator already holding a StringVariable as its first
            // variable; its length limits are set below.
            var variable = deidentificationField.Generator.Variables.First() as StringVariable;

            // With a reference specification, the field link's MinLength and Length become the
            // variable's bounds. Without one, the generator's defaults stay.
            if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null && !string.IsNullOrEmpty(segment))
            {
                var fieldLink = _view.LogDeIdentifier.ReferenceSpecificationDefinition.GetFieldLink(segment, field.GetValueOrDefault(), component, subComponent);
                if (fieldLink != null)
                {
                    variable.LimitationMin = fieldLink.MinLength;
                    variable.LimitationMax = fieldLink.Length;
                }
            }

            return deidentificationField;
        }

        /// <summary>
        /// Builds a rule for the data type found at a one-based position. Field and component are
        /// converted to zero-based indexes, so PID field 5 component 2 gives indexes 4 and 1. It
        /// returns null when the segment is unknown, the field is missing or out of range, or the
        /// field's data type has no definition. It needs ReferenceSpecificationDefinition, which
        /// both callers check first.
        /// </summary>
        private DeIdentificationDataTypeModel CreateDataTypeElement(string segment, int? field, int? component, int? subComponent)
        {
            int? dataTypeField = field != null ? field - 1 : (int?)null;
            int? dataTypeComponent = component != null ? component - 1 : (int?)null;

            var segmentDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition.GetSegment(segment);
            // Comparisons with a null nullable int are false, so this range check also rejects a
            // missing field index.
            if (segmentDefinition != null && dataTypeField != null && segmentDefinition.FieldReferences != null && dataTypeField < segmentDefinition.FieldReferences.Count)
            {
                var fieldLink = segmentDefinition.FieldReferences[dataTypeField.Value];
                var fieldDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition.GetField(fieldLink.DataType);

                if (fieldDefinition != null)
                {
                    var deidentificationDataType = new DeIdentificationDataTypeModel
                    {
                        Enabled = true,
                        CreationHandled = true,
                        DataType = fieldLink.DataType,
                        Component = component != null ? component.Value.ToString() : (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0 ? "1" : string.Empty)
                    };
                    var deidentificationDataTypeModel = deidentificationDataType;
                    var variable = deidentificationDataTypeModel.Generator.Variables.First() as StringVariable;
                    variable.LimitationMin = fieldLink.MinLength;
                    variable.LimitationMax = fieldLink.Length;

                    // When a component is given and in range, its own length limits replace the
                    // field's limits.
                    if (dataTypeComponent != null && fieldDefinition.FieldReferences != null && dataTypeComponent < fieldDefinition.FieldReferences.Count)
                    {
                        variable.LimitationMin = fieldDefinition.FieldReferences[dataTypeComponent.Value].MinLength;
                        variable.LimitationMax = fieldDefinition.FieldReferences[dataTypeComponent.Value].Length;

                        var subFieldDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition.GetField(fieldDefinition.FieldReferences[dataTypeComponent.Value].DataType);
                        // If the component's data type is itself composite, the rule moves down to
                        // that type and targets the given subcomponent or "1". Otherwise it stays
                        // on the field's type with the given component.
                        if (subFieldDefinition != null && subFieldDefinition.FieldReferences != null && subFieldDefinition.FieldReferences.Count > 0)
                        {
                            deidentificationDataTypeModel.DataType = fieldDefinition.FieldReferences[dataTypeComponent.Value].DataType;
                            deidentificationDataTypeModel.Component = subComponent != null ? subComponent.Value.ToString() : "1";
                        }
                    }

                    return deidentificationDataTypeModel;
                }
            }

            return null;
        }

        /// <summary>
        /// Prepares a message for the HL7 editor. Each enabled rule's position is written into the
        /// message as a placeholder, the message's absolute index is remembered, and an editor is
        /// opened with the resulting text. The placeholders mark the rule positions in the editor.
        /// The DataChanged handler later turns placeholders back into original values and creates
        /// rules for new ones.
        /// </summary>
        private void RetrieveSelectionEditMessage(MessageSelectionArgs e)
        {
            try
            {
                if (e != null && e.Message != null
                    && _view.LogDeIdentifier.DeIdentificationSettings != null && _view.LogDeIdentifier.DeIdentificationSettings.Fields != null)
                {
                    foreach (var field in _view.LogDeIdentifier.DeIdentificationSettings.Fields)
                    {
                        if (field.Enabled)
                        {
                            // A component or subcomponent part is appended only when its numeric
                            // value is above -1. For example, Segment "PID", Field "5",
                            // ComponentValue above -1 with Component "1", and SubComponentValue -1
                            // give "${PID.5.1}".
                            var textValue = "${" + field.Segment + "." + field.Field + (field.ComponentValue > -1 ? "." + field.Component : string.Empty) + (field.SubComponentValue > -1 ? "." + field.SubComponent : string.Empty) + "}";
                            e.Message.ChangeElementValue(field.Segment, field.FieldValue, field.ComponentValue, field.SubComponentValue, textValue);
                        }
                    }

                    // Messages on earlier pages are added to the index on the current page. For
                    // example, page 3 with page size 50 and index 7 gives 107. Page 1, or a
                    // current page past TotalPage, adds nothing.
                    var nbPreviousElement = _logMessageListControlPresenterAfter.CurrentPage > 1 && _logMessageListControlPresenterAfter.CurrentPage <= _logMessageListControlPresenterAfter.TotalPage ? _logMessageListControlPresenterAfter.GetPageSize() * (_logMessageListControlPresenterAfter.CurrentPage - 1) : 0;
                    _editingMessageIndex = nbPreviousElement + e.MessageIndex;
                    var messageText = HL7MessageWriter.WriteHL7Message(e.Message);
                    // The editor receives an empty library id when no reference library document
                    // is set.
                    var libraryId = _view.LogDeIdentifier.ReferenceLibraryDocument != null ? _view.LogDeIdentifier.ReferenceLibraryDocument.Id : string.Empty;

                    var createVariableText = ResourceUtil.GetResource(_resourceManager, "lblCreateVariableTextDataElement");
                    var messageEditorModel = new HL7MessageEditorModel(e.Message.Name, messageText, libraryId, false) { CreateVariableEnabled = true, CreateVariableText = createVariableText };
                    HL7MessageEditorPresenter hl7MessageEditorPresenter = _view.ShowHL7MessageEditor(messageEditorModel);
                    hl7MessageEditorPresenter.HL7Message_DataChanged += HL7MessageEditorPresenter_HL7Message_DataChanged;
                    hl7MessageEditorPresenter.Closed += HL7MessageEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Parses a placeholder such as "${PID.5.1}" by stripping "${" and "}" and splitting on
        /// dots into segment PID, field index 4, component index 0 and subcomponent -1. It needs at
        /// least a segment and a field part. Text that fails to parse becomes 0 and then -1 after
        /// the decrement. A rule is added only if the settings hold none at that position; the list
        /// being built in this call is not checked.
        /// </summary>
        private void AddDataElementIfNotExisting(ref List<DeIdentificationFieldModel> deIdentificationFields, string elementPosition)
        {
            elementPosition = elementPosition ?? string.Empty;
            var elementPositions = elementPosition.Replace("${", string.Empty).Replace("}", string.Empty).Split(new[] { '.' });
            if (elementPositions.Length > 1)
            {
                var segment = elementPositions[0];
                var field = -1;
                var component = -1;
                var subComponent = -1;

                int.TryParse(elementPositions[1], out field);
                field--;
                if (elementPositions.Length > 2)
                {
                    int.TryParse(elementPositions[2], out component);
                    component--;
                }

                if (elementPositions.Length > 3)
                {
                    int.TryParse(elementPositions[3], out subComponent);
                    subComponent--;
                }

                if (!_view.LogDeIdentifier.DeIdentificationSettings.ContainsDataElement(segment, field, component, subComponent))
                {
                    var deIdentificationField = new DeIdentificationFieldModel();
                    deIdentificationField.Enabled = true;
                    deIdentificationField.CreationHandled = true;
                    deIdentificationField.IsId = false;
                    deIdentificationField.Segment = segment;
                    // The check above uses zero-based indexes, but the rule stores one-based
                    // strings, and absent parts become empty strings. The example gives Field "5",
                    // Component "1", SubComponent "".
                    deIdentificationField.Field = (field + 1).ToString();
                    deIdentificationField.Component = component >= 0 ? (component + 1).ToString() : string.Empty;
                    deIdentificationField.SubComponent = subComponent >= 0 ? (subComponent + 1).ToString() : string.Empty;
                    // Unlike CreateDataElement, this rule gets a new StringVariable appended
                    // without length limits from the specification.
                    deIdentificationField.Generator.Variables.Add(new StringVariable());
                    deIdentificationFields.Add(deIdentificationField);
                }
            }
        }

        /// <summary>
        /// Offers every applicable level at once. A click on a subcomponent yields subcomponent,
        /// component and field entries; a click on a component yields component and field entries.
        /// Each rule is built when the menu is built, so all entries carry the same "RuleN" name
        /// from the current count.
        /// </summary>
        private void ManageLogMessageListControlPresenterActionsNeeded(MessageSelectionActionsNeededEventArgs e)
        {
            var hl7Field = e.MessageSelection.HL7Field;
            if (!string.IsNullOrEmpty(hl7Field.Segment))
            {
                if (hl7Field.Field != null)
                {
                    if (hl7Field.Component != null)
                    {
                        string deidentifierFieldName;
                        DeIdentificationFieldModel value;

                        if (hl7Field.SubComponent != null)
                        {
                            deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifySubComponent");
                            value = CreateDataElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, hl7Field.SubComponent);
                            e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                        }

                        deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyComponent");
                        value = CreateDataElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, null);
                        e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                    }

                    {
                        var deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyField");
                        var value = CreateDataElement(hl7Field.Segment, hl7Field.Field, null, null);
                        e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                    }
                }
            }

            // A data-type entry is added only when a reference specification exists and a type can
            // be resolved for the clicked position.
            if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null)
            {
                var value = CreateDataTypeElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, hl7Field.SubComponent);
                if (value != null)
                {
                    var deidentifierDataTypeName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyDataType");
                    e.Actions.Add(new MenuEntry { DisplayName = deidentifierDataTypeName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataType });
                }
            }
        }

        /// <summary>
        /// Unlike the general menu, offers only the most specific level: subcomponent if present,
        /// else component, else field, followed by the same optional data-type entry.
        /// </summary>
        private void ManageLogMessageListControlPresenterMessageDefinitionActionsNeeded(MessageSelectionActionsNeededEventArgs e)
        {
            var hl7Field = e.MessageSelection.HL7Field;
            if (!string.IsNullOrEmpty(hl7Field.Segment))
            {
                if (hl7Field.Field != null)
                {
                    if (hl7Field.Component != null)
                    {
                        string deidentifierFieldName;
                        DeIdentificationFieldModel value;
                        if (hl7Field.SubComponent != null)
                        {
                            deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifySubComponent");
                            value = CreateDataElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, hl7Field.SubComponent);
                            e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                        }
                        else
                        {
                            deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyComponent");
                            value = CreateDataElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, null);
                            e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                        }
                    }
                    else
                    {
                        var deidentifierFieldName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyField");
                        var value = CreateDataElement(hl7Field.Segment, hl7Field.Field, null, null);
                        e.Actions.Add(new MenuEntry { DisplayName = deidentifierFieldName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataElement });
                    }
                }
            }

            if (_view.LogDeIdentifier.ReferenceSpecificationDefinition != null)
            {
                var value = CreateDataTypeElement(hl7Field.Segment, hl7Field.Field, hl7Field.Component, hl7Field.SubComponent);
                if (value != null)
                {
                    var deidentifierDataTypeName = ResourceUtil.GetResource(_resourceManager, "lblLogDeIdentifierControl_MenuEntry_DeIdentifyDataType");
                    e.Actions.Add(new MenuEntry { DisplayName = deidentifierDataTypeName, GroupID = 0, Value = value, EventHandler = DeIdentifyDataType });
                }
            }
        }

        /// <summary>
        /// Clears the current source first, so a drop replaces the loaded messages instead of
        /// adding to them. A drop without open entries therefore leaves the screen empty. The event
        /// is always marked handled.
        /// </summary>
        private void ManageMessageDragDrop(LibraryDragDropEventArgs e)
        {
            ClearMessages();
            if (e.ContainsOpenEntry)
            {
                _view.LogDeIdentifier.SetFileMessages(e.OpenEntries);
                // Passing true starts loading the dropped files through the loader path of
                // DisplayData.
                DisplayData(_view.LogDeIdentifier, true);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The clipboard text is saved to a temporary file using the adapter's loaded
        /// specifications and then loaded like a dropped file. When no entry is produced, nothing
        /// is cleared or loaded.
        /// </summary>
        private void PasteMessageFromClipboard()
        {
            var saveEntry = HL7MessageWriter.SaveMessagesToTempFile(Clipboard.GetText(), Adapter.Instance.Specifications);
            if (saveEntry != null)
                ManageMessageDragDrop(new LibraryDragDropEventArgs(saveEntry));
        }

        /// <summary>
        /// Completes a load. If called off the UI thread, it re-queues itself through the view and
        /// returns. It then reports a final step, makes sure a data-element presenter exists, and
        /// gives it the finished settings.
        /// </summary>
        private void ListeningFinished()
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateListeningFinished(ListeningFinished));
                return;
            }

            try
            {
                OnLoadingMessage_Step(this, new LoadingProgressEventArgs(_view.LogDeIdentifier.TotalMessageQuantity, _view.LogDeIdentifier.TotalMessageQuantity, true));

                // The six processing handlers are attached only to a presenter created here.
                if (_logDataElementControlPresenter == null)
                {
                    _logDataElementControlPresenter = _view.ShowLogDataElementControl();
                    _logDataElementControlPresenter.Messages_Processed += LogDataElementControlPresenter_Messages_Processed;
                    _logDataElementControlPresenter.Messages_DeIdentified += LogDataElementControlPresenter_Messages_DeIdentified;
                    _logDataElementControlPresenter.DeIdentificationSettings_Changed += LogDataElementControlPresenter_DeIdentificationSettings_Changed;
                    _logDataElementControlPresenter.DeIdentificationSource_Changed += LogDataElementControlPresenter_DeIdentificationSource_Changed;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_Done += LogDataElementControlPresenter_SaveDeIdentificationSettings_Done;
                    _logDataElementControlPresenter.SaveDeIdentificationSettings_EnabledChanged += LogDataElementControlPresenter_SaveDeIdentificationSettings_EnabledChanged;
                }

                // When the model has no settings, a new settings object with empty lists is used
                // for this display but not stored on the model.
                var deIdentificationSettingsModel = _view.LogDeIdentifier.DeIdentificationSettings != null ? _view.LogDeIdentifier.DeIdentificationSettings : new DeIdentificationSettingsModel();
                deIdentificationSettingsModel.LibraryDocument = _view.LogDeIdentifier.ReferenceLibraryDocument;
                deIdentificationSettingsModel.SpecificationDefinition = _view.LogDeIdentifier.ReferenceSpecificationDefinition;
                // LogReferenceSelection is always reset to the current model, and Messages becomes
                // the model's full list of loaded messages. The selected and field lists built by
                // the progress handler are kept as they are.
                deIdentificationSettingsModel.LogReferenceSelection = _view.LogDeIdentifier;
                deIdentificationSettingsModel.Messages = _view.LogDeIdentifier.Messages;
                deIdentificationSettingsModel.SelectedMessages = _view.LogDeIdentifier.DeIdentificationSettings != null ? _view.LogDeIdentifier.DeIdentificationSettings.SelectedMessages : new List<Message.Message>();
                deIdentificationSettingsModel.ReferenceFields = _view.LogDeIdentifier.DeIdentificationSettings != null ? _view.LogDeIdentifier.DeIdentificationSettings.ReferenceFields : new List<List<Message.Field>>();
                deIdentificationSettingsModel.CopyFields = _view.LogDeIdentifier.DeIdentificationSettings != null ? _view.LogDeIdentifier.DeIdentificationSettings.CopyFields : new List<List<Message.Field>>();
                _view.LogDeIdentifier.Segments = MessageSegmentPair.ExtractSegmentFromMessage(deIdentificationSettingsModel.SelectedMessages);
                deIdentificationSettingsModel.SegmentNames = _view.LogDeIdentifier.Segments != null ? new HashSet<string>(_view.LogDeIdentifier.Segments.Keys) : new HashSet<string>();

                _logDataElementControlPresenter.DisplayData(deIdentificationSettingsModel);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.SoftwareError, ex);
            }
        }

        /// <summary>
        /// Shows an error on the UI thread, re-queuing itself through the view when needed. A
        /// failure while showing is only logged, never rethrown.
        /// </summary>
        private void ShowError(ErrorMessage errorMessage)
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateShowError(ShowError), errorMessage);
                return;
            }

            try
            {
                _view.ShowError(errorMessage);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Delegate

        /// <summary>
        /// Signatures passed to the view's InvokeMethod so ListeningFinished and ShowError can
        /// re-enter on the UI thread.
        /// </summary>
        protected delegate void DelegateListeningFinished();
        protected delegate void DelegateShowError(ErrorMessage errorMessage);

        #endregion
    }
}
