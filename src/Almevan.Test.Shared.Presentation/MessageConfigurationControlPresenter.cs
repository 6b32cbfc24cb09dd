/*
 * Edits one test message held in an IMessageConfigurationModel, whose Message string and
 * UseXmlFormat flag decide how it is shown: as an ER7 message list, as an XML message tree, or as
 * free text when the string does not parse but matches the generic generator pattern. RegisterView
 * must run before DisplayData, because every later step reads the model through _view. Every Show*
 * path writes the displayed content back into the model, so the model string always follows what
 * is on screen. At most one of the two list presenters is bound at any time, because showing one
 * unbinds the other. Context menus are rebuilt each time they open, and each dialog's result comes
 * back through a Closed or Apply handler that unsubscribes itself.
 */
#region Using Directives

using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI.Presentation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using System.Resources;
using Almevan.Shared;
using System.Text.RegularExpressions;
using MessageEditorControlPresenter = Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter;
using XmlMessageWriter = Almevan.Shared.Xml.XmlMessageWriter;
using XmlMessageReader = Almevan.Shared.Xml.XmlMessageReader;
using Message = Almevan.Shared.HL7.Message.Message;
using XmlMessage = Almevan.Shared.Xml.Message;

#endregion

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Sits between the view, the message configuration model and the child presenters (message
    /// lists, editors, generator, criteria and message-selection dialogs). Every handler catches
    /// its own exceptions and reports them through ManageException, so a failing action never
    /// escapes into the UI event loop.
    /// </summary>
    public class MessageConfigurationControlPresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// Assigned only by RegisterView once the base class accepts the view. Most members
        /// dereference it and its MessageConfiguration without checking, so the view must be
        /// registered first.
        /// </summary>
        private IMessageConfigurationControlView _view;
        /// <summary>
        /// Source of every menu label and dialog title, read through ResourceUtil.GetResource.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// The message, segment and field position captured when "add variable" or "insert
        /// criteria" is chosen. It is read later by the generator dialog's Closed handler or the
        /// criteria editor's Apply handler to find the field to overwrite. Each new menu click
        /// overwrites it, so the most recent selection wins.
        /// </summary>
        private MessageSelectionArgs _messageSelectionArgs;
        /// <summary>
        /// Non-null only while the XML tree is shown. ShowMessageListControlEr7 and
        /// ShowMessageFreeText set it back to null through UnbindMessageListControlXml.
        /// </summary>
        private MessageListControlPresenter _messageListPresenterXml;
        /// <summary>
        /// Non-null only while the ER7 list is shown. Its Messages list is the object that variable
        /// and criteria edits change in place.
        /// </summary>
        private LogMessageListControlPresenter _messageListPresenterEr7;
        /// <summary>
        /// Kept so that CriteriaEditorPresenter_Closed can detach both handlers from the same
        /// instance that AddCriteriaEr7 attached them to.
        /// </summary>
        private CriteriaEditorPresenter _criteriaEditorPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised after the ER7 editor reports changed data and after the XML editor closes, not on
        /// every change to the model.
        /// </summary>
        public event EventHandler<EventArgs> MessageConfiguration_Changed;
        /// <summary>
        /// Relays the ER7 list's profile-definition request, with this presenter as sender and the
        /// original arguments.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Public Methods

        /// <summary>
        /// The base registration decides whether the view is accepted. Fields and handlers are set
        /// only when IsViewRegistered is true afterwards, so a rejected view leaves this presenter
        /// untouched.
        /// </summary>
        public void RegisterView(IMessageConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.BrowseProfile_Clicked += new EventHandler<EventArgs>(View_BrowseProfile_Clicked);
                    this._view.FreeTextActions_Needed += new EventHandler<ActionsNeededEventArgs>(View_FreeTextActions_Needed);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Detaching with a new delegate instance works because delegate equality compares target
        /// and method. The list presenters are unbound even when no view was registered; both
        /// unbind methods do nothing on null.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    this._view.BrowseProfile_Clicked -= new EventHandler<EventArgs>(View_BrowseProfile_Clicked);
                    this._view.FreeTextActions_Needed -= new EventHandler<ActionsNeededEventArgs>(View_FreeTextActions_Needed);
                    if (this._view.MessageConfiguration != null)
                    {
                        this._view.MessageConfiguration.PropertyChanged -= new PropertyChangedEventHandler(MessageConfigurationModel_PropertyChanged);
                    }
                }

                UnbindMessageListControlEr7();
                UnbindMessageListControlXml();
            }
            catch (Exception e)
            {
                ManageException(ErrorType.SYSTEM_ERROR, e);
            }
        }

        /// <summary>
        /// Replaces the model shown by the view and picks a display mode for its message string.
        /// </summary>
        public void DisplayData(IMessageConfigurationModel data)
        {
            try
            {
                // Detaches from the previous model first, so an old model can no longer drive this
                // presenter and the new one is not observed twice.
                if (this._view.MessageConfiguration != null)
                {
                    this._view.MessageConfiguration.PropertyChanged -= new PropertyChangedEventHandler(MessageConfigurationModel_PropertyChanged);
                }

                this._view.MessageConfiguration = data;
                // The handler is attached before the Show* calls below. Any PropertyChanged raised
                // while they write UseXmlFormat and Message therefore reaches
                // MessageConfigurationModel_PropertyChanged.
                data.PropertyChanged += new PropertyChangedEventHandler(MessageConfigurationModel_PropertyChanged);

                // A null message is treated as empty, so both parsers always receive a string.
                var message = this._view.MessageConfiguration.Message ?? string.Empty;
                // The XML path needs both the flag and the enabled XML module. A model flagged for
                // XML while the module is off goes down the ER7 branch, and
                // ShowMessageListControlEr7 then resets the flag to false.
                if (_view.MessageConfiguration.UseXmlFormat && ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    var oldParsing = XmlMessageReader.ReadMessageFromString(message, true);
                    // Free text is chosen only when parsing yields nothing and the text matches
                    // Generator.PATTERN_GENERATOR_GENERIC. Text that neither parses nor matches
                    // still opens the XML tree, with a null message.
                    if (oldParsing == null && Regex.IsMatch(message, Generator.PATTERN_GENERATOR_GENERIC))
                        ShowMessageFreeText(message);
                    else
                        ShowMessageListControlXml(oldParsing);
                }
                else
                {
                    var messages = Message.CreateMessagesFromString(message);
                    // Same rule for ER7: zero parsed messages plus a pattern match gives free
                    // text. Anything else, including an empty list, opens the ER7 list.
                    if (messages.Count == 0 && Regex.IsMatch(message, Generator.PATTERN_GENERATOR_GENERIC))
                        ShowMessageFreeText(message);
                    else
                        ShowMessageListControlEr7(messages);
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.SYSTEM_ERROR, e);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Lets the user choose a specification from the library, picking XML or ER7 specifications
        /// from the current format flag.
        /// </summary>
        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                var dialogTitle = ResourceUtil.GetResource(this._resourceManager, "ttlOutboundHL7TaskDetailControl_BrowseProfile");
                var docType = this._view.MessageConfiguration.UseXmlFormat ? DocumentPackageType.XmlSpecification : DocumentPackageType.Er7Specification;
                OpenDialogResult result = this._view.ShowLibraryOpenDialog(dialogTitle, docType, OpenDialogType.Open);

                // Nothing changes unless the dialog returns an entry whose library exists.
                if (result != null && result.OpenEntry != null && result.OpenEntry.LibraryExists)
                {
                    // Only the id is stored. The document and definitions passed on below are then
                    // read back from the model, which serves them for that id.
                    this._view.MessageConfiguration.SpecificationId = result.OpenEntry.LibraryFile.LibraryDocument.Id;
                    // Only the list presenter that currently exists is updated; the other is null
                    // while its format is not shown.
                    if (_messageListPresenterEr7 != null)
                    {
                        this._messageListPresenterEr7.UpdateSpecificationDefinition(this._view.MessageConfiguration.SpecificationDocument, this._view.MessageConfiguration.SpecificationDefinition);
                    }
                    if (_messageListPresenterXml != null)
                    {
                        this._messageListPresenterXml.UpdateSpecificationDefinition(this._view.MessageConfiguration.SpecificationDefinitionXml);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Builds the context menu of the free-text editor: "use variable" first, then a Clear
        /// entry in group 1.
        /// </summary>
        private void View_FreeTextActions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                string entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    EventHandler = new MenuEntryEventHandler(UseVariable)
                });

                // Both Clear entries share one label, but the XML one leaves free-text mode for an
                // empty XML tree and the ER7 one for an empty ER7 list, so the current format is
                // kept.
                if (_view.MessageConfiguration.UseXmlFormat)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        GroupID = 1,
                        EventHandler = new MenuEntryEventHandler(ClearXml)
                    });
                }
                else
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        GroupID = 1,
                        EventHandler = new MenuEntryEventHandler(ClearEr7)
                    });
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Switching format discards the current content. The list for the new format is shown
        /// empty, which also rewrites the model's Message in that format.
        /// </summary>
        private void MessageConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only the format flag is handled. Changes to Message and other properties are
                // ignored here.
                if (e.PropertyName == "UseXmlFormat")
                {
                    if (this._view.MessageConfiguration.UseXmlFormat)
                    {
                        ShowMessageListControlXml(null);
                    }
                    else
                    {
                        ShowMessageListControlEr7(null);
                    }
                }

            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// The ER7 editor sends its text back. It is parsed again and redisplayed, which also
        /// stores the rewritten text in the model, and listeners are then told the configuration
        /// changed.
        /// </summary>
        private void HL7MessageEditorPresenter_HL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            try
            {
                if (this._view.MessageConfiguration != null)
                {
                    var messages = Message.CreateMessagesFromString(e.Message);
                    this.ShowMessageListControlEr7(messages);
                    this.OnMessageConfiguration_Changed();
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void HL7MessageEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Only an HL7MessageEditorPresenter sender can be detached. Any other sender is
                // ignored.
                HL7MessageEditorPresenter presenter = sender as HL7MessageEditorPresenter;
                if (presenter != null)
                {
                    presenter.HL7Message_DataChanged -= new EventHandler<HL7MessageEditorEventArgs>(HL7MessageEditorPresenter_HL7Message_DataChanged);
                    presenter.Closed -= new EventHandler<EventArgs>(HL7MessageEditorPresenter_Closed);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Result of the "create message" dialog. The handler first unsubscribes itself, so each
        /// dialog delivers at most one result.
        /// </summary>
        private void SelectMessagePresenter_Message_Selected(object sender, SelectMessageEventArgs e)
        {
            try
            {
                SelectMessagePresenter presenter = sender as SelectMessagePresenter;
                if (presenter != null)
                {
                    presenter.Message_Selected -= new EventHandler<SelectMessageEventArgs>(SelectMessagePresenter_Message_Selected);
                }

                // A null argument or empty generated text changes nothing.
                if (e != null && !string.IsNullOrEmpty(e.GeneratedMessageText))
                {
                    List<Message> messages = null;
                    // When text is present but no message object came with it, null is passed,
                    // which ShowMessageListControlEr7 shows as an empty list.
                    if (e.GeneratedMessage != null)
                    {
                        messages = new List<Message>() { e.GeneratedMessage };
                    }
                    this.ShowMessageListControlEr7(messages);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Generator dialog opened by "add variable" has closed. The chosen generator's name is
        /// written into the field remembered in _messageSelectionArgs.
        /// </summary>
        private void GeneratorDetailPresenter_AddVariableEr7_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                var generatorsDetailPresenter = sender as GeneratorsDetailPresenter;
                if (generatorsDetailPresenter != null)
                {
                    generatorsDetailPresenter.Closed -= new EventHandler<GeneratorsDetailClosedEventArgs>(GeneratorDetailPresenter_AddVariableEr7_Closed);
                }

                // A dialog closed without a selection, or with no remembered field, leaves the
                // message as it is.
                if (e.SelectedGenerator != null && this._messageSelectionArgs != null)
                {
                    HL7Field locator = _messageSelectionArgs.HL7Field;
                    List<Message> displayedMessages = _messageListPresenterEr7.Messages;
                    // The remembered message index must still exist, and the selection must name a
                    // segment and a field, before any message is indexed.
                    if (displayedMessages != null && this._messageSelectionArgs.MessageIndex < displayedMessages.Count
                     && string.IsNullOrEmpty(locator.Segment) == false && locator.Field.HasValue)
                    {
                        Message message = displayedMessages[this._messageSelectionArgs.MessageIndex];
                        if (this._messageSelectionArgs.SegmentIndex < message.Segments.Count)
                        {
                            // The message object held by the ER7 list is changed in place. A
                            // missing repetition becomes 0, and a missing component or
                            // subcomponent is passed as -1. For example, field 5 with no
                            // repetition or component gives ChangeElementValue(5, 0, -1, -1,
                            // name).
                            message.Segments[this._messageSelectionArgs.SegmentIndex].ChangeElementValue(
                                locator.Field.Value,
                                locator.FieldRepetition.GetValueOrDefault(),
                                locator.Component.GetValueOrDefault(-1),
                                locator.SubComponent.GetValueOrDefault(-1),
                                e.SelectedGenerator.Name);
                            // Redisplaying the same list serializes it again, so the model's
                            // Message picks up the new value.
                            this.ShowMessageListControlEr7(displayedMessages);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Generator dialog opened by "use variable" has closed. The whole message is replaced by
        /// the generator's name and shown as free text.
        /// </summary>
        private void GeneratorDetailPresenter_UseVariable_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                var generatorsDetailPresenter = sender as GeneratorsDetailPresenter;
                if (generatorsDetailPresenter != null)
                {
                    generatorsDetailPresenter.Closed -= new EventHandler<GeneratorsDetailClosedEventArgs>(GeneratorDetailPresenter_UseVariable_Closed);
                }

                if (e.SelectedGenerator != null)
                {
                    ShowMessageFreeText(e.SelectedGenerator.Name);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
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
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// The paste is marked handled whether or not the clipboard held a message that parses; the
        /// return value of PasteMessageFromClipboard is ignored.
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
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Only the first dropped entry is loaded, whatever its type. LoadMessages(OpenSaveEntry)
        /// picks the reader from the file itself. The drop is marked handled even when no entry
        /// could be opened.
        /// </summary>
        private void MessageListPresenterEr7_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    this.LoadMessages(e.OpenEntries.First());
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Copies the list's current text into the model, so typing in the ER7 list updates Message
        /// without a full redisplay.
        /// </summary>
        private void MessageListPresenterEr7_Text_Changed(object sender, LogMessageListSelectionEventArgs e)
        {
            try
            {
                this._view.MessageConfiguration.Message = this._messageListPresenterEr7.GetDisplayedText();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Builds the ER7 list's context menu from the current content and selection. GroupID keeps
        /// related entries together: 1 for field actions and "use variable", 2 for create and edit,
        /// 3 for paste and clear.
        /// </summary>
        private void MessageListPresenterEr7_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                var entryName = String.Empty;
                var messages = this._messageListPresenterEr7.Messages;
                if (messages != null && messages.Count > 0)
                {
                    // "Add variable" and "insert criteria" need a selection down to a field. A
                    // selection that stops at a segment or a message gets neither entry.
                    if (!String.IsNullOrEmpty(e.MessageSelection.Segment) && e.MessageSelection.Field.HasValue)
                    {
                        // The resource string is a format pattern, and the selection's Position
                        // fills its placeholder.
                        entryName = String.Format(ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_AddVariable"), e.MessageSelection.Position);
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = entryName,
                            Value = e.MessageSelection,
                            GroupID = 1,
                            EventHandler = new MenuEntryEventHandler(AddVariableEr7)
                        });

                        entryName = ResourceUtil.GetResource(this._resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                        e.Actions.Add(new MenuEntry()
                        {
                            DisplayName = entryName,
                            Value = e.MessageSelection,
                            GroupID = 1,
                            EventHandler = new MenuEntryEventHandler(AddCriteriaEr7)
                        });

                    }
                }
                else
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        Value = e.MessageSelection,
                        GroupID = 1,
                        EventHandler = new MenuEntryEventHandler(UseVariable)
                    });
                }

                entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_CreateMessage");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    GroupID = 2,
                    EventHandler = new MenuEntryEventHandler(CreateMessageEr7)
                });

                entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Edit");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    GroupID = 2,
                    Enabled = (messages != null && messages.Count > 0),
                    EventHandler = new MenuEntryEventHandler(EditEr7)
                });


                List<Message> pastedMessages;
                XmlMessage xmlMessage;
                // The clipboard is parsed each time the menu opens. The parsed object is stored as
                // the entry's Value, so PasteEr7 or PasteXml does not parse it again.
                ConvertClipboardTextAsMessageObject(out pastedMessages, out xmlMessage);
                // ER7 is tried before XML, and at most one paste entry is added. Pasting XML from
                // the ER7 list switches the display to the XML tree.
                if (pastedMessages != null)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        Value = pastedMessages,
                        GroupID = 3,
                        EventHandler = new MenuEntryEventHandler(PasteEr7)
                    });
                }
                else if (xmlMessage != null)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        Value = xmlMessage,
                        GroupID = 3,
                        EventHandler = new MenuEntryEventHandler(PasteXml)
                    });
                }

                entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    GroupID = 3,
                    EventHandler = new MenuEntryEventHandler(ClearEr7)
                });

            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Forwards without its own exception handling; OnShowProfileDefinition_Clicked replaces
        /// the sender with this presenter.
        /// </summary>
        private void MessageListPresenterEr7_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        /// <summary>
        /// Remembers the selected field and opens the generator dialog. The dialog preselects a
        /// generator named like the field's current content, or otherwise one based on the field
        /// position.
        /// </summary>
        private void AddVariableEr7(MenuEntryEventArgs e)
        {
            try
            {
                this._messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (this._messageSelectionArgs != null)
                {
                    var dialogTitle = String.Format(ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControlVariablesDetailTitle"), _messageSelectionArgs.Position);
                    GeneratorsDetailPresenter generatorDetailPresenter = this.ShowGeneratorDetail(
                        dialogTitle,
                        this._messageSelectionArgs.Content,
                        this._messageSelectionArgs.Position);
                    // The Closed handler reads _messageSelectionArgs, so the field is taken from
                    // the most recent menu click at the moment the dialog closes.
                    generatorDetailPresenter.Closed += new EventHandler<GeneratorsDetailClosedEventArgs>(GeneratorDetailPresenter_AddVariableEr7_Closed);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Remembers the selected field and opens the criteria editor with the model's read-only
        /// flag, scenario suite and specification id. The returned presenter is kept so its
        /// handlers can be detached when it closes.
        /// </summary>
        private void AddCriteriaEr7(MenuEntryEventArgs e)
        {
            try
            {
                this._messageSelectionArgs = e.MenuEntry.Value as MessageSelectionArgs;
                if (this._messageSelectionArgs != null)
                {
                    var criteriaModel = new TestCriteriaEditorModel(this._view.MessageConfiguration.IsReadOnly)
                        {
                            ScenarioSuiteDefinition = this._view.MessageConfiguration.ScenarioSuite,
                            ReferenceSpecificationId = this._view.MessageConfiguration.SpecificationId,
                        };
                    this._criteriaEditorPresenter = this._view.ShowCriteriaEditor(criteriaModel);
                    // Apply can fire more than once while the editor stays open, and each time it
                    // overwrites the same remembered field.
                    this._criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    this._criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.SYSTEM_ERROR, exception);
            }
        }
      
            /// <summary>
            /// Opens the generator dialog, preselecting a generator whose name equals the whole
            /// current message, with an empty base name for new variables.
            /// </summary>
            private void UseVariable(MenuEntryEventArgs e)
        {
            try
            {
                var dialogTitle = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_UseVariableDialogTitle");
                GeneratorsDetailPresenter generatorDetailPresenter = this.ShowGeneratorDetail(
                    dialogTitle,
                    _view.MessageConfiguration.Message,
                    String.Empty);
                generatorDetailPresenter.Closed += new EventHandler<GeneratorsDetailClosedEventArgs>(GeneratorDetailPresenter_UseVariable_Closed);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }


        /// <summary>
        /// Opens message creation for the model's specification. The result arrives in
        /// SelectMessagePresenter_Message_Selected.
        /// </summary>
        private void CreateMessageEr7(MenuEntryEventArgs e)
        {
            try
            {
                SelectMessagePresenter presenter = this._view.ShowSelectMessage(this._view.MessageConfiguration.SpecificationId);
                presenter.Message_Selected += new EventHandler<SelectMessageEventArgs>(SelectMessagePresenter_Message_Selected);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        private void EditEr7(MenuEntryEventArgs e)
        {
            try
            {
                this.ShowEditMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        private void ClearEr7(MenuEntryEventArgs e)
        {
            try
            {
                this.ShowMessageListControlEr7(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// The Value was set by the Actions_Needed builders. A value that is not a
        /// List&lt;Message&gt; becomes null and is shown as an empty list.
        /// </summary>
        private void PasteEr7(MenuEntryEventArgs e)
        {
            try
            {
                var messages = e.MenuEntry.Value as List<Message>;
                this.ShowMessageListControlEr7(messages);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        #region XML

        private void MessageListPresenterXml_LoadMessage_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.LoadMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// The first dropped entry that is an XML or ER7 message is chosen. If there is none, entry
        /// is null and LoadMessages does nothing. Unlike the ER7 drop handler, this one does not
        /// set Handled.
        /// </summary>
        private void MessageListPresenterXml_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                if (e.ContainsOpenEntry)
                {
                    var entry = e.OpenEntries.FirstOrDefault(x => x.DocumentPackageType == DocumentPackageType.XmlMessage || x.DocumentPackageType == DocumentPackageType.Er7Message);
                    this.LoadMessages(entry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// Builds the XML tree's context menu. The model's Message is parsed again here to decide
        /// which entries apply.
        /// </summary>
        private void MessageListPresenterXml_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            try
            {
                var entryName = String.Empty;
                var message = XmlMessageReader.ReadMessageFromString(this._view.MessageConfiguration.Message, true);
                // A string that does not parse as XML, such as free text or an empty message,
                // offers "use variable" in group 0.
                if (message == null)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_UseVariable");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        GroupID = 0,
                        EventHandler = new MenuEntryEventHandler(UseVariable)
                    });
                }

                entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Edit");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    GroupID = 1,
                    Enabled = (message != null),
                    EventHandler = new MenuEntryEventHandler(EditXml)
                });

                List<Message> pastedMessages;
                XmlMessage xmlMessage;
                this.ConvertClipboardTextAsMessageObject(out pastedMessages, out xmlMessage);
                if (pastedMessages != null)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        Value = pastedMessages,
                        GroupID = 3,
                        ShortcutKeys = Keys.V | Keys.Control,
                        EventHandler = new MenuEntryEventHandler(PasteEr7)
                    });
                }
                else if (xmlMessage != null)
                {
                    entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Paste");
                    e.Actions.Add(new MenuEntry()
                    {
                        DisplayName = entryName,
                        Value = xmlMessage,
                        GroupID = 3,
                        ShortcutKeys = Keys.V | Keys.Control,
                        EventHandler = new MenuEntryEventHandler(PasteXml)
                    });
                }

                entryName = ResourceUtil.GetResource(this._resourceManager, "lblOutboundHL7TaskDetailControl_MenuEntry_Clear");
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = entryName,
                    GroupID = 3,
                    EventHandler = new MenuEntryEventHandler(ClearXml)
                });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        private void EditXml(MenuEntryEventArgs e)
        {
            try
            {
                this.ShowEditMessage();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        private void PasteXml(MenuEntryEventArgs e)
        {
            try
            {
                var message = e.MenuEntry.Value as XmlMessage;
                this.ShowMessageListControlXml(message);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        private void ClearXml(MenuEntryEventArgs e)
        {
            try
            {
                this.ShowMessageListControlXml(null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        /// <summary>
        /// The XML editor has closed with its message in e.Object. Its tree state is carried back
        /// into the list so the user sees the same expanded nodes and selection.
        /// </summary>
        private void MessageEditorPresenterXml_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                Dictionary<string, List<string>> expandedNodes = null;
                List<MessageElement> selectedElements = null;
                MessageEditorControlPresenter presenter;

                presenter = sender as MessageEditorControlPresenter;
                // Expanded nodes and selected elements are read before unsubscribing. A sender of
                // another type leaves both null, and null is then passed on to the list.
                if (presenter != null)
                {
                    expandedNodes = presenter.GetExpandedNodes();
                    selectedElements = presenter.GetSelectedMessageElements();
                    presenter.Closed -= new EventHandler<ObjectEventArgs>(MessageEditorPresenterXml_Closed);
                }


                var message = e.Object as XmlMessage;
                // Stores the returned message in the model. A null or non-XML object gives an
                // empty XML message.
                this.ShowMessageListControlXml(message);

                // Restoring runs after DisplayData, so the freshly displayed tree receives the
                // state instead of having it reset.
                this._messageListPresenterXml.ExpandNodes(expandedNodes);
                this._messageListPresenterXml.SelectMessageElements(selectedElements);

                this.OnMessageConfiguration_Changed();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SYSTEM_ERROR, ex);
            }
        }

        #endregion
        /// <summary>
        /// Criteria editor applied: writes criteriaModel.Criteria into the remembered field, using
        /// the same index checks and defaults as the "add variable" path.
        /// </summary>
        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var criteriaModel = e.Object as CriteriaEditorModel;
                // A non-criteria payload, or no remembered selection, is ignored.
                if (criteriaModel != null && this._messageSelectionArgs != null)
                {
                    HL7Field locator = this._messageSelectionArgs.HL7Field;
                    List<Message> displayedMessages = this._messageListPresenterEr7.Messages;
                    if (displayedMessages != null && this._messageSelectionArgs.MessageIndex < displayedMessages.Count
                     && string.IsNullOrEmpty(locator.Segment) == false && locator.Field.HasValue)
                    {
                        Message message = displayedMessages[this._messageSelectionArgs.MessageIndex];
                        message.Segments[this._messageSelectionArgs.SegmentIndex].ChangeElementValue(
                                locator.Field.Value,
                                locator.FieldRepetition.GetValueOrDefault(),
                                locator.Component.GetValueOrDefault(-1),
                                locator.SubComponent.GetValueOrDefault(-1),
                                criteriaModel.Criteria);
                        // Redisplaying serializes the changed messages back into the model's
                        // Message.
                        this.ShowMessageListControlEr7(displayedMessages);

                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.SYSTEM_ERROR, exception);
            }
        }

        /// <summary>
        /// Detaches both handlers and drops the reference, so a later AddCriteriaEr7 starts with a
        /// fresh editor.
        /// </summary>
        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                if (this._criteriaEditorPresenter != null)
                {
                    this._criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    this._criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                }
                this._criteriaEditorPresenter = null;
            }
            catch(Exception exception)
            {
                ManageException(ErrorType.SYSTEM_ERROR, exception);
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Copies nothing and checks for null, so raising with no subscribers is a no-op.
        /// </summary>
        private void OnMessageConfiguration_Changed()
        {
            if (this.MessageConfiguration_Changed != null)
            {
                this.MessageConfiguration_Changed(this, EventArgs.Empty);
            }
        }

        private void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (this.ShowProfileDefinition_Clicked != null)
            {
                this.ShowProfileDefinition_Clicked(this, e);
            }
        }

        /// <summary>
        /// Removes all six handlers that ShowMessageListControlEr7 attached and forgets the
        /// presenter. The next ER7 display then creates and subscribes a new one.
        /// </summary>
        private void UnbindMessageListControlEr7()
        {
            if (this._messageListPresenterEr7 != null)
            {
                this._messageListPresenterEr7.LoadMessage_Clicked -= new EventHandler<EventArgs>(MessageListPresenterEr7_LoadMessage_Clicked);
                this._messageListPresenterEr7.Content_Pasted -= new EventHandler<PasteContentOnMessageEventArgs>(MessageListPresenterEr7_Content_Pasted);
                this._messageListPresenterEr7.Messages_DragDrop -= new EventHandler<LibraryDragDropEventArgs>(MessageListPresenterEr7_Messages_DragDrop);
                this._messageListPresenterEr7.Text_Changed -= new EventHandler<LogMessageListSelectionEventArgs>(MessageListPresenterEr7_Text_Changed);
                this._messageListPresenterEr7.Actions_Needed -= new EventHandler<MessageSelectionActionsNeededEventArgs>(MessageListPresenterEr7_Actions_Needed);
                this._messageListPresenterEr7.ShowProfileDefinition_Clicked -= new EventHandler<LogMessageListSelectionEventArgs>(MessageListPresenterEr7_ShowProfileDefinition_Clicked);
                //Unbind if exists
                this._messageListPresenterEr7 = null;
            }
        }

        /// <summary>
        /// Removes the three handlers that ShowMessageListControlXml attached and forgets the
        /// presenter.
        /// </summary>
        private void UnbindMessageListControlXml()
        {
            if (this._messageListPresenterXml != null)
            {
                this._messageListPresenterXml.LoadMessage_Clicked -= new EventHandler<EventArgs>(MessageListPresenterXml_LoadMessage_Clicked);
                this._messageListPresenterXml.Actions_Needed -= new EventHandler<MessageListActionsNeededEventArgs>(MessageListPresenterXml_Actions_Needed);
                this._messageListPresenterXml.Messages_DragDrop -= new EventHandler<LibraryDragDropEventArgs>(MessageListPresenterXml_Messages_DragDrop);
                this._messageListPresenterXml = null;
            }
        }

        /// <summary>
        /// Shows ER7 messages and makes the model match them. The list presenter is created and
        /// subscribed only on first use, and creating it unbinds the XML tree, so only one format
        /// is live.
        /// </summary>
        private void ShowMessageListControlEr7(List<Message> messages)
        {
            if (this._messageListPresenterEr7 == null)
            {
                this._messageListPresenterEr7 = this._view.ShowMessageListEr7();
                this._messageListPresenterEr7.LoadMessage_Clicked += new EventHandler<EventArgs>(MessageListPresenterEr7_LoadMessage_Clicked);
                this._messageListPresenterEr7.Content_Pasted += new EventHandler<PasteContentOnMessageEventArgs>(MessageListPresenterEr7_Content_Pasted);
                this._messageListPresenterEr7.Messages_DragDrop += new EventHandler<LibraryDragDropEventArgs>(MessageListPresenterEr7_Messages_DragDrop);
                this._messageListPresenterEr7.Text_Changed += new EventHandler<LogMessageListSelectionEventArgs>(MessageListPresenterEr7_Text_Changed);
                this._messageListPresenterEr7.Actions_Needed += new EventHandler<MessageSelectionActionsNeededEventArgs>(MessageListPresenterEr7_Actions_Needed);
                this._messageListPresenterEr7.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(MessageListPresenterEr7_ShowProfileDefinition_Clicked);
                //Only once
                this.UnbindMessageListControlXml();
            }

            if (messages == null)
            {
                // Null is treated as "no messages", which is how Clear and failed loads show an
                // empty list.
                messages = new List<Message>();
            }
            // The flag is set here as well as in the model's own handling, so every ER7 display
            // leaves UseXmlFormat false.
            this._view.MessageConfiguration.UseXmlFormat = false;
            // The model's Message is always the serialized form of the displayed list, using the
            // adapter's loaded specifications.
            this._view.MessageConfiguration.Message = HL7MessageWriter.WriteHL7Message(messages, Adapter.Instance.Specifications);
            // Distinct segment names across all messages, for example {MSH, PID, OBX} for one
            // MSH/PID message and one MSH/OBX message.
            var segmentsName = new HashSet<string>(
                messages.SelectMany(entry => entry.GetSegmentNames()));

            var columns = new List<StringPartType>() { StringPartType.MessageContent, StringPartType.Error };
            // The last flag passed to the list model is true exactly when there are no messages,
            // such as after Clear or a paste of nothing.
            bool isFreeText = messages.Count == 0;

            LibraryDocument specDocument = this._view.MessageConfiguration.SpecificationDocument;
            Almevan.Shared.HL7.Specification.SpecificationDefinition spec = this._view.MessageConfiguration.SpecificationDefinition;
            this._messageListPresenterEr7.DisplayData(
                new LogMessageListModel(
                specDocument, 
                spec, 
                messages,
                segmentsName,
                null,
                columns, 
                true, 
                isFreeText));

        }

        /// <summary>
        /// Shows an XML message and makes the model match it. The XML presenter is created on first
        /// use, which unbinds the ER7 list.
        /// </summary>
        private void ShowMessageListControlXml(XmlMessage message)
        {
            if (this._messageListPresenterXml == null)
            {
                this._messageListPresenterXml = this._view.ShowMessageListXml();
                this._messageListPresenterXml.LoadMessage_Clicked += new EventHandler<EventArgs>(MessageListPresenterXml_LoadMessage_Clicked);
                this._messageListPresenterXml.Messages_DragDrop += new EventHandler<LibraryDragDropEventArgs>(MessageListPresenterXml_Messages_DragDrop);
                this._messageListPresenterXml.Actions_Needed += new EventHandler<MessageListActionsNeededEventArgs>(MessageListPresenterXml_Actions_Needed);
                //Only once
                this.UnbindMessageListControlEr7();
            }

            this._view.MessageConfiguration.UseXmlFormat = true;
            // A null message is written too, which is how Clear and a failed load reset the model
            // string.
            this._view.MessageConfiguration.Message = XmlMessageWriter.WriteMessage(message, true, true);
            // The specification is pushed before DisplayData, so the tree is built against the
            // model's current XML specification.
            this._messageListPresenterXml.UpdateSpecificationDefinition(this._view.MessageConfiguration.SpecificationDefinitionXml);
            this._messageListPresenterXml.DisplayData(message);
        }

        /// <summary>
        /// Unbinds both lists before switching the view, so no list event can overwrite the free
        /// text afterwards. UseXmlFormat is left unchanged.
        /// </summary>
        private void ShowMessageFreeText(string freeText)
        {
            this.UnbindMessageListControlEr7();
            this.UnbindMessageListControlXml();
            this._view.MessageConfiguration.Message = freeText;
            this._view.ShowMessageFreeText();
        }

        /// <summary>
        /// Asks for a file to load. ER7 messages are always offered, and XML messages only when the
        /// XML module is enabled. A null result (no choice) loads nothing.
        /// </summary>
        private void LoadMessages()
        {
            var dialogTitle = ResourceUtil.GetResource(this._resourceManager, "ttlOutboundHL7TaskDetailControl_LoadMessages");
            var availableTypes = new HashSet<DocumentPackageType>() { DocumentPackageType.Er7Message };
            if (ApplicationContext.Instance.IsModuleEnabled_Xml)
            {
                availableTypes.Add(DocumentPackageType.XmlMessage);
            }

            OpenDialogResult result = this._view.ShowOpenDialog(dialogTitle, availableTypes, OpenDialogType.Open);
            if (result != null)
            {
                this.LoadMessages(result.OpenEntry);
            }
        }

        /// <summary>
        /// A null entry is ignored. An XML file is treated as ER7 when the XML module is disabled.
        /// </summary>
        private void LoadMessages(OpenSaveEntry file)
        {
            if (file != null)
            {
                if (XmlUtil.IsXmlFile(file.UsableFullName) && ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    XmlMessage message = null;
                    try
                    {
                        // The XML check uses UsableFullName, but the message is read from
                        // LocalFullName.
                        message = XmlMessageReader.ReadMessageFromPath(file.LocalFullName);
                    }
                    catch { }
                    //Empty message if failed
                    this.ShowMessageListControlXml(message);
                }
                else
                {
                    List<Message> er7Messages = null;
                    try
                    {
                        // The finally block hides the loading icon even when reading throws. The
                        // exception then reaches the caller's handler, and the list keeps its old
                        // content.
                        _view.ShowLoadingIcon();
                        er7Messages = HL7MessageReader.LoadMessagesFromFile(file.UsableFullName, string.Empty, string.Empty, string.Empty, true, null);
                    }
                    finally
                    {
                        _view.HideLoadingIcon();
                    }
                    this.ShowMessageListControlEr7(er7Messages);
                }
            }
        }

        /// <summary>
        /// Returns true when the clipboard held either format. ER7 wins when the text parses as
        /// both.
        /// </summary>
        private bool PasteMessageFromClipboard()
        {
            List<Message> er7Messages;
            XmlMessage xmlMessage;
            this.ConvertClipboardTextAsMessageObject(out er7Messages, out xmlMessage);
            if (er7Messages != null)
            {
                this.ShowMessageListControlEr7(er7Messages);
            }
            else if (xmlMessage != null)
            {
                this.ShowMessageListControlXml(xmlMessage);
            }

            return (er7Messages != null || xmlMessage != null);
        }

        /// <summary>
        /// Both outputs start as null, and at most one is set: ER7 first, XML only if ER7 fails.
        /// Parse errors in either attempt are swallowed, so non-message text yields two nulls.
        /// </summary>
        private void ConvertClipboardTextAsMessageObject(out List<Message> er7Messages, out XmlMessage xmlMessage)
        {
            er7Messages = null;
            xmlMessage = null;
            if (Clipboard.ContainsText())
            {
                string text = Clipboard.GetText();
                //Try Er7-format
                try
                {
                    var messages = Message.CreateMessagesFromString(text);
                    // Text counts as ER7 only if the first message has an MSH segment that
                    // contains fields. Loose text that produces message objects without a real
                    // header falls through to the XML attempt.
                    if (messages != null && messages.Count > 0 && messages[0].MSHSegment != null && messages[0].MSHSegment.ContainsField)
                    {
                        er7Messages = messages;
                        return;
                    }
                }
                catch { } //Nothing to do here

                // XML is tried only with the module enabled; otherwise such text is not offered
                // for pasting.
                if (ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    //Try Xml
                    try
                    {
                        xmlMessage = XmlMessageReader.ReadMessageFromString(text, true);
                    }
                    catch { } //Nothing to do here

                }
            }
        }

        /// <summary>
        /// Opens the generator dialog for the model's scenario suite and returns its presenter, so
        /// the caller can attach a Closed handler.
        /// </summary>
        private GeneratorsDetailPresenter ShowGeneratorDetail(string dialogTitle, string variableToSelect, string newVariableName)
        {
            newVariableName = newVariableName ?? string.Empty;
            // Brackets from a field position are turned into a name-safe base: "[" becomes "_" and
            // "]" is removed, so "AB[2]" becomes "AB_2".
            newVariableName = newVariableName.Replace("[", "_").Replace("]", string.Empty);

            GeneratorsDetailModel model = new GeneratorsDetailModel(this._view.MessageConfiguration.ScenarioSuite, this._view.MessageConfiguration.IsReadOnly);
            model.NewVariableBaseName = newVariableName;

            // The exact name match on variableToSelect comes first, then a lookup by the sanitized
            // base name. If both fail, generator stays null and is passed to the dialog as null.
            GeneratorModel generator = model.GetGeneratorFromName(variableToSelect);
            if (generator == null)
            {
                generator = model.GetGeneratorFromBaseName(newVariableName);
            }
            return this._view.ShowGeneratorsDetail(model, generator, dialogTitle);
        }

        /// <summary>
        /// Opens the editor for the current format. The XML editor gets the first displayed message
        /// plus the tree state. The ER7 editor gets the raw message string, specification id and
        /// read-only flag.
        /// </summary>
        private void ShowEditMessage()
        {
            if (this._view.MessageConfiguration != null)
            {

                if (this._view.MessageConfiguration.UseXmlFormat)
                {
                    // The tree state is read from the list before the editor opens and restored
                    // into the editor after DisplayData. MessageEditorPresenterXml_Closed carries
                    // it back the other way.
                    var nodes = this._messageListPresenterXml.GetExpandedNodes();
                    var elements = this._messageListPresenterXml.GetSelectedMessageElements();

                    var presenter = this._view.ShowMessageEditorXml();
                    presenter.Closed += new EventHandler<ObjectEventArgs>(MessageEditorPresenterXml_Closed);

                    var generatorsDefinition = this._view.MessageConfiguration.ScenarioSuite != null ? 
                        this._view.MessageConfiguration.ScenarioSuite.Generators.Select(entry => entry.Name).ToList() : null;

                    presenter.DisplayData(
                        this._messageListPresenterXml.GetDisplayedMessages().FirstOrDefault(), 
                        generatorsDefinition);

                    presenter.ExpandNodes(nodes);
                    presenter.SelectMessageElements(elements);
                }
                else
                {
                    // The ER7 editor gets full generator definitions, and an empty list rather
                    // than null when there is no scenario suite.
                    var generatorDefinition = this._view.MessageConfiguration.ScenarioSuite != null ? this._view.MessageConfiguration.ScenarioSuite.Generators : new List<Generator>();
                    HL7MessageEditorPresenter presenter = this._view.ShowHL7MessageEditor(
                        new HL7MessageEditorModel(
                            "", 
                            this._view.MessageConfiguration.Message,
                            this._view.MessageConfiguration.SpecificationId,
                            generatorDefinition, 
                            this._view.MessageConfiguration.IsReadOnly)
                    );
                    // Data changes arrive while the editor is open. Closed only detaches these two
                    // handlers.
                    presenter.HL7Message_DataChanged += new EventHandler<HL7MessageEditorEventArgs>(HL7MessageEditorPresenter_HL7Message_DataChanged);
                    presenter.Closed += new EventHandler<EventArgs>(HL7MessageEditorPresenter_Closed);
                }
            }
        }
        #endregion
    }
}
