/*
 * Drives a view that loads HL7 message logs, validates each message against a reference
 * specification on a background thread, and shows the errors, a conformance summary and a paged
 * message list. Registering the view subscribes to its events and to two child presenters, then
 * picks a reference profile. Loading a log through the model raises progress events, and the
 * finishing one calls ListeningFinished, which rebuilds the segment-name index, refreshes the list
 * and starts validation. Validate runs on its own thread and hands results back through the
 * SendMessageToUI methods, which re-invoke themselves on the view's thread when
 * InvokeMethodRequired is true. The model on the view, HL7MessageValidation, is the shared state
 * that holds the messages, segments, reference document, definition and errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Nearly every handler wraps its body in try/catch and routes failures to ManageException, so
    /// an exception in one UI action is reported instead of escaping into the view's event loop.
    /// base.RegisterView runs first, and IsViewRegistered is checked before any wiring.
    /// </summary>
    public class HL7MessageValidationControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Cap on errors in Partial show mode. Validate stops starting new messages once the
        /// collected list reaches this size, and ResetValidationErrors then trims to it. One
        /// message can add several errors, so the raw list can pass the cap before trimming. For
        /// example, 98 errors plus a message that adds 5 gives 103, which is trimmed to 100.
        /// </summary>
        private const int NUMBER_OF_VALIDATION_TO_DISPLAY = 100;

        #endregion

        #region Attributes

        /// <summary>
        /// Set only after base registration succeeds. Most methods dereference it without a check,
        /// so RegisterView must have run first.
        /// </summary>
        private IHL7MessageValidationControlView _view = null;
        private ResourceManager _resourceManager = null;

        /// <summary>
        /// A new thread is created on each StartValidating call and overwrites this field, so it
        /// refers only to the most recent run.
        /// </summary>
        private Thread _validatingThread = null;
        /// <summary>
        /// Absolute index into Messages of the message open in the editor. EditMessage computes it
        /// from the list's page offset, and the editor's DataChanged handler reads it back.
        /// </summary>
        private int _editingMessageIndex;
        /// <summary>
        /// True once the displayed text has been edited and not yet reparsed. While it is set,
        /// Messages lags behind the text, so the validate and save paths call UpdateMessageList
        /// first, which clears it.
        /// </summary>
        private bool _isTextEdited = false;
        /// <summary>
        /// Written on the UI thread and read by the validation loop before each message. volatile
        /// makes each iteration see the latest value. StartValidating clears it and StopValidating
        /// sets it.
        /// </summary>
        private volatile bool ValidatingStopThread = false;

        /// <summary>
        /// Child presenter for the message list, obtained from the view at registration. Its events
        /// feed loading, editing, drag-drop and save results back here. UnregisterView sets it to
        /// null.
        /// </summary>
        private LogMessageListControlPresenter _logMessageListControlPresenter = null;

        /// <summary>
        /// Child presenter for the conformance summary. It receives the trimmed error list and the
        /// validated-message count on each ResetValidationErrors, and it exports the report.
        /// </summary>
        private MessageConformanceSummaryControlPresenter _messageConformanceSummaryPresenter = null;

        #endregion

        #region Delegates

        /// <summary>
        /// These delegates match the signatures of the SendMessageToUI methods, so each method can
        /// pass itself to _view.InvokeMethod when called off the view's thread.
        /// </summary>
        protected delegate void DelegateListeningFinished();
        protected delegate void DelegateResetValidationErrors(List<HL7MessageValidationErrorEventArgs> validationErrors, int validatedMessageCount);
        protected delegate void DelegateSetSelection(HL7MessageValidationError error);
        protected delegate void DelegateShowError(ErrorMessage errorMessage);
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);
        protected delegate void DelegateVerifyShowAllDisplay();
        protected delegate void DelegatemanagingValidatingProgressBar(string messageProgress, int index, int total);


        #endregion

        #region Events

        /// <summary>
        /// Raised with true when the list changes through load, edit or typing, and with false
        /// after the list presenter reports a finished save.
        /// </summary>
        public event EventHandler<ObjectEventArgs> MessageListChangeStatus_Changed;

        /// <summary>
        /// Re-raised from the list presenter and from the profile-definition menu entries built
        /// here, carrying the chosen message selection.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;
        #endregion

        #region Properties

        /// <summary>
        /// Returns an empty string when either the model or its reference document is missing.
        /// </summary>
        public string ReferenceSpecificationId
        {
            get
            {
                if (_view.HL7MessageValidation != null && _view.HL7MessageValidation.ReferenceLibraryDocument != null)
                {
                    return _view.HL7MessageValidation.ReferenceLibraryDocument.Id;
                }
                return string.Empty;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters here. A fresh file-based model is put on the view before the child
        /// controls are shown, and DisplayData runs last, so the profile it chooses is written into
        /// that model. Any exception is reported as technical instead of being thrown to the
        /// caller.
        /// </summary>
        public void RegisterView(IHL7MessageValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ShowType_Clicked += new EventHandler<EventArgs>(View_ShowType_Clicked);
                    _view.MessageValidation_Validate_Clicked += new EventHandler<EventArgs>(View_Validate_Clicked);
                    _view.LoadingCancel_Clicked += new EventHandler<EventArgs>(View_LoadingCancel_Clicked);
                    _view.Validator_Clicked += new EventHandler<EventArgs>(View_Validator_Clicked);
                    _view.Validator_Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_Validator_Actions_Needed);
                    _view.BrowseProfiles_Clicked += new EventHandler<EventArgs>(View_BrowseProfiles_Clicked);
                    _view.ExportMessageConformanceSummaryReport_Clicked += new EventHandler<EventArgs>(View_ExportMessageConformanceSummaryReport_Clicked);

                    // DisplayData and LoadReferenceDocument write the reference document and
                    // definition into this model, so it must exist before they run.
                    _view.HL7MessageValidation = new HL7MessageValidationModel(LogReferenceSelectionType.File);
                    _logMessageListControlPresenter = _view.ShowLogMessageListControl();
                    _logMessageListControlPresenter.SaveResult_Done += new EventHandler<EventArgs>(LogMessageListControlPresenter_SaveResult_Done);
                    _logMessageListControlPresenter.Text_Changed += new EventHandler<LogMessageListSelectionEventArgs>(LogMessageListControlPresenter_Text_Changed);
                    _logMessageListControlPresenter.LoadMessage_Clicked += new EventHandler<EventArgs>(LogMessageListControlPresenter_LoadMessage_Clicked);
                    _logMessageListControlPresenter.Messages_DragDrop += new EventHandler<LibraryDragDropEventArgs>(LogMessageListControlPresenter_Messages_DragDrop);
                    _logMessageListControlPresenter.Actions_Needed += new EventHandler<MessageSelectionActionsNeededEventArgs>(LogMessageListControlPresenter_Actions_Needed);
                    _logMessageListControlPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(LogMessageListControlPresenter_ShowProfileDefinition_Clicked);

                    _messageConformanceSummaryPresenter = _view.ShowMessageConformanceSummaryControl();
                    _messageConformanceSummaryPresenter.Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(MessageConformanceSummaryPresenter_Actions_Needed);

                    // Chooses and loads the reference profile, which may open the library dialog
                    // or show warnings.
                    DisplayData();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Removes every handler added in RegisterView, plus the loading handlers that
        /// DisplayLogMessage attaches to the model. Removing with a new delegate instance works
        /// because delegate equality compares target and method. Any exception during teardown is
        /// swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ShowType_Clicked -= new EventHandler<EventArgs>(View_ShowType_Clicked);
                    _view.MessageValidation_Validate_Clicked -= new EventHandler<EventArgs>(View_Validate_Clicked);
                    _view.LoadingCancel_Clicked -= new EventHandler<EventArgs>(View_LoadingCancel_Clicked);
                    _view.Validator_Clicked -= new EventHandler<EventArgs>(View_Validator_Clicked);
                    _view.Validator_Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_Validator_Actions_Needed);
                    _view.BrowseProfiles_Clicked -= new EventHandler<EventArgs>(View_BrowseProfiles_Clicked);
                    _view.ExportMessageConformanceSummaryReport_Clicked -= new EventHandler<EventArgs>(View_ExportMessageConformanceSummaryReport_Clicked);

                    // The loading handlers belong to the current model only. A model replaced
                    // earlier keeps whatever handlers were attached to it.
                    if (_view.HL7MessageValidation != null)
                    {
                        _view.HL7MessageValidation.Loading_Progress -= new EventHandler<LoadingProgressEventArgs>(LogReferenceSelection_Loading_Progress);
                        _view.HL7MessageValidation.Loading_Error -= new EventHandler<LoadingErrorEventArgs>(LogReferenceSelection_Loading_Error);
                    }
                }

                if (_logMessageListControlPresenter != null)
                {
                    _logMessageListControlPresenter.SaveResult_Done -= new EventHandler<EventArgs>(LogMessageListControlPresenter_SaveResult_Done);
                    _logMessageListControlPresenter.Text_Changed -= new EventHandler<LogMessageListSelectionEventArgs>(LogMessageListControlPresenter_Text_Changed);
                    _logMessageListControlPresenter.LoadMessage_Clicked -= new EventHandler<EventArgs>(LogMessageListControlPresenter_LoadMessage_Clicked);
                    _logMessageListControlPresenter.Messages_DragDrop -= new EventHandler<LibraryDragDropEventArgs>(LogMessageListControlPresenter_Messages_DragDrop);
                    _logMessageListControlPresenter.Actions_Needed -= new EventHandler<MessageSelectionActionsNeededEventArgs>(LogMessageListControlPresenter_Actions_Needed);
                    _logMessageListControlPresenter.ShowProfileDefinition_Clicked -= new EventHandler<LogMessageListSelectionEventArgs>(LogMessageListControlPresenter_ShowProfileDefinition_Clicked);
                    // Once this is null, the null checks in SaveResult and UpdateMessageList skip
                    // the list presenter.
                    _logMessageListControlPresenter = null;
                }

                if (_messageConformanceSummaryPresenter != null)
                {
                    _messageConformanceSummaryPresenter.Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(MessageConformanceSummaryPresenter_Actions_Needed);
                }
            }
            catch { }
        }

        /// <summary>
        /// Resets the model's file set to the given entry, or to no files when it is null as
        /// StartNew passes, and then starts loading. If the context has a reference id and the
        /// model has no definition yet, the definition is fetched first under the loading icon.
        /// </summary>
        public void OpenLogFile(OpenSaveEntry openSaveEntry)
        {
            try
            {
                // The fetch happens only when the model lacks a definition, so an already loaded
                // profile is not replaced here.
                if (!string.IsNullOrEmpty(Context.Instance.ReferenceSpecificationId) && _view.HL7MessageValidation.ReferenceSpecificationDefinition == null)
                {
                    _view.ShowLoadingIcon();
                    _view.HL7MessageValidation.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(Context.Instance.ReferenceSpecificationId);
                    _view.HideLoadingIcon();
                }

                // A new dictionary discards any files opened before. The entry starts with an
                // empty message list, which loading fills.
                _view.HL7MessageValidation.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
                if (openSaveEntry != null)
                {
                    _view.HL7MessageValidation.FileMessages.Add(openSaveEntry, new List<string>());
                }
                // Results come back through the Loading_Progress and Loading_Error handlers that
                // DisplayLogMessage attaches.
                DisplayLogMessage();
            }
            catch (GenericException exception)
            {
                // The icon may still be visible if the definition fetch threw, so it is hidden
                // before the functional error is shown with the exception's own title and message.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Functional, exception.Title, exception.Message, null));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Reparses edited text first so the save works on what the user sees. The save itself
        /// belongs to the list presenter, whose SaveResult_Done event then clears the changed flag
        /// through OnMessageListChangeStatus_Changed.
        /// </summary>
        public void SaveResult()
        {
            try
            {
                if (_isTextEdited)
                {
                    UpdateMessageList();
                }
                if (_logMessageListControlPresenter != null)
                {
                    _logMessageListControlPresenter.SaveResult();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Starts Validate on a new thread on each call and does not wait for or stop an earlier
        /// run. The stop flag is cleared before Start, so a loop that begins after an earlier
        /// StopValidating does not exit at once.
        /// </summary>
        public void StartValidating()
        {
            try
            {
                _validatingThread = new Thread(new ThreadStart(Validate));
                ValidatingStopThread = false;
                _validatingThread.Start();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Stops three things: the model's loading, the validator through its static RequestStop,
        /// and the loop here through the volatile flag. Nothing happens when no view is registered.
        /// </summary>
        public void StopValidating()
        {
            try
            {
                if (_view != null)
                {
                    if (_view.HL7MessageValidation != null)
                    {
                        _view.HL7MessageValidation.StopLoading();
                    }
                    HL7MessageValidator.RequestStop();
                    ValidatingStopThread = true;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Opens the selector on the current model. The handlers attached here are removed by
        /// whichever of Reference_Selected or Selection_Cancelled fires, so a selector keeps them
        /// only until it finishes.
        /// </summary>
        public void ShowReferenceSelector()
        {
            try
            {
                HL7ReferenceSelectorPresenter hl7ReferenceSelectorPresenter = _view.ShowHL7ReferenceSelector(_view.HL7MessageValidation);
                hl7ReferenceSelectorPresenter.Reference_Selected += new EventHandler<LogReferenceSelectionEventArgs>(HL7ReferenceSelectorPresenter_Reference_Selected);
                hl7ReferenceSelectorPresenter.Selection_Cancelled += new EventHandler<EventArgs>(HL7ReferenceSelectorPresenter_Selection_Cancelled);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Fetches the specification definition for the document and stores the document and
        /// definition together on the model. A null document clears both. Both are assigned only
        /// after the fetch returns, so a fetch that throws leaves the previous pair in place and
        /// only hides the icon.
        /// </summary>
        public void LoadReferenceDocument(LibraryDocument specificationDocument)
        {
            try
            {
                SpecificationDefinition referenceSpecificationDefinition = null;
                if (specificationDocument != null)
                {
                    _view.ShowLoadingIcon();
                    referenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(specificationDocument);
                    _view.HideLoadingIcon();
                }
                _view.HL7MessageValidation.ReferenceLibraryDocument = specificationDocument;
                _view.HL7MessageValidation.ReferenceSpecificationDefinition = referenceSpecificationDefinition;
            }
            catch (GenericException exception)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Functional, exception.Title, exception.Message, null));
            }
            catch (Exception exception)
            {
                _view.HideLoadingIcon();
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Replaces the view's model as a whole, reloads its reference definition, and then runs
        /// ListeningFinished as if loading had just completed, which redisplays the list and starts
        /// validation.
        /// </summary>
        public void DisplayData(HL7MessageValidationModel data)
        {
            try
            {
                _view.HL7MessageValidation = data;
                LoadReferenceDocument(data.ReferenceLibraryDocument);
                ListeningFinished();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Passing null leaves the new file set empty, so loading starts with no files.
        /// </summary>
        public void StartNew()
        {
            try
            {
                OpenLogFile(null);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        #endregion

        #region Private or Protected Methods

        /// <summary>
        /// Wraps the flag in ObjectEventArgs. Nothing happens when there are no subscribers.
        /// </summary>
        protected void OnMessageListChangeStatus_Changed(bool isChanged)
        {
            if (this.MessageListChangeStatus_Changed != null)
            {
                this.MessageListChangeStatus_Changed(this, new ObjectEventArgs(isChanged));
            }
        }

        /// <summary>
        /// Passes on the original sender, so subscribers see either the list presenter or this
        /// presenter, depending on where the request came from.
        /// </summary>
        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Switches between All and Partial and revalidates, because Partial mode caps errors both
        /// in the loop and in the final list.
        /// </summary>
        private void View_ShowType_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowType = (_view.ShowType == ShowType.All) ? ShowType.Partial : ShowType.All;

                StartValidating();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Reparses edited text, fetches the definition again for the current reference document,
        /// and then validates on a new thread.
        /// </summary>
        private void View_Validate_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_isTextEdited)
                {
                    UpdateMessageList();
                }
                LoadReferenceDocument(_view.HL7MessageValidation.ReferenceLibraryDocument);
                StartValidating();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Maps the selected error back to a message selection through
        /// MessageValidationControlPresenter and asks the list presenter to highlight it. A click
        /// does nothing unless the selection, model, messages and list presenter are all present.
        /// </summary>
        private void View_Validator_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedValidationError != null && _view.HL7MessageValidation != null && _view.HL7MessageValidation.Messages != null && _logMessageListControlPresenter != null)
                {
                    LibraryDocument referenceLibraryDocument = _view.HL7MessageValidation.ReferenceLibraryDocument;
                    SpecificationDefinition referenceSpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition;
                    MessageSelectionArgs messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError<Almevan.Shared.HL7.Message.Message>(_view.SelectedValidationError, _view.HL7MessageValidation.Messages, referenceLibraryDocument, referenceSpecificationDefinition);
                    _logMessageListControlPresenter.HighlightError(messageSelection, true);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Builds the context menu for one error row. A profile-definition entry is added when the
        /// message's structure id resolves in the specification. A table-definition entry is added
        /// when the field at the error position links to a table whose metadata is found.
        /// </summary>
        private void View_Validator_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                if (e.DataBoundItem is HL7MessageValidationError && _view.HL7MessageValidation != null && _view.HL7MessageValidation.Messages != null)
                {
                    HL7MessageValidationError validationError = (HL7MessageValidationError)e.DataBoundItem;
                    LibraryDocument referenceLibraryDocument = _view.HL7MessageValidation.ReferenceLibraryDocument;
                    SpecificationDefinition referenceSpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition;
                    MessageSelectionArgs messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError<Almevan.Shared.HL7.Message.Message>(validationError, _view.HL7MessageValidation.Messages, referenceLibraryDocument, referenceSpecificationDefinition);
                    if (messageSelection != null && messageSelection.SpecificationDefinition != null && messageSelection.Message != null)
                    {
                        // The definition is looked up by the message's structure id and stored on
                        // the same selection object that both menu entries carry as their Value.
                        messageSelection.MessageDefinition = messageSelection.SpecificationDefinition.GetMessage(messageSelection.Message.MsgStructID);
                        if (messageSelection.MessageDefinition != null)
                        {
                            string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationControl_MenuEntry_ProfileDefinition"), messageSelection.Position);
                            e.Actions.Add(new Almevan.Shared.MenuEntry
                            {
                                DisplayName = displayName,
                                Value = messageSelection,
                                EventHandler = new MenuEntryEventHandler(ProfileDefinition)
                            });
                        }
                        // Field is nullable on the selection, and GetValueOrDefault turns a
                        // missing field into 0 for the lookup.
                        FieldLink fieldLink = messageSelection.SpecificationDefinition.GetFieldLink(messageSelection.Segment, messageSelection.Field.GetValueOrDefault(), messageSelection.Component, messageSelection.SubComponent);
                        if (fieldLink != null)
                        {
                            // Each step tolerates a missing result. No metadata leaves Table null,
                            // no table leaves the entry list null, and an empty list gives a null
                            // TableEntry through FirstOrDefault.
                            messageSelection.TableMetadata = _view.HL7MessageValidation.ReferenceSpecificationDefinition.GetTableMetadataById(fieldLink.Table);
                            messageSelection.Table = ((messageSelection.TableMetadata == null) ? null : messageSelection.TableMetadata.Table);
                            List<TableEntry> tableEntries = ((messageSelection.Table == null) ? null : messageSelection.Table.GetTableEntry(messageSelection.Content));
                            messageSelection.TableEntry = ((tableEntries == null) ? null : tableEntries.FirstOrDefault());
                            // The table entry depends only on metadata, so it still appears when
                            // the table or the matching entry is missing.
                            if (messageSelection.TableMetadata != null)
                            {
                                string tableDisplayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationControl_MenuEntry_TableDefinition"), messageSelection.Position);
                                e.Actions.Add(new Almevan.Shared.MenuEntry
                                {
                                    DisplayName = tableDisplayName,
                                    Value = messageSelection,
                                    EventHandler = new MenuEntryEventHandler(TableDefinition)
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Cancel stops both the loading and the validation through StopValidating.
        /// </summary>
        private void View_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                StopValidating();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// When a profile is chosen, it is loaded, the displayed text is reparsed whether or not it
        /// was edited, and validation restarts. A cancelled dialog returns null and changes
        /// nothing.
        /// </summary>
        private void View_BrowseProfiles_Clicked(object sender, EventArgs e)
        {
            try
            {
                LibraryDocument referenceDocument = BrowseProfiles();
                if (referenceDocument != null)
                {
                    LoadReferenceDocument(referenceDocument);
                    UpdateMessageList();
                    StartValidating();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// The summary presenter handles the export itself.
        /// </summary>
        private void View_ExportMessageConformanceSummaryReport_Clicked(object sender, EventArgs e)
        {
            try
            {
                _messageConformanceSummaryPresenter.ExportReport();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// A menu handler shared by the error grid and the conformance summary. Entries whose Value
        /// is not a MessageSelectionArgs are ignored.
        /// </summary>
        private void ProfileDefinition(MenuEntryEventArgs e)
        {
            try
            {
                if (e.MenuEntry.Value is MessageSelectionArgs messageSelection)
                {
                    OnShowProfileDefinition_Clicked(this, new LogMessageListSelectionEventArgs(messageSelection));
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Table display is delegated to the list presenter, which receives the selection that
        /// View_Validator_Actions_Needed filled with metadata, table and entry.
        /// </summary>
        private void TableDefinition(MenuEntryEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (messageSelectionArgs != null)
                {
                    _logMessageListControlPresenter.ShowTableDefinition(messageSelectionArgs);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Each progress event updates the status text and bar. The event marked Finished also
        /// triggers ListeningFinished, which displays the messages and starts validation. A null
        /// event is ignored.
        /// </summary>
        private void LogReferenceSelection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    UpdateMessageLoadingStatus(e);
                    if (e.Finished)
                    {
                        ListeningFinished();
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Loading errors are reported as technical errors carrying the loader's exception.
        /// </summary>
        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    ManageException(ErrorType.Technical, e.Exception);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Detaches from the selector first, so repeated dialogs do not pile up handlers. The
        /// selection replaces the model. If it is not an HL7MessageValidationModel, the as-cast
        /// gives null and DisplayLogMessage does nothing.
        /// </summary>
        private void HL7ReferenceSelectorPresenter_Reference_Selected(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (sender is HL7ReferenceSelectorPresenter referenceSelectorPresenter)
                {
                    referenceSelectorPresenter.Reference_Selected -= new EventHandler<LogReferenceSelectionEventArgs>(HL7ReferenceSelectorPresenter_Reference_Selected);
                    referenceSelectorPresenter.Selection_Cancelled -= new EventHandler<EventArgs>(HL7ReferenceSelectorPresenter_Selection_Cancelled);
                }
                if (e != null && e.LogReferenceSelection != null)
                {
                    _view.HL7MessageValidation = e.LogReferenceSelection as HL7MessageValidationModel;
                    DisplayLogMessage();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Cancelling only detaches the handlers and leaves the current model untouched.
        /// </summary>
        private void HL7ReferenceSelectorPresenter_Selection_Cancelled(object sender, EventArgs e)
        {
            try
            {
                if (sender is HL7ReferenceSelectorPresenter referenceSelectorPresenter)
                {
                    referenceSelectorPresenter.Reference_Selected -= new EventHandler<LogReferenceSelectionEventArgs>(HL7ReferenceSelectorPresenter_Reference_Selected);
                    referenceSelectorPresenter.Selection_Cancelled -= new EventHandler<EventArgs>(HL7ReferenceSelectorPresenter_Selection_Cancelled);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// A finished save marks the list as unchanged.
        /// </summary>
        private void LogMessageListControlPresenter_SaveResult_Done(object sender, EventArgs e)
        {
            try
            {
                OnMessageListChangeStatus_Changed(isChanged: false);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Marks the text as edited without reparsing it, because reparsing waits for
        /// UpdateMessageList. The list is reported as changed and the validate button is enabled
        /// again.
        /// </summary>
        private void LogMessageListControlPresenter_Text_Changed(object sender, EventArgs e)
        {
            try
            {
                _isTextEdited = true;
                OnMessageListChangeStatus_Changed(isChanged: true);
                VerifyAvailableAction();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        private void LogMessageListControlPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowReferenceSelector();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Only drops that carry open entries replace the model's files and reload. The event is
        /// marked handled even when nothing was loaded.
        /// </summary>
        private void LogMessageListControlPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    _view.HL7MessageValidation.SetFileMessages(e.OpenEntries);
                    DisplayLogMessage();
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// The edit entry is offered only when low-memory mode is off. It carries the list's
        /// message selection so EditMessage can find the message and its page-relative index.
        /// </summary>
        private void LogMessageListControlPresenter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                if (!_view.HL7MessageValidation.LowMemoryUsageModeEnabled)
                {
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationControl_MenuEntry_EditMessage");
                    e.Actions.Add(new Almevan.Shared.MenuEntry
                    {
                        DisplayName = displayName,
                        GroupID = 2,
                        Value = e.MessageSelection,
                        EventHandler = new MenuEntryEventHandler(EditMessage)
                    });
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Forwards the list presenter's request unchanged, with its original sender.
        /// </summary>
        private void LogMessageListControlPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        /// <summary>
        /// Opens the editor on one message. MessageIndex is relative to the current page, so the
        /// page offset is added. With a page size of 50 on page 3 the offset is 100, and
        /// MessageIndex 7 becomes 107. A page outside 2..TotalPage gives offset 0. The editor's
        /// handlers are removed when it closes.
        /// </summary>
        private void EditMessage(MenuEntryEventArgs e)
        {
            try
            {
                if (e != null && e.MenuEntry.Value is MessageSelectionArgs)
                {
                    MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                    if (messageSelectionArgs.Message != null)
                    {
                        int pageOffset = ((_logMessageListControlPresenter.CurrentPage > 1 && _logMessageListControlPresenter.CurrentPage <= _logMessageListControlPresenter.TotalPage) ? (_logMessageListControlPresenter.GetPageSize() * (_logMessageListControlPresenter.CurrentPage - 1)) : 0);
                        _editingMessageIndex = pageOffset + messageSelectionArgs.MessageIndex;
                        // The parsed message is written back to HL7 text for the editor, along
                        // with the reference document id, or an empty id when there is none.
                        string message = HL7MessageWriter.WriteHL7Message(messageSelectionArgs.Message);
                        string hL7SpecificationId = (_view.HL7MessageValidation.ReferenceLibraryDocument != null) ? _view.HL7MessageValidation.ReferenceLibraryDocument.Id : string.Empty;
                        HL7MessageEditorModel model = new HL7MessageEditorModel(messageSelectionArgs.Message.Name, message, hL7SpecificationId, false);

                        var editorPresenter = _view.ShowHL7MessageEditor(model);
                        editorPresenter.HL7Message_DataChanged += new EventHandler<HL7MessageEditorEventArgs>(HL7MessageEditorPresenter_HL7Message_DataChanged);
                        editorPresenter.Closed += new EventHandler<EventArgs>(HL7MessageEditorPresenter_Closed);
                    }
                    else
                    {
                        // A selection with no parsed message shows an information box instead of
                        // opening the editor.
                        string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidationControl_CannotEditEmptyMessage");
                        string text = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationControl_CannotEditEmptyMessage");
                        _view.ShowInformation(new InformationMessage(title, text));
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Adds two entries for each summary row. The first is a profile definition built from the
        /// row's position, message code, trigger event and segment. The second is a details entry
        /// whose lambda captures the row, so it can filter the error grid to that row's error ids.
        /// </summary>
        private void MessageConformanceSummaryPresenter_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                if (e.DataBoundItem is MessageConformanceSummaryEntryModel errorSummary)
                {
                    e.Actions.Add(new Almevan.Shared.MenuEntry
                    {
                        Enabled = true,
                        GroupID = 2,
                        EventHandler = new MenuEntryEventHandler(ProfileDefinition),
                        Value = CreateMessageSelectionArgs(errorSummary),
                        DisplayName = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationControl_MenuEntry_ProfileDefinition"), errorSummary.Position)
                    });
                    
                    e.Actions.Add(new Almevan.Shared.MenuEntry
                    {
                        Enabled = true,
                        GroupID = 2,
                        EventHandler = new MenuEntryEventHandler((MenuEntryEventArgs arg) => { ViewErrorDetails(errorSummary); }), 
                        DisplayName = "View Details"
                    });
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Replaces the message at _editingMessageIndex with one parsed from the editor's text and
        /// redisplays the whole list. The bounds check covers a list that has shrunk since editing
        /// began. Empty text, a failed parse or a null original leaves the list unchanged.
        /// </summary>
        private void HL7MessageEditorPresenter_HL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            try
            {
                if (e != null && !string.IsNullOrEmpty(e.Message) && _editingMessageIndex >= 0 && _view.HL7MessageValidation.Messages != null && _view.HL7MessageValidation.Messages.Count > _editingMessageIndex)
                {
                    Almevan.Shared.HL7.Message.Message originalMessage = _view.HL7MessageValidation.Messages[_editingMessageIndex];
                    Almevan.Shared.HL7.Message.Message editedMessage = Almevan.Shared.HL7.Message.Message.CreateMessageFromString(e.Message);
                    if (editedMessage != null && originalMessage != null)
                    {
                        _view.HL7MessageValidation.Messages[_editingMessageIndex] = editedMessage;
                        if (_logMessageListControlPresenter != null)
                        {
                            LibraryDocument referenceLibraryDocument = _view.HL7MessageValidation.ReferenceLibraryDocument;
                            SpecificationDefinition referenceSpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition;
                            List<StringPartType> fieldPartTypeToDisplay = new List<StringPartType>
                            {
                                StringPartType.Field,
                                StringPartType.Component,
                                StringPartType.SubComponent
                            };
                            // This uses the existing Segments keys. Unlike UpdateMessageList, this
                            // path does not rebuild Segments.
                            LogMessageListModel model = new LogMessageListModel(referenceLibraryDocument, referenceSpecificationDefinition, _view.HL7MessageValidation.Messages, new HashSet<string>(_view.HL7MessageValidation.Segments.Keys), new List<List<object>>(), fieldPartTypeToDisplay, canVerifyDocumentTableValue: true, _view.HL7MessageValidation.IsEmptySource);
                            _logMessageListControlPresenter.DisplayData(model);
                            OnMessageListChangeStatus_Changed(isChanged: true);
                            // Passing null to SetSelection clears the view's selected error.
                            SetSelection(null);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Detaches from the closed editor, so a later edit session does not receive its events.
        /// </summary>
        private void HL7MessageEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                HL7MessageEditorPresenter presenter = sender as HL7MessageEditorPresenter;
                if (presenter != null)
                {
                    presenter.HL7Message_DataChanged -= HL7MessageEditorPresenter_HL7Message_DataChanged;
                    presenter.Closed -= HL7MessageEditorPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Chooses the reference profile in order of priority. First comes the context's remembered
        /// id when UseReferenceSpecification is on, then the profile the user picks in
        /// BrowseProfiles, then the adapter's default specification id, and last the first
        /// Specification document in the library. If none is found, LoadReferenceDocument(null)
        /// clears the model's reference.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                _view.ShowLoadingIcon();
                Almevan.Shared.Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
                _view.HideLoadingIcon();
                LibraryDocument specificationDocument = null;

                if (Context.Instance.UseReferenceSpecification && !string.IsNullOrEmpty(Context.Instance.ReferenceSpecificationId))
                {
                    specificationDocument = library.GetDocumentById(Context.Instance.ReferenceSpecificationId);
                    if (specificationDocument == null)
                    {
                        // A remembered id that is no longer in the library is cleared from the
                        // context, so it is not looked up again, and a warning is shown.
                        Context.Instance.UseReferenceSpecification = false;
                        Context.Instance.ReferenceSpecificationId = string.Empty;
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidationDefaultProfileNotExists");
                        string text = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationDefaultProfileNotExists");
                        _view.ShowWarning(new WarningMessage(title, text));
                    }
                }
                if (specificationDocument == null)
                {
                    specificationDocument = BrowseProfiles();
                    if (specificationDocument == null)
                    {
                        specificationDocument = library.GetDocumentById(Almevan.ServerAdapter.HL7.Adapter.DefaultSpecificationId);
                        if (specificationDocument == null)
                        {
                            specificationDocument = library.GetAllLibraryDocuments().FirstOrDefault((LibraryDocument entry) => entry.Type == DocumentPackageType.Specification);
                        }
                        // The warning shows only when a fallback profile was actually found. A
                        // profile picked in the dialog gives no warning.
                        if (specificationDocument != null)
                        {
                            string defaultTitle = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidationDefaultProfileLoaded");
                            string defaultText = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationDefaultProfileLoaded");
                            _view.ShowWarning(new WarningMessage(defaultTitle, defaultText));
                        }
                    }
                }

                LoadReferenceDocument(specificationDocument);
            }
            catch (GenericException exception)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Functional, exception.Title, exception.Message, null));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Removing each handler before adding it keeps exactly one subscription when this runs
        /// several times on the same model. Removing a handler that was never added does nothing.
        /// </summary>
        private void DisplayLogMessage()
        {
            try
            {
                if (_view.HL7MessageValidation != null)
                {
                    _view.HL7MessageValidation.Loading_Progress -= new EventHandler<LoadingProgressEventArgs>(LogReferenceSelection_Loading_Progress);
                    _view.HL7MessageValidation.Loading_Error -= new EventHandler<LoadingErrorEventArgs>(LogReferenceSelection_Loading_Error);
                    _view.HL7MessageValidation.Loading_Progress += new EventHandler<LoadingProgressEventArgs>(LogReferenceSelection_Loading_Progress);
                    _view.HL7MessageValidation.Loading_Error += new EventHandler<LoadingErrorEventArgs>(LogReferenceSelection_Loading_Error);
                    _view.HL7MessageValidation.StartLoading();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Reparses the displayed text into messages and merges them into the model, then rebuilds
        /// the segment-name index and redisplays the list. When ShowAllEnabled is false, the parsed
        /// messages replace the whole list. When it is true, they replace only the current page's
        /// slice of Messages.
        /// </summary>
        private void UpdateMessageList()
        {
            try
            {
                if (_logMessageListControlPresenter != null && _view.HL7MessageValidation != null)
                {
                    _view.ShowLoadingIcon();
                    List<Almevan.Shared.HL7.Message.Message> messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(_logMessageListControlPresenter.GetDisplayedText());
                    if (messages != null)
                    {
                        if (!_logMessageListControlPresenter.ShowAllEnabled)
                        {
                            _view.HL7MessageValidation.Messages = messages;
                            _view.HL7MessageValidation.TotalMessageQuantity = messages.Count;
                        }
                        else
                        {
                            // For example, with 250 messages, a page size of 100 and page 3, the
                            // offset is 200. Since 250 is not greater than 300, count is 250 − 200
                            // = 50. Those 50 are removed and the parsed messages are inserted at
                            // 200.
                            int pageOffset = ((_logMessageListControlPresenter.CurrentPage > 1 && _logMessageListControlPresenter.CurrentPage <= _logMessageListControlPresenter.TotalPage) ? (_logMessageListControlPresenter.GetPageSize() * (_logMessageListControlPresenter.CurrentPage - 1)) : 0);
                            int count = ((_view.HL7MessageValidation.TotalMessageQuantity > pageOffset + _logMessageListControlPresenter.GetPageSize()) ? _logMessageListControlPresenter.GetPageSize() : (_view.HL7MessageValidation.TotalMessageQuantity - pageOffset));

                            _view.HL7MessageValidation.Messages.RemoveRange(pageOffset, count);
                            _view.HL7MessageValidation.Messages.InsertRange(pageOffset, messages);
                            // The total is recomputed from the list, so it reflects messages added
                            // or removed on the edited page.
                            _view.HL7MessageValidation.TotalMessageQuantity = _view.HL7MessageValidation.Messages.Count;
                        }
                    }
                    // The icon is hidden even when parsing returned null, and the rest then works
                    // on the existing Messages.
                    _view.HideLoadingIcon();
                    // Rebuilt as the set of distinct segment names across all messages. The lists
                    // stay empty, and only the keys feed the list model.
                    _view.HL7MessageValidation.Segments = new Dictionary<string, List<MessageSegmentPair>>();
                    if (_view.HL7MessageValidation.Messages != null)
                    {
                        foreach (Almevan.Shared.HL7.Message.Message message in _view.HL7MessageValidation.Messages)
                        {
                            // Messages without parsed segments add no names.
                            if (message.Segments == null)
                            {
                                continue;
                            }
                            foreach (Segment segment in message.Segments)
                            {
                                if (!_view.HL7MessageValidation.Segments.ContainsKey(segment.Name))
                                {
                                    _view.HL7MessageValidation.Segments.Add(segment.Name, new List<MessageSegmentPair>());
                                }
                            }
                        }
                    }
                    LibraryDocument referenceLibraryDocument = _view.HL7MessageValidation.ReferenceLibraryDocument;
                    SpecificationDefinition referenceSpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition;
                    List<StringPartType> fieldPartTypeToDisplay = new List<StringPartType>
                    {
                        StringPartType.Field,
                        StringPartType.Component,
                        StringPartType.SubComponent
                    };

                    if (_view.HL7MessageValidation.Messages != null && _view.HL7MessageValidation.Segments != null)
                    {
                        LogMessageListModel model = new LogMessageListModel(referenceLibraryDocument, referenceSpecificationDefinition, _view.HL7MessageValidation.Messages, new HashSet<string>(_view.HL7MessageValidation.Segments.Keys), new List<List<object>>(), fieldPartTypeToDisplay, canVerifyDocumentTableValue: true, _view.HL7MessageValidation.IsEmptySource);
                        _logMessageListControlPresenter.DisplayData(model);
                    }
                    // The flag is cleared even when parsing produced nothing, so the next
                    // validation does not reparse the same text.
                    _isTextEdited = false;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        #endregion

        #region Thread

        /// <summary>
        /// Runs on the validating thread. The selected error is captured first so it can be
        /// selected again once the grid holds the new errors. Messages are validated in order into
        /// one shared list. The loop exits early on a stop request or, in Partial mode, once the
        /// list reaches NUMBER_OF_VALIDATION_TO_DISPLAY.
        /// </summary>
        private void Validate()
        {
            try
            {
                Almevan.Shared.HL7.HL7MessageValidationError selectedValidationError = _view.SelectedValidationError;
                string messageProgress = ResourceUtil.GetResource(_resourceManager, "msgValidatingHL7MessageLog");

                // Without messages or a definition, nothing runs: no progress bar appears and the
                // error grid keeps its old contents.
                if (_view.HL7MessageValidation != null && _view.HL7MessageValidation.Messages != null && _view.HL7MessageValidation.ReferenceSpecificationDefinition != null)
                {
                    List<HL7MessageValidationErrorEventArgs> validationErrors = new List<HL7MessageValidationErrorEventArgs>();
                    HL7MessageValidatorOptions options = Context.Instance.HL7MessageValidatorOptions;
                    // Counts only messages actually validated, which is fewer than Messages.Count
                    // after an early exit. The summary presenter receives this count.
                    int validatedMessageCount = 0;
                    for (int i = 0; i < _view.HL7MessageValidation.Messages.Count; i++)
                    {
                        if (ValidatingStopThread || (_view.ShowType == ShowType.Partial && validationErrors.Count >= NUMBER_OF_VALIDATION_TO_DISPLAY))
                        {
                            break;
                        }
                        // Called before message i is validated, so the bar shows position i+1 of
                        // the total.
                        ManagingValidatingProgressBar(messageProgress, i, _view.HL7MessageValidation.Messages.Count);
                        // Errors from all messages build up in validationErrors, which is the list
                        // the Partial cap checks on the next pass.
                        HL7MessageValidator.ValidateMessage(_view.HL7MessageValidation.Messages[i], _view.HL7MessageValidation.ReferenceSpecificationDefinition, null, options, validationErrors);
                        validatedMessageCount++;
                    }

                    ResetValidationErrors(validationErrors, validatedMessageCount);
                    // An index equal to the total hides the progress bar, even when the loop
                    // exited early.
                    ManagingValidatingProgressBar(messageProgress, _view.HL7MessageValidation.Messages.Count, _view.HL7MessageValidation.Messages.Count);
                    VerifyAvailableAction();

                    // A previous selection is restored by matching its message and location,
                    // because the errors were renumbered.
                    if (selectedValidationError != null)
                    {
                        SetSelection(selectedValidationError);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Shows the library open dialog filtered to specifications, with a custom property whose
        /// initial Value is the inverse of UseReferenceSpecification. A library entry is used as
        /// is, while a local file is turned into a library document through CreateLibraryDocument,
        /// and its definition output is discarded. Returns null when nothing is chosen.
        /// </summary>
        private LibraryDocument BrowseProfiles()
        {
            LibraryDocument libraryDocument = null;
            string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageValidationSelectProfile");
            string displayName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageValidationUseAsReferenceProfile");
            OpenSaveLibraryItemModel model = new OpenSaveLibraryItemModel
            {
                Title = title,
                Filter = DocumentPackageType.Specification,
                OpenType = OpenDialogType.Open,
                CustomProperty1 = new CustomProperty
                {
                    DisplayName = displayName,
                    Value = !Context.Instance.UseReferenceSpecification
                }
            };
            OpenDialogResult openDialogResult = _view.ShowLibraryOpenDialog(model);
            if (openDialogResult != null && openDialogResult.OpenEntry != null)
            {
                if (openDialogResult.OpenEntry.UseLibrary)
                {
                    libraryDocument = openDialogResult.OpenEntry.LibraryFile.LibraryDocument;
                }
                else
                {
                    Almevan.Shared.Library library = Almevan.ServerAdapter.Adapter.Instance.ReuseOrGetLibrary();
                    Almevan.Shared.HL7.Specification.SpecificationDefinition unused;
                    libraryDocument = DocumentLibraryHL7Util.CreateLibraryDocument(library, openDialogResult.OpenEntry.LocalFile, out unused);
                }
                // If CustomProperty1.Value is true after the dialog and a document was obtained,
                // that document becomes the remembered reference in Context.
                if (libraryDocument != null && model.CustomProperty1.Value)
                {
                    Context.Instance.UseReferenceSpecification = true;
                    Context.Instance.ReferenceSpecificationId = libraryDocument.Id;
                }
            }
            return libraryDocument;
        }

        /// <summary>
        /// Filters the error grid to the ids of one summary row's errors. The loading icon is
        /// hidden in finally, so it clears even when the filter throws.
        /// </summary>
        private void ViewErrorDetails(MessageConformanceSummaryEntryModel errorSummary)
        {
            try
            {
                _view.ShowLoadingIcon();
                
                List<int> idsToFilter = errorSummary.Errors.Select(x => x.Id).ToList();
                _view.FilterErrorDetails(idsToFilter);
                
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
            
        }

        /// <summary>
        /// Builds a selection from a summary row. The field comes from the row's position. The
        /// message definition is looked up by code and trigger joined with an underscore, so code
        /// ADT with trigger A01 gives ADT_A01. The segment definition comes from the row's segment
        /// name.
        /// </summary>
        private MessageSelectionArgs CreateMessageSelectionArgs(MessageConformanceSummaryEntryModel errorSummary)
        {
            return new MessageSelectionArgs(HL7Field.CreateFieldFromPosition(errorSummary.Position))
            {
                SpecificationDocument = _view.HL7MessageValidation.ReferenceLibraryDocument,
                SpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition,
                MessageDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition.GetMessage(errorSummary.MessageCode + "_" + errorSummary.TriggerEvent),
                SegmentDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition.GetSegment(errorSummary.Segment)
            };
        }

        #endregion

        #region SendMessageToUI

        /// <summary>
        /// When called off the view's thread, it re-invokes itself through InvokeMethod and
        /// returns, so the body only runs on the view's thread. The other SendMessageToUI methods
        /// follow the same pattern.
        /// </summary>
        private void ShowError(ErrorMessage errorMessage)
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateShowError(ShowError), new object[1] { errorMessage });
                return;
            }
            try
            {
                _view.ShowError(errorMessage);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Runs on the view's thread after loading finishes or after DisplayData(model). It reports
        /// the load as complete, rebuilds the segment names, updates the message count, displays
        /// the list, marks it changed and starts validation. Validation starts only when Messages
        /// is not null.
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
                // Index and total are both TotalMessageQuantity with finished set, so
                // UpdateMessageLoadingStatus takes its last branch, updates the bar to full and
                // hides it.
                UpdateMessageLoadingStatus(new LoadingProgressEventArgs(_view.HL7MessageValidation.TotalMessageQuantity, _view.HL7MessageValidation.TotalMessageQuantity, finished: true));

                LibraryDocument referenceLibraryDocument = _view.HL7MessageValidation.ReferenceLibraryDocument;
                SpecificationDefinition referenceSpecificationDefinition = _view.HL7MessageValidation.ReferenceSpecificationDefinition;
                List<StringPartType> fieldPartTypeToDisplay = new List<StringPartType> { StringPartType.Field, StringPartType.Component, StringPartType.SubComponent };
                _view.HL7MessageValidation.Segments = new Dictionary<string, List<MessageSegmentPair>>();
                if (_view.HL7MessageValidation != null && _view.HL7MessageValidation.Messages != null)
                {
                    foreach (Almevan.Shared.HL7.Message.Message message in _view.HL7MessageValidation.Messages)
                    {
                        if (message.Segments == null)
                        {
                            continue;
                        }
                        foreach (Segment segment in message.Segments)
                        {
                            if (!_view.HL7MessageValidation.Segments.ContainsKey(segment.Name))
                            {
                                _view.HL7MessageValidation.Segments.Add(segment.Name, new List<MessageSegmentPair>());
                            }
                        }
                    }
                }
                _view.UpdateSelectedMessageNumber(_view.HL7MessageValidation.TotalMessageQuantity);
                if (_view.HL7MessageValidation.Messages != null && _view.HL7MessageValidation.Segments != null)
                {
                    LogMessageListModel model = new LogMessageListModel(referenceLibraryDocument, referenceSpecificationDefinition, _view.HL7MessageValidation.Messages, new HashSet<string>(_view.HL7MessageValidation.Segments.Keys), new List<List<object>>(), fieldPartTypeToDisplay, canVerifyDocumentTableValue: true, _view.HL7MessageValidation.IsEmptySource);
                    _logMessageListControlPresenter.DisplayData(model);
                    OnMessageListChangeStatus_Changed(isChanged: true);
                    StartValidating();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Maps an index to a progress state. Index 0 with a positive total opens the bar at 1 of
        /// total. An index below the total updates it to index+1. An index equal to the total hides
        /// it. With a total of 0, index 0 matches only the hide branch.
        /// </summary>
        private void ManagingValidatingProgressBar(string messageProgress, int index, int total)
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegatemanagingValidatingProgressBar(ManagingValidatingProgressBar), new object[] { messageProgress, index, total });
                return;
            }
            try
            {
                if (index == 0 && total > 0)
                {
                    ((IBaseView)_view).ShowProgressIcon(string.Format(messageProgress, 1, total), total, true);
                }
                else if (index < total)
                {
                    _view.UpdateProgressIcon(string.Format(messageProgress, index + 1, total), index, total);
                }
                else if (index == total)
                {
                    _view.HideProgressIcon();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        /// <summary>
        /// Only enables the validate button again, after moving to the view's thread. It is called
        /// after text edits and at the end of each validation.
        /// </summary>
        private void VerifyAvailableAction()
        {
            try
            {

                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateVerifyShowAllDisplay(VerifyAvailableAction));
                    return;
                }

                _view.EnableValidateButton = true;
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
        }

        /// <summary>
        /// Looks in the freshly reset error list for an error on the same MessageObject (compared
        /// with ==) with an equal Location, and selects it. A null error or no match clears the
        /// selection. Ids cannot be used for matching because ResetValidationErrors renumbers from
        /// 1 on every run.
        /// </summary>
        private void SetSelection(HL7MessageValidationError error)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetSelection(SetSelection), new object[1] { error });
                }
                else
                {
                    Almevan.Shared.HL7.HL7MessageValidationError validationError = null;
                    if (error != null)
                    {
                        validationError = _view.HL7MessageValidation.ValidationErrors.FirstOrDefault((Almevan.Shared.HL7.HL7MessageValidationError entry) => error.ValidationError != null && entry.ValidationError.MessageObject == error.ValidationError.MessageObject && (entry.ValidationError.Location != null && entry.ValidationError.Location.Equals(error.ValidationError.Location)));
                    }
                    _view.SetSelection(validationError);
                }
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
        }

        /// <summary>
        /// A TotalElement of int.MaxValue is shown as the unknown-number text instead of a count.
        /// Index 1 or below while unfinished opens the bar, a lower index updates it, and anything
        /// else updates it and then hides it. The final check hides it again when finished or when
        /// the index equals the total.
        /// </summary>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), new object[1] { progress });
                }
                else if (progress != null)
                {
                    string unknownNumber = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                    string text = string.Format(ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, (progress.TotalElement < int.MaxValue) ? progress.TotalElement.ToString() : unknownNumber);
                    // For example, a one-message load at index 1 opens the bar, and the final
                    // check then hides it at once, because the index equals the total.
                    if (progress.IndexCurrentElement <= 1 && !progress.Finished)
                    {
                        ((IBaseView)_view).ShowProgressIcon(text, progress.TotalElement, true);
                    }
                    else if (progress.IndexCurrentElement < progress.TotalElement)
                    {
                        _view.UpdateProgressIcon(text, progress.IndexCurrentElement, progress.TotalElement);
                    }
                    else
                    {
                        _view.UpdateProgressIcon(text, progress.IndexCurrentElement, progress.TotalElement);
                        _view.HideProgressIcon();
                    }
                    if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                    {
                        _view.HideProgressIcon();
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
        }

        /// <summary>
        /// Wraps each raw error in HL7MessageValidationError with ids 1, 2, 3 and so on, in list
        /// order. A null list gives an empty one. In Partial mode only the first
        /// NUMBER_OF_VALIDATION_TO_DISPLAY are kept. The same trimmed list goes to the summary
        /// presenter and replaces the model's ValidationErrors.
        /// </summary>
        private void ResetValidationErrors(List<HL7MessageValidationErrorEventArgs> validationErrors, int validatedMessageCount)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateResetValidationErrors(ResetValidationErrors), new object[2] { validationErrors, validatedMessageCount });
                }
                else
                {
                    int id = 1;
                    // The lambda captures id and increments it as ToList enumerates, so numbering
                    // starts again at 1 on each reset and follows the order of validationErrors.
                    List<Almevan.Shared.HL7.HL7MessageValidationError> errors = validationErrors?.Select((HL7MessageValidationErrorEventArgs entry) => new Almevan.Shared.HL7.HL7MessageValidationError(id++, entry))?.ToList() ?? new List<Almevan.Shared.HL7.HL7MessageValidationError>();
                    if (_view.ShowType == ShowType.Partial)
                    {
                        errors = errors.Take(NUMBER_OF_VALIDATION_TO_DISPLAY).ToList();
                    }

                    _messageConformanceSummaryPresenter.DisplayData(errors, validatedMessageCount);

                    _view.HL7MessageValidation.ValidationErrors.ResetList(errors);
                    // The warning count shown is the size after trimming, so in Partial mode it is
                    // at most NUMBER_OF_VALIDATION_TO_DISPLAY.
                    _view.DisplayedWarningNumber = errors.Count();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Technical, exception);
            }
        }

        #endregion
    }
}
