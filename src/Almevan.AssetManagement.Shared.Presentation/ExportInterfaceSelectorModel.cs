using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// The export of a dataflow of a diagram to an interface engine: the dataflow, the connector and the connection chosen,
    /// and the diagram sent (the chosen dataflow and the items it goes through).
    /// </summary>
    public class ExportInterfaceSelectorModel
    {
        #region Constructors

        /// <param name="dataflow">The dataflow to export.</param>
        /// <param name="diagram">The diagram of the dataflow.</param>
        /// <param name="connectorName">The name of the connector of the interface engine.</param>
        public ExportInterfaceSelectorModel(Dataflow dataflow, Diagram diagram, string connectorName)
        {
            Dataflow = dataflow;
            Diagram = diagram;
            ConnectorName = connectorName;
        }

        #endregion

        #region Properties

        public Dataflow Dataflow { get; private set; }

        public Diagram Diagram { get; private set; }

        public string ConnectorName { get; private set; }

        public DataAccessConnection SelectedDataAccessConnection { get; set; }

        public Diagram SelectedDiagram { get; set; }

        #endregion
    }
}
