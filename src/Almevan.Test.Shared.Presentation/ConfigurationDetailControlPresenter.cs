using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the configuration of a scenario suite element.
    /// </summary>
    public class ConfigurationDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        private IConfigurationDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task detail changed.
        /// </summary>
        public event EventHandler<ConfigurationDetailDataChangedEventArgs> ConfigurationDetail_DataChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the configuration changed since the flag was last cleared.
        /// </summary>
        public bool ConfigurationDetailDataChanged
        {
            get { return _view.ConfigurationDetailDataChanged; }
            set { _view.ConfigurationDetailDataChanged = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(IConfigurationDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.ConfigurationDetail_DataChanged += View_ConfigurationDetail_DataChanged;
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
                _view.ConfigurationDetail_DataChanged -= View_ConfigurationDetail_DataChanged;
            }
        }

        /// <summary>
        /// Shows the detail of a task.
        /// </summary>
        public void DisplayData(ConfigurationDetailModel data)
        {
            try
            {
                _view.ConfigurationDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_ConfigurationDetail_DataChanged(object sender, EventArgs e)
        {
            try
            {
                ConfigurationDetailDataChanged = true;
                if (ConfigurationDetail_DataChanged != null)
                {
                    ConfigurationDetail_DataChanged(this, new ConfigurationDetailDataChangedEventArgs(_view.ConfigurationDetail));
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
