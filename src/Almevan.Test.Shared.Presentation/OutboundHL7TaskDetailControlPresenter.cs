/*
 * Presents one outbound HL7 task and keeps its message text in step with whichever editor shows
 * it: an ER7 message list, an XML message list, or plain free text when the content is a generator
 * reference. The task model on the view (`OutboundHL7TaskDetail`) is the shared state: each Show*
 * method writes the displayed content back into its `Message` property, and the ER7 and XML show
 * methods also set the matching format flag. Only one list presenter is bound at a time. Creating
 * one unbinds the other, and free text unbinds both. Dialogs such as the generator picker,
 * criteria editor, message editors, message selector and connection editor are opened through the
 * view, and their events are detached when they close or fire. `RegisterView` must run before
 * `DisplayData` or any view event.
 */
namespace Almevan.Test.Shared.Presentation
{
#region (Comments)

#region (Using Directives)

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using Almevan.Test.BusinessObject;
    using Almevan.Shared;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using Almevan.Shared.Xml;
    using Almevan.Shared.Xml.UI.Presentation;
    using MessageEditorControlPresenter = Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;
    using XmlMessageWriter = Almevan.Shared.Xml.XmlMessageWriter;
    using XmlMessageReader = Almevan.Shared.Xml.XmlMessageReader;

    using Message = Almevan.Shared.HL7.Message.Message;
    using XmlMessage = Almevan.Shared.Xml.Message;

#endregion

#endregion

    /// <summary>
    /// Mediates between the task detail view and its child list presenters and dialogs, and raises
    /// `DataChanged` when the task content changes through the view or an editor.
    /// </summary>
    public class OutboundHL7TaskDetailControlPresenter : PresenterBase
    {
        #region (Attributes)

        /// <summary>
        /// Set only when base registration succeeds. Nearly every handler reads
        /// `OutboundHL7TaskDetail` from it without a null check.
        /// </summary>
        private IOutboundHL7TaskDetailControlView _view;

        /// <summary>
        /// Source of every menu label, dialog title and file filter used below.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// Selection captured by `AddVariableEr7` or `AddCriteriaEr7` and read later by the
        /// generator-closed and criteria-apply handlers to find the field to rewrite. Both flows
        /// share it, so a later menu action overwrites the position of an earlier one.
        /// </summary>
        private MessageSelectionArgs _messageSelectionArgs;

        /// <summary>
        /// Non-null only while the ER7 list is shown. It is assigned only in
        /// `ShowMessageListControlEr7` and cleared only in `UnbindMessageListControlEr7`.
        /// </summary>
        private LogMessageListControlPresenter _messageListPresenterEr7;

        /// <summary>
        /// Non-null only while the XML list is shown. Creating it clears the ER7 presenter, and
        /// creating the ER7 presenter clears this one, so after any Show* call at most one of the
        /// two is set.
        /// </summary>
        private MessageListControlPresenter _messageListPresenterXml;

        /// <summary>
        /// Kept so `CriteriaEditorPresenter_Closed` can detach both of its handlers. It is reset to
        /// null when the editor closes.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;

        #endregion

        #region (Events)

        /// <summary>
        /// Raised after a view property change, an ER7 editor data change or an XML editor close,
        /// with the task model in the args and the originating sender passed through.
        /// </summary>
        public event EventHandler<OutboundHL7TaskDetailDataChangedEventArgs> OutboundHL7TaskDetail_DataChanged;

        /// <summary>
        /// Relays the ER7 list's profile-definition request to whoever owns this presenter.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region (Public Methods)

