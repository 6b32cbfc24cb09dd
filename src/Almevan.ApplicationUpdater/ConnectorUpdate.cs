using Almevan.Shared;

namespace Almevan.ApplicationUpdater
{
    /// <summary>
    /// Connector to update.
    /// </summary>
    public class ConnectorUpdate
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConnectorUpdate()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConnectorUpdate(CheckForUpdateEntry availableUpdate)
        {
            AvailableUpdate = availableUpdate;
            Update = true;
        }

        /// <summary>
        /// Informations about the available update.
        /// </summary>
        public CheckForUpdateEntry AvailableUpdate { get; set; }

        /// <summary>
        /// Indicates if the connector has to be updated.
        /// </summary>
        public bool Update { get; set; }
    }
}
