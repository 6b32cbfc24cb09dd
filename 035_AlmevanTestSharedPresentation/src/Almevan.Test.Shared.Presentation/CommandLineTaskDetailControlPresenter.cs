using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the command line task detail.
    /// </summary>
    public class CommandLineTaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        private ICommandLineTaskDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task detail changed.
        /// </summary>
        public event EventHandler<CommandLineTaskDetailDataChangedEventArgs> CommandLineTaskDetail_DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(ICommandLineTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.CommandLineTaskDetail_DataChanged += View_CommandLineTaskDetail_DataChanged;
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
                _view.CommandLineTaskDetail_DataChanged -= View_CommandLineTaskDetail_DataChanged;
            }
        }

        /// <summary>
        /// Shows the detail of a task.
        /// </summary>
        public void DisplayData(CommandLineTaskDetailModel data)
        {
            try
            {
                _view.CommandLineTaskDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_CommandLineTaskDetail_DataChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (CommandLineTaskDetail_DataChanged != null)
                {
                    CommandLineTaskDetail_DataChanged(this, new CommandLineTaskDetailDataChangedEventArgs(_view.CommandLineTaskDetail));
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
