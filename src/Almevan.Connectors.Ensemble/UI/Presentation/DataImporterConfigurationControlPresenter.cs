/*
 * Connects the Ensemble importer configuration view to its model. Once a view is registered,
 * DisplayData puts a DataImporterConfigurationModel on it and fills the source and target lists
 * from the interfaces found through the model's database connection. Names already stored in the
 * model start out selected. Any property change the view reports is passed on as
 * Configuration_Changed, carrying the view's current configuration. RegisterView must come before
 * DisplayData, because both the refresh and the event forwarding read _view. Errors in these steps
 * become warnings through ManageException instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Resources;
using Almevan.Connectors.Ensemble.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IDataImporterConfigurationControlView: lists the sources and targets of the
    /// Ensemble interfaces and keeps the selection and the period in the data access connection.
    /// </summary>
    public class DataImporterConfigurationControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Set by RegisterView and read by every other method; it stays null until a view is
        /// registered.
        /// </summary>
        private IDataImporterConfigurationControlView _view = null;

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
                // The handler is subscribed only after the base registration succeeds, and
                // UnregisterView removes the same handler so the view stops calling this
                // presenter.
                _view.DataImporterConfiguration_PropertyChanged += View_DataImporterConfiguration_PropertyChanged;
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
            // Exceptions are swallowed so teardown cannot fail; when no view was registered there
            // is nothing to detach.
            try
            {
                if (_view != null)
                {
                    _view.DataImporterConfiguration_PropertyChanged -= View_DataImporterConfiguration_PropertyChanged;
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
                // The model is set first because RefreshSourcesAndTargets reads it back from the
                // view to get the connection name and the stored selections.
                _view.DataImporterConfiguration = data;
                RefreshSourcesAndTargets();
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
                // Whichever property changed, subscribers receive the whole configuration as the
                // view now holds it, not just the changed value.
                OnConfiguration_Changed(this, new DataImporterConfigurationEventArgs(_view.DataImporterConfiguration));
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
        /// Lists the sources and the targets of the Ensemble interfaces reached by the database connection, the ones
        /// already chosen being selected.
        /// </summary>
        private void RefreshSourcesAndTargets()
        {
            DataImporterConfigurationModel configuration = _view.DataImporterConfiguration;
            if (configuration != null)
            {
                try
                {
                    // The icon is hidden both on success and in the catch block, so a failed query
                    // does not leave it showing.
                    _view.ShowLoadingIcon();

                    List<string> sources = new List<string>();
                    List<string> targets = new List<string>();
                    // When the query returns no DataSet or no tables, both lists stay empty and
                    // the view receives empty definition models.
                    using (DataSet dataSet = EnsembleUtil.GetAllInterfaces(configuration.DatabaseConnectionName))
                    {
                        if ((dataSet != null) && (dataSet.Tables.Count > 0))
                        {
                            // Only the first table is read, and each row contributes at most one
                            // source name and one target name.
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {
                                AddName(sources, row[EnsembleUtil.COLUMN_SOURCE]);
                                AddName(targets, row[EnsembleUtil.COLUMN_TARGET]);
                            }
                        }
                    }

                    SourceDefinitionModel sourceDefinitions = new SourceDefinitionModel(sources.Select(p => new SourceDefinition(p)).ToList());
                    // A stored quoted list such as 'A', 'B' is parsed back so the matching entries
                    // start selected; stored names the query no longer returns are not shown.
                    sourceDefinitions.SelectNames(GetNames(configuration.Source));
                    TargetDefinitionModel targetDefinitions = new TargetDefinitionModel(targets.Select(p => new TargetDefinition(p)).ToList());
                    targetDefinitions.SelectNames(GetNames(configuration.Target));

                    _view.SourceDefinitions = sourceDefinitions;
                    _view.TargetDefinitions = targetDefinitions;

                    _view.HideLoadingIcon();
                }
                catch (Exception ex)
                {
                    _view.HideLoadingIcon();

                    // Any failure while querying or building the lists is shown as a warning with
                    // a localized caption and text rather than rethrown.
                    string caption = ResourceUtil.GetResource(_resourceManager, "ttlDataImporterConfigurationControl_GetChannelsError");
                    string errorMessage = ResourceUtil.GetResource(_resourceManager, "lblDataImporterConfigurationControl_GetChannelsError");
                    _view.ShowError(new ErrorMessage(ErrorType.Warning, caption, errorMessage, ex));
                }
            }
        }

        private static void AddName(List<string> names, object value)
        {
            // A null value, or DBNull (whose ToString is empty), gives an empty name that is
            // skipped; first-seen order is kept, so rows A, B, A give A, B.
            string name = value != null ? value.ToString() : string.Empty;
            if (!string.IsNullOrEmpty(name) && !names.Contains(name))
            {
                names.Add(name);
            }
        }

        /// <summary>
        /// Gets the names of a list of quoted names ('a', 'b') as kept in the data access connection.
        /// </summary>
        private static HashSet<string> GetNames(string quotedNames)
        {
            // This reverses the quoting done by DataImporterConfigurationModel.UpdateSources. For
            // "'A', 'B'" the split gives "'A'" and " 'B'"; trimming spaces and then quotes yields
            // A and B. Null or empty input splits into one empty piece, which the Length filter
            // drops.
            return new HashSet<string>((quotedNames ?? string.Empty).Split(',').Select(p => p.Trim().Trim('\'')).Where(p => p.Length > 0));
        }

        #endregion
    }
}
