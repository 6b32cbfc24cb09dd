/*
 * Presents a database writer connector's settings as string properties stored in one Connector.
 * The Connector is passed in or created on first use, and each property reads or writes its own
 * ConnectorPropertyType key unchanged.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorDatabaseWriter
	{
		private Connector _connector;

		public ConnectorDatabaseWriter() { }
		public ConnectorDatabaseWriter(Connector connector)
		{
			_connector = connector;
		}

		public Connector Connector
		{
			get
			{
				// Creating the Connector lazily means a wrapper built with the parameterless
				// constructor still has a store to write to.
				if (_connector == null)
					_connector = new Connector();

				return _connector;
			}
		}

		public string Url
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Url); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Url, value); }
		}

		public string Driver
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Driver); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Driver, value); }
		}

		public string Host
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Host); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string Password
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Password); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Password, value); }
		}

		public string Query
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Query); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Query, value); }
		}

		public string Script
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Script); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Script, value); }
		}

		/// <summary>
		/// UseScript is kept as text. Query and Script are both stored whatever its value, and
		/// nothing here clears one when the other is set.
		/// </summary>
		public string UseScript
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.UseScript); }
			set { this.Connector.SetProperty(ConnectorPropertyType.UseScript, value); }
		}

		public string Username
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Username); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Username, value); }
		}
	}
}
