/*
 * Carries the connection-information model with ConnectionInformation_Changed; the presenter fills
 * it with the model the view currently holds.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class DataAccessConnectionInformationEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Leaves DataAccessConnectionInformation null until it is set.
        /// </summary>
        public DataAccessConnectionInformationEventArgs()
        {
        }

        public DataAccessConnectionInformationEventArgs(DataAccessConnectionInformationModel dataAccessConnectionInformation)
        {
            DataAccessConnectionInformation = dataAccessConnectionInformation;
        }

        #endregion

        #region Properties

        public DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }

        #endregion
    }
}
