using System;
using Almevan.Shared;

namespace Almevan.Connectors.Util
{
    /// <summary>
    /// Data access connection information event arguments.
    /// </summary>
    public class DataAccessConnectionInformationEventArgs : EventArgs
    {
        #region [Constructors]
        /// <summary>
        /// Create a new instance of the <see cref="DataAccessConnectionInformationEventArgs"/> class.
        /// </summary>
        public DataAccessConnectionInformationEventArgs()
        {
        }

        /// <summary>
        /// Create a new instance of the <see cref="DataAccessConnectionInformationEventArgs"/> class.
        /// </summary>
        /// <param name="dataAccessConnection">The data access connection to use.</param>
        public DataAccessConnectionInformationEventArgs(DataAccessConnection dataAccessConnection)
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