        /// <summary>
        /// Binds the view only if the base class accepts it. If the base does not report the view
        /// as registered, nothing is subscribed and `_view` stays unset.
        /// </summary>
        public void RegisterView(IOutboundHL7TaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.OutboundHL7TaskDetail_PropertyChanged += this.View_OutboundHL7TaskDetail_PropertyChanged;
                    this._view.EditNetworkConnections_Clicked += this.View_EditNetworkConnections_Clicked;
                    this._view.GenerateMessage_Clicked += this.View_GenerateMessage_Clicked;
                    this._view.Edit_Clicked += this.View_Edit_Clicked;
                    this._view.BrowseLogsFilePath_Clicked += this.View_BrowseLogsFilePath_Clicked;
                    this._view.FreeTextActions_Needed += this.View_FreeTextActions_Needed;
                    this._view.BrowseProfile_Clicked += this.View_BrowseProfile_Clicked;

                    // Seeds the view's connection list from the shared application settings. The
                    // connection editor can later replace it.
                    this._view.NetworkConnections = Almevan.Shared.ApplicationContext.Instance.CommonSettings.NetworkConnections;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Detaches every view handler and both list presenters. Any exception during teardown is
        /// swallowed so unregistering never throws.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.OutboundHL7TaskDetail_PropertyChanged -= View_OutboundHL7TaskDetail_PropertyChanged;
                    _view.EditNetworkConnections_Clicked -= View_EditNetworkConnections_Clicked;
                    _view.GenerateMessage_Clicked -= View_GenerateMessage_Clicked;
                    _view.Edit_Clicked -= View_Edit_Clicked;
                    _view.BrowseLogsFilePath_Clicked -= View_BrowseLogsFilePath_Clicked;
                    _view.FreeTextActions_Needed -= View_FreeTextActions_Needed;
                    _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
                }
                // Drops the list presenter subscriptions too, so a view reused later does not
                // still route list events here.
                UnbindMessageListControlEr7();
                UnbindMessageListControlXml();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chooses how to show the task's message. It shows a parsed list when the content parses,
        /// and free text when parsing fails but the content matches the generic generator pattern.
        /// Exceptions go to `ManageException` rather than the caller.
        /// </summary>
        public void DisplayData(OutboundHL7TaskDetailModel data)
        {
            try
            {
                this._view.OutboundHL7TaskDetail = data;

                // A null message is treated as empty text so the parsers and the regex always get
                // a string.
                var messageContent = this._view.OutboundHL7TaskDetail.Message ?? string.Empty;

                // XML is used only when the task asks for it and the XML module is enabled.
                // Otherwise the content goes down the ER7 path even if `UseXmlFormat` is true.
                if (this._view.OutboundHL7TaskDetail.UseXmlFormat == true && Almevan.Shared.ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    var xmlMessage = XmlMessageReader.ReadMessageFromString(messageContent, true);

                    // A parse failure that does not match the generator pattern still shows the
                    // XML list, with a null message.
                    if (xmlMessage == null && Regex.IsMatch(messageContent, Generator.PATTERN_GENERATOR_GENERIC) == true)
                    {
                        this.ShowMessageFreeText(messageContent);
                    }
                    else
                    {
                        this.ShowMessageListControlXml(xmlMessage);
                    }
                }
                else
                {
                    // In the ER7 path, zero parsed messages plus a generator-pattern match means
                    // free text. Otherwise the list is shown, and showing it rewrites `Message`
                    // with the writer's serialized form of what was parsed.
                    var er7Messages = Message.CreateMessagesFromString(messageContent);

                    if (er7Messages.Count == 0 && Regex.IsMatch(messageContent, Generator.PATTERN_GENERATOR_GENERIC) == true)
                    {
                        this.ShowMessageFreeText(messageContent);
                    }
                    else
                    {
                        this.ShowMessageListControlEr7(er7Messages);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        #endregion

        #region (Private Methods)

        /// <summary>
        /// Reacts to format switches on the view. Turning a format flag on replaces the content
        /// with an empty list of that format. Every property change then raises `DataChanged`.
        /// </summary>
        private void View_OutboundHL7TaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Unsubscribed during the switch because the Show* methods assign
                // `UseER7Format`/`UseXmlFormat` and `Message` themselves, which must not re-enter
                // this handler.
                _view.OutboundHL7TaskDetail_PropertyChanged -= View_OutboundHL7TaskDetail_PropertyChanged;

                // Only a flag that became true triggers a switch. A flag turning false is ignored
                // here.
                if (e.PropertyName == "UseER7Format" && _view.OutboundHL7TaskDetail.UseER7Format)
                {
                    ShowMessageListControlEr7(null);
                }
                else if (e.PropertyName == "UseXmlFormat" && _view.OutboundHL7TaskDetail.UseXmlFormat)
                {
                    ShowMessageListControlXml(null);
                }

                // Re-attached before `DataChanged` is raised, so listeners see a presenter that is
                // listening again.
                _view.OutboundHL7TaskDetail_PropertyChanged += View_OutboundHL7TaskDetail_PropertyChanged;

                OnOutboundHL7TaskDetail_DataChanged(sender, new OutboundHL7TaskDetailDataChangedEventArgs(_view.OutboundHL7TaskDetail));
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Opens the connection editor preselected on the task's current connection. The Closed
        /// handler detaches itself and applies the result.
        /// </summary>
        private void View_EditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowNetworkConnectionEditor(_view.OutboundHL7TaskDetail.SelectedConnection).Closed += NetworkConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Opens the message selector for the task's specification. Its handler fills the ER7 list
        /// with the generated message.
        /// </summary>
        private void View_GenerateMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSelectMessage(_view.OutboundHL7TaskDetail.SpecificationId).Message_Selected += SelectMessagePresenter_Message_Selected;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        private void View_Edit_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowEditMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Lets the user pick where logs are saved. The suggested file name is the outbound task's
        /// name plus the default extension for XML messages or message logs, depending on the
        /// format flag.
        /// </summary>
        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                var filter = ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7FileTaskDetailControlBrowseLogsFilePathFile");
                var documentPackageType = _view.OutboundHL7TaskDetail.UseXmlFormat ? DocumentPackageType.XmlMessage : DocumentPackageType.MessageLog;
                var fileName = string.Format("{0}.{1}", _view.OutboundHL7TaskDetail.OutboundHL7.Name, DocumentPackageTypeUtil.GetDefaultExtension(documentPackageType));

                var saveResult = _view.ShowLocalSaveDialog(filter, documentPackageType, fileName);
                // A cancelled dialog, or a result without a save entry, leaves `LogsFilePath`
                // unchanged.
                if (saveResult != null && saveResult.SaveEntry != null)
                {
                    _view.OutboundHL7TaskDetail.LogsFilePath = saveResult.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Builds the context menu for free-text mode: an ungrouped Use Variable entry, plus a
        /// group 1 Clear entry.
        /// </summary>
        private void View_FreeTextActions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                var resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");

                e.Actions.Add(new MenuEntry() { DisplayName = resource, EventHandler = UseVariable });

                // Clear picks its handler from the format flag. `ClearEr7` empties into the ER7
                // list and `ClearXml` into the XML list, so clearing also leaves free-text mode.
                if (_view.OutboundHL7TaskDetail.UseER7Format)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 1, EventHandler = ClearEr7 });
                }
                else
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 1, EventHandler = ClearXml });
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Lets the user pick a specification from the library. An ER7 or XML specification is
        /// offered depending on the format flag.
        /// </summary>
        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                var filter = ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7TaskDetailControl_BrowseProfile");
                var documentPackageType = _view.OutboundHL7TaskDetail.UseXmlFormat ? DocumentPackageType.XmlSpecification : DocumentPackageType.HL7Specification;
                var openResult = _view.ShowLibraryOpenDialog(filter, documentPackageType, OpenDialogType.OpenModel);

