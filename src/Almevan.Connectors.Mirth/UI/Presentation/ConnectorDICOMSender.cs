/*
 * Maps each setting of a DICOM sender connector onto one ConnectorPropertyType entry of a
 * Connector, so reading or writing a property is a direct string lookup or store with no
 * conversion. All properties route through the lazy Connector accessor, which creates a new
 * Connector if none was supplied and then reuses it. Many keys match those of the DICOM listener
 * wrapper, so one Connector viewed through either class shows the same values for the shared
 * entries.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorDICOMSender
	{
		/// <summary>
		/// Null until supplied through the constructor or created by the Connector getter. After
		/// that, every property reads and writes through this one reference.
		/// </summary>
		private Connector _connector;

		/// <summary>
		/// With no Connector given, the first property access creates one, so a sender built this
		/// way starts from a new Connector's contents.
		/// </summary>
		public ConnectorDICOMSender() { }
		/// <summary>
		/// Keeps a reference to the caller's Connector, so changes made through this wrapper land
		/// directly in that object.
		/// </summary>
		public ConnectorDICOMSender(Connector connector)
		{
			_connector = connector;
		}

		/// <summary>
		/// Creates the Connector on first use and returns the same instance afterwards, so
		/// properties never see a null store.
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
		/// The key, not the property name, decides which entry is stored, so renaming this property
		/// alone leaves stored data readable. This key, together with ConnectTo, Passcode,
		/// Priority, RspTo, ShutdownDelay, SoSndBuf, Stgcmt, Ts1, Uidnegrsp and Username, appears
		/// in this wrapper but not in the listener one. Editing a shared Connector through the
		/// listener wrapper therefore leaves these entries untouched.
		/// </summary>
		public string AccecptTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.AccecptTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.AccecptTo, value); }
		}

		/// <summary>
		/// Each getter returns GetProperty's result as it is, and each setter passes the value
		/// straight to SetProperty. Numeric-looking settings such as BufSize or Port are never
		/// parsed here.
		/// </summary>
		public string ApplicationEntity
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ApplicationEntity); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ApplicationEntity, value); }
		}

		public string Async
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Async); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Async, value); }
		}

		public string BufSize
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.BufSize); }
			set { this.Connector.SetProperty(ConnectorPropertyType.BufSize, value); }
		}

		public string ConnectTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ConnectTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ConnectTo, value); }
		}

		public string Host
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Host); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string KeyPw
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.KeyPw); }
			set { this.Connector.SetProperty(ConnectorPropertyType.KeyPw, value); }
		}

		public string KeyStore
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.KeyStore); }
			set { this.Connector.SetProperty(ConnectorPropertyType.KeyStore, value); }
		}

		public string KeyStorePw
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.KeyStorePw); }
			set { this.Connector.SetProperty(ConnectorPropertyType.KeyStorePw, value); }
		}

		public string LocalApplicationEntity
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.LocalApplicationEntity); }
			set { this.Connector.SetProperty(ConnectorPropertyType.LocalApplicationEntity, value); }
		}

		public string LocalHost
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.LocalHost); }
			set { this.Connector.SetProperty(ConnectorPropertyType.LocalHost, value); }
		}

		public string LocalPort
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.LocalPort); }
			set { this.Connector.SetProperty(ConnectorPropertyType.LocalPort, value); }
		}

		public string NoClientAuth
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.NoClientAuth); }
			set { this.Connector.SetProperty(ConnectorPropertyType.NoClientAuth, value); }
		}

		public string Noss12
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Noss12); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Noss12, value); }
		}

		/// <summary>
		/// Passcode and Username are independent string entries. Nothing here requires both to be
		/// set, or clears one when the other changes.
		/// </summary>
		public string Passcode
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Passcode); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Passcode, value); }
		}

		public string Pdv1
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Pdv1); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Pdv1, value); }
		}

		public string Port
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Port); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Port, value); }
		}

		public string Priority
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Priority); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Priority, value); }
		}

		public string Rcvpdulen
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Rcvpdulen); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Rcvpdulen, value); }
		}

		public string Reaper
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Reaper); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Reaper, value); }
		}

		public string ReleaseTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ReleaseTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ReleaseTo, value); }
		}

		public string RspTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.RspTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.RspTo, value); }
		}

		public string ShutdownDelay
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.ShutdownDelay); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ShutdownDelay, value); }
		}

		public string SoRcvBuf
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.SoRcvBuf); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SoRcvBuf, value); }
		}

		public string SoSndBuf
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.SoSndBuf); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SoSndBuf, value); }
		}

		public string Stgcmt
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Stgcmt); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Stgcmt, value); }
		}

		public string TcpDelay
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.TcpDelay); }
			set { this.Connector.SetProperty(ConnectorPropertyType.TcpDelay, value); }
		}

		/// <summary>
		/// Template uses the same key as the document writer's Template, so a Connector shared
		/// between those two wrappers holds one value for both.
		/// </summary>
		public string Template
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Template); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Template, value); }
		}

		public string Tls
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Tls); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Tls, value); }
		}

		public string TrustStore
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.TrustStore); }
			set { this.Connector.SetProperty(ConnectorPropertyType.TrustStore, value); }
		}

		public string TrustStorePw
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.TrustStorePw); }
			set { this.Connector.SetProperty(ConnectorPropertyType.TrustStorePw, value); }
		}

		public string Ts1
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Ts1); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Ts1, value); }
		}

		public string Uidnegrsp
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Uidnegrsp); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Uidnegrsp, value); }
		}

		/// <summary>
		/// Username shares its key with the database, email and file reader wrappers.
		/// </summary>
		public string Username
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Username); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Username, value); }
		}
	}
}
