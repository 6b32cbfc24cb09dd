/*
 * Builds and shows a list of HL7 messages whose non-compliant elements are highlighted, for a
 * reverse-engineering data type selection. RegisterView must run first: it stores the view and
 * resource manager and subscribes to the view's Ok event, and DisplayData relies on the stored
 * view. DisplayData groups each message/element pair by message into a LogMessageListModel. In low
 * memory mode the model holds message pointers instead of full messages. The model is then passed
 * to a child log list presenter. Pressing Ok closes the view, and UnregisterView removes the event
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Message = Almevan.Shared.HL7.Message;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// ReverseEngineeringNonCompliantMessagePresenter
    /// </summary>
    public class ReverseEngineeringNonCompliantMessagePresenter : PresenterBase
    {
        #region Fields

        // View
        private IReverseEngineeringNonCompliantMessageView _view;

        // Ressources
        private ResourceManager _resourceManager;

        // SMLPanel
        private LogMessageListControlPresenter _logMessageListControlPresenter;


        #endregion Fields


        #region Methods

        /// <summary>
        /// Register View.
        /// This method initializes the presenter and any member it needs.  Any member that subscribes to any Model event
        /// must be initialized here to avoid any inconsistency in the actual state.
        /// </summary>
        public void RegisterView(IReverseEngineeringNonCompliantMessageView view,
                                 ResourceManager resourceManager)
        {
            try
            {
                // The fields are set and the event is subscribed only when the base class reports
                // the view as registered. Otherwise _view stays null, so a later DisplayData call
                // fails on _view and is reported as a warning.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;

                    _resourceManager = resourceManager;

                    // Events
                    _view.Ok_Clicked += View_Ok_Clicked;
                }
            }
            catch (Exception ex)
            {
                // Registration failures are reported as warnings instead of being thrown to the
                // caller.
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregister View.
        /// This method is called when the view is closed in order to unregister events
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // _view is null if RegisterView was never called or did not register the view, so
                // there is nothing to unsubscribe.
                if (_view != null)
                {
                    // Events
                    _view.Ok_Clicked -= View_Ok_Clicked;
                }
            }
            catch
            {
                // Do nothing if this fails
            }
        }

        /// <summary>
        /// DisplayData
        /// </summary>
        /// <param name="reverseEnginerringDataTypeSelection"></param>
        public void DisplayData(ReverseEngineeringDataTypeSelection reverseEnginerringDataTypeSelection)
        {
            try
            {
                // The child list control is created once on the first call and reused by later
                // DisplayData calls.
                if (_logMessageListControlPresenter == null)
                {
                    _logMessageListControlPresenter = _view.ShowLogMessageListControl();
                }

                // A null selection leaves the list control as it was and does not update the
                // message number.
                if (reverseEnginerringDataTypeSelection != null)
                {
                    // LowMemoryUsageModeEnabled
                    _view.FirstMessageDisplayed = reverseEnginerringDataTypeSelection.LowMemoryUsageModeEnabled;

                    SpecificationDefinition specification = reverseEnginerringDataTypeSelection.SpecificationDefinition;
                    // Every model built here enables the same three string part types.
                    List<StringPartType> enabledStringPartTypes = new List<StringPartType> { StringPartType.ID, StringPartType.URL, StringPartType.Value };

                    LogMessageListModel logMessageListModel = null;
                    // The two constructors differ only in the message collection: full Message
                    // objects in normal mode, MessagePointer objects in low memory mode. The
                    // second one takes one argument fewer.
                    if (!reverseEnginerringDataTypeSelection.LowMemoryUsageModeEnabled)
                    {
                        logMessageListModel = new LogMessageListModel(null,
                                                                      specification,
                                                                      new List<Message.Message>(),
                                                                      reverseEnginerringDataTypeSelection.SegmentNames,
                                                                      new List<List<object>>(),
                                                                      enabledStringPartTypes,
                                                                      false,
                                                                      false);
                    }
                    else
                    {
                        logMessageListModel = new LogMessageListModel(null,
                                                                      specification,
                                                                      new List<Message.MessagePointer>(),
                                                                      reverseEnginerringDataTypeSelection.SegmentNames,
                                                                      new List<List<object>>(),
                                                                      enabledStringPartTypes,
                                                                      false);
                    }

                    // A null or empty element list still displays a fresh, empty model and sets
                    // the message number to zero.
                    if (reverseEnginerringDataTypeSelection.NonCompliantElements != null
                        && reverseEnginerringDataTypeSelection.NonCompliantElements.Count > 0)
                    {
                        foreach (MessageElementPair pair in reverseEnginerringDataTypeSelection.NonCompliantElements)
                        {
                            // The lookup searches whichever collection matches the mode, so a
                            // pair's Message or MessagePointer is compared only against entries of
                            // its own kind.
                            int index = !reverseEnginerringDataTypeSelection.LowMemoryUsageModeEnabled
                                            ? logMessageListModel.Messages.IndexOf(pair.Message)
                                            : logMessageListModel.MessagePointers.IndexOf(pair.MessagePointer);
                            // HighlightedElements is kept parallel to the message list, with entry
                            // i holding the elements for message i. The count check stops an index
                            // from reaching past it. For pairs (A,e1), (B,e2), (A,e3), the loop
                            // gives messages [A,B] and highlights [[e1,e3],[e2]].
                            if (index >= 0
                                && logMessageListModel.HighlightedElements.Count > index)
                            {
                                logMessageListModel.HighlightedElements[index].Add(pair.Element);
                            }
                            else
                            {
                                // The message and its first highlighted element are appended
                                // together, so both lists grow in step.
                                if (!reverseEnginerringDataTypeSelection.LowMemoryUsageModeEnabled)
                                {
                                    logMessageListModel.Messages.Add(pair.Message);
                                }
                                else
                                {
                                    logMessageListModel.MessagePointers.Add(pair.MessagePointer);
                                }
                                logMessageListModel.HighlightedElements.Add(new List<object> { pair.Element });
                            }
                        }

                        // MessageNumber
                        _view.UpdateMessageNumber(reverseEnginerringDataTypeSelection.NonCompliantElements.Count);
                    }
                    else
                    {
                        // MessageNumber
                        _view.UpdateMessageNumber(0);
                    }

                    // The complete model is handed over in one call only after every pair has been
                    // grouped.
                    _logMessageListControlPresenter.DisplayData(logMessageListModel);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or displaying the model is reported as a warning.
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion Method


        #region _viewEvents

        /// <summary>
        /// This handler is attached in RegisterView and detached in UnregisterView.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Closing the view is the only action Ok performs. Unsubscribing from events is
                // left to UnregisterView.
                _view.CloseReverseEngineeringNonCompliantMessage();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion _viewEvents
    }
}
