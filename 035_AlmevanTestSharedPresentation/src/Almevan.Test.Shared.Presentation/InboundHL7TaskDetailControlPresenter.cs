using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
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

        private IInboundHL7TaskDetailControlView _view;
        private ResourceManager _resourceManager;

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
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.InboundHL7TaskDetail_PropertyChanged += View_InboundHL7TaskDetail_PropertyChanged;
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
            if (_view != null)
            {
                _view.InboundHL7TaskDetail_PropertyChanged -= View_InboundHL7TaskDetail_PropertyChanged;
            }
        }

        /// <summary>
        /// Shows the detail of a task.
        /// </summary>
        public void DisplayData(InboundHL7TaskDetailModel data)
        {
            try
            {
                _view.InboundHL7TaskDetail = data;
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

        #endregion
    }
}
