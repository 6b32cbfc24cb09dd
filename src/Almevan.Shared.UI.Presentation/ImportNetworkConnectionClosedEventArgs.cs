/*
 * Event data carrying the list of ConnectorNetworkConnection objects given to the constructor; the
 * list reference is stored as passed, and the public setter allows replacing it.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class ImportNetworkConnectionClosedEventArgs : EventArgs
    {
        #region Constructor

        public ImportNetworkConnectionClosedEventArgs(List<ConnectorNetworkConnection> connections)
        {
            Connections = connections;
        }

        #endregion

        #region Properties

        public List<ConnectorNetworkConnection> Connections { get; set; }

        #endregion
    }
}
