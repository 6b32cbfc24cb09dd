/*
 * Exposes the settings of a DICOM listener connector as named string properties over one shared
 * Connector property store. Each getter reads and each setter writes a single
 * ConnectorPropertyType key through the Connector accessor, so the class holds no setting values
 * of its own and does no conversion or checking. The Connector is either passed in or created on
 * first access, and every later read and write goes to that same instance.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorDICOMListener
	{
		/// <summary>
		/// Backing instance. It stays null after the parameterless constructor, or when null is
		/// passed in, until the Connector getter first runs.
		/// </summary>
		private Connector _connector;

		/// <summary>
		/// Leaves _connector null, so the first property access creates a fresh Connector and the
		/// listener starts from whatever a new Connector holds.
		/// </summary>
		public ConnectorDICOMListener() { }
		/// <summary>
		/// Wraps an existing Connector rather than copying it. Every setter below writes into that
		/// instance, so other code holding the same Connector sees the changes, and the reverse
		/// also holds.
		/// </summary>
		public ConnectorDICOMListener(Connector connector)
		{
			_connector = connector;
		}

		/// <summary>
		/// Lazy accessor that every property goes through, so no property can reach a null store.
		/// Once the Connector is created, this returns the same instance on every call.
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
		/// Setters hand the value to SetProperty unchanged, and getters return GetProperty's result
		/// unchanged. This class does no parsing, so a numeric or flag setting such as Port or
		/// Async is whatever text the caller supplied.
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

		public string BigEndian
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.BigEndian); }
			set { this.Connector.SetProperty(ConnectorPropertyType.BigEndian, value); }
		}

		public string BufSize
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.BufSize); }
			set { this.Connector.SetProperty(ConnectorPropertyType.BufSize, value); }
		}

		public string Defts
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Defts); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Defts, value); }
		}

		public string Dest
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Dest); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Dest, value); }
		}

		/// <summary>
		/// Host, Port, TLS and key store settings use the same ConnectorPropertyType keys as the
		/// other connector wrappers, so two wrappers over one Connector read and write the same
		/// entries.
		/// </summary>
		public string Host
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Host); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string IdleTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.IdleTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.IdleTo, value); }
		}

		/// <summary>
		/// KeyPw, KeyStorePw and TrustStorePw are kept in the same string store as every other
		/// setting, and their getters return them as they are.
		/// </summary>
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

		/// <summary>
		/// LocalApplicationEntity, LocalHost and LocalPort use keys separate from
		/// ApplicationEntity, Host and Port, so setting one set leaves the other unchanged.
		/// </summary>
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

		public string NativeData
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.NativeData); }
			set { this.Connector.SetProperty(ConnectorPropertyType.NativeData, value); }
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

		public string RequestTo
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.RequestTo); }
			set { this.Connector.SetProperty(ConnectorPropertyType.RequestTo, value); }
		}

		public string RspDelay
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.RspDelay); }
			set { this.Connector.SetProperty(ConnectorPropertyType.RspDelay, value); }
		}

		public string Sndpdulen
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Sndpdulen); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Sndpdulen, value); }
		}

		public string SoCloseDelay
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.SoCloseDelay); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SoCloseDelay, value); }
		}

		public string SoRcvBuf
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.SoRcvBuf); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SoRcvBuf, value); }
		}

		public string TcpDelay
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.TcpDelay); }
			set { this.Connector.SetProperty(ConnectorPropertyType.TcpDelay, value); }
		}

		/// <summary>
		/// Nothing here relates Tls to NoClientAuth, KeyStore or TrustStore. Each one is set and
		/// read independently.
		/// </summary>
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
	}
}
