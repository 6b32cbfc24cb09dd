/*
 * Lists channels from a database in a data importer configuration view and keeps the
 * configuration's selected channel ids in step with that list. DisplayData puts the model into the
 * view and then calls RefreshChannels. RefreshChannels runs QUERY_CHANNELS on the configuration's
 * database connection through GetResults, applies the earlier selection to the new list and writes
 * the selection back to the model. A failed query restores the previous channel id and shows an
 * error built from resource strings. Property changes in the view are raised again as
 * Configuration_Changed, carrying the view's current model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Connectors.Util.ResourceUtil;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;
using Almevan.Connectors.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This class handles the business parts of an IDataImporterConfigurationControlView.
    /// </summary>
    public class DataImporterConfigurationControlPresenter : PresenterBase
    {
        /// <summary>
        /// GetResults reads the columns by position, so ID must stay first and NAME second.
        /// </summary>
        private const String QUERY_CHANNELS = "SELECT ID, NAME FROM CHANNEL ORDER BY NAME";

        public event EventHandler<DataImporterConfigurationEventArgs> Configuration_Changed;
        protected void OnConfiguration_Changed(Object sender, DataImporterConfigurationEventArgs e)
        {
            if (Configuration_Changed != null)
            {
                Configuration_Changed(sender, e);
            }
        }

        private IDataImporterConfigurationControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Selection captured from the model's ChannelId at the start of each refresh and replaced
        /// on every RefreshChannels call.
        /// </summary>
        private DataImporterConfigurationSelection _initialSelection;

        /// <summary>
        /// Register a view for this presenter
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
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregister the view with this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.DataImporterConfiguration_PropertyChanged -= View_DataImporterConfiguration_PropertyChanged;
                }
            }
            catch { }
        }

        public void DisplayData(DataImporterConfigurationModel data)
        {
            try
            {
                _view.DataImporterConfiguration = data;
                // Channels are reloaded on every DisplayData, so each call queries the database.
                RefreshChannels();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        void View_DataImporterConfiguration_PropertyChanged(Object sender, PropertyChangedEventArgs e)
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
        /// Refresh channels in the ListView of channel definitions according to which sql connection is to be used.
        /// </summary>
        private void RefreshChannels()
        {
            if (_view.DataImporterConfiguration != null)
            {
                // The channel id is saved before UpdateChannelIds(null) runs, so the catch block
                // can assign it back if loading fails.
                string channelId = _view.DataImporterConfiguration.ChannelId;
                _initialSelection = new DataImporterConfigurationSelection(_view.DataImporterConfiguration.ChannelId);
                _view.DataImporterConfiguration.UpdateChannelIds(null);
                try
                {
                    _view.ShowLoadingIcon();

                    ChannelDefinitionModel channelsModel = new ChannelDefinitionModel(
                        GetResults(_view.DataImporterConfiguration.DatabaseConnectionName, QUERY_CHANNELS));
                    // The captured selection is applied to the freshly loaded list, and the list's
                    // selected items are then written back, so the model's ids come from the new
                    // list's selection.
                    channelsModel.SelectChannelIds(_initialSelection);

                    _view.ChannelDefinitions = channelsModel;
                    _view.DataImporterConfiguration.UpdateChannelIds(channelsModel.GetSelectedItems());

                    // HideLoadingIcon is called on both the success path and the failure path, so
                    // the icon is not left showing.
                    _view.HideLoadingIcon();
                }
                catch (Exception ex)
                {
                    _view.DataImporterConfiguration.ChannelId = channelId;
                    _view.HideLoadingIcon();

                    // The error title and text come from the resource manager given to
                    // RegisterView, and the exception is passed along with them.
                    String titleMessage = ResourceUtil.GetResource(_resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError");
                    String errorMessage = ResourceUtil.GetResource(_resourceManager, "lblDataImporterConfigurationControl_GetChannelsError");
                    _view.ShowError(new ErrorMessage(ErrorType.Error, titleMessage, errorMessage, ex));
                }
            }
        }

        /// <summary>
        /// Performs the query using the database connection specified.
        /// </summary>
        /// <param name="databaseConnectionName">Specifies the database connection to be used for the query.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>The query results.</returns>
        private List<ChannelDefinition> GetResults(String databaseConnectionName, String query)
        {
            List<ChannelDefinition> results = new List<ChannelDefinition>();
            // Only the first table of the result is read, and the DataSet is disposed afterwards.
            // A null result or a result with no tables gives an empty list.
            using (DataSet ds = DatabaseUtil.ExecuteSelectQuery(databaseConnectionName, query))
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // A database NULL arrives as DBNull, which is not null and whose ToString
                        // is empty, so a NULL ID gives an empty id and the row is skipped.
                        String id = row.ItemArray.Length > 0 && row.ItemArray[0] != null
                            ? row.ItemArray[0].ToString() : null;
                        // The name falls back to the id only when there is no second column; a
                        // NULL NAME gives an empty name. For example, a row ("c1", NULL) becomes
                        // ChannelDefinition("c1", "").
                        String name = row.ItemArray.Length > 1 && row.ItemArray[1] != null
                            ? row.ItemArray[1].ToString() : id;
                        if (!String.IsNullOrEmpty(id))
                        {
                            results.Add(new ChannelDefinition(id, name));
                        }
                    }
                }
            }
            return results;
        }
    }
}
