/*
 * Runs a screen that generates test messages from a set of rules and a list of template messages,
 * and previews the result. RegisterView links the view to three child presenters: a rules panel, a
 * template list and a generated-message list. UnregisterView removes those links again. Templates
 * can come from an open dialog, a recent file, drag-drop, a paste, a message editor or a message
 * picker. Each of these paths ends in LoadMessageTemplateFiles, which shows the messages and calls
 * ViewExample to build a one-message preview. A full run first asks for split options, then
 * generates on a new thread and writes the output to files. RegisterView must run before
 * DisplayData or any handler, because they all use the view and the child presenters that it
 * stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    using Message = Almevan.Shared.HL7.Message.Message;

    public class MessageGeneratorControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Process.Start opens this address when Online Help is clicked. The shell's default
        /// handler for the address decides what opens.
        /// </summary>
        private const string ONLINE_HELP_URL = "https://support.example/technical-support/";

        #endregion

        #region Private Members

        /// <summary>
        /// Set only when the base registration reports IsViewRegistered. Every handler below reads
        /// it without a null check.
        /// </summary>
        private IMessageGeneratorControlView _view;

        /// <summary>
        /// Source of every localized title, label and menu text, read through
        /// ResourceUtil.GetResource.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// The view creates this presenter in RegisterView. When its
        /// GetEnabledMessageGeneratorRules returns null, both the preview and the full generation
        /// stop without doing anything.
        /// </summary>
        private MessageGeneratorRulesControlPresenter _messageGeneratorRulesPresenter;

        /// <summary>
        /// The text this list displays is the template source: GetMessagesTemplate parses it again
        /// each time messages are generated.
        /// </summary>
        private LogMessageListControlPresenter _messageTemplatePresenter;

        /// <summary>
        /// Shows the preview output of ViewExample, with the generated objects highlighted and
        /// editing turned off.
        /// </summary>
        private LogMessageListControlPresenter _generatedMessagePresenter;

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers with the base presenter first, and subscribes to events only if the base
        /// reports the view as registered. If it does not, every field stays null. The view creates
        /// the three child presenters here, so DisplayData and all handlers depend on this call.
        /// Exceptions are reported as user errors and are not rethrown.
        /// </summary>
        public void RegisterView(IMessageGeneratorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.New_Clicked += View_New_Clicked;
                    _view.OpenRules_Clicked += View_OpenRules_Clicked;
                    _view.OpenTemplate_Clicked += View_OpenTemplate_Clicked;
                    _view.SaveRules_Clicked += View_SaveRules_Clicked;
                    _view.GenerateMessages_Clicked += View_GenerateMessages_Clicked;
                    _view.RecentRules_Needed += View_RecentRules_Needed;
                    _view.RecentRule_Clicked += View_RecentRule_Clicked;
                    _view.RecentTemplate_Needed += View_RecentTemplate_Needed;
                    _view.RecentTemplate_Clicked += View_RecentTemplate_Clicked;
                    _view.Options_Clicked += View_Options_Clicked;
                    _view.OnlineHelp_Clicked += View_OnlineHelp_Clicked;
                    _view.SendFeedback_Clicked += View_SendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
                    _view.About_Clicked += View_About_Clicked;
                    _view.ViewExample_Clicked += View_ViewExample_Clicked;

                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;

                    // Each child presenter comes from the view. Subscribing to its events lets
                    // this presenter pass menu requests, pastes, drops and edits between the three
                    // panels.
                    _messageGeneratorRulesPresenter = _view.ShowMessageGeneratorRulesControl();
                    _messageGeneratorRulesPresenter.SetReferenceProfile_Clicked += MessageGeneratorRulesPresenter_SetReferenceProfileClicked;
                    _messageGeneratorRulesPresenter.Generator_AddedOrRemoved += MessageGeneratorRulesPresenter_Generator_AddedOrRemoved;

                    _messageTemplatePresenter = _view.ShowMessageTemplateControl();
                    _messageTemplatePresenter.Actions_Needed += MessageTemplatePresenter_ActionsNeeded;
                    _messageTemplatePresenter.Content_Pasted += MessageTemplatePresenter_ContentPasted;
                    _messageTemplatePresenter.LoadMessage_Clicked += MessageTemplatePresenter_LoadMessageClicked;
                    _messageTemplatePresenter.Messages_DragDrop += MessageTemplatePresenter_MessagesDragDrop;
                    _messageTemplatePresenter.MessageDefinition_Actions_Needed += MessageTemplatePresenter_MessageDefinition_Actions_Needed;
                    _messageTemplatePresenter.ShowProfileDefinition_Clicked += MessageTemplatePresenter_ShowProfileDefinition_Clicked;

                    _generatedMessagePresenter = _view.ShowGeneratedMessageControl();
                    _generatedMessagePresenter.Actions_Needed += GeneratedMessagePresenter_Actions_Needed;
                    _generatedMessagePresenter.MessageDefinition_Actions_Needed += GeneratedMessagePresenter_MessageDefinition_Actions_Needed;
                    _generatedMessagePresenter.ShowProfileDefinition_Clicked += GeneratedMessagePresenter_ShowProfileDefinition_Clicked;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// Removes the subscriptions that RegisterView added. Each group has its own null check, so
        /// the method also works when registration never happened or stopped partway. Every
        /// exception is swallowed, so teardown never throws. The options, editor and message-picker
        /// presenters are not handled here; their handlers detach themselves.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.New_Clicked -= View_New_Clicked;
                    _view.OpenRules_Clicked -= View_OpenRules_Clicked;
                    _view.OpenTemplate_Clicked -= View_OpenTemplate_Clicked;
                    _view.SaveRules_Clicked -= View_SaveRules_Clicked;
                    _view.GenerateMessages_Clicked -= View_GenerateMessages_Clicked;
                    _view.RecentRules_Needed -= View_RecentRules_Needed;
                    _view.RecentRule_Clicked -= View_RecentRule_Clicked;
                    _view.RecentTemplate_Needed -= View_RecentTemplate_Needed;
                    _view.RecentTemplate_Clicked -= View_RecentTemplate_Clicked;
                    _view.Options_Clicked -= View_Options_Clicked;
                    _view.OnlineHelp_Clicked -= View_OnlineHelp_Clicked;
                    _view.SendFeedback_Clicked -= View_SendFeedback_Clicked;
                    _view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
                    _view.About_Clicked -= View_About_Clicked;
                    _view.ViewExample_Clicked -= View_ViewExample_Clicked;

                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                }

                if (_messageTemplatePresenter != null)
                {
                    _messageTemplatePresenter.Actions_Needed -= MessageTemplatePresenter_ActionsNeeded;
                    _messageTemplatePresenter.Content_Pasted -= MessageTemplatePresenter_ContentPasted;
                    _messageTemplatePresenter.LoadMessage_Clicked -= MessageTemplatePresenter_LoadMessageClicked;
                    _messageTemplatePresenter.Messages_DragDrop -= MessageTemplatePresenter_MessagesDragDrop;
                    _messageTemplatePresenter.MessageDefinition_Actions_Needed -= MessageTemplatePresenter_MessageDefinition_Actions_Needed;
                    _messageTemplatePresenter.ShowProfileDefinition_Clicked -= MessageTemplatePresenter_ShowProfileDefinition_Clicked;
                }

                if (_generatedMessagePresenter != null)
                {
                    _generatedMessagePresenter.Actions_Needed -= GeneratedMessagePresenter_Actions_Needed;
                    _generatedMessagePresenter.MessageDefinition_Actions_Needed -= GeneratedMessagePresenter_MessageDefinition_Actions_Needed;
                    _generatedMessagePresenter.ShowProfileDefinition_Clicked -= GeneratedMessagePresenter_ShowProfileDefinition_Clicked;
                }

                if (_messageGeneratorRulesPresenter != null)
                {
                    _messageGeneratorRulesPresenter.SetReferenceProfile_Clicked -= MessageGeneratorRulesPresenter_SetReferenceProfileClicked;
                    _messageGeneratorRulesPresenter.Generator_AddedOrRemoved -= MessageGeneratorRulesPresenter_Generator_AddedOrRemoved;
                }
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// Builds a new model for the view, then either opens the rules file that was passed in or
        /// shows default rules. When the context turns the reference specification off, the
        /// document and the definition are both null. Messages are then shown and generated without
        /// a specification.
        /// </summary>
        public void DisplayData(OpenSaveEntry openSaveEntry)
        {
            try
            {
                // The library document and its definition are loaded separately. Both checks read
                // the same context flag, so the two values are either both loaded or both null.
                var referenceSpecificationDocument = Context.Instance.UseReferenceSpecification ? DocumentLibraryUtil.GetLibraryDocumentById(Context.Instance.ReferenceSpecificationId) : null;
                SpecificationDefinition referenceSpecificationDefinition = Context.Instance.UseReferenceSpecification ? SpecificationDefinitionUtil.LoadReferenceSpecificationDefinition() : null;

                // Five is the starting message count for a full run; the preview always uses 1.
                // The model must be set before the branch below, because GetDefaultRules reads
                // SpecificationDefinition from it.
                _view.MessageGenerator = new MessageGeneratorModel
                {
                    GenerationNumber = 5,
                    SpecificationDocument = referenceSpecificationDocument,
                    SpecificationDefinition = referenceSpecificationDefinition
                };

                // Load message generator rules if file is given.
                if (openSaveEntry != null && openSaveEntry.DocumentPackageType == DocumentPackageType.HL7MessageGeneratorRules)
                {
                    // Only an entry whose package type is generator rules is opened. A null entry,
                    // or one of any other type, falls back to the default rules.
                    _messageGeneratorRulesPresenter.OpenMessageGeneratorRules(openSaveEntry);
                }
                else
                {
                    _messageGeneratorRulesPresenter.DisplayData(GetDefaultRules());
                }
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
        }

        #endregion

        #region Private Methods - View Event Manager

        /// <summary>
        /// Asks whether to load default rules. Yes loads the defaults for the current HL7 version,
        /// No loads an empty rule set, and Cancel leaves everything unchanged. After either Yes or
        /// No, the template list is cleared as well.
        /// </summary>
        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                var confirmationTitle = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorControlLoadDefaultRules");
                var confirmationMessage = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorControlLoadDefaultRules");

                DialogResult result = _view.ShowQuestion(new QuestionMessage(confirmationTitle, confirmationMessage, MessageBoxButton.YesNoCancel));
                if (result == DialogResult.Cancel)
                {
                    return;
                }

                MessageGeneratorRules messageGeneratorRules = result == DialogResult.Yes ? GetDefaultRules() : new MessageGeneratorRules();

                _messageGeneratorRulesPresenter.DisplayData(messageGeneratorRules);
                // With no arguments the params array is empty. The read loop does nothing, the
                // template list shows zero messages, and the preview is built again.
                LoadMessageTemplateFiles();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_OpenRules_Clicked(object sender, EventArgs e)
        {
            try
            {
                _messageGeneratorRulesPresenter.OpenMessageGeneratorRules();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_OpenTemplate_Clicked(object sender, EventArgs e)
        {
            try
            {
                LoadMessageTemplate();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_SaveRules_Clicked(object sender, EventArgs e)
        {
            try
            {
                _messageGeneratorRulesPresenter.SaveMessageGeneratorRules();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_GenerateMessages_Clicked(object sender, EventArgs e)
        {
            try
            {
                GenerateMessages();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_RecentRules_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // In the workgroup edition the recent files are limited to the current library
                // path. Otherwise the path is null.
                var workgroupPath = ApplicationContext.Instance.IsWorkgroupEdition ? Adapter.Instance.CurrentLibraryPath : null;
                List<string> recentMessageGeneratorRules = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7MessageGeneratorRules, workgroupPath);

                e.RecentFiles.AddRange(recentMessageGeneratorRules);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_RecentRule_Clicked(object sender, ObjectEventArgs<string> e)
        {
            try
            {
                // The recent entry stores only a file name, so it is turned back into an
                // OpenSaveEntry before the rules presenter opens it.
                OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(e.Object);
                _messageGeneratorRulesPresenter.OpenMessageGeneratorRules(openEntry);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_RecentTemplate_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                var workgroupPath = ApplicationContext.Instance.IsWorkgroupEdition ? Adapter.Instance.CurrentLibraryPath : null;
                // Templates are recent files of the single-content message-set package type, the
                // same type that the open dialog in LoadMessageTemplate filters on.
                List<string> recentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.HL7MessageSetSingleContent, workgroupPath);

                e.RecentFiles.AddRange(recentFiles);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_RecentTemplate_Clicked(object sender, ObjectEventArgs<string> e)
        {
            try
            {
                OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(e.Object);
                // A recent template replaces the current template list and is not added to it,
                // because LoadMessageTemplateFiles shows a new model built only from the given
                // entries.
                LoadMessageTemplateFiles(openEntry);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_Options_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each click gets a new options presenter from the view. Its Options_Changed
                // handler removes itself after the first change it receives.
                MessageGeneratorOptionsControlPresenter presenter = _view.ShowMessageGeneratorOptions();
                presenter.Options_Changed += MessageGeneratorOptionsPresenter_Options_Changed;
                presenter.DisplayData();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_OnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                Process.Start(ONLINE_HELP_URL);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_SendFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowSendFeedback();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                CheckForUpdate(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_About_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowAboutBox();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_ViewExample_Clicked(object sender, EventArgs e)
        {
            try
            {
                ViewExample();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
        }

        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            // Passes the close of the hosting form on to listeners as this presenter's own Closed
            // event.
            OnClosed(e);
        }

        #endregion

        #region Private Methods - Messages Event Manager

        /// <summary>
        /// Builds the template list's context menu: open the editor, paste, and create a new
        /// template, each with its own GroupID. The rules presenter then adds its generator actions
        /// to the same list.
        /// </summary>
        private void MessageTemplatePresenter_ActionsNeeded(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                e.Actions.Add(new MenuEntry
                {
                    GroupID = 2,
                    EventHandler = ShowHL7MessageEditor,
                    DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorControl_MenuEntry_ShowHL7MessageEditor")
                });

                // Paste is enabled only while the clipboard holds text. Its Ctrl+V shortcut runs
                // the same path as the Content_Pasted handler.
                e.Actions.Add(new MenuEntry
                {
                    GroupID = 3,
                    EventHandler = Paste,
                    Enabled = Clipboard.ContainsText(),
                    ShortcutKeys = Keys.Control | Keys.V,
                    DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorControl_MenuEntry_Paste")
                });

                e.Actions.Add(new MenuEntry
                {
                    GroupID = 4,
                    EventHandler = GenerateNewTemplate,
                    DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorControl_MenuEntry_GenerateNewTemplate")
                });

                _messageGeneratorRulesPresenter.AddGeneratorsActions(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// A paste into the template list is taken over here. The clipboard text goes through the
        /// temporary-file path, and Handled is set only after loading succeeds. If loading throws,
        /// Handled stays false.
        /// </summary>
        private void MessageTemplatePresenter_ContentPasted(object sender, PasteContentOnMessageEventArgs e)
        {
            try
            {
                PasteMessageFromClipboard();
                e.Handled = true;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void MessageTemplatePresenter_LoadMessageClicked(object sender, EventArgs e)
        {
            try
            {
                LoadMessageTemplate();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void MessageTemplatePresenter_MessagesDragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                // A drop that carries no library entries is ignored. All dropped entries are
                // loaded together and replace the template list as one set.
                if (e.ContainsOpenEntry)
                {
                    LoadMessageTemplateFiles(e.OpenEntries.ToArray());
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void MessageTemplatePresenter_MessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Definition nodes in the template list get only the generator actions, without
                // the editor, paste and new-template entries.
                _messageGeneratorRulesPresenter.AddGeneratorsActions(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void MessageTemplatePresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(e);
        }

        private void GeneratedMessagePresenter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                var viewExample = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorControl_MenuEntry_ViewExample");

                // Always enabled, with F5 as its shortcut. It builds the preview again from the
                // current rules and template.
                e.Actions.Add(new MenuEntry
                {
                    DisplayName = viewExample,
                    GroupID = 4,
                    Enabled = true,
                    ShortcutKeys = Keys.F5,
                    EventHandler = ViewExample
                });

                _messageGeneratorRulesPresenter.AddGeneratorsActions(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void GeneratedMessagePresenter_MessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                _messageGeneratorRulesPresenter.AddGeneratorsActions(e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void GeneratedMessagePresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(e);
        }

        #endregion

        #region Private Methods - MessageGeneratorRulesControl Event Manager

        private void MessageGeneratorRulesPresenter_SetReferenceProfileClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the preview again each time a generator is added or removed, so the example
        /// always matches the current rules.
        /// </summary>
        private void MessageGeneratorRulesPresenter_Generator_AddedOrRemoved(object sender, EventArgs e)
        {
            try
            {
                ViewExample();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region Private Methods - Save Resules Event Manager

        /// <summary>
        /// Starts the full run after the user picks split options. The rules, the parsed template
        /// and the configuration are all captured on the calling thread before the worker starts.
        /// Unlike the preview, this configuration uses the model's GenerationNumber and the file
        /// encoding from the context.
        /// </summary>
        private void SaveResultsPresenter_SplittedResultsFileOptions_Selected(object sender, SplittedResultsFileEventArgs e)
        {
            try
            {
                MessageGeneratorRules messageGeneratorRules = _messageGeneratorRulesPresenter.GetEnabledMessageGeneratorRules();
                // Null means there are no enabled rules, so nothing is generated and no thread
                // starts.
                if (messageGeneratorRules == null)
                {
                    return;
                }

                List<Message> messagesTemplate = GetMessagesTemplate();

                var messageGeneratorConfiguration = new HL7MessageGeneratorConfiguration
                {
                    GenerationNumber = _view.MessageGenerator.GenerationNumber,
                    SpecificationDefinition = _view.MessageGenerator.SpecificationDefinition,
                    MessageGenerationOptions = Context.Instance.MessageGenerationOptions,
                    FileEncoding = Context.Instance.FileEncoding
                };

                // The thread is started and not joined. The worker reports progress and the end of
                // the run through the progress icon.
                new Thread(() => GenerateMessagesThread(messageGeneratorRules, messagesTemplate, messageGeneratorConfiguration, e.SplitResult)).Start();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region Private Methods - Options Event Manager

        /// <summary>
        /// Detaches from the options presenter and then reloads the reference specification,
        /// because the options may have changed it. The preview is then built again with the new
        /// definition.
        /// </summary>
        private void MessageGeneratorOptionsPresenter_Options_Changed(object sender, ObjectEventArgs<MessageGeneratorOptionsModel> e)
        {
            try
            {
                var presenter = sender as MessageGeneratorOptionsControlPresenter;
                if (presenter != null)
                {
                    presenter.Options_Changed -= MessageGeneratorOptionsPresenter_Options_Changed;
                }

                RefreshSpecificationDefinition();
                ViewExample();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region SelectMessagePresenter

        /// <summary>
        /// Adds the picked message after the current template messages. For example, two template
        /// messages plus one picked message give three messages. The whole list is then reloaded
        /// through a temporary file.
        /// </summary>
        private void SelectMessagePresenter_Message_Selected(object sender, SelectMessageEventArgs e)
        {
            try
            {
                var selectMessagePresenter = sender as SelectMessagePresenter;
                if (selectMessagePresenter != null)
                {
                    selectMessagePresenter.Message_Selected -= SelectMessagePresenter_Message_Selected;
                }

                List<Message> messages = GetMessagesTemplate();
                // GetMessagesTemplate returns a list newly parsed from the displayed text, so
                // adding to it changes only the template that is about to be reloaded.
                messages.Add(e.GeneratedMessage);

                LoadMessagesFromObject(messages);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region HL7MessageEditorPresenter

        private void HL7MessageEditorPresenter_HL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            try
            {
                // Every data change in the editor replaces the whole template list with the edited
                // text and builds the preview again.
                LoadMessagesFromString(e.Message);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// Detaches both handlers when the editor closes, so the closed editor no longer calls back
        /// into this presenter.
        /// </summary>
        private void HL7MessageEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                var presenter = sender as HL7MessageEditorPresenter;
                if (presenter != null)
                {
                    presenter.HL7Message_DataChanged -= HL7MessageEditorPresenter_HL7Message_DataChanged;
                    presenter.Closed -= HL7MessageEditorPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region Private Methods - HL7 Data Files Actions

        private void Paste(MenuEntryEventArgs e)
        {
            try
            {
                PasteMessageFromClipboard();
                e.Handled = true;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void ViewExample(MenuEntryEventArgs e)
        {
            try
            {
                ViewExample();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        private void GenerateNewTemplate(MenuEntryEventArgs e)
        {
            try
            {
                // Opens the message picker for the reference specification's id, or an empty
                // string when there is no specification. Message_Selected then adds the chosen
                // message to the template.
                _view.ShowSelectMessage(_view.MessageGenerator.SpecificationDocument != null ? _view.MessageGenerator.SpecificationDocument.Id : string.Empty).Message_Selected += SelectMessagePresenter_Message_Selected;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// Opens the editor seeded with the text the template list shows. The window title is a
        /// fixed English string, not a resource. Edits come back through HL7Message_DataChanged.
        /// </summary>
        private void ShowHL7MessageEditor(MenuEntryEventArgs e)
        {
            try
            {
                string messages = _messageTemplatePresenter.GetDisplayedText();
                string specificationId = _view.MessageGenerator.SpecificationDocument != null ? _view.MessageGenerator.SpecificationDocument.Id : string.Empty;
                var model = new HL7MessageEditorModel("Edit Messages Template", messages, specificationId, false);
                HL7MessageEditorPresenter presenter = _view.ShowHl7MessageEditor(model);
                presenter.HL7Message_DataChanged += HL7MessageEditorPresenter_HL7Message_DataChanged;
                presenter.Closed += HL7MessageEditorPresenter_Closed;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        #endregion

        #region Event Raisers

        protected void OnShowProfileDefinition_Clicked(LogMessageListSelectionEventArgs e)
        {
            // Raises the event only when there is at least one subscriber, because calling a null
            // delegate would throw.
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(this, e);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        /// <summary>
        /// Raised for profile-definition clicks in both the template list and the generated list,
        /// with the list's selection arguments passed on unchanged.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        public event EventHandler<EventArgs> Closed;

        #endregion

        private void PasteMessageFromClipboard()
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text.
            String content = Clipboard.GetText();
            LoadMessagesFromString(content);
        }

        private void LoadMessagesFromString(string messages)
        {
            // Writes the text to a temporary file, using the adapter's loaded specifications, then
            // loads that file like any other template file. A null entry leaves the template list
            // unchanged.
            OpenSaveEntry entry = HL7MessageWriter.SaveMessagesToTempFile(messages, Almevan.ServerAdapter.HL7.Adapter.Instance.Specifications);

            if (entry != null)
            {
                LoadMessageTemplateFiles(entry);
            }
        }

        private void LoadMessagesFromObject(List<Message> messages)
        {
            // Same path as LoadMessagesFromString, but the input is message objects, such as the
            // template plus a picked message.
            OpenSaveEntry entry = HL7MessageWriter.SaveMessagesToTempFile(messages, Almevan.ServerAdapter.HL7.Adapter.Instance.Specifications);

            if (entry != null)
            {
                LoadMessageTemplateFiles(entry);
            }
        }

        private void LoadMessageTemplate()
        {
            var title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGeneratorLoadMessageTemplate");
            // The dialog is limited to the library. A null result or a null OpenEntry means the
            // user cancelled, and nothing changes.
            var dialogResult = _view.ShowOpenDialog(title, DocumentPackageType.HL7MessageSetSingleContent, OpenDialogType.LibraryOnly);

            if (dialogResult?.OpenEntry != null)
            {
                LoadMessageTemplateFiles(dialogResult.OpenEntry);
            }
        }

        /// <summary>
        /// Reads every file in order and joins their messages. For example, files with 3 and 2
        /// messages give a template of 5 messages. The result replaces the template list and the
        /// preview is built again. The loading icon is hidden in finally, so a failed read does not
        /// leave it showing.
        /// </summary>
        private void LoadMessageTemplateFiles(params OpenSaveEntry[] files)
        {
            try
            {
                _view.ShowLoadingIcon();

                var messages = new List<Message>();

                foreach (var file in files)
                {
                    messages.AddRange(HL7MessageReader.LoadMessagesFromFile(file.LocalFullName, string.Empty, string.Empty, string.Empty, true, null));
                }

                // Templates have no highlighted elements and can be edited, so the text shown
                // there can change what GetMessagesTemplate parses.
                LogMessageListModel model = CreateMessageListModel(messages, null, true);
                _messageTemplatePresenter.DisplayData(model);
                ViewExample();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        /// <summary>
        /// Builds a list model from the current specification document and definition. The segments
        /// are computed from the messages themselves. The StringPartType list and the final false
        /// are passed unchanged for both lists.
        /// </summary>
        private LogMessageListModel CreateMessageListModel(List<Message> messages, List<List<object>> highlightedElements, bool messageEditionEnabled)
        {
            var segmentsInMessageList = HL7MessageReader.GetSegmentsInMessageList(messages);
            return new LogMessageListModel
            (
                _view.MessageGenerator.SpecificationDocument,
                _view.MessageGenerator.SpecificationDefinition,
                messages,
                segmentsInMessageList,
                highlightedElements,
                new List<StringPartType>
                {
                    StringPartType.Fatal,
                    StringPartType.Error,
                    StringPartType.Debug,
                    StringPartType.None
                },
                messageEditionEnabled,
                false
            );
        }

        /// <summary>
        /// Builds a one-message preview synchronously on the calling thread. The template is parsed
        /// again from the displayed text, the generator runs with GenerationNumber 1 and no file
        /// encoding, and the output goes to the generated list with highlights. If there are no
        /// enabled rules it returns inside try, so finally still calls HideLoadingIcon.
        /// </summary>
        private void ViewExample()
        {
            try
            {
                MessageGeneratorRules messageGeneratorRules = _messageGeneratorRulesPresenter.GetEnabledMessageGeneratorRules();
                if (messageGeneratorRules == null)
                {
                    return;
                }

                _view.ShowLoadingIcon();

                List<Message> messagesTemplate = GetMessagesTemplate();
                var messageGeneratorConfiguration = new HL7MessageGeneratorConfiguration
                {
                    GenerationNumber = 1,
                    SpecificationDefinition = _view.MessageGenerator.SpecificationDefinition,
                    MessageGenerationOptions = Context.Instance.MessageGenerationOptions
                };
                var generatedMessages = new List<Message>();
                var highlightedObjects = new List<List<object>>();
                var generator = new HL7MessageGenerator();
                // The callback may run more than once. Each call adds to both lists in the same
                // order, so entry i of highlightedObjects belongs to generated message i.
                var callback = new MessagesGeneratedCallback((generatedMessageResults) =>
                {
                    generatedMessages.AddRange(generatedMessageResults.Select(x => x.GeneratedMessage));
                    // GeneratedObjects is cast to List<object>. A different runtime type throws
                    // InvalidCastException, which the catch below reports as a user error.
                    highlightedObjects.AddRange(generatedMessageResults.Select(x => (List<object>)x.GeneratedObjects));
                });

                generator.GenerateMessages(messageGeneratorRules, messagesTemplate, messageGeneratorConfiguration, callback);

                LogMessageListModel model = CreateMessageListModel(generatedMessages, highlightedObjects, false);
                _generatedMessagePresenter.DisplayData(model);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        /// <summary>
        /// Only shows the save dialog, offering three split modes and a localized message-count
        /// label. Generation starts later, when the dialog raises
        /// SplittedResultsFileOptions_Selected.
        /// </summary>
        private void GenerateMessages()
        {
            try
            {
                var model = new SplittedResultsFileModel
                {
                    DisplayedOptions = new HashSet<SplitResultsOptions>
                    {
                        SplitResultsOptions.NoSplit,
                        SplitResultsOptions.MessageCount,
                        SplitResultsOptions.CustomizedSize
                    },
                    MessageCountLabel = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorSplitResultMessageCountLabel")
                };

                _view.ShowSaveResult(model).SplittedResultsFileOptions_Selected += SaveResultsPresenter_SplittedResultsFileOptions_Selected;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// Serializes one batch of messages to HL7 text and writes it as one entry. Errors are
        /// reported and not rethrown, so the generator's callback continues with the next batch.
        /// </summary>
        private void SaveMessages(List<Message> messages, IFileWriter fileWriter)
        {
            try
            {
                string hl7Messages = HL7MessageWriter.WriteHL7Message(messages, null);
                fileWriter.WriteEntry(hl7Messages);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
        }

        /// <summary>
        /// Parses the displayed template text with the delimiter regexes from the context. Preview
        /// and full generation therefore use exactly what the list shows, including edits made in
        /// the list.
        /// </summary>
        private List<Message> GetMessagesTemplate()
        {
            return Message.CreateMessagesFromString(_messageTemplatePresenter.GetDisplayedText(),
                Context.Instance.MessageBeginningDelimiterRegex, Context.Instance.MessageEndingDelimiterRegex, Context.Instance.SegmentEndingDelimiterRegex);
        }

        /// <summary>
        /// Runs on a worker thread. A cancel click sets Cancelled on this run's own generator. The
        /// handler is removed in finally, so later cancel clicks do not reach a finished run.
        /// Progress text is built with the resource format string from the current count and the
        /// total.
        /// </summary>
        private void GenerateMessagesThread(IMessageGeneratorRules messageGeneratorRules, IList<Message> templates, IHL7MessageGeneratorConfiguration configuration, SplittedResultsFileModel splitResult)
        {
            var messageGenerator = new HL7MessageGenerator();

            EventHandler<EventArgs> cancelClickedHandler = (sender, args) => messageGenerator.Cancelled = true;

            try
            {
                var message = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorProcessingMessagesTemplate");
                // The starting text shows count 1 of GenerationNumber before any batch is done.
                // For example, with 5 it shows 1 of 5, and the first callback also shows 1 of 5.
                ShowProgressIcon(string.Format(message, 1, configuration.GenerationNumber), configuration.GenerationNumber, true, true);

                ProgressUtil.Cancel_Clicked += cancelClickedHandler;

                // The writer is chosen from the split option, target name, custom size and message
                // count. The configured encoding name and "utf-8" are passed to
                // EncodingUtil.GetEncoding. The writer is disposed only after the library import
                // below, because the import reads its result files.
                using (IFileWriter fileWriter = FileWriterFactory.GetFileWriter(splitResult.SplitResultsOption, splitResult.FileName, splitResult.CustomizedSize, splitResult.MessageCount, EncodingUtil.GetEncoding(configuration.FileEncoding, "utf-8")))
                {
                    // The callback captures this counter and increases it once per batch. With
                    // GenerationNumber 5 the text then moves from 1 of 5 to 5 of 5.
                    int progress = 0;

                    var callback = new MessagesGeneratedCallback((generatedMessageResults) =>
                    {
                        SaveMessages(generatedMessageResults.Select(x => x.GeneratedMessage).ToList(), fileWriter);
                        UpdateProgressIcon(string.Format(message, ++progress, configuration.GenerationNumber), progress, configuration.GenerationNumber);
                    });

                    messageGenerator.GenerateMessages(messageGeneratorRules, templates, configuration, callback);

                    // Import result files in the library.

                    if (splitResult.FileName.UseLibrary && !messageGenerator.Cancelled)
                    {
                        // The result files are imported only when the target is the library and
                        // the run was not cancelled. The counter is reset so the progress shows
                        // files imported out of files produced. Cancelled is checked again before
                        // each file. A GenericException is reported with its own title; any other
                        // exception goes to the outer catch.
                        try
                        {
                            List<string> resultFiles = fileWriter.GetResultFiles();
                            message = ResourceUtil.GetResource(_resourceManager, "lblMessageGeneratorImportingFilesToDocumentLibrary");
                            progress = 0;

                            foreach (string resultFile in resultFiles)
                            {
                                if (messageGenerator.Cancelled)
                                {
                                    break;
                                }

                                UpdateProgressIcon(string.Format(message, ++progress, resultFiles.Count), progress, resultFiles.Count);

                                string fileName = Path.GetFileName(resultFile);
                                // Each file is imported under its own file name into the library
                                // folder the user chose, replacing any document already there.
                                DocumentLibraryUtil.Instance.ImportOrReplaceDocument(new OpenSaveEntry(new FileInfo(resultFile), new LibraryFileInfo(splitResult.FileName.LibraryFile.LibraryFolder, fileName)));
                            }
                        }
                        catch (GenericException exception)
                        {
                            ManageException(ErrorType.Generic, exception.Title, exception.Message, null);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.User, exception);
            }
            finally
            {
                // Runs on success, failure and cancel, so the cancel handler never outlives the
                // run and the progress icon is always hidden.
                ProgressUtil.Cancel_Clicked -= cancelClickedHandler;

                HideProgressIcon();
            }
        }

        private MessageGeneratorRules GetDefaultRules()
        {
            // Default rules use the HL7 version of the current definition, or null when no
            // reference specification is loaded.
            return MessageGeneratorRules.CreateDefaultMessageGeneratorRules(_view.MessageGenerator.SpecificationDefinition != null ? _view.MessageGenerator.SpecificationDefinition.HL7Version : null);
        }

        /// <summary>
        /// Reads the reference-specification settings from the context again, stores them in the
        /// model and passes them to all three child presenters. The rules panel, the template list
        /// and the generated list then all work against the same specification.
        /// </summary>
        private void RefreshSpecificationDefinition()
        {
            var referenceSpecificationDocument = Context.Instance.UseReferenceSpecification ? DocumentLibraryUtil.GetLibraryDocumentById(Context.Instance.ReferenceSpecificationId) : null;
            SpecificationDefinition referenceSpecificationDefinition = Context.Instance.UseReferenceSpecification ? SpecificationDefinitionUtil.LoadReferenceSpecificationDefinition() : null;

            _view.MessageGenerator.SpecificationDocument = referenceSpecificationDocument;
            _view.MessageGenerator.SpecificationDefinition = referenceSpecificationDefinition;

            _messageGeneratorRulesPresenter.RefreshSpecificationDefinition();
            _messageTemplatePresenter.UpdateSpecificationDefinition(referenceSpecificationDocument, referenceSpecificationDefinition);
            _generatedMessagePresenter.UpdateSpecificationDefinition(referenceSpecificationDocument, referenceSpecificationDefinition);
        }
    }
}
