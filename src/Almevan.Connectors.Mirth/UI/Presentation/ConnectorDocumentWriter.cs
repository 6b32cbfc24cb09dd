/*
 * Wraps a Connector so a document writer's settings can be read and written as string properties.
 * Each property maps to one ConnectorPropertyType key with no conversion, and the Connector is
 * supplied or created on first access.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorDocumentWriter
	{
		private Connector _connector;

		public ConnectorDocumentWriter() { }
		public ConnectorDocumentWriter(Connector connector)
		{
			_connector = connector;
		}

		public Connector Connector
		{
			get
			{
				if (_connector == null)
					_connector = new Connector();

				return _connector;
			}
		}

		public string DocumentType
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.DocumentType); }
			set { this.Connector.SetProperty(ConnectorPropertyType.DocumentType, value); }
		}

		/// <summary>
		/// Encrypt is stored as text, and Password is kept whether or not Encrypt is set.
		/// </summary>
		public string Encrypt
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Encrypt); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Encrypt, value); }
		}

		public string Host
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Host); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string OutputPattern
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.OutputPattern); }
			set { this.Connector.SetProperty(ConnectorPropertyType.OutputPattern, value); }
		}

		public string Password
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Password); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Password, value); }
		}

		public string Template
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Template); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Template, value); }
		}
	}
}
