/*
 * Wraps DatabaseConnection objects in a BindingList of DatabaseConnectionModel entries and
 * forwards each entry's DataChanged through its own DataChanged. On every list change, each
 * entry's handler is removed and added again, so new entries get subscribed and existing ones stay
 * subscribed once. The DatabaseConnections setter does the same for a replacement list, but it is
 * ignored when IsReadOnly is true or when the same list is assigned. GetObjectFromModel turns the
 * entries back into DatabaseConnection objects in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Almevan.Shared.UI.Presentation
{
    public class DatabaseConnectionEditorModel
    {
        /// <summary>
        /// Here IsReadOnly stays false, the current connection name stays null and the list starts
        /// empty.
        /// </summary>
        public DatabaseConnectionEditorModel()
        {
            _databaseConnectionList = new BindingList<DatabaseConnectionModel>();
            _databaseConnectionList.ListChanged += DatabaseConnectionList_ListChanged;
        }

        public DatabaseConnectionEditorModel(List<DatabaseConnection> databaseConnections, string currentDatabaseConnectionName, bool isReadOnly)
        {
            this.IsReadOnly = isReadOnly;
            _currentDatabaseConnectionName = currentDatabaseConnectionName;
            _databaseConnectionList = new BindingList<DatabaseConnectionModel>();

            if (databaseConnections != null)
            {
                foreach (DatabaseConnection databaseConnection in databaseConnections)
                {
                    // Each entry gets the editor's read-only flag, so a read-only editor produces
                    // read-only entries.
                    DatabaseConnectionModel model = new DatabaseConnectionModel(databaseConnection, isReadOnly);
                    model.DataChanged += DatabaseConnectionModel_DataChanged;

                    _databaseConnectionList.Add(model);
                }
            }

            // The handler is attached after the initial fill, so the Add calls above do not
            // trigger a rescan; those entries were already subscribed directly.
            _databaseConnectionList.ListChanged += DatabaseConnectionList_ListChanged;
        }

        #region Global Data
        private string _currentDatabaseConnectionName;
        private BindingList<DatabaseConnectionModel> _databaseConnectionList;
        #endregion

        #region Properties
        public bool IsReadOnly { get; set; }

        public string CurrentDatabaseConnectionName
        {
            get { return _currentDatabaseConnectionName; }
            set
            {
                _currentDatabaseConnectionName = value;
            }
        }

        public BindingList<DatabaseConnectionModel> DatabaseConnections
        {
            get { return _databaseConnectionList; }
            set
            {
                // A read-only editor keeps its current list. Assigning the instance it already
                // holds is a no-op.
                if (!IsReadOnly && !value.Equals(_databaseConnectionList))
                {
                    _databaseConnectionList = value;

                    if (_databaseConnectionList != null)
                    {
                        foreach (DatabaseConnectionModel entry in _databaseConnectionList)
                        {
                            // Removing the handler before adding it means an entry already
                            // attached to this editor still ends up with exactly one subscription.
                            entry.DataChanged -= DatabaseConnectionModel_DataChanged;
                            entry.DataChanged += DatabaseConnectionModel_DataChanged;
                        }
                    }

                    // May be a new BindingList, give again association of event
                    _databaseConnectionList.ListChanged -= DatabaseConnectionList_ListChanged;
                    _databaseConnectionList.ListChanged += DatabaseConnectionList_ListChanged;
                }
            }
        }
        #endregion
        
        #region Events
        public event EventHandler<EventArgs> DataChanged;
        #endregion
        #region Handlers
        /// <summary>
        /// Passes an entry's change upward with that entry as the sender.
        /// </summary>
        void DatabaseConnectionModel_DataChanged(object sender, EventArgs e)
        {
            this.OnDataChanged(sender, e);
        }

        /// <summary>
        /// Any change to the list, including adds, removes and resets, rescans the whole list. The
        /// cost grows with the number of entries.
        /// </summary>
        private void DatabaseConnectionList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_databaseConnectionList != null)
            {
                foreach (DatabaseConnectionModel entry in _databaseConnectionList)
                {
                    entry.DataChanged -= DatabaseConnectionModel_DataChanged;
                    entry.DataChanged += DatabaseConnectionModel_DataChanged;
                }
            }
        }

        #endregion

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        /// <summary>
        /// A null or empty list gives an empty result, not null.
        /// </summary>
        public List<DatabaseConnection> GetObjectFromModel()
        {
            List<DatabaseConnection> result = new List<DatabaseConnection>();

            if (_databaseConnectionList != null)
            {
                foreach (DatabaseConnectionModel entry in _databaseConnectionList)
                {
                    result.Add(entry.GetObjectFromModel());
                }
            }

            return result;
        }
    }
}
