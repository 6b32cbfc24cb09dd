/*
 * Loads HL7 messages into a paged side-by-side comparison view, sends them over a chosen network
 * connection and puts each reply next to the message that was sent. RegisterView wires the view's
 * events and gives it a fresh model. DisplayData fills the model's sender entries, and
 * DisplayMessagePage lazily attaches an HL7MessageComparisonEntry to each entry's Callback. That
 * Callback is the link used later to match menu sends, text edits and replies back to their
 * entries. One HL7MessageSender is created on the first send and reused; its events may need
 * marshalling to the view's thread through InvokeMethod. UnregisterView stops sending and detaches
 * every handler.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7MessageSenderControlPresenter: PresenterBase
    {
        /// <summary>
        /// Entries per page; the same value drives the page count, the Skip/Take window and the
        /// mapping of a reply's list index to a row on the visible page.
        /// </summary>
        private const int PAGE_SIZE = 100;

        private IHL7MessageSenderControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Null until the first send, then kept and reused, so its three event handlers are
        /// attached only once.
        /// </summary>
        private HL7MessageSender _hl7MessageSender;

        public void RegisterView(IHL7MessageSenderControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Fields are stored and events hooked only when the base registration succeeds;
                // otherwise _view stays null and later calls such as DisplayData end in
                // ManageException.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // The progress display's cancel button stops whatever send is running; this
                    // subscription stays until UnregisterView removes it.
                    ProgressUtil.Cancel_Clicked += ProgressUtil_Cancel_Clicked;

                    _view.HL7MessageSender_PropertyChanged += View_HL7MessageSender_PropertyChanged;
                    _view.EditNetworkConnection_Clicked += View_EditNetworkConnection_Clicked;
                    _view.MessageComparison_ToolTip_Needed += View_MessageComparison_ToolTip_Needed;
                    _view.MessageComparison_Actions_Needed += View_MessageComparison_Actions_Needed;
                    _view.MessageComparison_Drag_Drop += View_MessageComparison_Drag_Drop;
                    _view.MessageComparison_Text_Changed += View_MessageComparison_Text_Changed;
                    _view.Page_SelectionChanged += View_Page_SelectionChanged;
                    _view.SendSelected_Clicked += View_SendSelected_Clicked;
                    _view.SendAll_Clicked += View_SendAll_Clicked;
                    _view.Close_Clicked += View_Close_Clicked;

                    // Each registration starts with an empty model, which DisplayData and the send
                    // paths then read and write.
                    _view.HL7MessageSender = new HL7MessageSenderModel();
                    _view.NetworkConnections = ApplicationContext.Instance.CommonSettings.NetworkConnections;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Removing a handler that was never added is harmless for C# events, so this runs
                // even when registration failed.
                ProgressUtil.Cancel_Clicked -= ProgressUtil_Cancel_Clicked;

                if (_view != null)
                {
                    _view.HL7MessageSender_PropertyChanged -= View_HL7MessageSender_PropertyChanged;
                    _view.EditNetworkConnection_Clicked -= View_EditNetworkConnection_Clicked;
                    _view.MessageComparison_ToolTip_Needed -= View_MessageComparison_ToolTip_Needed;
                    _view.MessageComparison_Actions_Needed -= View_MessageComparison_Actions_Needed;
                    _view.MessageComparison_Drag_Drop -= View_MessageComparison_Drag_Drop;
                    _view.MessageComparison_Text_Changed -= View_MessageComparison_Text_Changed;
                    _view.Page_SelectionChanged -= View_Page_SelectionChanged;
                    _view.SendSelected_Clicked -= View_SendSelected_Clicked;
                    _view.SendAll_Clicked -= View_SendAll_Clicked;
                    _view.Close_Clicked -= View_Close_Clicked;
                }

                if (_hl7MessageSender != null)
                {
                    // Sending is stopped before its handlers are detached, so no further progress
                    // or reply callbacks reach this presenter.
                    _hl7MessageSender.StopSending();

                    _hl7MessageSender.Error -= HL7MessageSender_Error;
                    _hl7MessageSender.Message_Sent -= HL7MessageSender_Message_Sent;
                    _hl7MessageSender.Finished -= HL7MessageSender_Finished;
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces every current entry, so earlier replies and edits are discarded; a null list
        /// leaves the model empty. New entries have a null Callback until their page is shown.
        /// </summary>
        public void DisplayData(List<Message.Message> messages, LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition)
        {
            try
            {
                _view.HL7MessageSender.SpecificationDocument = specificationDocument;
                _view.HL7MessageSender.SpecificationDefinition = specificationDefinition;
                _view.HL7MessageSender.MessageSenderEntries.Clear();

                if (messages != null)
                {
                    _view.HL7MessageSender.MessageSenderEntries.AddRange(
                            from message in messages
                            select new HL7MessageSenderEntry(message, null));
                }

                var messageSenderEntryCount = _view.HL7MessageSender.MessageSenderEntryCount;

                // Ceiling division: 250 entries give 2 full pages plus 50, so 3 pages; 200 give
                // exactly 2; 0 entries give 0 pages.
                _view.PageCount = (messageSenderEntryCount % PAGE_SIZE == 0 ? messageSenderEntryCount / PAGE_SIZE : (messageSenderEntryCount / PAGE_SIZE) + 1);

                // Always returns to the first page after a reload; with no entries this shows an
                // empty list.
                DisplayMessagePage(1);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_HL7MessageSender_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void View_EditNetworkConnection_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor's Closed handler removes itself again in
                // NetworkConnectionEditorPresenter_Closed.
                _view.ShowNetworkConnectionEditor().Closed += NetworkConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_MessageComparison_ToolTip_Needed(object sender, MessageComparisonToolTipNeededEventArgs e)
        {
            try
            {
                // The left side holds the message as loaded or edited, the right side the reply;
                // either may be null.
                var message = e.MessageComparisonSide == MessageComparisonSide.Left ? e.HL7MessageComparisonEntry.Message1 : e.HL7MessageComparisonEntry.Message2;

                if (message != null)
                {
                    // The tooltip is the text built for the hovered range from StartPosition to
                    // EndPosition, read against the current specification document and definition.
                    var messageSelectionArgs = HL7Util.CreateMessageSelectionArgs(message, 0, e.StartPosition, e.EndPosition, 0, _view.HL7MessageSender.SpecificationDocument, _view.HL7MessageSender.SpecificationDefinition);

                    e.ToolTipText = messageSelectionArgs.Text;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_MessageComparison_Actions_Needed(object sender, MessageComparisonActionsNeededEventArgs e)
        {
            try
            {
                // A send action is offered only for the left, sendable side; the menu entry
                // carries the comparison entry as its Value, which SendMessage(MenuEntryEventArgs)
                // casts back.
                if (e.MessageComparisonSide == MessageComparisonSide.Left)
                {
                    var displayName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageSenderControl_MenuEntry_SendMessage");

                    e.TextSelectionActionsNeededArgs.Actions.Add(new MenuEntry
                    {
                        DisplayName = displayName,
                        Value = e.HL7MessageComparisonEntry,
                        EventHandler = SendMessage
                    });
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_MessageComparison_Drag_Drop(object sender, LibraryDragDropEventArgs e)
        {
            try
            {
                // Only dropped file entries are handled. Every file's messages are appended in
                // drop order, then DisplayData replaces the whole list while keeping the current
                // specification.
                if (e.ContainsOpenEntry)
                {
                    var hl7Messages = new List<Message.Message>();

                    foreach (var openSaveEntry in e.OpenEntries)
                    {
                        hl7Messages.AddRange(HL7MessageReader.LoadMessagesFromFile(openSaveEntry.UsableFullName, string.Empty, string.Empty, string.Empty, true, null));
                    }

                    DisplayData(hl7Messages, _view.HL7MessageSender.SpecificationDocument, _view.HL7MessageSender.SpecificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_MessageComparison_Text_Changed(object sender, MessageComparisonTextChangedEventArgs e)
        {
            try
            {
                if (e.MessageComparisonSide == MessageComparisonSide.Left)
                {
                    // The entry is found by reference to the comparison entry it owns, so only
                    // entries whose page has been shown can match.
                    var messageSenderEntry = _view.HL7MessageSender.MessageSenderEntries.FirstOrDefault(entry => entry.Callback is HL7MessageComparisonEntry && entry.Callback == e.HL7MessageComparisonEntry);

                    if (messageSenderEntry != null)
                    {
                        // The edited text is parsed and stored both in the sender entry, so the
                        // next send uses it, and in the left side of the comparison. MessageParts1
                        // is cleared because it belongs to the previous message.
                        var message = Message.Message.CreateMessageFromString(e.Text);

                        messageSenderEntry.Message = message;
                        e.HL7MessageComparisonEntry.Message1 = message;
                        e.HL7MessageComparisonEntry.MessageParts1 = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            try
            {
                DisplayMessagePage(e.NewPage);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_SendSelected_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Anything other than a comparison entry becomes null here, and SendMessage then
                // does nothing.
                SendMessage(e.Object as HL7MessageComparisonEntry);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_SendAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Sends every entry across all pages, not just the visible one. Entries on pages
                // never shown have no comparison entry, so their replies are not stored by
                // UpdateReceivedMessage.
                SendMessages(_view.HL7MessageSender.MessageSenderEntries);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseHL7MessageSender();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is running yet when no send has ever started.
                if (_hl7MessageSender != null)
                {
                    _hl7MessageSender.StopSending();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void SendMessage(MenuEntryEventArgs e)
        {
            try
            {
                // Reverses the Value set in View_MessageComparison_Actions_Needed.
                SendMessage(e.MenuEntry.Value as HL7MessageComparisonEntry);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void HL7MessageSender_Error(object sender, ShowErrorEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    _view.ShowError(e.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void HL7MessageSender_Message_Sent(object sender, HL7MessageSenderMessageEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // MessageIndex counts from zero, so the fifth of ten messages (index 4) is
                    // reported as 5 of 10.
                    UpdateMessageSendingStatus(new LoadingProgressEventArgs(e.MessageIndex + 1, e.TotalMessageCount));
                    UpdateReceivedMessage(e);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void HL7MessageSender_Finished(object sender, EventArgs e)
        {
            try
            {
                // The Finished flag with zero counts makes UpdateMessageSendingStatus take its
                // hide path.
                UpdateMessageSendingStatus(new LoadingProgressEventArgs(0, 0, true));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        private void NetworkConnectionEditorPresenter_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                // The handler detaches itself so each editor's close is processed once.
                var presenter = sender as NetworkConnectionEditorPresenter;

                if (presenter != null)
                {
                    presenter.Closed -= NetworkConnectionEditorPresenter_Closed;
                }

                // A null list means the editor returned no connections, and the current list is
                // kept.
                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // A selection made in the editor is adopted silently when none is set. If a
                // different one is set, the user is asked before it is replaced; the same id
                // changes nothing.
                if (e.SelectedConnection != null)
                {
                    if (string.IsNullOrEmpty(_view.HL7MessageSender.SelectedConnection))
                    {
                        _view.HL7MessageSender.SelectedConnection = e.SelectedConnection.Id;
                    }
                    else if (_view.HL7MessageSender.SelectedConnection != e.SelectedConnection.Id)
                    {
                        var ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        var lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                        var questionMessage = new QuestionMessage(ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged, lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged, MessageBoxButton.YesNo);

                        if (_view.ShowQuestion(questionMessage) == DialogResult.Yes)
                        {
                            _view.HL7MessageSender.SelectedConnection = e.SelectedConnection.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }

        /// <summary>
        /// Builds the rows for one 1-based page; page 3 skips 200 entries and takes up to 100. A
        /// page below 1 shows an empty list.
        /// </summary>
        private void DisplayMessagePage(int page)
        {
            List<HL7MessageComparisonEntry> messageComparisonEntries = new List<HL7MessageComparisonEntry>();

            if (page > 0)
            {
                var index = (page - 1) * PAGE_SIZE;

                foreach (var entry in _view.HL7MessageSender.MessageSenderEntries.Skip(index).Take(PAGE_SIZE))
                {
                    var messageComparisonEntry = entry.Callback as HL7MessageComparisonEntry;

                    // Comparison entries are created on first display and kept in Callback, so
                    // replies and edits survive switching pages.
                    if (messageComparisonEntry == null)
                    {
                        entry.Callback = messageComparisonEntry = new HL7MessageComparisonEntry { Message1 = entry.Message as Message.Message };
                    }

                    messageComparisonEntries.Add(messageComparisonEntry);
                }
            }

            _view.ShowMessageComparisons(messageComparisonEntries);
        }

        private void SendMessage(HL7MessageComparisonEntry messageComparison)
        {
            if (messageComparison != null)
            {
                // Matching is by reference to the comparison entry; an entry whose page was never
                // shown has no such Callback and cannot match.
                var messageSenderEntry = _view.HL7MessageSender.MessageSenderEntries.FirstOrDefault(entry => entry.Callback is HL7MessageComparisonEntry && entry.Callback == messageComparison);

                if (messageSenderEntry != null)
                {
                    SendMessages(new List<HL7MessageSenderEntry> { messageSenderEntry });
                }
            }
        }

        private void SendMessages(List<HL7MessageSenderEntry> messages)
        {
            // A null or empty list only produces the warning below.
            if (messages != null && messages.Count > 0)
            {
                // The connection is looked up by the model's selected id. When nothing matches,
                // null is passed on to StartSending.
                var connection = _view.NetworkConnections.FirstOrDefault(entry => entry.Id == _view.HL7MessageSender.SelectedConnection);

                if (_hl7MessageSender == null)
                {
                    _hl7MessageSender = new HL7MessageSender();

                    _hl7MessageSender.Error += HL7MessageSender_Error;
                    _hl7MessageSender.Message_Sent += HL7MessageSender_Message_Sent;
                    _hl7MessageSender.Finished += HL7MessageSender_Finished;
                }

                // A zero index with a positive total opens the progress display before sending
                // starts.
                UpdateMessageSendingStatus(new LoadingProgressEventArgs(0, messages.Count));

                // Retry count and the wait-for-response flag come from the model; text is encoded
                // as UTF-8.
                _hl7MessageSender.StartSending(messages, connection, _view.HL7MessageSender.ConnectionAttempts, _view.HL7MessageSender.WaitForResponse, System.Text.Encoding.UTF8);
            }
            else
            {
                var ttlHL7MessageSenderControl_NoMessagesToSend = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageSenderControl_NoMessagesToSend");
                var lblHL7MessageSenderControl_NoMessagesToSend = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageSenderControl_NoMessagesToSend");

                _view.ShowWarning(new WarningMessage(ttlHL7MessageSenderControl_NoMessagesToSend, lblHL7MessageSenderControl_NoMessagesToSend));
            }
        }


        /// <summary>
        /// Delegate type used to re-enter this method through the view's InvokeMethod.
        /// </summary>
        protected delegate void DelegateUpdateMessageSendingStatus(LoadingProgressEventArgs progress);
        private void UpdateMessageSendingStatus(LoadingProgressEventArgs progress)
        {
            try
            {
                // When the view reports a thread switch is needed, the method calls itself through
                // the view, and that second call takes the else branch.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdateMessageSendingStatus(UpdateMessageSendingStatus), progress);
                }
                else
                {
                    if (progress != null)
                    {
                        var lblHL7MessageSenderControl_MessageSendingStatus = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageSenderControl_MessageSendingStatus");
                        var progressMessage = string.Format(lblHL7MessageSenderControl_MessageSendingStatus, progress.IndexCurrentElement, progress.TotalElement);

                        // With a total of 10: (0,10) opens the display, (5,10) updates it, and
                        // (10,10) updates and hides it. The finished report (0,0) fails both
                        // earlier tests and lands in the last branch.
                        if (progress.IndexCurrentElement <= 0 && !progress.Finished)
                        {
                            _view.ShowProgressIcon(progressMessage, progress.TotalElement, true, true);
                        }
                        else if (progress.IndexCurrentElement < progress.TotalElement)
                        {
                            _view.UpdateProgressIcon(progressMessage, progress.IndexCurrentElement, progress.TotalElement);
                        }
                        else
                        {
                            _view.UpdateProgressIcon(progressMessage, progress.IndexCurrentElement, progress.TotalElement);
                            _view.HideProgressIcon();
                        }

                        // Finished or complete reports hide the display here as well, so
                        // HideProgressIcon can be called twice for one report.
                        if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                        {
                            _view.HideProgressIcon();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        protected delegate void DelegateUpdateReceivedMessage(HL7MessageSenderMessageEventArgs e);
        private void UpdateReceivedMessage(HL7MessageSenderMessageEventArgs e)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdateReceivedMessage(UpdateReceivedMessage), e);
                }
                else
                {
                    if (e.Entry != null)
                    {
                        // Position in the full list; -1 when the entry is absent, which falls
                        // outside every page range below.
                        var index = _view.HL7MessageSender.MessageSenderEntries.IndexOf(e.Entry);
                        var messageComparisonEntry = e.Entry.Callback as HL7MessageComparisonEntry;

                        if (messageComparisonEntry != null)
                        {
                            // The reply is stored even when its row is off the current page, so it
                            // appears when that page is shown again; MessageParts2 is cleared
                            // because it belonged to the earlier reply.
                            messageComparisonEntry.Message2 = Message.Message.CreateMessageFromString(e.MessageReceived);
                            messageComparisonEntry.MessageParts2 = null;

                            // Page 2 covers indexes 100 to 199, so an entry at index 145 refreshes
                            // row 45 on screen.
                            var firstIndex = (_view.SelectedPage - 1) * PAGE_SIZE;
                            var lastIndex = (_view.SelectedPage) * PAGE_SIZE;

                            if (index >= firstIndex && index < lastIndex)
                            {
                                var resultIndex = index % PAGE_SIZE;

                                _view.UpdateMessageComparison(messageComparisonEntry, resultIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ToUser, ex);
            }
        }
    }
}
