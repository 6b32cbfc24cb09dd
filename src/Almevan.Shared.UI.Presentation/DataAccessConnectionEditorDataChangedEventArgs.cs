/*
 * Event data that carries a DataAccessConnectionEditorModel, given at construction or set
 * afterwards through the public setter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class DataAccessConnectionEditorDataChangedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The parameterless form leaves the model null, so a handler reading it may get null.
        /// </summary>
        public DataAccessConnectionEditorDataChangedEventArgs()
        {
        }

        public DataAccessConnectionEditorDataChangedEventArgs(DataAccessConnectionEditorModel dataAccessConnectionEditorData)
        {
            DataAccessConnectionEditorData = dataAccessConnectionEditorData;
        }

        #endregion

        #region Properties

        public DataAccessConnectionEditorModel DataAccessConnectionEditorData { get; set; }

        #endregion
    }
}
