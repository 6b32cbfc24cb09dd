/*
 * Event data that carries a DatabaseConnectionEditorModel, given at construction or set afterwards
 * through the public setter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class DatabaseConnectionEditorDataChangedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The parameterless form leaves the model null, so a handler reading it may get null.
        /// </summary>
        public DatabaseConnectionEditorDataChangedEventArgs()
        {
        }

        public DatabaseConnectionEditorDataChangedEventArgs(DatabaseConnectionEditorModel databaseConnectionEditorData)
        {
            DatabaseConnectionEditorData = databaseConnectionEditorData;
        }

        #endregion

        #region Properties

        public DatabaseConnectionEditorModel DatabaseConnectionEditorData { get; set; }

        #endregion
    }
}
