using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the data access connection editor: the connections and the one currently chosen.
    /// </summary>
    public class DataAccessConnectionEditorModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionEditorModel"/> class.
        /// </summary>
        /// <param name="dataAccessConnections">The data access connections.</param>
        /// <param name="currentDataAccessConnectionName">Name of the current data access connection.</param>
        public DataAccessConnectionEditorModel(List<DataAccessConnection> dataAccessConnections, string currentDataAccessConnectionName)
            : this(dataAccessConnections, currentDataAccessConnectionName, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessConnectionEditorModel"/> class.
        /// </summary>
        /// <param name="dataAccessConnections">The data access connections.</param>
        /// <param name="currentDataAccessConnectionName">Name of the current data access connection.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the connections cannot be changed.</param>
        public DataAccessConnectionEditorModel(List<DataAccessConnection> dataAccessConnections, string currentDataAccessConnectionName, bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            CurrentDataAccessConnectionName = currentDataAccessConnectionName;
            Entries = new BindingList<DataAccessConnectionModel>();

            if (dataAccessConnections != null)
            {
                foreach (DataAccessConnection dataAccessConnection in dataAccessConnections)
                {
                    Entries.Add(new DataAccessConnectionModel(dataAccessConnection, isReadOnly));
                }
            }
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; set; }

        public string CurrentDataAccessConnectionName { get; set; }

        public BindingList<DataAccessConnectionModel> Entries { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the data access connections as edited.
        /// </summary>
        public List<DataAccessConnection> GetObjectFromModel()
        {
            return Entries.Select(entry => entry.GetObjectFromModel()).ToList();
        }

        #endregion
    }
}
