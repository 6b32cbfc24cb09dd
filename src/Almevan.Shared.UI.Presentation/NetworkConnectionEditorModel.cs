using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the network connection editor: the connections and whether they were changed.
    /// </summary>
    public class NetworkConnectionEditorModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionEditorModel"/> class.
        /// </summary>
        /// <param name="networkConnections">The network connections.</param>
        public NetworkConnectionEditorModel(IEnumerable<NetworkConnection> networkConnections)
        {
            Connections = new CxBindingList<NetworkConnectionModel>();

            if (networkConnections != null)
            {
                Connections.AddRange(networkConnections.Select(entry => new NetworkConnectionModel(entry)));
            }

            // Any change of the list or of one of its connections (ItemChanged) makes the model dirty
            Connections.ListChanged += Connections_ListChanged;
        }

        #endregion

        #region Properties

        public CxBindingList<NetworkConnectionModel> Connections { get; private set; }

        public bool IsDirty { get; private set; }

        #endregion

        #region Handlers

        private void Connections_ListChanged(object sender, ListChangedEventArgs e)
        {
            IsDirty = true;
        }

        #endregion
    }
}
