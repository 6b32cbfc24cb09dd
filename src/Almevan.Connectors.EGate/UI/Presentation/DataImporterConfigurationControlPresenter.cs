/*
 * Drives the data importer configuration view. DisplayData gives the view a model and starts an
 * asynchronous schema export through STCUtil, using the connection details the model reads. When
 * the export finishes, the handler fills the view with the schema's publisher messages and
 * reselects the one whose three logical names match the model. Picking a message copies its names
 * into the model, and every model change the view reports is re-raised as Configuration_Changed.
 * RegisterView must run first, because every path uses the stored view and the resource manager
 * supplies the title of the export error.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IDataImporterConfigurationControlView: lists the publisher messages of the
    /// exported eGate schema and keeps the selection and the period in the data access connection.
    /// </summary>
    public class DataImporterConfigurationControlPresenter : PresenterBase
    {
        #region Members

        private IDataImporterConfigurationControlView _view = null;
        /// <summary>
        /// Kept to look up the title of the export error message.
        /// </summary>
        private ResourceManager _resourceManager = null;

        #endregion

        #region Events

        /// <summary>
        /// Re-raised for each property change the view reports, carrying the view's current model.
        /// </summary>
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
                _view.PublisherMessage_SelectionChanged += View_PublisherMessage_SelectionChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Detaches only the view handlers; a pending ExportSchema_Finished subscription is
                // left for its own handler to remove.
                if (_view != null)
                {
                    _view.DataImporterConfiguration_PropertyChanged -= View_DataImporterConfiguration_PropertyChanged;
                    _view.PublisherMessage_SelectionChanged -= View_PublisherMessage_SelectionChanged;
                }
            }
            catch
            {
                // Nothing to catch
            }
        }

        public void DisplayData(DataImporterConfigurationModel data)
        {
            try
            {
                _view.DataImporterConfiguration = data;
                // The export starts after the model is in the view, because
                // RefreshPublisherMessages and its completion handler read the model back from the
                // view.
                RefreshPublisherMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion

        #region Events handlers

        private void View_DataImporterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The name of the changed property is not passed on; listeners get the whole
                // model.
                OnConfiguration_Changed(this, new DataImporterConfigurationEventArgs(_view.DataImporterConfiguration));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_PublisherMessage_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var configuration = _view.DataImporterConfiguration;
                var selected = _view.SelectedPublisherMessage;
                // A null selection leaves the stored names unchanged.
                if (configuration != null && selected != null)
                {
                    // Each setter raises its own PropertyChanged when its value differs, so one
                    // selection can produce up to three notifications, in this order.
                    configuration.IQLogicalName = selected.IQLogicalName;
                    configuration.PublisherLogicalName = selected.PublisherLogicalName;
                    configuration.MessageLogicalName = selected.MessageLogicalName;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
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

        #region Helper Methods

        /// <summary>
        /// Exports the schema of the data access connection and lists its publisher messages, the one already chosen
        /// being selected.
        /// </summary>
        private void RefreshPublisherMessages()
        {
            var configuration = _view.DataImporterConfiguration;
            if (configuration != null)
            {
                // The icon is hidden either right here when the export does not start, or later by
                // the completion handler.
                _view.ShowLoadingIcon();
                // Removing before adding keeps at most one subscription of this handler when
                // DisplayData runs again before the earlier export has finished.
                STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
                STCUtil.ExportSchema_Finished += STCUtil_ExportSchema_Finished;
                // A false return is treated as no export running, so the handler is detached and
                // the icon hidden at once.
                if (!STCUtil.ExportSchemaAsync(configuration.WorkingPath, configuration.RegistryHost, configuration.SchemaName, configuration.Username, configuration.Password))
                {
                    STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
                    _view.HideLoadingIcon();
                }
            }
        }

        private void STCUtil_ExportSchema_Finished(object sender, ExportSchemaEventArgs e)
        {
            // Detached first and outside the try, so the handler does not stay attached for later
            // exports even if the code below fails.
            STCUtil.ExportSchema_Finished -= STCUtil_ExportSchema_Finished;
            try
            {
                _view.HideLoadingIcon();
                // The model is read again on completion, so a model swapped in by a later
                // DisplayData is the one used.
                var configuration = _view.DataImporterConfiguration;
                if (e != null && e.Status == ExportSchemaStatus.Succeeded && configuration != null)
                {
                    // Builds the list from the export stored under the model's schema name.
                    var publisherMessages = new PublisherMessageModel(STCUtil.GetSchemaExport(configuration.SchemaName));
                    _view.PublisherMessages = publisherMessages;
                    // List.Find returns null when no entry matches all three names, and that null
                    // is then passed to the view as the selection.
                    _view.SelectedPublisherMessage = publisherMessages.Entries.Find(p => p.IQLogicalName == configuration.IQLogicalName && p.PublisherLogicalName == configuration.PublisherLogicalName && p.MessageLogicalName == configuration.MessageLogicalName);
                }
                else if (e != null && e.Status == ExportSchemaStatus.Failed)
                {
                    // The title comes from the view's resources and the text from the export's
                    // message; a null argument or any status other than Succeeded or Failed only
                    // hides the icon.
                    _view.ShowError(new ErrorMessage(ErrorType.Error, Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError"), e.Message));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion
    }
}
