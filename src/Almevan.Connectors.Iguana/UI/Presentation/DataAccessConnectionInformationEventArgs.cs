/*
 * Carries a DataAccessConnectionInformationModel with an event. The parameterless constructor
 * leaves it null, and the property can be set later, so handlers meet either case.
 */
using System;

using Almevan.Connectors.Iguana;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class DataAccessConnectionInformationEventArgs : EventArgs
    {
        #region Constructors

        public DataAccessConnectionInformationEventArgs()
        {
        }

        public DataAccessConnectionInformationEventArgs(DataAccessConnectionInformationModel dataAccessConnectionInformation)
        {
            DataAccessConnectionInformation = dataAccessConnectionInformation;
        }

        #endregion

        #region Public Properties

        public DataAccessConnectionInformationModel DataAccessConnectionInformation
        {
            get;
            set;
        }

        #endregion
    }
}
