/*
 * Drives the HL7 message editor screen: it binds to a view, takes the view's sub-presenters
 * (structure tree, message list, validation, data filter, data order) and reacts to their events.
 * Messages come from a LogReferenceSelectionModel that loads files or a database with progress
 * events; the finished event ends in RefreshMessageList, which filters, orders and pushes the
 * displayed messages to the list and then revalidates them. The displayed set lives in the view's
 * MessageEditor model either as full Message objects or, in low-memory mode, as message pointers,
 * and most handlers branch on which of the two is set. Edits from the content editor, inserted
 * segments or messages and typed text change LogReferenceSelection.Messages and trigger a forced
 * refresh. RegisterView must run before anything else; UnregisterView detaches what it and the
 * loads attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using MessageType = Almevan.Shared.DocumentPackageType;

namespace Almevan.Shared.HL7.UI.Presentation
{
    using Component = Almevan.Shared.HL7.Message.Component;
    using Message = Almevan.Shared.HL7.Message.Message;

    /// <summary>
    /// Most handlers and public entries catch their exceptions and hand them to ManageException
    /// from PresenterBase, so a failure in one handler does not propagate into the view's event
    /// dispatch.
    /// </summary>
    public class MessageEditorControlPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised with the selection when the user asks for a profile definition, either from a
        /// menu built here or forwarded from the message list.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        /// <summary>
        /// Forwards requests from a de-identification process started by View_DeIdentify_Clicked.
        /// </summary>
        public event EventHandler<DeIdentificationEditorNeededEventArgs> DeIdentificationEditor_Needed;

        /// <summary>
        /// Raised after the view's parent form has closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Attributes

        /// <summary>
        /// Number of displayed messages above which a change of the data filters, with auto-apply
        /// on, asks once whether to switch to manual refresh; 10001 messages ask, 10000 do not.
        /// </summary>
        private const int MANUAL_REFRESH_MSG_COUNT = 10000;

        private IMessageEditorControlView _view;

        private ResourceManager _resourceManager;

        /// <summary>
        /// The five sub-presenters come from the view in RegisterView and most handlers use them
        /// without null checks, so they must exist before the view raises events.
        /// </summary>
        private MessageStructureControlPresenter _messageStructurePresenter;

        private LogMessageListControlPresenter _messageListPresenter;

        private MessageValidationControlPresenter _messageValidationPresenter;

        private DataFilterControlPresenter _dataFilterPresenter;

        private DataOrderControlPresenter _dataOrderPresenter;

        /// <summary>
        /// Set once the switch question has been asked, and also by any change of the active data
        /// orders without asking; after either, the question is not asked again for this presenter.
        /// </summary>
        private bool _alreadyAskedSwitchToManualRefresh = false;

        /// <summary>
        /// Absolute index in LogReferenceSelection.Messages where the message chosen in the
        /// select-message dialog goes; set by InsertMessageBefore or InsertMessageAfter just before
        /// the dialog opens, read when the dialog reports a message.
        /// </summary>
        private int _insertMessageIndex;

        #endregion

        #region Public methods

        public void RegisterView(IMessageEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration runs first; only when it reports the view as registered
                // are the fields set and the handlers attached, so a refused view leaves this
                // presenter inert.
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Event subscription.
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;
                    _view.RecentFiles_Needed += View_RecentFiles_Needed;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.New_Clicked += View_New_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.Save_Clicked += View_Save_Clicked;
                    _view.SaveAs_Clicked += View_SaveAs_Clicked;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.Options_Clicked += View_Options_Clicked;
                    _view.DeIdentify_Clicked += View_DeIdentify_Clicked;
                    _view.ApplyChanges_Clicked += View_ApplyChanges_Clicked;
                    _view.BrowseProfile_Clicked += View_BrowseProfile_Clicked;
                    _view.BasicAdvancedMode_SelectionChanged += View_BasicAdvancedMode_SelectionChanged;

                    // Sub-presenter initialization & event subscription.
                    _messageStructurePresenter = _view.ShowMessageStructure();
                    // Handlers are attached right after each sub-presenter is obtained;
                    // UnregisterView removes the same set from each.
                    _messageStructurePresenter.Element_SelectionChanged += MessageStructurePresenter_Element_SelectionChanged;
                    _messageStructurePresenter.Element_DoubleClicked += MessageStructurePresenter_Element_DoubleClicked;
                    _messageStructurePresenter.Actions_Needed += MessageStructurePresenter_Actions_Needed;

                    _messageListPresenter = _view.ShowMessageList();
                    _messageListPresenter.LoadMessage_Clicked += MessageListPresenter_LoadMessage_Clicked;
                    _messageListPresenter.Text_Changed += MessageListPresenter_Text_Changed;
                    _messageListPresenter.Content_Pasted += MessageListPresenter_Content_Pasted;
                    _messageListPresenter.Messages_DragDrop += MessageListPresenter_Messages_DragDrop;
                    _messageListPresenter.Actions_Needed += MessageListPresenter_Actions_Needed;
                    _messageListPresenter.MessageDefinition_Actions_Needed += MessageListPresenter_MessageDefinition_Actions_Needed;
                    _messageListPresenter.DisplayedMessages_Changed += MessageListPresenter_DisplayedMessages_Changed;
                    _messageListPresenter.FindNext_SelectionChanged += MessageListPresenter_FindNext_SelectionChanged;
                    _messageListPresenter.ShowProfileDefinition_Clicked += MessageListPresenter_ShowProfileDefinition_Clicked;

                    _messageValidationPresenter = _view.ShowMessageValidation();
                    _messageValidationPresenter.Error_SelectionChanged += MessageValidationPresenter_Error_SelectionChanged;
                    _messageValidationPresenter.ShowType_Changed += MessageValidationPresenter_ShowType_Changed;
                    _messageValidationPresenter.Actions_Needed += MessageValidationPresenter_Actions_Needed;
                    
                    _dataFilterPresenter = _view.ShowDataFilter();
                    _dataFilterPresenter.SearchAndFilterSettings_DragDrop += DataFilterPresenter_SearchAndFilterSettings_DragDrop;
                    _dataFilterPresenter.DataFilters_Changed += DataFilterPresenter_DataFilters_Changed;

                    _dataOrderPresenter = _view.ShowDataOrder();
                    _dataOrderPresenter.SearchAndFilterSettings_DragDrop += DataOrderPresenter_SearchAndFilterSettings_DragDrop;
                    _dataOrderPresenter.DataOrders_Changed += DataOrderPresenter_DataOrders_Changed;

                    // Other data-binding initialization.
                    _view.AutoApplyChanges = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.MessageEditor_AutoApplyChanges, true, true);
                    // A fresh model has no LogReferenceSelection; OpenMessages and
                    // LoadMessagesFromFiles create one on first use.
                    _view.MessageEditor = new MessageEditorModel();
                    // Runs after all sub-presenters exist, because loading a profile updates the
                    // list, structure, filter and order presenters and revalidates through the
                    // validation presenter.
                    LoadReferenceSpecificationDefinition();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Detaches what RegisterView and LoadMessages attached; each group has its own null check,
        /// so it also works after a partial registration, and any exception is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                FileReaderProvider.ClearReaders();
                // The static ProgressUtil event holds a delegate to this presenter, which would
                // keep it reachable and still call it after the view is gone.
                Almevan.Shared.UI.Util.ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
                if (_view != null)
                {
                    // Event unsubscription.
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    _view.RecentFiles_Needed -= View_RecentFiles_Needed;
                    _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                    _view.New_Clicked -= View_New_Clicked;
                    _view.Open_Clicked -= View_Open_Clicked;
                    _view.Save_Clicked -= View_Save_Clicked;
                    _view.SaveAs_Clicked -= View_SaveAs_Clicked;
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.Options_Clicked -= View_Options_Clicked;
                    _view.DeIdentify_Clicked -= View_DeIdentify_Clicked;
                    _view.ApplyChanges_Clicked -= View_ApplyChanges_Clicked;
                    _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
                    _view.BasicAdvancedMode_SelectionChanged -= View_BasicAdvancedMode_SelectionChanged;
                }

                if (_messageStructurePresenter != null)
                {
                    _messageStructurePresenter.Element_SelectionChanged -= MessageStructurePresenter_Element_SelectionChanged;
                    _messageStructurePresenter.Element_DoubleClicked -= MessageStructurePresenter_Element_DoubleClicked;
                    _messageStructurePresenter.Actions_Needed -= MessageStructurePresenter_Actions_Needed;
                }

                if (_messageListPresenter != null)
                {
                    _messageListPresenter.LoadMessage_Clicked -= MessageListPresenter_LoadMessage_Clicked;
                    _messageListPresenter.Text_Changed -= MessageListPresenter_Text_Changed;
                    _messageListPresenter.Content_Pasted -= MessageListPresenter_Content_Pasted;
                    _messageListPresenter.Messages_DragDrop -= MessageListPresenter_Messages_DragDrop;
                    _messageListPresenter.Actions_Needed -= MessageListPresenter_Actions_Needed;
                    _messageListPresenter.MessageDefinition_Actions_Needed -= MessageListPresenter_MessageDefinition_Actions_Needed;
                    _messageListPresenter.DisplayedMessages_Changed -= MessageListPresenter_DisplayedMessages_Changed;
                    _messageListPresenter.FindNext_SelectionChanged -= MessageListPresenter_FindNext_SelectionChanged;
                    _messageListPresenter.ShowProfileDefinition_Clicked -= MessageListPresenter_ShowProfileDefinition_Clicked;
                }

                if (_messageValidationPresenter != null)
                {
                    _messageValidationPresenter.Error_SelectionChanged -= MessageValidationPresenter_Error_SelectionChanged;
                    _messageValidationPresenter.ShowType_Changed -= MessageValidationPresenter_ShowType_Changed;
                    _messageValidationPresenter.Actions_Needed -= MessageValidationPresenter_Actions_Needed;
                }

                if (_dataFilterPresenter != null)
                {
                    _dataFilterPresenter.SearchAndFilterSettings_DragDrop -= DataFilterPresenter_SearchAndFilterSettings_DragDrop;
                    _dataFilterPresenter.DataFilters_Changed -= DataFilterPresenter_DataFilters_Changed;
                }

                if (_dataOrderPresenter != null)
                {
                    _dataOrderPresenter.SearchAndFilterSettings_DragDrop -= DataOrderPresenter_SearchAndFilterSettings_DragDrop;
                    _dataOrderPresenter.DataOrders_Changed -= DataOrderPresenter_DataOrders_Changed;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Public entry for one file; goes through the same loading path as recent files and drag
        /// and drop.
        /// </summary>
        public void OpenFile(OpenSaveEntry openEntry)
        {
            try
            {
                LoadMessagesFromFiles(new List<OpenSaveEntry>() { openEntry });
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Returns the index of the first entry for which IMessageEquals holds, or -1 when either
        /// argument is null or nothing matches; with duplicate messages the first copy wins, so
        /// callers that replace by index replace that one.
        /// </summary>
        public static int FindMessageIndexInBatch<T>(Message messageToFind, List<T> messageBatch) where T : IMessage
        {
            if (messageBatch != null && messageToFind != null)
            {
                return messageBatch.FindIndex(entry => messageToFind.IMessageEquals(entry));
            }
            return -1;
        }

        #endregion

        #region View events
        #region MessageEditorControl

        /// <summary>
        /// Leaves e.Cancel untouched, so closing proceeds without a question.
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            // By buisness request: No message will be asked when close the HL7 Log Viewer. User Story #27387:HL7_2.0 - Removing the questions when closing HL7MessageViewer
        }

        /// <summary>
        /// Re-raises the close to this presenter's own subscribers with this presenter as sender.
        /// </summary>
        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                OnClosed(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_RecentFiles_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                // Adds the recent HL7 message files for the current library path to the list the
                // view shows.
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(MessageType.HL7Message, ServerAdapter.Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Find file
                string filename = e.Object as string;
                // Only a non-empty string payload is opened; GetOpenEntryFromFilename shows an
                // error and returns null when the lookup throws, and the entry is passed on as
                // returned.
                if (!string.IsNullOrEmpty(filename))
                {
                    // Get open entry from filename
                    OpenSaveEntry openEntry = GetOpenEntryFromFilename(filename);

                    // Load message file
                    LoadMessagesFromFiles(new List<OpenSaveEntry>() { openEntry });
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Null lists are passed with the flag true, the same flag used when a loaded
                // settings file supplies the lists; LoadMessagesFromFiles then hands null to
                // SetFileMessages and starts a load.
                _dataFilterPresenter.AddDataFilters(null, true);
                _dataOrderPresenter.AddDataOrders(null, true);
                LoadMessagesFromFiles(null);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_Open_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Loading waits until the selector reports a choice in
                // HL7ReferenceSelector_Reference_Selected.
                OpenMessages();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Save and Save As both call SaveAs, so each save shows the save dialog.
                SaveAs();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveAs();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Adds no entries to the view's own context menu.
        /// </summary>
        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
        }

        private void View_Options_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each option dialog gets its own Closed subscription, removed again in
                // MessageEditorOption_Closed.
                _view.ShowMessageEditorOption().Closed += MessageEditorOption_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_DeIdentify_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Full messages are preferred; pointers are used in low-memory mode, where
                // DisplayedMessages is null. Both branches attach handlers that
                // DeIdentificationProcessPresenter_Closed removes; with nothing displayed an
                // information message is shown instead.
                if (_view.MessageEditor.DisplayedMessages != null
                    && _view.MessageEditor.DisplayedMessages.Count > 0)
                {
                    DeIdentificationProcessControlPresenter deIdentificationPresenter = _view.ShowDeIdentificationProcess();
                    deIdentificationPresenter.DeIdentificationEditor_Needed += DeIdentificationProcessPresenter_DeIdentificationEditor_Needed;
                    deIdentificationPresenter.Closed += DeIdentificationProcessPresenter_Closed;
                    deIdentificationPresenter.DisplayData(_view.MessageEditor.DisplayedMessages, _view.SpecificationDefinition);
                }
                else if (_view.MessageEditor.DisplayedMessagePointers != null
                  && _view.MessageEditor.DisplayedMessagePointers.Count > 0)
                {
                    DeIdentificationProcessControlPresenter deIdentificationPresenter = _view.ShowDeIdentificationProcess();
                    deIdentificationPresenter.DeIdentificationEditor_Needed += DeIdentificationProcessPresenter_DeIdentificationEditor_Needed;
                    deIdentificationPresenter.Closed += DeIdentificationProcessPresenter_Closed;
                    deIdentificationPresenter.DisplayData(_view.MessageEditor.DisplayedMessagePointers, _view.SpecificationDefinition);
                }
                else
                {
                    string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_NoMessagesToDeIdentify");
                    string message = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_NoMessagesToDeIdentify");
                    _view.ShowInformation(new InformationMessage(title, message));
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_ApplyChanges_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Forced, so it redraws from page 1 even with auto-apply off and disables Apply
                // Changes afterwards.
                RefreshMessageList(true, 1);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageMakerSelectProfile");
                string localizationText = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblHL7MessageMakerUseAsReferenceProfile");
                // CustomProperty1 adds a check box to the dialog; it starts checked only when no
                // reference profile is in use yet.
                OpenSaveLibraryItemModel openModel = new OpenSaveLibraryItemModel()
                {
                    Title = title,
                    Filter = MessageType.HL7,
                    OpenType = OpenDialogType.OpenLocalFile,
                    BrowseLocalVisible = false,
                    CustomProperty1 = new CustomProperty() { DisplayName = localizationText, Value = !Context.Instance.UseReferenceSpecification }
                };

                OpenDialogResult dialogResult = _view.ShowLibraryOpenDialog(openModel);
                if (dialogResult != null && dialogResult.OpenEntry != null)
                {
                    // The profile is loaded whether or not the box is checked; the box only
                    // decides whether it also becomes the stored reference.
                    LoadSpecificationDefinition(dialogResult.OpenEntry);

                    // Manage Reference profile if has checked
                    if (openModel.CustomProperty1.Value && dialogResult.OpenEntry.LibraryExists)
                    {
                        // Stored only for a library document, since its id is what
                        // LoadReferenceSpecificationDefinition looks up when a view is next
                        // registered.
                        Context.Instance.UseReferenceSpecification = true;
                        Context.Instance.ReferenceSpecificationId = dialogResult.OpenEntry.LibraryFile.LibraryDocument.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void View_BasicAdvancedMode_SelectionChanged(object sender, BasicAdvancedModeSelectionChangedEventArgs e)
        {
            try
            {
                // Set the mode of the current bottom panel
                if (_view.SelectedTabBottom == TabMessageEditorBottom.DataFilter
                    && _dataFilterPresenter.ChangeFilteringMode(e.BasicAdvancedMode))
                {
                    // The mode changes only on the data filter tab and only when the filter
                    // presenter accepts it; otherwise BasicAdvancedMode is left as it was.
                    _view.BasicAdvancedMode = e.BasicAdvancedMode;
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.MessageEditor != null
                    && _view.MessageEditor.LogReferenceSelection != null)
                {
                    // Attached by LoadMessages while a load runs; asks the current selection to
                    // stop loading.
                    _view.MessageEditor.LogReferenceSelection.StopLoading();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region MessageStructureControl

        private void MessageStructurePresenter_Element_SelectionChanged(object sender, CxTreeViewEventArgs e)
        {
            try
            {
                if (e.BaseNode != null)
                {
                    // Stays null when neither displayed list is set and is passed to
                    // HighlightSelection as is.
                    MessageSelectionArgs messageSelection = null;
                    if (_view.MessageEditor.DisplayedMessages != null)
                    {
                        messageSelection = MessageStructureControlPresenter.GetMessageSelectionFromBaseNode(e.BaseNode, _view.MessageEditor.DisplayedMessages, _view.SpecificationDocument);
                    }
                    else if (_view.MessageEditor.DisplayedMessagePointers != null)
                    {
                        messageSelection = MessageStructureControlPresenter.GetMessageSelectionFromBaseNode(e.BaseNode, _view.MessageEditor.DisplayedMessagePointers, _view.SpecificationDocument);
                    }

                    _messageListPresenter.HighlightSelection(messageSelection, true, true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageStructurePresenter_Element_DoubleClicked(object sender, CxTreeViewEventArgs e)
        {
            try
            {
                // We manage the double click only for field, component and sub-component nodes.
                // For the segment group and segment nodes, a double click makes no sense.
                if ((HL7MessageTreeModel.IsFieldNode(e.BaseNode)
                    || HL7MessageTreeModel.IsComponentNode(e.BaseNode)
                    || HL7MessageTreeModel.IsSubComponentNode(e.BaseNode))
                    && !e.BaseNode.ContainsNode)
                {
                    // Only nodes without child nodes reach the editor; nodes that contain others
                    // are ignored.
                    EditElement(e.BaseNode as BaseEditorNode);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageStructurePresenter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Builds the tree's context menu in groups: 0 for filter and order on a segment, 1
                // for insert and send on a message node, 2 for profile and table definitions, 3
                // for one insert or edit command. Each entry's Value is what its handler reads
                // back with an as cast.
                if (e.MessageSelection != null)
                {
                    string displayName = string.Empty;
                    if (!string.IsNullOrEmpty(e.MessageSelection.Segment))
                    {
                        // Data Filter sub-menu
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataFilter");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 0,
                            Value = e.MessageSelection,
                            EventHandler = AddDataFilter
                        });
                        // Data Order sub-menu
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataOrder");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 0,
                            Value = e.MessageSelection,
                            EventHandler = AddDataOrder
                        });
                    }
                    // Insert and send appear only on the message node itself; send carries a
                    // one-item list, the same shape the list menu builds from a text selection, so
                    // SendMessage handles both alike.
                    if (HL7MessageTreeModel.IsMessageNode(e.NodeSelection.BaseNode) && e.MessageSelection != null)
                    {
                        // Insert sub-menu
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessage");
                        MenuEntry insertSubMenu = new MenuEntry() { DisplayName = displayName, GroupID = 1 };
                        // Insert before
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessageBefore");
                        insertSubMenu.MenuEntries.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            Value = e.MessageSelection,
                            EventHandler = InsertMessageBefore
                        });
                        // Insert after
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessageAfter");
                        insertSubMenu.MenuEntries.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            Value = e.MessageSelection,
                            EventHandler = InsertMessageAfter
                        });
                        e.Actions.Add(insertSubMenu);

                        // Send message command
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_SendMessage");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 1,
                            Value = new List<Message>() { e.MessageSelection.Message },
                            EventHandler = SendMessage
                        });
                    }
                    if (e.MessageSelection.MessageDefinition != null)
                    {
                        // Falls back to the message structure id when the selection has no
                        // position.
                        string position = !string.IsNullOrEmpty(e.MessageSelection.Position) ? e.MessageSelection.Position : e.MessageSelection.MessageDefinition.MsgStructID;
                        displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_ProfileDefinition"), position);
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 2,
                            Value = e.MessageSelection,
                            EventHandler = ProfileDefinition
                        });
                    }
                    if (e.MessageSelection.TableMetadata != null)
                    {
                        displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_TableDefinition"), e.MessageSelection.Position);
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 2,
                            Value = e.MessageSelection,
                            EventHandler = TableDefinition
                        });
                    }

                    // Edit commands
                    BaseEditorNode editorNode = e.NodeSelection?.BaseNode as BaseEditorNode;
                    // At most one edit command: an empty segment offers to insert a generated one,
                    // and a field, component or sub-component without children offers editing.
                    // editorNode is null when the node is not a BaseEditorNode.
                    if (HL7MessageTreeModel.IsSegmentNode(editorNode) && editorNode.IsEmpty == true)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertNewSegment");
                        e.Actions.Add(new MenuEntry() { DisplayName = displayName, GroupID = 3, Value = editorNode, EventHandler = InsertNewSegment });
                    }
                    else if (HL7MessageTreeModel.IsFieldNode(editorNode) && !editorNode.ContainsNode)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_EditField");
                        e.Actions.Add(new MenuEntry() { DisplayName = displayName, GroupID = 3, Value = editorNode, EventHandler = EditElement });
                    }
                    else if (HL7MessageTreeModel.IsComponentNode(editorNode) && !editorNode.ContainsNode)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_EditComponent");
                        e.Actions.Add(new MenuEntry() { DisplayName = displayName, GroupID = 3, Value = editorNode, EventHandler = EditElement });
                    }
                    else if (HL7MessageTreeModel.IsSubComponentNode(editorNode) && !editorNode.ContainsNode)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_EditSubComponent");
                        e.Actions.Add(new MenuEntry() { DisplayName = displayName, GroupID = 3, Value = editorNode, EventHandler = EditElement });
                    }

                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void ProfileDefinition(MenuEntryEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = e.MenuEntry.Value as MessageSelectionArgs;
                // Raised with this presenter as sender.
                OnShowProfileDefinition_Clicked(this, new LogMessageListSelectionEventArgs(messageSelection));
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void TableDefinition(MenuEntryEventArgs e)
        {
            try
            {
                // A Value of another type becomes null, which ShowTableDefinition ignores.
                ShowTableDefinition(e.MenuEntry.Value as MessageSelectionArgs);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void InsertNewSegment(MenuEntryEventArgs e)
        {
            try
            {
                // A Value of another type becomes null here as well.
                InsertNewSegment(e.MenuEntry.Value as EditorSegmentTreeNode);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void EditElement(MenuEntryEventArgs e)
        {
            try
            {
                EditElement(e.MenuEntry.Value as BaseEditorNode);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region MessageListControl

        private void MessageListPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenMessages();
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_Text_Changed(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                // Writes text the user typed in the message list back into
                // LogReferenceSelection.Messages; nothing happens until messages are loaded.
                if (_view.MessageEditor.LogReferenceSelection != null
                    && _view.MessageEditor.LogReferenceSelection.Messages != null)
                {
                    int count = _view.MessageEditor.LogReferenceSelection.Messages.Count;

                    // Messages displayed in the field
                    int currentStart = _messageListPresenter.CurrentPage > 1 ? (_messageListPresenter.CurrentPage - 1) * _messageListPresenter.GetPageSize() : 0;
                    // The list shows one page, so the page's range in the full list is derived.
                    // With page size 100 and 250 messages, page 3 gives start 200 and count
                    // min(300, 250) − 200 = 50; page 1 gives start 0 and count min(100, 250) =
                    // 100.
                    int currentCount = Math.Min(_messageListPresenter.CurrentPage > 1 ? _messageListPresenter.CurrentPage * _messageListPresenter.GetPageSize() : _messageListPresenter.GetPageSize(), count) - currentStart;

                    // Messages stored
                    List<Message> logMessages = Message.CreateMessagesFromString(_messageListPresenter.GetDisplayedText());

                    // The number of message has changed => Refresh all messages
                    if (currentCount != logMessages.Count)
                    {
                        // The parsed count differs from the page, so the page range is swapped
                        // wholesale; e.g. 50 shown replaced by 51 parsed shifts every later
                        // message by one. Removing before inserting at the same start keeps
                        // messages of other pages in place, and the forced refresh stays on the
                        // current page.
                        _view.MessageEditor.LogReferenceSelection.Messages.RemoveRange(currentStart, currentCount);
                        _view.MessageEditor.LogReferenceSelection.Messages.InsertRange(currentStart, logMessages);
                        RefreshMessageList(true, _messageListPresenter.CurrentPage);
                    }
                    // The number of message did not changed => Check if messages changed
                    else
                    {
                        // Text does not comes from event args => Text comes from solution explorer
                        if (e != null && e.MessageSelection != null)
                        {
                            // Same count: only the edited message is replaced, by the selection's
                            // MessageIndex checked against the full list count; out of range the
                            // replace is skipped but the tree is still updated.
                            if (e.MessageSelection.MessageIndex >= 0 && e.MessageSelection.MessageIndex < count)
                            {
                                _view.MessageEditor.LogReferenceSelection.Messages[e.MessageSelection.MessageIndex] = e.MessageSelection.Message;
                            }

                            _messageStructurePresenter.UpdateSelection(e.MessageSelection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_Content_Pasted(object sender, PasteContentOnMessageEventArgs e)
        {
            try
            {
                if (_view.MessageEditor.LogReferenceSelection == null) // We are not reading the streamed file => Case after paste on a blank field
                {
                    // Save huge clipboard content in temp file
                    OpenSaveEntry fileEntry = HL7MessageWriter.SaveMessagesToTempFile(e.Content, Almevan.ServerAdapter.HL7.Adapter.Instance.Specifications);
                    // Large pasted content goes through a temp file and loads like any file;
                    // Handled is set only when the file was written, otherwise it stays as it was.
                    if (fileEntry != null)
                    {
                        // Load temp file
                        LoadMessagesFromFiles(new List<OpenSaveEntry>() { fileEntry });
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    LoadMessagesFromFiles(e.OpenEntries);
                }
                // Set even when the drop carries no open entries.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Data Filter sub-menu
                if (!string.IsNullOrEmpty(e.MessageSelection.Segment))
                {
                    // Filter and order entries need a segment; the order entry also needs
                    // DataOrderEnabled, which RefreshMessageList clears in low-memory mode.
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataFilter");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        Value = e.MessageSelection,
                        EventHandler = AddDataFilter
                    });
                    if (_view.DataOrderEnabled)
                    {
                        // Data Order sub-menu
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataOrder");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            Value = e.MessageSelection,
                            EventHandler = AddDataOrder
                        });
                    }
                }

                if (e.MessageSelection.Message != null)
                {
                    // Insert sub-menu
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessage");
                    // Over a message, insertion can go before or after it.
                    MenuEntry insertSubMenu = new MenuEntry() { DisplayName = displayName, GroupID = 1 };
                    // Insert before
                    displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessageBefore");
                    insertSubMenu.MenuEntries.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        Value = e.MessageSelection,
                        EventHandler = InsertMessageBefore
                    });
                    // Insert after
                    displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessageAfter");
                    insertSubMenu.MenuEntries.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        Value = e.MessageSelection,
                        EventHandler = InsertMessageAfter
                    });
                    e.Actions.Add(insertSubMenu);
                }
                else if (_view.MessageEditor.LogReferenceSelection != null
                    && _view.MessageEditor.LogReferenceSelection.Messages != null && _view.MessageEditor.LogReferenceSelection.Messages.Count == 0)//insert one
                {
                    // Insert a new message, i.e. only "InsertBefore"
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_InsertMessage");
                    // An empty loaded list has no message to insert around, so a single insert
                    // entry is offered; it uses InsertMessageBefore, which computes the target
                    // from the selection's index.
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        GroupID = 1,
                        Value = e.MessageSelection,
                        EventHandler = InsertMessageBefore
                    });
                }

                List<Message> messagesToSend = new List<Message>();
                if (e.TextSelection != null
                    && !string.IsNullOrEmpty(e.TextSelection.SelectedText))
                {
                    // A text selection may span several messages; every message parsed from it is
                    // sent.
                    messagesToSend.AddRange(Message.CreateMessagesFromString(e.TextSelection.SelectedText));
                }
                // When the selection parses to no message, the message under the cursor is sent
                // instead; with neither, no send entry is added.
                if (messagesToSend.Count == 0
                    && e.MessageSelection.Message != null)
                {
                    messagesToSend.Add(e.MessageSelection.Message);
                }

                // Send message command
                if (messagesToSend.Count > 0)
                {
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_SendMessage");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        GroupID = 1,
                        Value = messagesToSend,
                        EventHandler = SendMessage
                    });
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_MessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            // Offers only filter and order entries for a message definition, with no insert or
            // send.
            try
            {
                // Data Filter sub-menu
                if (!string.IsNullOrEmpty(e.MessageSelection.Segment))
                {
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataFilter");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = displayName,
                        Value = e.MessageSelection,
                        EventHandler = AddDataFilter
                    });
                    if (_view.DataOrderEnabled)
                    {
                        // Data Order sub-menu
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_AddDataOrder");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            Value = e.MessageSelection,
                            EventHandler = AddDataOrder
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_DisplayedMessages_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                List<Message> messages = e.Object as List<Message>;
                // Keeps the structure tree in step with the page the list shows; a payload of
                // another type passes null.
                _messageStructurePresenter.UpdateMessages(messages);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_FindNext_SelectionChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = e.Object as MessageSelectionArgs;
                if (messageSelection != null)
                {
                    // Turns the page-relative MessageIndex into an index into the displayed list:
                    // page 2 with page size 100 and index 5 gives 105; page 1 gives the index
                    // unchanged.
                    int messageIndex = (_messageListPresenter.CurrentPage - 1) * _messageListPresenter.GetPageSize() + messageSelection.MessageIndex;
                    // Past the end of the displayed list, the selection keeps the message it came
                    // with.
                    if (_view.MessageEditor.DisplayedMessages != null && messageIndex < _view.MessageEditor.DisplayedMessages.Count)
                    {
                        messageSelection.Message = _view.MessageEditor.DisplayedMessages[messageIndex] as Message;
                    }
                    else if (_view.MessageEditor.DisplayedMessagePointers != null && messageIndex < _view.MessageEditor.DisplayedMessagePointers.Count)
                    {
                        messageSelection.Message = _view.MessageEditor.DisplayedMessagePointers[messageIndex].GetMessageObject();
                    }
                    // The tree selection is updated even when no message was set here.
                    _messageStructurePresenter.SelectElement(messageSelection);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageListPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            // Forwards with the list's sender rather than this presenter.
            OnShowProfileDefinition_Clicked(sender, e);
        }

        #endregion
        #region Menu Action

        private void AddDataFilter(MenuEntryEventArgs e)
        {
            try
            {
                // Menu entry handlers unpack Value and call the typed overloads among the private
                // methods; a Value of any other type is ignored.
                MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (messageSelectionArgs != null)
                {
                    AddDataFilter(messageSelectionArgs);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void AddDataOrder(MenuEntryEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (messageSelectionArgs != null)
                {
                    AddDataOrder(messageSelectionArgs);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void InsertMessageBefore(MenuEntryEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (messageSelectionArgs != null)
                {
                    // Stores the absolute target; the insert happens only when the dialog reports
                    // a message. Page 3 with page size 100 and index 4 gives 204; page 1 gives 4.
                    _insertMessageIndex = _messageListPresenter.CurrentPage > 1 ? (_messageListPresenter.CurrentPage - 1) * _messageListPresenter.GetPageSize() + messageSelectionArgs.MessageIndex : messageSelectionArgs.MessageIndex;
                    ShowSelectMessage();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void InsertMessageAfter(MenuEntryEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (messageSelectionArgs != null)
                {
                    // One past the selected message: 205 in the same example.
                    _insertMessageIndex = _messageListPresenter.CurrentPage > 1 ? (_messageListPresenter.CurrentPage - 1) * _messageListPresenter.GetPageSize() + messageSelectionArgs.MessageIndex + 1 : messageSelectionArgs.MessageIndex + 1;
                    ShowSelectMessage();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void SendMessage(MenuEntryEventArgs e)
        {
            try
            {
                List<Message> messagesToSend = e.MenuEntry.Value as List<Message>;
                if (messagesToSend != null)
                {
                    // Value was built by a menu builder, from the message under the cursor or from
                    // messages parsed from the selected text.
                    _view.ShowHL7MessageSender().DisplayData(messagesToSend, _view.SpecificationDocument, _view.SpecificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
        #endregion

        #region Sub Presenter events

        #region HL7ReferenceSelector

        private void HL7ReferenceSelector_Reference_Selected(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                HL7ReferenceSelectorPresenter presenter = sender as HL7ReferenceSelectorPresenter;
                if (presenter != null)
                {
                    // OpenMessages subscribes each new selector, so both answers remove both
                    // handlers to leave nothing attached to a selector that is done.
                    presenter.Reference_Selected -= HL7ReferenceSelector_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelector_Selection_Cancelled;
                }

                if (e != null)
                {
                    // Starts a load; its progress events reach
                    // LogReferenceSelection_Loading_Progress.
                    LoadMessages(e.LogReferenceSelection);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void HL7ReferenceSelector_Selection_Cancelled(object sender, EventArgs e)
        {
            try
            {
                HL7ReferenceSelectorPresenter presenter = sender as HL7ReferenceSelectorPresenter;
                if (presenter != null)
                {
                    presenter.Reference_Selected -= HL7ReferenceSelector_Reference_Selected;
                    presenter.Selection_Cancelled -= HL7ReferenceSelector_Selection_Cancelled;
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void LogReferenceSelection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    string indexUnknown = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                    // A total of Int32.MaxValue marks an unknown count and is replaced by the
                    // unknown-number text; a total of 200 is passed as "200".
                    string messageProgress = string.Format(Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), e.IndexCurrentElement, e.TotalElement < Int32.MaxValue ? e.TotalElement.ToString() : indexUnknown);
                    // UpdateMessageLoadingStatus and RefreshMessageList both check
                    // InvokeMethodRequired, so this handler can be called from a thread other than
                    // the view's.
                    UpdateMessageLoadingStatus(e, messageProgress);

                    // File loading is finished.
                    if (e.Finished)
                    {
                        // Delegate the handling of cancel request made derectly by the user in the log list field
                        Almevan.Shared.UI.Util.ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;

                        // On the finished event the selection's progress handler is removed too,
                        // so the next LoadMessages attaches it afresh.
                        LogReferenceSelectionModel logReferenceSelection = sender as LogReferenceSelectionModel;
                        if (logReferenceSelection != null)
                        {
                            logReferenceSelection.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                        }

                        // The loaded messages are shown from page 1, forced even with auto-apply
                        // off.
                        RefreshMessageList(true, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region MessageValidationControl

        private void MessageValidationPresenter_Error_SelectionChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                // Maps the selected error to a message selection in whichever displayed list is
                // set; null when neither is.
                MessageSelectionArgs messageSelection = null;
                if (_view.MessageEditor.DisplayedMessages != null)
                {
                    messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError(e.Object as HL7MessageValidationError, _view.MessageEditor.DisplayedMessages, _view.SpecificationDocument, _view.SpecificationDefinition);
                }
                else if (_view.MessageEditor.DisplayedMessagePointers != null)
                {
                    messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError(e.Object as HL7MessageValidationError, _view.MessageEditor.DisplayedMessagePointers, _view.SpecificationDocument, _view.SpecificationDefinition);
                }
                // The list highlights the error and the tree selects the same element.
                _messageListPresenter.HighlightError(messageSelection, true);
                _messageStructurePresenter.SelectElement(messageSelection);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageValidationPresenter_ShowType_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Only a ShowType.All payload passes true; any other payload passes false.
                bool showAll = e.Object is ShowType && (ShowType)e.Object == ShowType.All;
                RefreshValidation(showAll);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void MessageValidationPresenter_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = null;
                if (_view.MessageEditor.DisplayedMessages != null)
                {
                    messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError(e.DataBoundItem as HL7MessageValidationError, _view.MessageEditor.DisplayedMessages, _view.SpecificationDocument, _view.SpecificationDefinition);
                }
                else if (_view.MessageEditor.DisplayedMessagePointers != null)
                {
                    messageSelection = MessageValidationControlPresenter.GetMessageSelectionFromHL7ValidationError(e.DataBoundItem as HL7MessageValidationError, _view.MessageEditor.DisplayedMessagePointers, _view.SpecificationDocument, _view.SpecificationDefinition);
                }

                // The grid row's menu offers only the profile and table definitions, both in group
                // 1.
                if (messageSelection != null)
                {
                    if (messageSelection.MessageDefinition != null)
                    {
                        string position = !string.IsNullOrEmpty(messageSelection.Position) ? messageSelection.Position : messageSelection.MessageDefinition.MsgStructID;
                        string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_ProfileDefinition"), position);
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 1,
                            Value = messageSelection,
                            EventHandler = ProfileDefinition
                        });
                    }
                    if (messageSelection.TableMetadata != null)
                    {
                        string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_MenuEntry_TableDefinition"), messageSelection.Position);
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = displayName,
                            GroupID = 1,
                            Value = messageSelection,
                            EventHandler = TableDefinition
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region DataFilterControl

        private void DataFilterPresenter_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                ManageSearchAndFilterSettingsDragDrop(e);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void DataFilterPresenter_DataFilters_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Payloads of another type are ignored.
                if (e.Object is List<DataFilter>)
                {
                    IEnumerable<DataFilter> activeDataFilters = ((List<DataFilter>)e.Object).Where(entry => entry.Enabled == true);
                    // Acts only when the enabled filters differ from the stored ones, compared
                    // element by element and in order; edits that touch only disabled filters
                    // trigger nothing.
                    if (_view.MessageEditor.ActiveDataFilters == null || !_view.MessageEditor.ActiveDataFilters.SequenceEqual(activeDataFilters))
                    {
                        // The stored list is a new list of DataFilter objects built from the
                        // enabled entries, not the panel's own list.
                        _view.MessageEditor.ActiveDataFilters = activeDataFilters.Select(entry => new DataFilter(entry)).ToList();
                        // Counts whichever displayed list is set, 0 when none.
                        int messageCount = _view.MessageEditor.DisplayedMessages != null ? _view.MessageEditor.DisplayedMessages.Count
                                         : _view.MessageEditor.DisplayedMessagePointers != null ? _view.MessageEditor.DisplayedMessagePointers.Count
                                         : 0;
                        // Asks at most once per presenter, only with auto-apply on and more than
                        // MANUAL_REFRESH_MSG_COUNT messages; answering Yes turns auto-apply off.
                        // E.g. 12000 displayed asks, while 9000 does not and a later change with a
                        // larger list can still ask.
                        if (!_alreadyAskedSwitchToManualRefresh && _view.AutoApplyChanges && messageCount > MANUAL_REFRESH_MSG_COUNT)
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_SwitchToManualRefresh");
                            string message = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_SwitchToManualRefresh");
                            _view.AutoApplyChanges = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != DialogResult.Yes;
                            _alreadyAskedSwitchToManualRefresh = true;
                        }

                        // Not forced: with auto-apply off it only enables Apply Changes, otherwise
                        // it redraws from page 1.
                        RefreshMessageList(false, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region DataOrderControl

        private void DataOrderPresenter_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                ManageSearchAndFilterSettingsDragDrop(e);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void DataOrderPresenter_DataOrders_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e.Object is List<DataOrder>)
                {
                    IEnumerable<DataOrder> activeDataOrders = ((List<DataOrder>)e.Object).Where(entry => entry.Enabled == true);
                    // Same comparison and stored new list as for the filters.
                    if (_view.MessageEditor.ActiveDataOrders == null || !_view.MessageEditor.ActiveDataOrders.SequenceEqual(activeDataOrders))
                    {
                        _view.MessageEditor.ActiveDataOrders = activeDataOrders.Select(entry => new DataOrder(entry)).ToList();

                        // Order changes never ask the question but still mark it as asked, so
                        // after one the filter handler no longer asks either.
                        if (!_alreadyAskedSwitchToManualRefresh)
                        {
                            _alreadyAskedSwitchToManualRefresh = true;
                        }

                        // Not forced, like the filter change.
                        RefreshMessageList(false, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region HL7ContentEditorPresenter

        private void HL7ContentEditorPresenter_HL7ContentEditor_DataChanged(object sender, HL7ContentEditorDataChangedEventArgs e)
        {
            try
            {
                if (_view.MessageEditor != null
                    && _view.MessageEditor.LogReferenceSelection != null
                    && _view.MessageEditor.LogReferenceSelection.Messages != null)
                {
                    // The editor's text is used only when it reports an element created; otherwise
                    // an empty string goes on, and UpdateNewContent then reinserts the unchanged
                    // message and redraws.
                    string newContent = e.Content.ElementCreated ? e.Content.ContentText : String.Empty;
                    UpdateNewContent(e.Content.EditorNode, newContent);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void HL7ContentEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                HL7ContentEditorPresenter presenter = sender as HL7ContentEditorPresenter;
                if (presenter != null)
                {
                    presenter.HL7ContentEditor_DataChanged -= HL7ContentEditorPresenter_HL7ContentEditor_DataChanged;
                    presenter.Closed -= HL7ContentEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region LogFilterSelectorPreferenceUtil

        private void LogFilterSelectorPreferenceUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            try
            {
                string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControlPresenter_LogFilterSelectorPreferenceUnknownVersionReading");
                string message = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControlPresenter_LogFilterSelectorPreferenceUnknownVersionReading");
                // Anything but OK cancels reading a settings file of unknown version.
                e.Cancel = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel)) != DialogResult.OK;
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region TableEditorPresenter

        private void TableEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                TableEditorPresenter presenter = sender as TableEditorPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= TableEditorPresenter_Closed;
                }

                if (_view.SpecificationDefinition != null)
                {
                    // Ends the stand-alone state that ShowTableDefinition set when it opened the
                    // table editor.
                    _view.SpecificationDefinition.TableLibrary.IsStandAlone = false;
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region SelectMessagePresenter

        private void SelectMessagePresenter_Message_Selected(object sender, SelectMessageEventArgs e)
        {
            try
            {
                // Needs a generated message, a non-negative target and loaded messages; otherwise
                // nothing is inserted.
                if (e.GeneratedMessage != null
                    && _insertMessageIndex >= 0
                    && _view.MessageEditor.LogReferenceSelection != null && _view.MessageEditor.LogReferenceSelection.Messages != null)
                {
                    // Insert on the list throws for a target past its end, which goes to
                    // ManageException; a target equal to the count appends.
                    _view.MessageEditor.LogReferenceSelection.Messages.Insert(_insertMessageIndex, e.GeneratedMessage);
                    // Redraws on the current page, forced.
                    RefreshMessageList(true, _messageListPresenter.CurrentPage);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region DeIdentificationProcessPresenter

        private void DeIdentificationProcessPresenter_DeIdentificationEditor_Needed(object sender, DeIdentificationEditorNeededEventArgs e)
        {
            try
            {
                // Forwarded with this presenter as sender.
                OnDeIdentificationEditor_Needed(e);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void DeIdentificationProcessPresenter_Closed(object sender, DeIdentificationFinishedEventArgs e)
        {
            try
            {
                DeIdentificationProcessControlPresenter presenter = sender as DeIdentificationProcessControlPresenter;
                if (presenter != null)
                {
                    presenter.DeIdentificationEditor_Needed -= DeIdentificationProcessPresenter_DeIdentificationEditor_Needed;
                    presenter.Closed -= DeIdentificationProcessPresenter_Closed;
                }

                // Results are reported and loaded only when the process returned result files.
                if (e != null
                    && e.ResultFiles != null)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_DeIdentification_Finished");
                    // Shows how many messages were de-identified out of all messages in the source
                    // files.
                    string message = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_DeIdentification_Finished", e.DeIdentifiedMessageCount, e.LogSelection.TotalMessageQuantityInFiles);
                    _view.ShowInformation(new InformationMessage(title, message));

                    // The result files are handed to the shared selection and loaded like any
                    // other files.
                    LoadMessagesFromFiles(e.ResultFiles.Select(entry => new OpenSaveEntry(entry)).ToList());
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #region MessageEditorOptionPresenter

        private void MessageEditorOption_Closed(object sender, OptionClosedEventArgs e)
        {
            try
            {
                MessageEditorOptionPresenter presenter = sender as MessageEditorOptionPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= MessageEditorOption_Closed;
                }

                // Only when an option changed: auto-apply is read again from the settings and the
                // list is redrawn from page 1, forced.
                if (e.OptionChanged == true)
                {
                    _view.AutoApplyChanges = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.MessageEditor_AutoApplyChanges, true, true);
                    RefreshMessageList(true, 1);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        #endregion
        #endregion
        #endregion

        #region Event calls

        /// <summary>
        /// Passes the given sender through, so events forwarded from the message list keep the list
        /// as sender.
        /// </summary>
        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }

        protected void OnDeIdentificationEditor_Needed(DeIdentificationEditorNeededEventArgs e)
        {
            if (DeIdentificationEditor_Needed != null)
            {
                DeIdentificationEditor_Needed(this, e);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        #endregion

        #region Btn clicked
        private void OpenMessages()
        {
            // The selection model is created on first use, with the low-memory option visible in
            // the selector, and reused by every later open.
            if (_view.MessageEditor.LogReferenceSelection == null)
            {
                _view.MessageEditor.LogReferenceSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.FileOrDatabase)
                {
                    LowMemoryUsageModeVisible = true,
                };
            }

            // A new selector is shown and subscribed each time; both its handlers detach
            // themselves when it answers.
            HL7ReferenceSelectorPresenter selectorPresenter = _view.ShowHL7ReferenceSelector(_view.MessageEditor.LogReferenceSelection);
            selectorPresenter.Reference_Selected += HL7ReferenceSelector_Reference_Selected;
            selectorPresenter.Selection_Cancelled += HL7ReferenceSelector_Selection_Cancelled;
        }

        #endregion

        #region Private methods

        private void LoadMessagesFromFiles(List<OpenSaveEntry> openEntries)
        {
            // Created on first use with the current profile, so filtering and validation of the
            // loaded files use it; an existing selection keeps the profile
            // LoadSpecificationDefinition last set on it.
            if (_view.MessageEditor.LogReferenceSelection == null)
            {
                _view.MessageEditor.LogReferenceSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.FileOrDatabase)
                {
                    ReferenceLibraryDocument = _view.SpecificationDocument,
                    ReferenceSpecificationDefinition = _view.SpecificationDefinition,
                };
            }

            // From View_New_Clicked the list is null.
            _view.MessageEditor.LogReferenceSelection.SetFileMessages(openEntries);
            LoadMessages(_view.MessageEditor.LogReferenceSelection);
        }

        private void LoadMessages(LogReferenceSelectionModel logReferenceSelection)
        {
            if (logReferenceSelection != null)
            {
                // Clears the file readers before each new load.
                FileReaderProvider.ClearReaders();
                Almevan.Shared.UI.Util.ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;
                // Remove then add, so repeated loads never attach a handler twice.
                Almevan.Shared.UI.Util.ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;
                logReferenceSelection.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                logReferenceSelection.Loading_Progress += LogReferenceSelection_Loading_Progress;
                // Started last, so the first progress event already finds its handler attached.
                logReferenceSelection.StartLoading();
            }
        }

        private void SaveAs()
        {
            string saveFileFilter = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_SaveAs");
            SaveDialogResult dialogResult = _view.ShowSaveDialog(saveFileFilter, DocumentPackageType.HL7Message);
            if (dialogResult != null && dialogResult.SaveEntry != null)
            {
                // Pointers are written only when no full list is displayed, which is low-memory
                // mode; otherwise the full list is written as it stands. Either way the displayed,
                // filtered messages are written, not the whole loaded set.
                if (_view.MessageEditor.DisplayedMessages == null && _view.MessageEditor.DisplayedMessagePointers != null)
                {
                    HL7MessageWriter.WriteHL7Message(_view.MessageEditor.DisplayedMessagePointers, dialogResult.LocalFullName);
                }
                else
                {
                    HL7MessageWriter.WriteHL7Message(_view.MessageEditor.DisplayedMessages, Almevan.ServerAdapter.HL7.Adapter.Instance.Specifications, dialogResult.LocalFullName);
                }

                if (dialogResult.UseLibrary)
                {
                    // The library copy is made from the local file just written.
                    DocumentLibraryUtil.Instance.ImportOrReplaceDocument(dialogResult.SaveEntry);
                }
            }
        }

        private void LoadReferenceSpecificationDefinition()
        {
            // Loads the stored reference profile when one is set; otherwise the editor starts
            // without a profile.
            if (Context.Instance.UseReferenceSpecification)
            {
                _view.ShowLoadingIcon();
                LibraryDocument libraryDocument = DocumentLibraryUtil.GetLibraryDocumentById(Context.Instance.ReferenceSpecificationId);
                OpenSaveEntry openEntry = DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument);
                LoadSpecificationDefinition(openEntry);
                _view.HideLoadingIcon();
            }
        }

        private void LoadSpecificationDefinition(OpenSaveEntry openEntry)
        {
            // Load HL7 specification (package)
            SpecificationDefinition specificationDefinition = null;
            try
            {
                // A null entry or one without a local file leaves the definition null.
                if (openEntry != null && openEntry.LocalExists)
                {
                    specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(openEntry.LocalFullName);
                }
            }
            catch (PackageException ex)
            {
                // A PackageException is shown and leaves the definition null; other exceptions
                // propagate to the caller's handler.
                string title = ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_GenericException");
                string message = ex.Message;
                _view.ShowError(new ErrorMessage(ErrorType.Generic, title, message));
            }

            // Update data binding
            _view.SpecificationDocument = openEntry != null && openEntry.LibraryExists && specificationDefinition != null ? openEntry.LibraryFile.LibraryDocument : null;
            // The view takes the result either way, so a failed or missing load clears the current
            // profile rather than keeping the old one. The document is set only for a library file
            // that produced a definition; for a local-only file it stays null, which makes
            // ShowTableDefinition read-only and ShowSelectMessage use the stored reference id.
            _view.SpecificationDefinition = specificationDefinition;

            // An existing selection takes the new profile, so the next refresh filters against it.
            if (_view.MessageEditor.LogReferenceSelection != null)
            {
                _view.MessageEditor.LogReferenceSelection.ReferenceLibraryDocument = _view.SpecificationDocument;
                _view.MessageEditor.LogReferenceSelection.ReferenceSpecificationDefinition = _view.SpecificationDefinition;
            }

            // Update sub-presenters
            _messageListPresenter.UpdateSpecificationDefinition(_view.SpecificationDocument, specificationDefinition);
            // All four sub-presenters receive the same definition, null included.
            _messageStructurePresenter.UpdateSpecificationDefinition(_view.SpecificationDocument, specificationDefinition);
            _dataFilterPresenter.UpdateSpecificationDefinition(specificationDefinition);
            _dataOrderPresenter.UpdateSpecificationDefinition(specificationDefinition);

            // Refresh validation tab.
            RefreshValidation(false);
        }

        private void AddDataFilter(MessageSelectionArgs messageSelectionArgs)
        {
            // Selects the data filter tab before the filter is added.
            _view.SelectedTabBottom = TabMessageEditorBottom.DataFilter;
            // The clicked position becomes an enabled filter: a missing field becomes 0, a missing
            // component or sub-component -1. Empty content gives an Is Not Empty filter, otherwise
            // Is Like the content; e.g. segment PID, field 5, component 1 with content "DOE" gives
            // PID, 5, 1, -1, Is Like "DOE".
            DataFilter dataFilter = new DataFilter()
            {
                Enabled = true,
                Segment = messageSelectionArgs.Segment,
                Field = messageSelectionArgs.Field.GetValueOrDefault(),
                Component = messageSelectionArgs.Component.GetValueOrDefault(-1),
                SubComponent = messageSelectionArgs.SubComponent.GetValueOrDefault(-1),
                IsType = string.IsNullOrEmpty(messageSelectionArgs.Content) ? FilterIsType.IsNot : FilterIsType.Is,
                OperationType = string.IsNullOrEmpty(messageSelectionArgs.Content) ? FilterOperationType.Empty : FilterOperationType.Like,
                Criteria = messageSelectionArgs.Content
            };
            // Added with the flag false, unlike the lists from a settings file or from New.
            _dataFilterPresenter.AddDataFilters(new List<DataFilter>() { dataFilter }, false);
        }

        private void AddDataOrder(MessageSelectionArgs messageSelectionArgs)
        {
            _view.SelectedTabBottom = TabMessageEditorBottom.DataOrder;
            // Same position mapping as AddDataFilter, without criteria.
            DataOrder dataOrder = new DataOrder()
            {
                Enabled = true,
                Segment = messageSelectionArgs.Segment,
                Field = messageSelectionArgs.Field.GetValueOrDefault(),
                Component = messageSelectionArgs.Component.GetValueOrDefault(-1),
                SubComponent = messageSelectionArgs.SubComponent.GetValueOrDefault(-1)
            };
            _dataOrderPresenter.AddDataOrders(new List<DataOrder>() { dataOrder }, false);
        }

        private OpenSaveEntry GetOpenEntryFromFilename(string filename)
        {
            OpenSaveEntry openEntry = null;
            try
            {
                // Returns null when the lookup throws a GenericException, after hiding the loading
                // icon and showing the error; other exceptions propagate.
                _view.ShowLoadingIcon();
                openEntry = ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename);
                _view.HideLoadingIcon();
            }
            catch (GenericException ex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Generic, ex.Title, ex.Message));
            }
            return openEntry;
        }

        private void RefreshValidation(bool showAll)
        {
            List<HL7MessageValidationError> messageErrors = null;

            try
            {
                // The error-selection handler is detached while the grid is refilled, so
                // redisplaying the errors does not fire it, and attached again afterwards.
                _messageValidationPresenter.Error_SelectionChanged -= MessageValidationPresenter_Error_SelectionChanged;
                _view.ShowLoadingIcon();
                HL7MessageValidatorOptions options = Context.Instance.HL7MessageValidatorOptions;
                // Validates whichever displayed list is set; with neither, null is displayed.
                if (_view.MessageEditor.DisplayedMessages != null)
                {
                    messageErrors = HL7MessageValidator.ValidateMessages(_view.MessageEditor.DisplayedMessages, _view.SpecificationDefinition, null, options, showAll);
                }
                else if (_view.MessageEditor.DisplayedMessagePointers != null)
                {
                    messageErrors = HL7MessageValidator.ValidateMessages(_view.MessageEditor.DisplayedMessagePointers, _view.SpecificationDefinition, null, options, showAll);
                }
                _messageValidationPresenter.DisplayData(messageErrors);
                _messageValidationPresenter.Error_SelectionChanged += MessageValidationPresenter_Error_SelectionChanged;
            }
            finally
            {
                // The loading icon is hidden on every path, thrown exceptions included.
                _view.HideLoadingIcon();
            }
        }

        private void ManageSearchAndFilterSettingsDragDrop(LibraryDragDropEventArgs e)
        {
            // Load the first dropped search and filter settings file
            if (e.ContainsOpenEntry)
            {
                // Only the first dropped entry of the search and filter settings type is used;
                // other dropped files are ignored.
                OpenSaveEntry openEntry = e.OpenEntries.FirstOrDefault(entry => entry.DocumentPackageType == MessageType.SearchAndFilterSettings);
                if (openEntry != null)
                {
                    OpenSearchAndFilterSettings(openEntry);
                }
            }
        }

        private void OpenSearchAndFilterSettings(OpenSaveEntry openEntry)
        {
            try
            {
                // Attached only for this load and removed in finally, so a failing load leaves
                // nothing subscribed.
                Almevan.Shared.HL7.Util.LogFilterSelectorPreferenceUtil.UnknownVersionReading += LogFilterSelectorPreferenceUtil_UnknownVersionReading;
                LogFilterSelectorPreference dataFilter = LogFilterSelectorPreferenceUtil.LoadLogFilterSelectorPreference(openEntry.LocalFullName);
                if (dataFilter != null)
                {
                    // Loaded filters and orders are passed with the flag true, as in
                    // View_New_Clicked.
                    _dataFilterPresenter.AddDataFilters(dataFilter.DataFilters, true);
                    _dataOrderPresenter.AddDataOrders(dataFilter.DataOrders, true);
                }
            }
            finally
            {
                Almevan.Shared.HL7.Util.LogFilterSelectorPreferenceUtil.UnknownVersionReading -= LogFilterSelectorPreferenceUtil_UnknownVersionReading;
            }
        }

        private void InsertNewSegment(EditorSegmentTreeNode segmentNode)
        {
            if (HL7MessageTreeModel.IsSegmentNode(segmentNode))
            {
                EditorMessageTreeNode messageNode;
                HL7MessageTreeModel.FindParent(segmentNode, out messageNode);
                // Needs an empty segment with a segment link and a parent message with a
                // definition and a message object; otherwise nothing happens.
                if (segmentNode.IsEmpty && segmentNode.SegmentLink != null && messageNode != null && messageNode.MessageDefinition != null && messageNode.Message != null)
                {
                    // Generate segment content
                    string segmentText = HL7MessageWriter.WriteSegment(SpecificationDefinitionUtil.CreateMessageTemplateSegment(segmentNode.SegmentLink, messageNode.MessageDefinition, messageNode.SpecificationDefinition, Context.Instance.GenerateMessageTemplateConfiguration), messageNode.Message.FieldDelimiter, messageNode.Message.CharacterEncoding);
                    // An HL7 segment starts with its three-character id, which is cut off here:
                    // "PV1|a|b" becomes "|a|b". A string of three characters or fewer is kept
                    // whole.
                    segmentText = segmentText.Length > 3 ? segmentText.Substring(3) : segmentText;

                    // The rest goes into the message through UpdateNewContent, like an edit from
                    // the content editor.
                    UpdateNewContent(segmentNode, segmentText);
                }
            }
        }

        private void UpdateNewContent(BaseEditorNode baseNode, string newContent)
        {
            if (baseNode != null)
            {
                // Generate modified message content
                EditorMessageTreeNode messageNode;
                // Finds the message node owning the edited node; nothing happens when there is
                // none or it holds no message.
                HL7MessageTreeModel.FindParent(baseNode, out messageNode);
                if (messageNode != null && messageNode.Message != null)
                {
                    Message messageObject = messageNode.Message;
                    // Empty content leaves the message object as it is; it is still swapped in
                    // place and redrawn below.
                    if (!String.IsNullOrEmpty(newContent))
                    {
                        string messageString = HL7MessageWriter.WriteHL7Message(messageObject);
                        int indexEnd;
                        // The message is written to text; BuildMissingContent returns the text
                        // missing before the node and the index where it goes, and that text plus
                        // the new content is inserted there before the whole message is parsed
                        // again.
                        string missingString = HL7MessageTreeModel.BuildMissingContent(baseNode, messageString, out indexEnd);
                        StringBuilder messageStringBuilder = new StringBuilder(messageString);
                        messageString = messageStringBuilder.Insert(indexEnd, missingString + newContent).ToString();

                        messageObject = Message.CreateMessageFromString(messageString);
                    }

                    // Remove and insert message at the same position, and refresh display
                    int messageIndex = FindMessageIndexInBatch(messageNode.Message, _view.MessageEditor.LogReferenceSelection.Messages);
                    if (messageIndex > -1)
                    {
                        // Removing and inserting at the same index keeps the message's position in
                        // the loaded list.
                        _view.MessageEditor.LogReferenceSelection.Messages.RemoveAt(messageIndex);
                        _view.MessageEditor.LogReferenceSelection.Messages.Insert(messageIndex, messageObject);
                        RefreshMessageList(true, _messageListPresenter.CurrentPage);
                    }
                }
            }
        }

        private void EditElement(BaseEditorNode baseNode)
        {
            HL7ContentEditorModel model = null;
            // The model is built from the list's displayed text, so its positions refer to that
            // text.
            string logMessages = _messageListPresenter.GetDisplayedText();
            if (_view.MessageEditor.DisplayedMessages != null)
            {
                model = GetHL7ContentEditorModelFromNode(baseNode, _view.MessageEditor.DisplayedMessages, logMessages, _view.SpecificationDefinition);
            }
            else if (_view.MessageEditor.DisplayedMessagePointers != null)
            {
                model = GetHL7ContentEditorModelFromNode(baseNode, _view.MessageEditor.DisplayedMessagePointers, logMessages, _view.SpecificationDefinition);
            }

            // The editor's DataChanged handler applies edits and its Closed handler detaches both;
            // with neither list set the model stays null and is still passed.
            HL7ContentEditorPresenter editorPresenter = _view.ShowHL7ContentEditor(model);
            editorPresenter.HL7ContentEditor_DataChanged += HL7ContentEditorPresenter_HL7ContentEditor_DataChanged;
            editorPresenter.Closed += HL7ContentEditorPresenter_Closed;
        }

        private void ShowTableDefinition(MessageSelectionArgs messageSelection)
        {
            // Needs a selection and a loaded profile.
            if (messageSelection != null && _view.SpecificationDefinition != null)
            {
                // Determine edit mode
                bool isReadOnly = (!ApplicationContext.Instance.IsWorkgroupEdition && !ApplicationContext.Instance.IsConformance) || _view.SpecificationDocument == null || LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_view.SpecificationDocument);

                // Define the table context to stand alone state
                _view.SpecificationDefinition.TableLibrary.IsStandAlone = true;
                // Read-only unless the edition is workgroup or conformance, the profile is a
                // library document, and that document is neither read-only nor locked by another
                // user. IsStandAlone, set just above, is reset in TableEditorPresenter_Closed.
                TableEditorModel model = new TableEditorModel(_view.SpecificationDefinition.TableLibrary, _view.SpecificationDocument, false, isReadOnly)
                {
                    CurrentTableMetadata = messageSelection.TableMetadata,
                    CurrentTableEntry = messageSelection.TableEntry
                };
                TableEditorPresenter presenter = _view.ShowTableEditor(model);
                presenter.Closed += TableEditorPresenter_Closed;

            }
        }

        private void ShowSelectMessage()
        {
            // Uses the loaded profile's library id, otherwise the stored reference id.
            string referenceId = _view.SpecificationDocument != null ? _view.SpecificationDocument.Id : Context.Instance.ReferenceSpecificationId;
            SelectMessagePresenter presenter = _view.ShowSelectMessage(referenceId);
            presenter.Message_Selected += SelectMessagePresenter_Message_Selected;
        }

        /// <summary>
        /// Returns null for a null node. For a non-empty node it narrows the batch text step by
        /// step: message, segment group, segment, field, component, sub-component. Each step
        /// returns the narrower content and moves indexStart and indexEnd, which stay absolute
        /// positions in messageBatchString; the result feeds the content editor's before-text and
        /// range.
        /// </summary>
        private static HL7ContentEditorModel GetHL7ContentEditorModelFromNode<T>(BaseEditorNode currentEditorNode, List<T> messageBatch, string messageBatchString, SpecificationDefinition specificationDefinition) where T : IMessage
        {
            HL7ContentEditorModel model = null;
            if (currentEditorNode != null)
            {
                EditorMessageTreeNode messageNode;
                EditorSegmentTreeNode segmentNode;
                EditorFieldTreeNode fieldNode;
                EditorComponentTreeNode componentNode;
                EditorSubComponentTreeNode subComponentNode;
                // Levels deeper than the node's own stay null; a field node, for instance, has no
                // component or sub-component.
                HL7MessageTreeModel.FindParent(currentEditorNode, out messageNode, out segmentNode, out fieldNode, out componentNode, out subComponentNode);

                // A segment group has no value of its own, so its emptiness comes from its
                // segments.
                bool isEmpty = HL7MessageTreeModel.IsSegmentGroupNode(currentEditorNode) ? HL7MessageTreeModel.CheckSegmentGroupIsEmpty(currentEditorNode) : currentEditorNode.IsEmpty;
                // An empty node gets no current object, positions or before-text.
                object currentObject = isEmpty ? null : currentEditorNode.Object;
                model = new HL7ContentEditorModel(currentEditorNode, currentObject, null, specificationDefinition, false)
                {
                    Segment = segmentNode != null ? segmentNode.Name : String.Empty,
                    Field = fieldNode != null ? fieldNode.FieldPosition : -1,
                    Component = componentNode != null ? componentNode.ComponentPosition : -1,
                    SubComponent = subComponentNode != null ? subComponentNode.SubComponentPosition : -1,
                };

                if (!isEmpty)
                {
                    int indexStart = -1;
                    int indexEnd = -1;
                    string content = string.Empty;
                    if (messageNode != null && messageNode.Message != null)
                    {
                        // Find the message and get the position + the string before the possible message modification.
                        int messageIndex = 0;
                        // With one message the index stays 0; otherwise it is looked up, -1
                        // included when nothing matches.
                        if (messageBatch != null && messageBatch.Count > 1)
                        {
                            messageIndex = FindMessageIndexInBatch(messageNode.Message, messageBatch);
                        }
                        content = HL7MessageReader.FindMessageInString(messageNode.Message, messageBatchString, messageIndex, out indexStart, out indexEnd);
                        // Start of the message in the batch text, before any narrowing.
                        model.MessageIndexStart = indexStart;
                    }

                    // If we are on a SegmentGroup, we need to specify start and end of the segment group.
                    if (HL7MessageTreeModel.IsSegmentGroupNode(currentEditorNode))
                    {
                        // For a group, the content becomes its segments' text and the range spans
                        // the first to the last segment.
                        content = GetSegmentGroupContentAndPosition(currentEditorNode, messageNode.Message, content, ref indexStart, ref indexEnd);
                    }

                    // Define separators
                    string repeatDelimiter = messageNode.Message.RepeatDelimiter;
                    string componentDelimiter = messageNode.Message.ComponentDelimiter;
                    string subComponentDelimiter = messageNode.Message.SubComponentDelimiter;
                    string escapeDelimiter = messageNode.Message.EscapeDelimiter;

                    // Each step does nothing when its object is null, so the chain ends at the
                    // node's own level; on a field node the component and sub-component steps
                    // leave content and positions unchanged.
                    content = GetSegmentContentAndPosition(segmentNode != null ? segmentNode.Segment : null, messageNode.Message, content, ref indexStart, ref indexEnd);
                    content = GetFieldContentAndPosition(fieldNode != null ? fieldNode.Field : null, segmentNode != null ? segmentNode.Segment : null, content, messageNode.Message.FieldDelimiter, repeatDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                    content = GetComponentContentAndPosition(componentNode != null ? componentNode.Component : null, fieldNode != null ? fieldNode.Field : null, content, componentDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                    content = GetSubComponentContentAndPosition(subComponentNode != null ? subComponentNode.SubComponent : null, componentNode != null ? componentNode.Component : null, content, subComponentDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                    model.IndexStart = indexStart;
                    model.IndexEnd = indexEnd;
                    model.ContentTextBefore = content;
                }
            }

            return model;
        }

        private static string GetSegmentGroupContentAndPosition(BaseNode currentNode, Message messageObject, string content, ref int indexStart, ref int indexEnd)
        {
            string contentBefore = content;
            if (currentNode != null)
            {
                // Concatenates what is found for each segment of the group, each searched in the
                // same content from the same start; the group's start comes from the first segment
                // and its end from the last. E.g. segments at 10–20 and 21–35 give 10–35. An empty
                // or missing list returns the inputs unchanged.
                List<Segment> objectList = HL7MessageTreeModel.GetSegmentObjectInGroup(currentNode);
                if (objectList != null && objectList.Count > 0)
                {
                    string tempContentBefore = String.Empty;
                    int tempIndexStart = indexStart;
                    int tempIndexEnd = indexEnd;
                    int newIndexStart = indexStart;
                    int newIndexEnd = indexEnd;

                    for (int i = 0; i < objectList.Count; i++)
                    {
                        // Reset for each segment so every search is offset from the message start,
                        // not from the previous segment.
                        newIndexStart = indexStart;
                        newIndexEnd = indexEnd;
                        tempContentBefore += GetSegmentContentAndPosition(objectList[i], messageObject, content, ref newIndexStart, ref newIndexEnd);
                        tempIndexStart = i == 0 ? newIndexStart : tempIndexStart;
                        tempIndexEnd = i == objectList.Count - 1 ? newIndexEnd : tempIndexEnd;
                    }
                    indexStart = tempIndexStart;
                    indexEnd = tempIndexEnd;
                    contentBefore = tempContentBefore;
                }
            }

            return contentBefore;
        }

        private static string GetSegmentContentAndPosition(Segment segmentObject, Message messageObject, string content, ref int indexStart, ref int indexEnd)
        {
            string contentBefore = content;
            if (segmentObject != null)
            {
                // Find segment position (start and end)
                int start;
                int end;
                int indexOfSegment = 0;
                if (messageObject != null && messageObject.Segments != null && messageObject.Segments.Count > 0)
                {
                    // IndexOf gives -1 when the segment is not in the message; without a message
                    // or segments the index stays 0. It goes with the object to
                    // FindSegmentInString.
                    indexOfSegment = messageObject.Segments.IndexOf(segmentObject);
                }

                contentBefore = HL7MessageReader.FindSegmentInString(segmentObject, content, indexOfSegment, messageObject.FieldDelimiter, messageObject.EscapeDelimiter, out start, out end);
                // The reader's positions are relative to content; adding the incoming start makes
                // them absolute. E.g. a message at 100 with the segment at 12–40 inside it gives
                // 112–140. indexEnd is computed first because it needs the old indexStart.
                indexEnd = indexStart + end;
                indexStart = indexStart + start;
            }
            return contentBefore;
        }

        private static string GetFieldContentAndPosition(Field fieldObject, Segment segmentObject, string content, string fieldDelimiter, string repeatDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            string contentBefore = content;
            if (fieldObject != null)
            {
                // Find field position (start and end)
                int start;
                int end;
                int indexOfField = 0;
                if (segmentObject != null && segmentObject.Fields != null && segmentObject.Fields.Count > 0)
                {
                    // Index of the field within its segment, -1 when absent, 0 without a segment
                    // or fields.
                    indexOfField = segmentObject.Fields.IndexOf(fieldObject);
                }

                // Same offset rule as for segments; the repeat delimiter is passed as well.
                contentBefore = HL7MessageReader.FindFieldInString(fieldObject, content, indexOfField, fieldDelimiter, repeatDelimiter, escapeDelimiter, out start, out end);
                indexEnd = indexStart + end;
                indexStart = indexStart + start;
            }
            return contentBefore;
        }

        private static string GetComponentContentAndPosition(Component componentObject, Field fieldObject, string content, string componentDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            string contentBefore = content;
            if (componentObject != null)
            {
                // Find component position (start and end)
                int start;
                int end;
                int indexOfComponent = 0;
                if (fieldObject != null && fieldObject.Components != null && fieldObject.Components.Count > 0)
                {
                    indexOfComponent = fieldObject.Components.IndexOf(componentObject);
                }

                // Same offset rule, with the component delimiter and the component's index in its
                // field.
                contentBefore = HL7MessageReader.FindComponentInString(componentObject, content, indexOfComponent, componentDelimiter, escapeDelimiter, out start, out end);
                indexEnd = indexStart + end;
                indexStart = indexStart + start;
            }
            return contentBefore;
        }

        private static string GetSubComponentContentAndPosition(SubComponent subComponentObject, Component componentObject, string content, string subComponentDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            string contentBefore = content;
            if (subComponentObject != null)
            {
                // Find sub-component position (start and end)
                int start;
                int end;
                int indexOfSubComponent = 0;
                if (componentObject != null && componentObject.SubComponents != null && componentObject.SubComponents.Count > 0)
                {
                    indexOfSubComponent = componentObject.SubComponents.IndexOf(subComponentObject);
                }

                // Same offset rule at sub-component level, with the sub-component delimiter.
                contentBefore = HL7MessageReader.FindSubComponentInString(subComponentObject, content, indexOfSubComponent, subComponentDelimiter, escapeDelimiter, out start, out end);
                indexEnd = indexStart + end;
                indexStart = indexStart + start;
            }
            return contentBefore;
        }

        private void RefreshMessageList(bool forceRefresh, int page)
        {
            // Called from loading threads too; re-enters itself on the view's thread through
            // DelegateRefreshMessageList.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateRefreshMessageList(RefreshMessageList), forceRefresh, page);
            }
            else
            {
                try
                {
                    // Without force and with auto-apply off, nothing is recomputed and only Apply
                    // Changes is enabled.
                    if (forceRefresh || _view.AutoApplyChanges)
                    {
                        // Both lists are cleared first, so at most one is set afterwards; the rest
                        // of the class picks full messages or pointers by which one is non-null.
                        _view.MessageEditor.DisplayedMessages = null;
                        _view.MessageEditor.DisplayedMessagePointers = null;
                        LogReferenceSelectionModel logReferenceSelection = _view.MessageEditor.LogReferenceSelection;
                        LibraryDocument referenceSpecificationDocument = _view.SpecificationDocument;
                        SpecificationDefinition referenceSpecificationDefinition = _view.SpecificationDefinition;
                        List<StringPartType> messageBatchTypes = new List<StringPartType>() { StringPartType.Message, StringPartType.Unknown, StringPartType.Header, StringPartType.Footer };

                        _view.ShowLoadingIcon();
                        // With no selection the lists stay cleared and nothing is validated.
                        if (logReferenceSelection != null)
                        {
                            List<List<object>> orderMaterial = null;
                            // Stored active filters take precedence; before the first filter
                            // change the panel's enabled filters are read directly.
                            List<DataFilter> dataFilters = _view.MessageEditor.ActiveDataFilters ?? _dataFilterPresenter.GetDataFilters().Where(entry => entry.Enabled == true).ToList();

                            //Manage light load
                            if (logReferenceSelection.LowMemoryUsageModeEnabled)
                            {
                                // Low-memory mode works on message pointers: only filtering
                                // applies, no ordering, and DataOrderEnabled false drops the order
                                // entries from the list's menus.
                                _view.DataOrderEnabled = false;
                                _view.MessageEditor.DisplayedMessagePointers = HL7MessageFilter.FilterMessages(dataFilters, logReferenceSelection.MessagePointers, referenceSpecificationDefinition, false, out orderMaterial);

                                HashSet<string> segmentsInHl7MessageLog = HL7MessageReader.GetSegmentsInMessageList(_view.MessageEditor.DisplayedMessagePointers);
                                _messageListPresenter.DisplayData(new LogMessageListModel(referenceSpecificationDocument, referenceSpecificationDefinition, _view.MessageEditor.DisplayedMessagePointers, segmentsInHl7MessageLog, orderMaterial, messageBatchTypes, logReferenceSelection.IsEmptySource), page);
                            }
                            else
                            {
                                _view.DataOrderEnabled = true;
                                // Full mode filters, then orders; the orderMaterial from filtering
                                // feeds OrderMessages and is replaced by its output, which the
                                // list model receives.
                                _view.MessageEditor.DisplayedMessages = HL7MessageFilter.FilterMessages<Message>(dataFilters, logReferenceSelection.Messages, referenceSpecificationDefinition, false, out orderMaterial);

                                // Same precedence as for the filters.
                                List<DataOrder> dataOrder = _view.MessageEditor.ActiveDataOrders ?? _dataOrderPresenter.GetDataOrders().Where(entry => entry.Enabled == true).ToList();
                                _view.MessageEditor.DisplayedMessages = HL7MessageOrder.OrderMessages(dataOrder, _view.MessageEditor.DisplayedMessages, orderMaterial, referenceSpecificationDefinition, out orderMaterial);

                                HashSet<string> segmentsInHl7MessageLog = HL7MessageReader.GetSegmentsInMessageList(_view.MessageEditor.DisplayedMessages);
                                _messageListPresenter.DisplayData(new LogMessageListModel(referenceSpecificationDocument, referenceSpecificationDefinition, _view.MessageEditor.DisplayedMessages, segmentsInHl7MessageLog, orderMaterial, messageBatchTypes, true, logReferenceSelection.IsEmptySource), page);
                            }
                            // Validation follows each recomputed display.
                            RefreshValidation(false);
                        }
                        _view.HideLoadingIcon();
                        // The display now matches the settings, so Apply Changes stays disabled
                        // until the next unforced change with auto-apply off.
                        _view.ApplyChangesEnabled = false;
                    }
                    else
                    {
                        _view.ApplyChangesEnabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // Hides the loading icon that an exception after ShowLoadingIcon would
                    // otherwise leave shown.
                    _view.HideLoadingIcon();
                    ManageException(ex);
                }
            }
        }

        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress, string messageProgress)
        {
            // Re-enters on the view's thread like RefreshMessageList.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), progress, messageProgress);
            }
            else
            {
                try
                {
                    if (progress != null)
                    {
                        // The first element (index 0 or 1) of an unfinished load shows the icon,
                        // later ones below the total update it, and reaching the total updates and
                        // hides it. E.g. total 500: index 1 shows, 250 updates, 500 updates and
                        // hides.
                        if (progress.IndexCurrentElement <= 1 && !progress.Finished)
                        {
                            _view.ShowProgressIcon(messageProgress, progress.TotalElement);
                        }
                        else if (progress.IndexCurrentElement < progress.TotalElement)
                        {
                            _view.UpdateProgressIcon(messageProgress, progress.IndexCurrentElement, progress.TotalElement);
                        }
                        else
                        {
                            _view.UpdateProgressIcon(messageProgress, progress.IndexCurrentElement, progress.TotalElement);
                            _view.HideProgressIcon();
                        }

                        if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                        {
                            // A finished flag hides it as well; for an unknown total of
                            // Int32.MaxValue this is how the display ends.
                            _view.HideProgressIcon();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ManageException(ex);
                }
            }
        }

        #endregion

        #region Intern class/enum
        /// <summary>
        /// Matches RefreshMessageList so InvokeMethod can call it back on the view's thread.
        /// </summary>
        protected delegate void DelegateRefreshMessageList(bool forceRefresh, int page);

        /// <summary>
        /// Matches UpdateMessageLoadingStatus for the same re-entry through InvokeMethod.
        /// </summary>
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress, string messageProgress);
        #endregion
    }
}
