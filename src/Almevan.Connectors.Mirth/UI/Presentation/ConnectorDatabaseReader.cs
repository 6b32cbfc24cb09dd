/*
 * Presents a database reader's settings as string properties over the owning connector's flat
 * name/value list. These cover connection URL, driver, credentials, query or script,
 * acknowledgement and polling options. Each accessor passes straight through to
 * Connector.GetProperty and SetProperty. Reads of absent keys give an empty string, and writes add
 * a key the first time it is set, so new entries appear in the serialized list in the order they
 * were first set. Flag-like settings such as UseAck, UseScript and ProcessResultsInOrder stay raw
 * strings, unlike ChannelWriter.Synchronized, so callers apply Connector.TryParseBool and
 * ConvertBool themselves.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	/// <summary>
	///  Represents a Mirth connector in DATABASE_READER mode. 
	/// </summary>
	public class ConnectorDatabaseReader
	{
		#region Constructors

		public ConnectorDatabaseReader()
		{ }

		public ConnectorDatabaseReader(Connector connector)
		{
			_connector = connector;
		}

		#endregion


		#region Fields

		private Connector _connector;

		#endregion


		/// <summary>
		/// A view built with the parameterless constructor gets its own new connector here and
		/// never sees settings loaded into any other.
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

		public string Url
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Url); }
			set { Connector.SetProperty(ConnectorPropertyType.Url, value); }
		}

		public string Ack
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Ack); }
			set { Connector.SetProperty(ConnectorPropertyType.Ack, value); }
		}

		/// <summary>
		/// AckScript is a separate key from Script, and nothing here ties either one to the value
		/// of UseAck or UseScript.
		/// </summary>
		public string AckScript
		{
			get { return Connector.GetProperty(ConnectorPropertyType.AckScript); }
			set { Connector.SetProperty(ConnectorPropertyType.AckScript, value); }
		}

		public string Driver
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Driver); }
			set { Connector.SetProperty(ConnectorPropertyType.Driver, value); }
		}

		/// <summary>
		/// Shares the Host key with ChannelWriter.Host on the same connector.
		/// </summary>
		public string Host
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Host); }
			set { Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string Password
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Password); }
			set { Connector.SetProperty(ConnectorPropertyType.Password, value); }
		}

		/// <summary>
		/// PollingFrequency, PollingTime and PollingType are stored independently as strings, and
		/// nothing here checks that they agree or that any of them is numeric.
		/// </summary>
		public string PollingFrequency
		{
			get { return Connector.GetProperty(ConnectorPropertyType.PollingFrequency); }
			set { Connector.SetProperty(ConnectorPropertyType.PollingFrequency, value); }
		}

		public string PollingTime
		{
			get { return Connector.GetProperty(ConnectorPropertyType.PollingTime); }
			set { Connector.SetProperty(ConnectorPropertyType.PollingTime, value); }
		}

		public string PollingType
		{
			get { return Connector.GetProperty(ConnectorPropertyType.PollingType); }
			set { Connector.SetProperty(ConnectorPropertyType.PollingType, value); }
		}

		/// <summary>
		/// Any string is stored as given; pairing it with ConvertBool writes the "1"/"0" form that
		/// TryParseBool reads.
		/// </summary>
		public string ProcessResultsInOrder
		{
			get { return Connector.GetProperty(ConnectorPropertyType.ProcessResultsInOrder); }
			set { Connector.SetProperty(ConnectorPropertyType.ProcessResultsInOrder, value); }
		}

		public string Query
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Query); }
			set { Connector.SetProperty(ConnectorPropertyType.Query, value); }
		}

		public string Script
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Script); }
			set { Connector.SetProperty(ConnectorPropertyType.Script, value); }
		}

		public string UseAck
		{
			get { return Connector.GetProperty(ConnectorPropertyType.UseAck); }
			set { Connector.SetProperty(ConnectorPropertyType.UseAck, value); }
		}

		public string UseScript
		{
			get { return Connector.GetProperty(ConnectorPropertyType.UseScript); }
			set { Connector.SetProperty(ConnectorPropertyType.UseScript, value); }
		}

		public string Username
		{
			get { return Connector.GetProperty(ConnectorPropertyType.Username); }
			set { Connector.SetProperty(ConnectorPropertyType.Username, value); }
		}
	}
}
