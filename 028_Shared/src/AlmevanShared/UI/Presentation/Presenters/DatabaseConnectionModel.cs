using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one database connection in the database connection editor.
    /// </summary>
    public class DatabaseConnectionModel
    {
        #region Variables

        private readonly DatabaseConnection _databaseConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseConnectionModel"/> class on a copy of the connection.
        /// </summary>
        /// <param name="databaseConnection">The database connection.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the connection cannot be changed.</param>
        public DatabaseConnectionModel(DatabaseConnection databaseConnection, bool isReadOnly)
        {
            _databaseConnection = databaseConnection != null ? new DatabaseConnection(databaseConnection) : new DatabaseConnection();
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        public bool IsReadOnly { get; set; }

        public string Name
        {
            get { return _databaseConnection.Name; }
            set
            {
                if (!IsReadOnly && value != _databaseConnection.Name)
                {
                    _databaseConnection.Name = value;
                    OnDataChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the database connection as edited.
        /// </summary>
        public DatabaseConnection GetObjectFromModel()
        {
            return new DatabaseConnection(_databaseConnection);
        }

        private void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #endregion
    }
}
