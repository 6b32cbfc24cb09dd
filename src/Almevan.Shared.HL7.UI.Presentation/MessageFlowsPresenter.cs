/*
 * Shows a list of message flows, lets the user filter them by message type and switch between
 * grouped and flat display. DisplayData stores the full list in MessageFlows, which also pushes it
 * to the view. A search changes only the view's list (AvailableMessageFlows), so the full list
 * stays available for the next search. A double-click on a flow in the view is re-raised as
 * MessageFlowSelected. The view must be registered before data arrives; otherwise the full list is
 * stored but never shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageFlowsPresenter : PresenterBase
    {
        #region Services

        private IMessageFlowsControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<MessageFlowSelectionEventArgs> MessageFlowSelected;

        #endregion

        #region Methods

        /// <summary>
        /// Handlers are attached only when the base reports success; otherwise _view stays null,
        /// AvailableMessageFlows reads null and its writes are dropped.
        /// </summary>
        public void RegisterView(IMessageFlowsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.MessageFlowDoubleClick += View_MessageFlowDoubleClick;
                    _view.GroupViewClicked += View_GroupViewClicked;
                    _view.ListViewClicked += View_ListViewClicked;
                    _view.SearchMessageType += View_SearchMessageType;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }
        /// <summary>
        /// The null check lets this run after a failed registration; any exception is silently
        /// swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.MessageFlowDoubleClick -= View_MessageFlowDoubleClick;
                    _view.GroupViewClicked -= View_GroupViewClicked;
                    _view.ListViewClicked -= View_ListViewClicked;
                    _view.SearchMessageType -= View_SearchMessageType;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// The full, unfiltered list; searches read from it but never change it.
        /// </summary>
        private List<MessageFlow> _messageFlows;

        #endregion

        #region Properties

        /// <summary>
        /// Mirrors what the view currently shows, which may be a filtered subset of MessageFlows.
        /// </summary>
        public List<MessageFlow> AvailableMessageFlows
        {
            get
            {
                if (_view == null)
                    return null;
                return _view.MessageFlows;
            }
            private set
            {
                if (_view != null)
                    _view.MessageFlows = value;
            }
        }

        /// <summary>
        /// Setting this replaces both the full list and the view's list, which clears any active
        /// filter.
        /// </summary>
        public List<MessageFlow> MessageFlows
        {
            get { return _messageFlows; }
            private set
            {
                _messageFlows = value;
                AvailableMessageFlows = _messageFlows;
            }
        }
        #endregion

        #region Public methods

        public void DisplayData(List<MessageFlow> data)
        {
            try
            {
                this.MessageFlows = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        #endregion

        #region View Events

        /// <summary>
        /// Forwarded without a try/catch, so exceptions thrown by subscribers reach the view; the
        /// view's sender is passed on, not this presenter.
        /// </summary>
        private void View_MessageFlowDoubleClick(object sender, MessageFlowSelectionEventArgs e)
        {
            OnMessageFlowSelected(sender, e);
        }

        private void View_SearchMessageType(object sender, SearchStringEventArgs e)
        {
            try
            {
                List<MessageFlow> availableFlows = null;
                // Null arguments or an empty search string restore the full list.
                if (e != null && !String.IsNullOrEmpty(e.SearchValue))
                {
                    availableFlows = new List<MessageFlow>();

                    // Enumerable.ToList throws on a null source, so searching before DisplayData
                    // ends in ManageException.
                    var availableFlowsTemp = MessageFlows.ToList();
                    foreach (var flow in availableFlowsTemp)
                    {
                        if (flow.MessageTypes != null)
                        {
                            // This is a case-insensitive substring match: "a01" matches a type
                            // "ADT^A01". A flow is added once even when several of its types
                            // match. Flows with null MessageTypes never match.
                            var messageTypeMatch = flow.MessageTypes.FirstOrDefault(t => t.IndexOf(e.SearchValue, StringComparison.OrdinalIgnoreCase) >= 0);
                            if (messageTypeMatch != null)
                            {
                                availableFlows.Add(flow);
                            }
                        }
                    }
                }
                else
                {
                    availableFlows = MessageFlows;
                }

                // A search result is a new list, while the unfiltered case hands the view the same
                // list object as MessageFlows.
                AvailableMessageFlows = availableFlows;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        void View_ListViewClicked(object sender, EventArgs e)
        {
            try
            {
                // Switches the view to flat list display; the data itself is unchanged.
                this._view.GroupView = false;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        void View_GroupViewClicked(object sender, EventArgs e)
        {
            try
            {
                // Switches the view to grouped display; the data itself is unchanged.
                this._view.GroupView = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        #endregion

        #region OnMessageFlowSelected

        /// <summary>
        /// Raised synchronously, and only when something is subscribed.
        /// </summary>
        protected void OnMessageFlowSelected(object sender, MessageFlowSelectionEventArgs e)
        {
            if (MessageFlowSelected != null)
            {
                MessageFlowSelected(sender, e);
            }
        }

        #endregion
    }
}