                // Nothing changes unless an entry was chosen and it exists in the library.
                if (openResult != null && openResult.OpenEntry != null && openResult.OpenEntry.LibraryExists)
                {
                    // The id is assigned before the specification document and definitions are
                    // read back for the list presenters below.
                    _view.OutboundHL7TaskDetail.SpecificationId = openResult.OpenEntry.LibraryFile.LibraryDocument.Id;

                    // Pushes the specification to whichever list presenter exists. When the task
                    // is in free-text mode, neither exists and only the id changes.
                    if (_messageListPresenterEr7 != null)
                    {
                        _messageListPresenterEr7.UpdateSpecificationDefinition(_view.OutboundHL7TaskDetail.SpecificationDocument, _view.OutboundHL7TaskDetail.SpecificationDefinition);
                    }
                    if (_messageListPresenterXml != null)
                    {
                        _messageListPresenterXml.UpdateSpecificationDefinition(_view.OutboundHL7TaskDetail.SpecificationDefinitionXml);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Opens the generator dialog with the current message text as the variable to preselect
        /// and an empty new-variable base name. On close, the chosen generator's name becomes the
        /// whole message as free text.
        /// </summary>
        private void UseVariable(MenuEntryEventArgs e)
        {
            try
            {
                var resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_UseVariableDialogTitle");

                ShowGeneratorDetail(resource, _view.OutboundHL7TaskDetail.Message, string.Empty).Closed += GeneratorDetailPresenter_UseVariable_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Handles text edits from the ER7 message editor. It reparses the editor text, redisplays
        /// the list (which rewrites `Message`) and raises `DataChanged`.
        /// </summary>
        private void HL7MessageEditorPresenter_HL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            try
            {
                if (_view.OutboundHL7TaskDetail != null)
                {
                    var messages = Message.CreateMessagesFromString(e.Message);

                    ShowMessageListControlEr7(messages);

                    OnOutboundHL7TaskDetail_DataChanged(sender, new OutboundHL7TaskDetailDataChangedEventArgs(_view.OutboundHL7TaskDetail));
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Detaches both editor handlers so a closed editor no longer updates this task.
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
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Fills the ER7 list with the message picked in the selector.
        /// </summary>
        private void SelectMessagePresenter_Message_Selected(object sender, SelectMessageEventArgs e)
        {
            try
            {
                var presenter = sender as SelectMessagePresenter;

                if (presenter != null)
                {
                    // Detached on the first selection, so each opening of the selector delivers at
                    // most one message here.
                    presenter.Message_Selected -= SelectMessagePresenter_Message_Selected;
                }

                // The message is applied only when a specification was chosen, text was generated
                // and the task has an outbound message.
                if (e != null && e.SpecificationDefinition != null && string.IsNullOrEmpty(e.GeneratedMessageText) == false && _view.OutboundHL7TaskDetail != null && _view.OutboundHL7TaskDetail.OutboundHL7 != null)
                {
                    List<Message> messages = null;

                    // When text was generated but no parsed message came with it, `messages` stays
                    // null and the ER7 list is shown empty.
                    if (e.GeneratedMessage != null)
                    {
                        messages = new List<Message> { e.GeneratedMessage };
                    }

                    this.ShowMessageListControlEr7(messages);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Writes the chosen generator's name into the field recorded by `AddVariableEr7`, then
        /// redisplays the list so the change reaches `Message`.
        /// </summary>
        private void GeneratorDetailPresenter_AddVariableEr7_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                var presenter = sender as GeneratorsDetailPresenter;

                if (presenter != null)
                {
                    presenter.Closed -= GeneratorDetailPresenter_AddVariableEr7_Closed;
                }

                // A cancelled dialog has no selected generator, and then nothing is written.
                if (e.SelectedGenerator != null && _messageSelectionArgs != null)
                {
                    var hl7Field = _messageSelectionArgs.HL7Field;
                    var messages = _messageListPresenterEr7.Messages;

                    // Indexes are checked only against the upper bound of the current list. The
                    // list must still hold the message and segment that were selected when the
                    // menu opened.
                    if (messages != null && _messageSelectionArgs.MessageIndex < messages.Count && string.IsNullOrEmpty(hl7Field.Segment) == false)
                    {
                        if (hl7Field.Field != null)
                        {
                            var message = messages[_messageSelectionArgs.MessageIndex];

                            if (_messageSelectionArgs.SegmentIndex < message.Segments.Count)
                            {
                                // Edits the message object held by the list presenter in place. A
                                // missing repetition becomes 0, and a missing component or
                                // subcomponent becomes -1. For example, field 5 with no component
                                // becomes `ChangeElementValue(5, 0, -1, -1, name)`.
                                message.Segments[_messageSelectionArgs.SegmentIndex].ChangeElementValue
                                (
                                    hl7Field.Field.GetValueOrDefault(),
                                    hl7Field.FieldRepetition.GetValueOrDefault(),
                                    hl7Field.Component.GetValueOrDefault(-1),
                                    hl7Field.SubComponent.GetValueOrDefault(-1),
                                    e.SelectedGenerator.Name
                                );

                                ShowMessageListControlEr7(messages);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Replaces the entire message with the chosen generator name as free text. A cancelled
        /// dialog leaves the message unchanged.
        /// </summary>
        private void GeneratorDetailPresenter_UseVariable_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                var presenter = sender as GeneratorsDetailPresenter;

                if (presenter != null)
                {
                    presenter.Closed -= GeneratorDetailPresenter_UseVariable_Closed;
                }

                if (e.SelectedGenerator != null)
                {
                    ShowMessageFreeText(e.SelectedGenerator.Name);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Applies the connection editor's result. The connection list is refreshed whenever the
        /// editor returns one.
        /// </summary>
        private void NetworkConnectionEditorPresenter_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                var presenter = sender as NetworkConnectionEditorPresenter;

                if (presenter != null)
                {
                    presenter.Closed -= NetworkConnectionEditorPresenter_Closed;
                }

                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                if (e.SelectedConnection != null)
                {
                    // With no connection set yet, the selection is adopted silently and the
                    // default connection is switched off.
                    if (string.IsNullOrEmpty(_view.OutboundHL7TaskDetail.SelectedConnection) == true)
                    {
                        _view.OutboundHL7TaskDetail.UseDefaultConnection = false;
                        _view.OutboundHL7TaskDetail.SelectedConnection = e.SelectedConnection.Id;
                    }
                    else if (_view.OutboundHL7TaskDetail.SelectedConnection != e.SelectedConnection.Id)
                    {
                        var resourceTitle = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        var resourceLabel = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");

                        var result = _view.ShowQuestion(new QuestionMessage(resourceTitle, resourceLabel, MessageBoxButton.YesNo));

                        if (result == DialogResult.Yes)
                        {
                            _view.OutboundHL7TaskDetail.UseDefaultConnection = false;
                            _view.OutboundHL7TaskDetail.SelectedConnection = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        private void MessageListPresenterEr7_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.LoadMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Marks the paste as handled even when the clipboard held nothing parsable, so the list
        /// control never applies its own paste.
        /// </summary>
        private void MessageListPresenterEr7_Content_Pasted(object sender, PasteContentOnMessageEventArgs e)
        {
            try
            {
                this.PasteMessageFromClipboard();

                e.Handled = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Loads the first dropped entry whatever its package type. `LoadMessages` then decides
        /// between XML and ER7 from the file itself.
        /// </summary>
        private void MessageListPresenterEr7_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    LoadMessages(e.OpenEntries.First());
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Copies the list's displayed text into `Message`, so edits made in the list become the
        /// stored task content.
        /// </summary>
        private void MessageListPresenterEr7_Text_Changed(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                _view.OutboundHL7TaskDetail.Message = _messageListPresenterEr7.GetDisplayedText();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Builds the ER7 list's context menu in three groups: field actions or Use Variable (group
        /// 1), Create/Edit (group 2), and Paste/Clear (group 3).
        /// </summary>
        private void MessageListPresenterEr7_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                var resource = string.Empty;

                var messages = _messageListPresenterEr7.Messages;

                // Field-level actions need a non-empty list and a selection with both a segment
                // and a field. An empty list offers Use Variable instead.
                if (messages != null && messages.Count > 0)
                {
                    var hasSegment = string.IsNullOrEmpty(e.MessageSelection.Segment) == false;
                    var hasField = e.MessageSelection.Field != null;

                    if (hasSegment && hasField)
                    {
                        // The resource is a format string that receives the selection's position
                        // text.
                        resource = string.Format(ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_AddVariable"), e.MessageSelection.Position);

                        e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = e.MessageSelection, GroupID = 1, EventHandler = AddVariableEr7 });

                        resource = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");

                        e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = e.MessageSelection, GroupID = 1, EventHandler = AddCriteriaEr7 });
                    }
                }
                else
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = e.MessageSelection, GroupID = 1, EventHandler = UseVariable });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_CreateMessage");

                e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 2, EventHandler = CreateMessageEr7 });

                resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Edit");

                // Edit is always listed but is disabled when the list is empty.
                e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 2, Enabled = messages != null && messages.Count > 0, EventHandler = EditEr7 });

                List<Message> er7Messages;
                XmlMessage xmlMessage;

                // The clipboard is parsed every time the menu is built, so Paste appears only when
                // the clipboard currently holds a message.
                ConvertClipboardTextAsMessageObject(out er7Messages, out xmlMessage);

                // ER7 content takes precedence over XML. Pasting XML from this menu switches the
                // task to the XML list.
                if (er7Messages != null)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = er7Messages, GroupID = 3, EventHandler = PasteEr7 });
                }
                else if (xmlMessage != null)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = xmlMessage, GroupID = 3, EventHandler = PasteXml });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");

                e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 3, EventHandler = ClearEr7 });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Re-raises through this presenter's event and keeps the list as the sender.
        /// </summary>
        private void MessageListPresenterEr7_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            this.OnShowProfileDefinition_Clicked(sender, e);
        }

        /// <summary>
        /// Records the selected field and opens the generator dialog. The dialog preselects a
        /// generator named like the field's current content, or else one based on the field
        /// position.
        /// </summary>
        private void AddVariableEr7(MenuEntryEventArgs e)
        {
            try
            {
                _messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;

                if (_messageSelectionArgs != null)
                {
                    // The dialog title includes the field position, inserted into a format
                    // resource.
                    var resource = string.Format(ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControlVariablesDetailTitle"), _messageSelectionArgs.Position);

                    ShowGeneratorDetail(resource, _messageSelectionArgs.Content, _messageSelectionArgs.Position).Closed += GeneratorDetailPresenter_AddVariableEr7_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Records the selected field and opens the criteria editor for the task's scenario suite
        /// and specification, respecting the task's read-only flag.
        /// </summary>
        private void AddCriteriaEr7(MenuEntryEventArgs e)
        {
            try
            {
                _messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;

                if (_messageSelectionArgs != null)
                {
                    var model = new TestCriteriaEditorModel(_view.OutboundHL7TaskDetail.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = _view.OutboundHL7TaskDetail.ScenarioSuite,
                        ReferenceSpecificationId = _view.OutboundHL7TaskDetail.SpecificationId,
                    };

                    // The presenter is kept so both handlers can be detached on close. Apply may
                    // fire several times before that.
                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(model);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Same flow as the Generate Message button: choose a message from the task's
        /// specification.
        /// </summary>
        private void CreateMessageEr7(MenuEntryEventArgs e)
        {
            try
            {
                _view.ShowSelectMessage(_view.OutboundHL7TaskDetail.SpecificationId).Message_Selected += SelectMessagePresenter_Message_Selected;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Opens the editor for the current format.
        /// </summary>
        private void EditEr7(MenuEntryEventArgs e)
        {
            try
            {
                ShowEditMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Replaces the content with an empty ER7 list, which also switches the task to ER7.
        /// </summary>
        private void ClearEr7(MenuEntryEventArgs e)
        {
            try
            {
                ShowMessageListControlEr7(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Pastes the messages parsed when the menu was built, not the clipboard as it is at click
        /// time.
        /// </summary>
        private void PasteEr7(MenuEntryEventArgs e)
        {
            try
            {
                var messages = e.MenuEntry.Value as List<Message>;

                ShowMessageListControlEr7(messages);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        private void MessageListPresenterXml_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                LoadMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Picks the first dropped entry that is an XML message or a message log. If none matches,
        /// `LoadMessages` receives null and does nothing. This path leaves `e.Handled` untouched.
        /// </summary>
        private void MessageListPresenterXml_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    var firstOpenEntry = e.OpenEntries.FirstOrDefault(entry =>
                        entry.DocumentPackageType == DocumentPackageType.XmlMessage
                        || entry.DocumentPackageType == DocumentPackageType.MessageLog
                    );

                    this.LoadMessages(firstOpenEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Builds the XML list's context menu. The stored message is reparsed to decide which
        /// entries apply.
        /// </summary>
        private void MessageListPresenterXml_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            try
            {
                var resource = string.Empty;
                var xmlMessage = XmlMessageReader.ReadMessageFromString(_view.OutboundHL7TaskDetail.Message, true);

                // Content that is not parsable XML, such as a generator reference, offers Use
                // Variable to turn it into free text.
                if (xmlMessage == null)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 0, EventHandler = UseVariable });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Edit");

                // Edit is enabled only when the stored text parses as XML.
                e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 1, Enabled = xmlMessage != null, EventHandler = EditXml });

                List<Message> er7Messages;
                XmlMessage pasteXmlMessage;

                ConvertClipboardTextAsMessageObject(out er7Messages, out pasteXmlMessage);

                if (er7Messages != null)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");

                    // Both paste entries carry a Ctrl+V shortcut here. ER7 clipboard content takes
                    // precedence and switches the task to the ER7 list.
                    e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = er7Messages, GroupID = 3, ShortcutKeys = Keys.Control | Keys.V, EventHandler = PasteEr7 });
                }
                else if (pasteXmlMessage != null)
                {
                    resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");

                    e.Actions.Add(new MenuEntry() { DisplayName = resource, Value = pasteXmlMessage, GroupID = 3, ShortcutKeys = Keys.Control | Keys.V, EventHandler = PasteXml });
                }

                resource = ResourceUtil.GetResource(_resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");

                e.Actions.Add(new MenuEntry() { DisplayName = resource, GroupID = 3, EventHandler = ClearXml });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        private void EditXml(MenuEntryEventArgs e)
        {
            try
            {
                ShowEditMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Shows the XML message parsed when the menu was built.
        /// </summary>
        private void PasteXml(MenuEntryEventArgs e)
        {
            try
            {
                var xmlMessage = e.MenuEntry.Value as XmlMessage;

                ShowMessageListControlXml(xmlMessage);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Replaces the content with an empty XML list.
        /// </summary>
        private void ClearXml(MenuEntryEventArgs e)
        {
            try
            {
                ShowMessageListControlXml(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Applies the XML editor's result. The tree's expanded nodes and selection are read from
        /// the editor before its handler is detached, then restored on the redisplayed list.
        /// </summary>
        private void MessageEditorPresenterXml_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                Dictionary<string, List<string>> expandedNodes = null;
                List<MessageElement> selectedElements = null;
                var presenter = sender as MessageEditorControlPresenter;

                // When the sender is not the editor type, null node and selection state is passed
                // on to the list.
                if (presenter != null)
                {
                    expandedNodes = presenter.GetExpandedNodes();
                    selectedElements = presenter.GetSelectedMessageElements();

                    presenter.Closed -= MessageEditorPresenterXml_Closed;
                }

                // The edited message comes in `e.Object`. A non-XML object shows the XML list with
                // a null message.
                var message = e.Object as XmlMessage;

                ShowMessageListControlXml(message);

                _messageListPresenterXml.ExpandNodes(expandedNodes);
                _messageListPresenterXml.SelectMessageElements(selectedElements);

                OnOutboundHL7TaskDetail_DataChanged(sender, new OutboundHL7TaskDetailDataChangedEventArgs(_view.OutboundHL7TaskDetail));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Writes the criteria text into the selected field of the selected message, then
        /// redisplays the list so `Message` is rewritten.
        /// </summary>
        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var model = e.Object as CriteriaEditorModel;

                if (model != null && _messageSelectionArgs != null)
                {
                    var hl7Field = _messageSelectionArgs.HL7Field;
                    var messages = _messageListPresenterEr7.Messages;

                    // The message index is bounds-checked against the current list. The segment is
                    // addressed by name, not by the captured segment index.
                    if (messages != null && _messageSelectionArgs.MessageIndex < messages.Count && string.IsNullOrEmpty(hl7Field.Segment) == false)
                    {
                        if (hl7Field.Field != null)
                        {
                            var message = messages[_messageSelectionArgs.MessageIndex];

                            // Unlike the variable path, this call is made on the message with the
                            // segment name and passes no repetition. A missing component or
                            // subcomponent becomes -1.
                            message.ChangeElementValue
                            (
                                hl7Field.Segment,
                                hl7Field.Field.GetValueOrDefault(),
                                hl7Field.Component.GetValueOrDefault(-1),
                                hl7Field.SubComponent.GetValueOrDefault(-1),
                                model.Criteria
                            );

                            ShowMessageListControlEr7(messages);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Detaches both handlers and forgets the editor, so a new criteria editor starts clean.
        /// </summary>
        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                }

                _criteriaEditorPresenter = null;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.CATCH, ex);
            }
        }

        /// <summary>
        /// Raises `DataChanged` only when something is subscribed.
        /// </summary>
        protected void OnOutboundHL7TaskDetail_DataChanged(object sender, OutboundHL7TaskDetailDataChangedEventArgs e)
        {
            if (OutboundHL7TaskDetail_DataChanged != null)
            {
                OutboundHL7TaskDetail_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the profile-definition event only when something is subscribed.
        /// </summary>
        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Opens the editor that matches the format flag. Nothing happens when no task is loaded.
        /// </summary>
        private void ShowEditMessage()
        {
            if (_view.OutboundHL7TaskDetail != null)
            {
                if (this._view.OutboundHL7TaskDetail.UseXmlFormat == true)
                {
                    // Expects the XML list to be shown whenever the flag is XML. Its expanded
                    // nodes and selection are copied to the editor so the view state carries over.
                    var expandedNodes = _messageListPresenterXml.GetExpandedNodes();
                    var selectedElements = _messageListPresenterXml.GetSelectedMessageElements();
                    var editor = _view.ShowMessageEditorXml();

                    // Closed is subscribed before data is loaded, so the edited result always
                    // returns through `MessageEditorPresenterXml_Closed`.
                    editor.Closed += MessageEditorPresenterXml_Closed;

                    // Offers the scenario suite's generator names as variables, or null when there
                    // is no suite.
                    var variables = (_view.OutboundHL7TaskDetail.ScenarioSuite != null) ? _view.OutboundHL7TaskDetail.ScenarioSuite.Generators.Select(entry => entry.Name).ToList() : null;

                    // The editor receives only the first displayed message, or null when the list
                    // is empty.
                    editor.DisplayData(_messageListPresenterXml.GetDisplayedMessages().FirstOrDefault(), variables);
                    editor.ExpandNodes(expandedNodes);
                    editor.SelectMessageElements(selectedElements);
                }
                else
                {
                    // The ER7 editor gets the suite's generators, or an empty list without a
                    // suite. It is seeded from the outbound message's name, packet and
                    // specification id, not from `Message`.
                    var variables = (_view.OutboundHL7TaskDetail.ScenarioSuite != null) ? _view.OutboundHL7TaskDetail.ScenarioSuite.Generators : new List<Generator>();
                    var outboundMessage = _view.OutboundHL7TaskDetail.OutboundHL7;
                    var editor = _view.ShowHL7MessageEditor(new HL7MessageEditorModel(outboundMessage.Name, outboundMessage.Packet, outboundMessage.SpecificationId, variables, _view.OutboundHL7TaskDetail.IsReadOnly));

                    // Edits flow back through `DataChanged`. Closed detaches both handlers.
                    editor.HL7Message_DataChanged += HL7MessageEditorPresenter_HL7Message_DataChanged;
                    editor.Closed += HL7MessageEditorPresenter_Closed;
                }
            }
        }

        /// <summary>
        /// Shows messages in the ER7 list, creating and wiring the list presenter on first use, and
        /// makes the serialized messages the task's stored text.
        /// </summary>
        private void ShowMessageListControlEr7(List<Message> messages)
        {
            if (_messageListPresenterEr7 == null)
            {
                _messageListPresenterEr7 = _view.ShowMessageListEr7();
                _messageListPresenterEr7.LoadMessage_Clicked += MessageListPresenterEr7_LoadMessage_Clicked;
                _messageListPresenterEr7.Content_Pasted += MessageListPresenterEr7_Content_Pasted;
                _messageListPresenterEr7.Messages_DragDrop += MessageListPresenterEr7_Messages_DragDrop;
                _messageListPresenterEr7.Text_Changed += MessageListPresenterEr7_Text_Changed;
                _messageListPresenterEr7.Actions_Needed += MessageListPresenterEr7_Actions_Needed;
                _messageListPresenterEr7.ShowProfileDefinition_Clicked += MessageListPresenterEr7_ShowProfileDefinition_Clicked;

                // Only one list presenter may be bound, so creating the ER7 one drops the XML one.
                UnbindMessageListControlXml();
            }

            // Null means an empty list, which is how Clear and a format switch empty the content.
            messages = messages ?? new List<Message>();

            _view.OutboundHL7TaskDetail.UseER7Format = true;
            // `Message` is rewritten from the parsed messages by the HL7 writer, using the
            // adapter's loaded specifications.
            _view.OutboundHL7TaskDetail.Message = HL7MessageWriter.WriteHL7Message(messages, Almevan.ServerAdapter.HL7.Adapter.Instance.Specifications);

            // Distinct segment names across all messages. For example, two messages that each
            // contain MSH and PID give {MSH, PID}.
            var segmentNames = new HashSet<string>(messages.SelectMany(entry => entry.GetSegmentNames()));
            var stringPartTypes = new List<StringPartType> { StringPartType.Segment, StringPartType.Field };

            // New messages can be created in the list only when it is empty. One loaded message
            // turns this off.
            var canCreateNewMessages = messages.Count == 0;
            var specificationDocument = _view.OutboundHL7TaskDetail.SpecificationDocument;
            var specificationDefinition = _view.OutboundHL7TaskDetail.SpecificationDefinition;
            var displayDataParam = new LogMessageListModel(specificationDocument, specificationDefinition, messages, segmentNames, (List<List<object>>)null, stringPartTypes, true, canCreateNewMessages);

            this._messageListPresenterEr7.DisplayData(displayDataParam);
        }

        /// <summary>
        /// Shows a message in the XML list, creating and wiring the list presenter on first use,
        /// and stores the written XML as the task's message.
        /// </summary>
        private void ShowMessageListControlXml(XmlMessage message)
        {
            if (_messageListPresenterXml == null)
            {
                _messageListPresenterXml = _view.ShowMessageListXml();
                _messageListPresenterXml.LoadMessage_Clicked += MessageListPresenterXml_LoadMessage_Clicked;
                _messageListPresenterXml.Messages_DragDrop += MessageListPresenterXml_Messages_DragDrop;
                _messageListPresenterXml.Actions_Needed += MessageListPresenterXml_Actions_Needed;

                // Creating the XML list drops the ER7 one, so events from a stale ER7 list no
                // longer reach this presenter.
                UnbindMessageListControlEr7();
            }

            _view.OutboundHL7TaskDetail.UseXmlFormat = true;
            _view.OutboundHL7TaskDetail.Message = XmlMessageWriter.WriteMessage(message, true, true);

            // The XML specification is pushed on every display, so a changed specification applies
            // before the message is shown.
            _messageListPresenterXml.UpdateSpecificationDefinition(_view.OutboundHL7TaskDetail.SpecificationDefinitionXml);
            _messageListPresenterXml.DisplayData((IMessage)message);
        }

        /// <summary>
        /// Switches to free-text mode. Both list presenters are dropped, and the text is stored
        /// unchanged with no parsing.
        /// </summary>
        private void ShowMessageFreeText(string freeText)
        {
            UnbindMessageListControlEr7();
            UnbindMessageListControlXml();

            _view.OutboundHL7TaskDetail.Message = freeText;
            _view.ShowMessageFreeText();
        }

        /// <summary>
        /// Detaches the six ER7 list handlers and forgets the presenter. A later
        /// `ShowMessageListControlEr7` creates a fresh one.
        /// </summary>
        private void UnbindMessageListControlEr7()
        {
            if (_messageListPresenterEr7 != null)
            {
                _messageListPresenterEr7.LoadMessage_Clicked -= MessageListPresenterEr7_LoadMessage_Clicked;
                _messageListPresenterEr7.Content_Pasted -= MessageListPresenterEr7_Content_Pasted;
                _messageListPresenterEr7.Messages_DragDrop -= MessageListPresenterEr7_Messages_DragDrop;
                _messageListPresenterEr7.Text_Changed -= MessageListPresenterEr7_Text_Changed;
                _messageListPresenterEr7.Actions_Needed -= MessageListPresenterEr7_Actions_Needed;
                _messageListPresenterEr7.ShowProfileDefinition_Clicked -= MessageListPresenterEr7_ShowProfileDefinition_Clicked;

                _messageListPresenterEr7 = null;
            }
        }

        /// <summary>
        /// Detaches the three XML list handlers and forgets the presenter.
        /// </summary>
        private void UnbindMessageListControlXml()
        {
            if (_messageListPresenterXml != null)
            {
                _messageListPresenterXml.LoadMessage_Clicked -= MessageListPresenterXml_LoadMessage_Clicked;
                _messageListPresenterXml.Actions_Needed -= MessageListPresenterXml_Actions_Needed;
                _messageListPresenterXml.Messages_DragDrop -= MessageListPresenterXml_Messages_DragDrop;

                _messageListPresenterXml = null;
            }
        }

        /// <summary>
        /// Asks the user for a message file. Message logs are always offered, and XML messages only
        /// when the XML module is enabled. A cancelled dialog loads nothing.
        /// </summary>
        private void LoadMessages()
        {
            var resource = ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7TaskDetailControl_LoadMessages");
            var documentTypes = new HashSet<DocumentPackageType> { DocumentPackageType.MessageLog };

            if (Almevan.Shared.ApplicationContext.Instance.IsModuleEnabled_Xml)
            {
                documentTypes.Add(DocumentPackageType.XmlMessage);
            }

            var openResult = _view.ShowOpenDialog(resource, documentTypes, OpenDialogType.OpenModel);

            if (openResult != null)
            {
                LoadMessages(openResult.OpenEntry);
            }
        }

        /// <summary>
        /// Loads a file into the matching list. Null loads nothing.
        /// </summary>
        private void LoadMessages(OpenSaveEntry file)
        {
            if (file != null)
            {
                // Detached while loading so the format-flag changes made by the Show* methods do
                // not trigger a switch or `DataChanged`. The finally block always re-attaches it.
                _view.OutboundHL7TaskDetail_PropertyChanged -= View_OutboundHL7TaskDetail_PropertyChanged;

                try
                {
                // XML is chosen when the file is XML and the module is enabled. An XML file with
                // the module disabled goes to the ER7 reader.
                if (XmlUtil.IsXmlFile(file.UsableFullName) == true && Almevan.Shared.ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    XmlMessage xmlMessage = null;

                    try
                    {
                        // Read failures are swallowed, so an unreadable XML file shows an empty
                        // XML list.
                        xmlMessage = XmlMessageReader.ReadMessageFromPath(file.LocalFullName);
                    }
                    catch { }

                    ShowMessageListControlXml(xmlMessage);
                }
                else
                {
                    List<Message> messages = null;

                    try
                    {
                        // Hidden in the finally block so a failing read never leaves the loading
                        // icon on. ER7 read errors still propagate to the calling handler.
                        this._view.ShowLoadingIcon();

                        messages = HL7MessageReader.LoadMessagesFromFile(file.UsableFullName, string.Empty, string.Empty, string.Empty, true, null);
                    }
                    finally
                    {
                        _view.HideLoadingIcon();
                    }

                    ShowMessageListControlEr7(messages);
                }
                }
                finally
                {
                    _view.OutboundHL7TaskDetail_PropertyChanged += View_OutboundHL7TaskDetail_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Parses clipboard text as ER7 first, then as XML. At most one of the out values is set,
        /// and both stay null when the clipboard has no text or neither parse succeeds.
        /// </summary>
        public void ConvertClipboardTextAsMessageObject(out List<Message> er7Messages, out XmlMessage xmlMessage)
        {
            er7Messages = null;
            xmlMessage = null;

            if (Clipboard.ContainsText())
            {
                var clipboardText = Clipboard.GetText();

                try
                {
                    var messages = Message.CreateMessagesFromString(clipboardText);

                    // ER7 is accepted only when the first parsed message has an MSH segment that
                    // contains a field. Other text falls through to the XML attempt.
                    if (messages != null && messages.Count > 0 && messages[0].MSHSegment != null && messages[0].MSHSegment.ContainsField)
                    {
                        er7Messages = messages;
                        return;
                    }
                }
                catch { }

                // XML is attempted only when the module is enabled. Parse exceptions leave
                // `xmlMessage` null.
                if (Almevan.Shared.ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    try
                    {
                        xmlMessage = XmlMessageReader.ReadMessageFromString(clipboardText, false);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Pastes the clipboard into the matching list and returns whether anything was pasted. ER7
        /// content takes precedence over XML.
        /// </summary>
        private bool PasteMessageFromClipboard()
        {
            List<Message> er7Messages;
            XmlMessage xmlMessage;

            ConvertClipboardTextAsMessageObject(out er7Messages, out xmlMessage);

            if (er7Messages != null)
            {
                ShowMessageListControlEr7(er7Messages);
            }
            else if (xmlMessage != null)
            {
                ShowMessageListControlXml(xmlMessage);
            }

            return er7Messages != null || xmlMessage != null;
        }

        /// <summary>
        /// Opens the generator dialog for the task's scenario suite and returns its presenter so
        /// the caller can subscribe Closed.
        /// </summary>
        private GeneratorsDetailPresenter ShowGeneratorDetail(string dialogTitle, string variableToSelect, string newVariableName)
        {
            newVariableName = (newVariableName ?? string.Empty);
            // Makes the base name usable for a variable. For example, "PID-3[2]" becomes
            // "PID-3_2", because "[" becomes "_" and "]" is removed.
            newVariableName = newVariableName.Replace("[", "_").Replace("]", string.Empty);

            var model = new GeneratorsDetailModel(_view.OutboundHL7TaskDetail.ScenarioSuite, _view.OutboundHL7TaskDetail.IsReadOnly)
            {
                NewVariableBaseName = newVariableName,
            };

            // Preselects the generator named exactly like `variableToSelect`. If there is none, it
            // preselects by the sanitized base name.
            var generatorToSelect = model.GetGeneratorFromName(variableToSelect);

            if (generatorToSelect == null)
            {
                generatorToSelect = model.GetGeneratorFromBaseName(newVariableName);
            }

            return _view.ShowGeneratorsDetail(model, generatorToSelect, dialogTitle);
        }

        #endregion

        #region (Constructors)

        /// <summary>
        /// Does no setup. `RegisterView` must be called before the presenter is used.
        /// </summary>
        public OutboundHL7TaskDetailControlPresenter()
        {
        }

        #endregion
    }
}
