using System;
using Almevan.Shared;

namespace Almevan.Connectors.Util
{
    /// <summary>
    /// Connector configuration event arguments.
    /// </summary>
    public class DataImporterConfigurationEventArgs : EventArgs
    {
        #region [Constructors]
        /// <summary>
        /// Create a new instance of the <see cref="DataImporterConfigurationEventArgs"/> class.
        /// </summary>
        public DataImporterConfigurationEventArgs()
        {
        }

        /// <summary>
        /// Create a new instance of the <see cref="DataImporterConfigurationEventArgs"/> class.
        /// </summary>
        /// <param name="dataAccessConnection">The data access connection to use.</param>
        public DataImporterConfigurationEventArgs(DataAccessConnection dataAccessConnection)
        {
            this.DataAccessConnection = dataAccessConnection;
        }
        #endregion

        #region [Public properties]
        /// <summary>
        /// Gets or sets the data access connection to use.
        /// </summary>
        public DataAccessConnection DataAccessConnection
        {
            get;
            set;
        }
        #endregion
    }
}
