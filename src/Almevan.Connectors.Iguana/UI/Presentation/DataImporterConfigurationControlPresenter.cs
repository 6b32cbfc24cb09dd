/*
 * Drives the Iguana import configuration view. DisplayData gives the view a model and then asks
 * the Iguana server, through IguanaApiUtil, for its channels so the user can pick one. Picking a
 * channel writes its name into the model. Property changes reported by the view are re-raised as
 * Configuration_Changed with the view's current model. RegisterView must come first, since every
 * other method works through the stored view, and UnregisterView detaches both handlers. Most
 * failures go to ManageException as errors, while a failure to list channels is shown in the view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IDataImporterConfigurationControlView: the period and the channel of the Iguana
    /// server whose messages are imported.
    /// </summary>
    public class DataImporterConfigurationControlPresenter : PresenterBase
    {
        #region Members

        private IDataImporterConfigurationControlView _view = null;
        /// <summary>
        /// Kept only to look up the title and text of the error shown when listing channels fails.
        /// </summary>
        private ResourceManager _resourceManager = null;

        #endregion

        #region Events

        public event EventHandler<DataImporterConfigurationEventArgs> Configuration_Changed;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IDataImporterConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                _view.DataImporterConfiguration_PropertyChanged += View_DataImporterConfiguration_PropertyChanged;
                _view.ChannelDefinition_SelectionChanged += View_ChannelDefinition_SelectionChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.DataImporterConfiguration_PropertyChanged -= View_DataImporterConfiguration_PropertyChanged;
                _view.ChannelDefinition_SelectionChanged -= View_ChannelDefinition_SelectionChanged;
            }
        }

        public void DisplayData(DataImporterConfigurationModel data)
        {
            try
            {
                _view.DataImporterConfiguration = data;
                // Runs after the model is set, because RefreshChannels reads the address, login
                // and channel name from the view's model.
                RefreshChannels();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Events handlers

        private void View_DataImporterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                OnConfiguration_Changed(this, new DataImporterConfigurationEventArgs(_view.DataImporterConfiguration));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Takes the channel the user selects as the channel whose messages are imported.
        /// </summary>
        private void View_ChannelDefinition_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (_view.DataImporterConfiguration != null)
                {
                    ChannelDefinitionEntryModel selected = _view.SelectedChannelDefinition;
                    // Clearing the selection passes null, which the model's ChannelName setter
                    // stores as an empty string. Nothing is written while the view has no model.
                    _view.DataImporterConfiguration.ChannelName = selected != null ? selected.Name : null;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lists the channels of the Iguana server and selects the configured one.
        /// </summary>
        private void RefreshChannels()
        {
            DataImporterConfigurationModel configuration = _view.DataImporterConfiguration;
            // Without a model or an address, the server is not contacted and the view's channel
            // list and selection stay as they were.
            if (configuration == null || string.IsNullOrEmpty(configuration.Url))
            {
                return;
            }

            try
            {
                _view.ShowLoadingIcon();

                string url = configuration.Url;
                if (!url.Contains("http://") && !url.Contains("https://"))
                {
                    url = string.Format("http://{0}", url);
                }

                // The configured name is read before the view receives the new list, because a
                // selection change raised by the view would overwrite it through
                // View_ChannelDefinition_SelectionChanged.
                string channelName = configuration.ChannelName;
                DashboardData dashboardData = IguanaApiUtil.GetDashboardData(url, configuration.Username, configuration.Password);
                // Missing dashboard data still yields a model, built from a null channel
                // collection.
                ChannelDefinitionModel channelDefinitions = new ChannelDefinitionModel(dashboardData != null ? dashboardData.Channels : null);
                _view.ChannelDefinitions = channelDefinitions;
                // Matching is by exact name. When no channel matches, the selection is set to
                // null.
                _view.SelectedChannelDefinition = channelDefinitions.Entries.FirstOrDefault(entry => entry.Name == channelName);

                _view.HideLoadingIcon();
            }
            catch (Exception ex)
            {
                // The icon is hidden on both paths. The error is shown here and not rethrown, so
                // the catch in DisplayData never sees it.
                _view.HideLoadingIcon();

                string titleMessage = ResourceUtil.GetResource(_resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError");
                string errorMessage = ResourceUtil.GetResource(_resourceManager, "lblDataImporterConfigurationControl_GetChannelsError");
                _view.ShowError(new ErrorMessage(ErrorType.Error, titleMessage, errorMessage, ex));
            }
        }

        #endregion

        #region Events Triggers

        protected void OnConfiguration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if (Configuration_Changed != null)
            {
                Configuration_Changed(sender, e);
            }
        }

        #endregion
    }
}
