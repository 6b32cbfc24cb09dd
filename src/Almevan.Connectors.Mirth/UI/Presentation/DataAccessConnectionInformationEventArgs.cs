/*
 * Event data carrying one DataAccessConnectionInformationModel; the parameterless constructor
 * leaves it null until the settable property is assigned.
 */
using System;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class DataAccessConnectionInformationEventArgs : EventArgs
	{
		public DataAccessConnectionInformationEventArgs()
		{
		}

		public DataAccessConnectionInformationEventArgs( DataAccessConnectionInformationModel dataAccessConnectionInformation )
		{
			DataAccessConnectionInformation = dataAccessConnectionInformation;
		}

		public DataAccessConnectionInformationModel DataAccessConnectionInformation { get; set; }
	}
}
