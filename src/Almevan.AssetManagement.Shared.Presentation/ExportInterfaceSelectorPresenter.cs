/*
 * Lets the user pick one dataflow of a diagram and one data access connection, then builds a
 * reduced diagram holding only that dataflow and its end items and raises
 * InterfaceEngineConnection_Selected with the completed model. The view lists the diagram's
 * dataflows and only the connections whose Type equals the model's connector name. Export is
 * enabled only when both a dataflow and a connection are selected, and the Export handler checks
 * the same condition. The Connections button opens a connection editor; when it reports changes,
 * the connection list is filtered again and reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that exports a dataflow to an interface engine: choice of the dataflow and of the connection.
    /// </summary>
    public class ExportInterfaceSelectorPresenter : PresenterBase
    {
        #region Fields

        private IExportInterfaceSelectorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Carries the inputs in and, on Export, the chosen connection and the reduced diagram out.
        /// </summary>
        private readonly ExportInterfaceSelectorModel _data;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the dataflow and the connection to export it to are chosen.
        /// </summary>
        public event EventHandler<ExportInterfaceSelectorEventArgs> InterfaceEngineConnection_Selected;

        #endregion

        #region Constructors

        public ExportInterfaceSelectorPresenter(ExportInterfaceSelectorModel data)
        {
            _data = data;
        }

        #endregion

        #region Methods

        public void RegisterView(IExportInterfaceSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DataAccessConnection_SelectionChanged += View_DataAccessConnection_SelectionChanged;
                    _view.Export_Clicked += View_Export_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.Connections_Clicked += View_Connections_Clicked;

                    _view.ExportInterfaceSelectorData = _data;
                    // With no diagram the list is empty rather than null, so the view always gets
                    // a collection.
                    _view.Dataflows = _data.Diagram != null ? _data.Diagram.GetDataflows() : new List<Dataflow>();
                    // The preselection matches by Id, so the given dataflow need not be the same
                    // instance as the one in the list; with no match it is null and Export stays
                    // disabled.
                    _view.SelectedDataflow = _data.Dataflow != null ? _view.Dataflows.FirstOrDefault(p => p.Id == _data.Dataflow.Id) : null;
                    // Starts from the application's common settings connections, keeping only
                    // those of this connector.
                    _view.DataAccessConnections = GetExportDataAccessConnections(ApplicationContext.Instance.CommonSettings.DataAccessConnections);
                    // Sets the initial Export state from the preselection.
                    ProcessExportEnabled();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.DataAccessConnection_SelectionChanged -= View_DataAccessConnection_SelectionChanged;
                    _view.Export_Clicked -= View_Export_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Connections_Clicked -= View_Connections_Clicked;
                }
            }
            catch
            {
            }
        }

        private void View_DataAccessConnection_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessExportEnabled();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Export_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens unless both a connection and a dataflow are selected, the same
                // rule that enables the button.
                if (_view.SelectedDataAccessConnection != null && _view.SelectedDataflow != null)
                {
                    _data.SelectedDataAccessConnection = _view.SelectedDataAccessConnection;
                    // The receiver gets the reduced diagram built from the chosen dataflow, not
                    // the whole source diagram.
                    _data.SelectedDiagram = GetDiagramOfDataflow(_view.SelectedDataflow);
                    if (InterfaceEngineConnection_Selected != null)
                    {
                        InterfaceEngineConnection_Selected(this, new ExportInterfaceSelectorEventArgs(_data));
                    }
                    // The dialog closes after the event even when nobody subscribed.
                    _view.CloseExportInterfaceSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseExportInterfaceSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void View_Connections_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor is given the connections of a new CommonSettings built from the
                // application's settings.
                var dataAccessConnectionEditorModel = new DataAccessConnectionEditorModel(new CommonSettings(ApplicationContext.Instance.CommonSettings).DataAccessConnections, string.Empty, false);
                DataAccessConnectionEditorPresenter presenter = _view.ShowDataAccessConnectionEditor(dataAccessConnectionEditorModel);
                // The subscription lets the export list be refreshed when the editor reports
                // changed connections.
                presenter.DataAccessConnectionEditor_DataChanged += DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged(object sender, DataAccessConnectionEditorDataChangedEventArgs e)
        {
            try
            {
                var presenter = sender as DataAccessConnectionEditorPresenter;
                if (presenter != null)
                {
                    // Detaching here means this presenter reacts to a given editor's change
                    // notification once and then stops listening to it.
                    presenter.DataAccessConnectionEditor_DataChanged -= DataAccessConnectionEditorPresenter_DataAccessConnectionEditor_DataChanged;
                }

                // A null args or null data leaves the current list as it is.
                if (e != null && e.DataAccessConnectionEditorData != null)
                {
                    // The list is reloaded from the edited connections and filtered again; the
                    // selection may change with it, so the Export state is recomputed.
                    _view.DataAccessConnections = GetExportDataAccessConnections(e.DataAccessConnectionEditorData.GetObjectFromModel());
                    ProcessExportEnabled();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Windows, ex);
            }
        }

        private void ProcessExportEnabled()
        {
            // Both selections are required; either one missing disables Export.
            _view.ExportEnabled = _view.SelectedDataAccessConnection != null && _view.SelectedDataflow != null;
        }

        /// <summary>
        /// The connections of the connector the dataflow is exported with.
        /// </summary>
        private List<DataAccessConnection> GetExportDataAccessConnections(List<DataAccessConnection> dataAccessConnections)
        {
            // A null list gives an empty one, so the view never gets null.
            if (dataAccessConnections == null)
            {
                return new List<DataAccessConnection>();
            }
            // The match is an exact, case-sensitive string comparison: with connector name "X",
            // only connections whose Type is exactly "X" are kept.
            return dataAccessConnections.Where(p => p.Type == _data.ConnectorName).ToList();
        }

        /// <summary>
        /// The diagram to send: the dataflow and the items it goes through.
        /// </summary>
        private Diagram GetDiagramOfDataflow(Dataflow dataflow)
        {
            // The new diagram's root copies the name, display name and Id of the source root.
            var root = _data.Diagram.RootItem;
            var diagram = new Diagram { RootItem = new DiagramItem(root.Name, root.DisplayName) { Id = root.Id } };
            foreach (var segment in dataflow.Segments)
            {
                // Each segment's two ends are looked up by Id in the source diagram; null ends and
                // ids not found there are skipped. For segments A to B and B to C the lookups are
                // A, B, B and C.
                foreach (var segmentItem in new[] { segment.Item1, segment.Item2 })
                {
                    var diagramItem = segmentItem != null ? _data.Diagram.GetDiagramItem(segmentItem.Id) : null;
                    if (diagramItem != null)
                    {
                        diagram.RootItem.AddItem(new DiagramItem(diagramItem));
                    }
                }
            }
            // The dataflow is added as a new Dataflow built from the selected one, and the source
            // diagram's import source manager is carried over to the new diagram.
            diagram.AddDataflow(new Dataflow(dataflow));
            diagram.ImportSourceManager = _data.Diagram.ImportSourceManager;
            return diagram;
        }

        #endregion
    }
}
