/*
 * Exposes a channel reader's response value as a typed property over the owning connector's shared
 * property list.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	/// <summary>
	/// Represents a Mirth connector in CHANNEL_READER mode. 
	/// </summary>
	public class ConnectorChannelReader
	{
		#region Constructors

		public ConnectorChannelReader()
		{ }

		public ConnectorChannelReader(Connector connector)
		{
			_connector = connector;
		}

		#endregion


		#region Fields

		private Connector _connector;

		#endregion


		/// <summary>
		/// When the parameterless constructor was used, the first read creates a new connector that
		/// no other object shares.
		/// </summary>
		public Connector Connector
		{
			get
			{
				if (_connector == null)
				{
					_connector = new Connector();
				}
				return _connector;
			}
		}

		public string ResponseValue
		{
			// Gives an empty string when the entry is absent.
			get { return Connector.GetProperty(ConnectorPropertyType.ResponseValue); }
			set { Connector.SetProperty(ConnectorPropertyType.ResponseValue, value); }
		}

	}
}
