/*
 * Event data filled in after construction: the only constructor sets nothing, so the connection
 * list and the selected connection both start null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{

    public class NetworkConnectionEditorClosedEventArgs : EventArgs
    {
        #region Constructor

        public NetworkConnectionEditorClosedEventArgs()
        {
            
        }
        #endregion

        #region Properties

        /// <summary>
        /// All the configured connections
        /// </summary>
        public List<NetworkConnection> Connections { get; set; }

        /// <summary>
        /// The selected connection
        /// </summary>
        public NetworkConnection SelectedConnection { get; set; }

        #endregion

    }
}
