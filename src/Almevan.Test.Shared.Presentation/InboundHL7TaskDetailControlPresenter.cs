/*
 * Connects the inbound HL7 task detail view to its model and to the rest of the screen.
 * RegisterView must run first: it stores the view, subscribes to its three events and loads the
 * network connections from the shared settings. DisplayData then hands the model to the view and
 * shows the custom response panel when the model calls for it. Property changes in the view and
 * changes in that panel are both re-raised as InboundHL7TaskDetail_DataChanged carrying the view's
 * current model, and profile requests from the panel are passed on unchanged.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Set by RegisterView; DisplayData and all handlers read the model through it, so they
        /// fail if called before registration.
        /// </summary>
        private IInboundHL7TaskDetailControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created on the first display that needs a custom response, then reused; its two
        /// subscriptions are made once at creation and removed in UnregisterView.
        /// </summary>
        private MessageConfigurationControlPresenter _messageConfigurationPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task detail changed.
        /// </summary>
        public event EventHandler<InboundHL7TaskDetailDataChangedEventArgs> InboundHL7TaskDetail_DataChanged;

        /// <summary>
        /// Raised to show the profile (specification) of a message of the list.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(IInboundHL7TaskDetailControlView view, ResourceManager resourceManager)
        {
            // A failure while wiring is reported as blocking through ManageException instead of
            // reaching the caller.
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.InboundHL7TaskDetail_PropertyChanged += View_InboundHL7TaskDetail_PropertyChanged;
                _view.EditNetworkConnections_Clicked += View_EditNetworkConnections_Clicked;
                _view.BrowseLogsFilePath_Clicked += View_BrowseLogsFilePath_Clicked;
                // The connection list comes from the shared common settings at registration; later
                // only a closed connection editor replaces it.
                _view.NetworkConnections = Almevan.Shared.ApplicationContext.Instance.CommonSettings.NetworkConnections;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            // The null check lets this run even when RegisterView never completed; the fields
            // themselves are not cleared.
            if (_view != null)
            {
                _view.InboundHL7TaskDetail_PropertyChanged -= View_InboundHL7TaskDetail_PropertyChanged;
                _view.EditNetworkConnections_Clicked -= View_EditNetworkConnections_Clicked;
                _view.BrowseLogsFilePath_Clicked -= View_BrowseLogsFilePath_Clicked;
            }

            // The panel presenter exists only if a custom response was ever shown.
            if (_messageConfigurationPresenter != null)
            {
                _messageConfigurationPresenter.MessageConfiguration_Changed -= MessageConfigurationPresenter_MessageConfiguration_Changed;
                _messageConfigurationPresenter.ShowProfileDefinition_Clicked -= MessageConfigurationPresenter_ShowProfileDefinition_Clicked;
            }
        }

        /// <summary>
        /// Shows the detail of a task.
        /// </summary>
        public void DisplayData(InboundHL7TaskDetailModel data)
        {
            try
            {
                // The model goes to the view first because ShowMessageConfiguration reads it back
                // from the view.
                _view.InboundHL7TaskDetail = data;
                ShowMessageConfiguration();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_InboundHL7TaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only these two properties decide whether a custom response applies, since
                // CustomResponseAllowed follows ReceiverType. ShowMessageConfiguration creates or
                // refreshes the panel when both hold and does nothing otherwise.
                if (e.PropertyName == nameof(InboundHL7TaskDetailModel.UseCustomResponse) || e.PropertyName == nameof(InboundHL7TaskDetailModel.ReceiverType))
                {
                    _view.SetCustomResponseVisibility();
                    ShowMessageConfiguration();
                }

                // Every property change, including the two above, is forwarded with the view's
                // current model.
                if (InboundHL7TaskDetail_DataChanged != null)
                {
                    InboundHL7TaskDetail_DataChanged(this, new InboundHL7TaskDetailDataChangedEventArgs(_view.InboundHL7TaskDetail));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_EditNetworkConnections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor opens on the task's current connection id. The Closed handler is
                // attached to the returned presenter and detached when it fires, so each opening
                // leaves no handler behind.
                _view.ShowNetworkConnectionEditor(_view.InboundHL7TaskDetail.SelectedConnection).Closed += NetworkConnectionEditorPresenter_Closed;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void NetworkConnectionEditorPresenter_Closed(object sender, NetworkConnectionEditorClosedEventArgs e)
        {
            try
            {
                ((NetworkConnectionEditorPresenter)sender).Closed -= NetworkConnectionEditorPresenter_Closed;
                // A null list means the editor returned none, so the current list is kept.
                if (e.Connections != null)
                {
                    _view.NetworkConnections = e.Connections;
                }

                // This acts only when the editor returned a selection that differs from the task's
                // current connection id.
                if (e.SelectedConnection != null && _view.InboundHL7TaskDetail.SelectedConnection != e.SelectedConnection.Id)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                    var label = ResourceUtil.GetResource(_resourceManager, "lblNetworkConnectionEditorPresenter_NetworkConnectionSelectionChanged");
                    // A task with no connection yet takes the selection without a question, thanks
                    // to the short-circuit; otherwise it takes it only on Yes.
                    if (string.IsNullOrEmpty(_view.InboundHL7TaskDetail.SelectedConnection) || _view.ShowQuestion(new QuestionMessage(title, label, MessageBoxButton.YesNo)) == DialogResult.Yes)
                    {
                        // UseDefaultConnection is cleared first so the chosen id is actually used;
                        // each setter does nothing if the model is read-only.
                        _view.InboundHL7TaskDetail.UseDefaultConnection = false;
                        _view.InboundHL7TaskDetail.SelectedConnection = e.SelectedConnection.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                var filter = ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7FileTaskDetailControlBrowseLogsFilePathFile");
                // The suggested name is the task name plus the message log extension, such as ADT
                // in.<extension> for a task named ADT in.
                var fileName = string.Format("{0}.{1}", _view.InboundHL7TaskDetail.Task.Name, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.MessageLog));
                var saveResult = _view.ShowLocalSaveDialog(filter, DocumentPackageType.MessageLog, fileName);
                // A cancelled dialog (null result or no entry) leaves the log path unchanged.
                if (saveResult != null && saveResult.SaveEntry != null)
                {
                    _view.InboundHL7TaskDetail.LogsFilePath = saveResult.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void MessageConfigurationPresenter_MessageConfiguration_Changed(object sender, EventArgs e)
        {
            try
            {
                // Edits in the custom response panel reach listeners the same way as edits of the
                // task detail itself.
                if (InboundHL7TaskDetail_DataChanged != null)
                {
                    InboundHL7TaskDetail_DataChanged(this, new InboundHL7TaskDetailDataChangedEventArgs(_view.InboundHL7TaskDetail));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void MessageConfigurationPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            // The event is re-raised with this presenter as sender and the same arguments; with no
            // subscriber nothing happens.
            ShowProfileDefinition_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the custom response in the message configuration panel, once the task sends one.
        /// </summary>
        private void ShowMessageConfiguration()
        {
            InboundHL7TaskDetailModel data = _view.InboundHL7TaskDetail;
            if (data.CustomResponseAllowed && data.UseCustomResponse)
            {
                if (_messageConfigurationPresenter == null)
                {
                    _messageConfigurationPresenter = _view.ShowMessageConfigurationControl();
                    _messageConfigurationPresenter.MessageConfiguration_Changed += MessageConfigurationPresenter_MessageConfiguration_Changed;
                    _messageConfigurationPresenter.ShowProfileDefinition_Clicked += MessageConfigurationPresenter_ShowProfileDefinition_Clicked;
                }
                // Called on every display so the panel shows the current model, including a model
                // swapped in by DisplayData.
                _messageConfigurationPresenter.DisplayData(data);
            }
        }

        #endregion
    }
}
