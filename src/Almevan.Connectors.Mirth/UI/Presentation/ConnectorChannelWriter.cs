/*
 * Gives typed access to a channel writer's host, synchronized flag and template, each kept as a
 * string entry in the owning connector's property list. Built without a connector, it creates its
 * own on first use.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	/// <summary>
	/// Represents a Mirth connector in CHANNEL_WRITER mode. 
	/// </summary>
	public class ConnectorChannelWriter
	{
		#region Constructors

		public ConnectorChannelWriter()
		{ }

		public ConnectorChannelWriter(Connector connector)
		{
			_connector = connector;
		}

		#endregion


		#region Fields

		private Connector _connector;

		#endregion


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

		/// <summary>
		/// Uses the same Host key as DatabaseReader.Host, so both views of one connector show the
		/// same value.
		/// </summary>
		public string Host
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Host); }
			set { Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public bool Synchronized
		{
			// Stored as "1" or "0" through ConvertBool. On read, "true" or "false" in any case is
			// also accepted, and anything else goes to FormatUtil.
			get { return Connector.TryParseBool(Connector.GetProperty(ConnectorPropertyType.Synchronized)); }
			set { Connector.SetProperty(ConnectorPropertyType.Synchronized, Connector.ConvertBool(value)); }
		}

		/// <summary>
		/// An empty string here means either no template entry or an empty one.
		/// </summary>
		public string Template
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Template); }
			set { Connector.SetProperty(ConnectorPropertyType.Template, value); }
		}
	}
}
