/*
 * Gives an email sender connector's settings named string properties backed by a single Connector.
 * Each getter and setter passes one ConnectorPropertyType key straight to GetProperty or
 * SetProperty. The Connector comes from the constructor or is created lazily on first property
 * access and reused afterwards, so all properties share one store.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorEmailSender
	{
		private Connector _connector;

		public ConnectorEmailSender() { }
		public ConnectorEmailSender(Connector connector)
		{
			_connector = connector;
		}

		/// <summary>
		/// First access creates the Connector if the constructor did not supply one, so a caller
		/// can set properties on a freshly built wrapper without preparing a Connector first.
		/// </summary>
		public Connector Connector
		{
			get
			{
				if (_connector == null)
					_connector = new Connector();

				return _connector;
			}
		}

		/// <summary>
		/// AttachmentContents, AttachmentNames and AttachmentTypes are three independent strings.
		/// This class does not keep them aligned, so any pairing of names, types and contents
		/// depends on how callers format the three values.
		/// </summary>
		public string AttachmentContents
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.AttachmentContents); }
			set { this.Connector.SetProperty(ConnectorPropertyType.AttachmentContents, value); }
		}

		public string AttachmentNames
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.AttachmentNames); }
			set { this.Connector.SetProperty(ConnectorPropertyType.AttachmentNames, value); }
		}

		public string AttachmentTypes
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.AttachmentTypes); }
			set { this.Connector.SetProperty(ConnectorPropertyType.AttachmentTypes, value); }
		}

		public string Body
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Body); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Body, value); }
		}

		public string ContentType
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ContentType); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ContentType, value); }
		}

		public string EmailSecure
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.EmailSecure); }
			set { this.Connector.SetProperty(ConnectorPropertyType.EmailSecure, value); }
		}

		public string FromAddress
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.FromAddress); }
			set { this.Connector.SetProperty(ConnectorPropertyType.FromAddress, value); }
		}

		/// <summary>
		/// Hostname uses a key separate from the Host used by other wrappers, so setting it does
		/// not overwrite a Host entry on a shared Connector.
		/// </summary>
		public string Hostname
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Hostname); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Hostname, value); }
		}

		public string Password
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Password); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Password, value); }
		}

		public string SmtpPort
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.SmtpPort); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SmtpPort, value); }
		}

		public string Subject
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Subject); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Subject, value); }
		}

		public string ToAddresses
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ToAddresses); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ToAddresses, value); }
		}

		/// <summary>
		/// UseAuthentication, UseServerSettings and EmailSecure are stored as strings rather than
		/// parsed to bool as in the file reader wrapper, so any text is accepted here.
		/// </summary>
		public string UseAuthentication
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.UseAuthentication); }
			set { this.Connector.SetProperty(ConnectorPropertyType.UseAuthentication, value); }
		}

		public string UseServerSettings
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.UseServerSettings); }
			set { this.Connector.SetProperty(ConnectorPropertyType.UseServerSettings, value); }
		}

		public string Username
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Username); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Username, value); }
		}
	}
}
