/*
 * Drives the HL7 message maker. It wires the three child presenters the view shows (trigger
 * events, message list and message flows), loads a specification into them, and accumulates
 * generated messages in its own list. Choosing a trigger event generates a template message from
 * the specification, appends it, redisplays the list and marks it changed; choosing a message flow
 * does the same once per message type. Browsing loads another specification but keeps the messages
 * already made. The OK button is enabled only while at least one message exists.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the HL7 message maker: messages are made from the trigger events of a specification
    /// (browsed in the library) and listed; the list can be saved, or handed over with OK when used as a wizard step.
    /// </summary>
    public class HL7MessageMakerPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Never null: a null argument is replaced by default settings, so the maker then shows the
        /// menu and no OK button.
        /// </summary>
        private readonly HL7MessageMakerModel _data;
        private IHL7MessageMakerView _view;
        private ResourceManager _resourceManager;
        private TriggerEventListControlPresenter _triggerEventListControlPresenter;
        private LogMessageListControlPresenter _logMessageListControlPresenter;
        private MessageFlowsPresenter _messageFlowsPresenter;
        /// <summary>
        /// Messages made so far, in order of creation; only this presenter appends to the list.
        /// </summary>
        private readonly List<Message.Message> _messages = new List<Message.Message>();

        #endregion

        #region Events

        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Closed;
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Constructors

        public HL7MessageMakerPresenter(HL7MessageMakerModel data)
        {
            _data = data ?? new HL7MessageMakerModel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the messages made.
        /// </summary>
        public List<Message.Message> Messages
        {
            // A new list on each call, so callers cannot add to or remove from the maker's list;
            // the Message objects themselves are the same instances.
            get { return new List<Message.Message>(_messages); }
        }

        #endregion

        #region Public methods

        public void RegisterView(IHL7MessageMakerView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.MessageModel = _data;
                    _view.MessageMaker_Quit_Clicked += View_MessageMaker_Quit_Clicked;
                    _view.SaveResults_Clicked += View_SaveResults_Clicked;
                    _view.BrowseProfiles_Clicked += View_BrowseProfiles_Clicked;
                    _view.OK_Clicked += View_OK_Clicked;

                    // Wizard mode swaps the menu for the OK button; the button starts disabled
                    // until a message exists.
                    _view.ShowMenu(!_data.UseAsWizard);
                    _view.ShowOKButton(_data.UseAsWizard, _data.OKButtonText);
                    _view.EnableOKButton = false;
                    // SetWindowText is called only when at least one of the two texts is set.
                    if (!string.IsNullOrEmpty(_data.WindowText) || !string.IsNullOrEmpty(_data.HeaderText))
                    {
                        _view.SetWindowText(_data.WindowText, _data.HeaderText);
                    }

                    // The child presenters must exist before LoadSpecification, which pushes data
                    // into all three of them.
                    _triggerEventListControlPresenter = _view.ShowTriggerEventListControl();
                    _triggerEventListControlPresenter.TriggerEvent_Selected += TriggerEventListControlPresenter_TriggerEvent_Selected;

                    _logMessageListControlPresenter = _view.ShowLogMessageListControl();
                    _logMessageListControlPresenter.ShowProfileDefinition_Clicked += LogMessageListControlPresenter_ShowProfileDefinition_Clicked;
                    _logMessageListControlPresenter.Text_Changed += LogMessageListControlPresenter_Text_Changed;

                    _messageFlowsPresenter = _view.ShowMessageFlowsControl();
                    _messageFlowsPresenter.MessageFlowSelected += MessageFlowsPresenter_MessageFlowSelected;

                    // Starts on the context's reference specification; an empty id skips loading,
                    // so the lists get no specification.
                    LoadSpecification(Context.Instance.ReferenceSpecificationId);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Closes the message maker.
        /// </summary>
        public void Close()
        {
            if (_view != null)
            {
                _view.CloseMessageMaker();
            }
            // Raised even when no view was registered.
            Closed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Event handlers

        private void View_MessageMaker_Quit_Clicked(object sender, EventArgs e)
        {
            Close();
        }

        private void View_OK_Clicked(object sender, EventArgs e)
        {
            OK_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void View_SaveResults_Clicked(object sender, EventArgs e)
        {
            try
            {
                _logMessageListControlPresenter.SaveResult();
                // Cleared only after the save returns; a failed save leaves the list marked as
                // changed.
                _view.IsMessageListChanged = false;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_BrowseProfiles_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageMakerSelectProfile");
                OpenDialogResult result = _view.ShowLibraryOpenDialog(title, DocumentPackageType.Specification, OpenDialogType.Single);
                // A null result, or an entry that does not exist in the library, leaves the
                // current specification in place.
                if (result != null && result.OpenEntry != null && result.OpenEntry.LibraryExists)
                {
                    LoadSpecification(result.OpenEntry.LibraryFile.LibraryDocument.Id);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void TriggerEventListControlPresenter_TriggerEvent_Selected(object sender, TriggerEventSelectionEventArgs e)
        {
            try
            {
                // The template is built from the specification carried by the event, which need
                // not be the one loaded in the view.
                if (e != null && e.SpecificationDefinition != null && e.TriggerEvent != null)
                {
                    Message.Message message = SpecificationDefinitionUtil.GenerateMessageTemplateFromSpecification(e.TriggerEvent, e.SpecificationDefinition, Context.Instance.GenerateMessageTemplateConfiguration);
                    _messages.Add(message);
                    DisplayMessages();
                    // Marks unsaved work; a successful save clears the mark.
                    _view.IsMessageListChanged = true;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// A message flow double-clicked: a message is made for each of its message types, in the flow's order.
        /// </summary>
        private void MessageFlowsPresenter_MessageFlowSelected(object sender, MessageFlowSelectionEventArgs e)
        {
            // Each message type replays the trigger-event handler; for example, a flow listing
            // three types appends up to three messages. If GetMessage returns null for a type, the
            // handler's null check skips that type.
            foreach (string messageType in e.MessageFlow.MessageTypes)
            {
                TriggerEventListControlPresenter_TriggerEvent_Selected(sender, new TriggerEventSelectionEventArgs(_view.SpecificationDefinition.GetMessage(messageType), _view.SpecificationDefinition));
            }
        }

        private void LogMessageListControlPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            ShowProfileDefinition_Clicked?.Invoke(this, e);
        }

        private void LogMessageListControlPresenter_Text_Changed(object sender, LogMessageListSelectionEventArgs e)
        {
            // Any text edit in the list counts as an unsaved change.
            _view.IsMessageListChanged = true;
        }

        #endregion

        #region Private methods

        private void LoadSpecification(string specificationId)
        {
            if (!string.IsNullOrEmpty(specificationId))
            {
                // The finally block hides the icon even when a lookup throws; the exception then
                // reaches the caller's handler, and the child presenters are not refreshed.
                _view.ShowLoadingIcon();
                try
                {
                    _view.SpecificationDocument = ServerAdapter.DocumentLibraryUtil.GetLibraryDocumentById(specificationId);
                    _view.SpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(specificationId);
                }
                finally
                {
                    _view.HideLoadingIcon();
                }
                // Refreshing happens after the icon is hidden; when no definition was found, the
                // flows presenter is passed null.
                _triggerEventListControlPresenter.DisplayData(_view.SpecificationDefinition);
                _messageFlowsPresenter.DisplayData(_view.SpecificationDefinition != null ? _view.SpecificationDefinition.MessageFlows : null);
                // Redisplays the existing messages against the newly loaded specification.
                DisplayMessages();
            }
        }

        private void DisplayMessages()
        {
            _logMessageListControlPresenter.DisplayData(new LogMessageListModel(_view.SpecificationDocument, _view.SpecificationDefinition, _messages, null, null, null, false, false));
            // The OK button follows the message count, so it turns on after the first generated
            // message.
            _view.EnableOKButton = _messages.Count > 0;
        }

        #endregion
    }
}
