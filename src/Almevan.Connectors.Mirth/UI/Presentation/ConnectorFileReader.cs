/*
 * Exposes a file reader connector's settings over one Connector store, converting between the
 * stored strings and typed values. Bools go through Connector.TryParseBool and
 * Connector.ConvertBool, and ints through FormatUtil.TryParseInt and ToString. Enums go through
 * EnumUtil.TryParse with a fallback value and a GetValue helper for each enum, and the polling
 * time through FormatUtil.TryParseDateTime and ToShortTimeString. Plain text settings pass through
 * unchanged. The Connector is taken from the constructor or created lazily on first access, and
 * every property reads and writes that same instance.
 */
using System;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorFileReader
	{
		private Connector _connector;

		public ConnectorFileReader() { }
		public ConnectorFileReader(Connector connector)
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

		/// <summary>
		/// Every bool property in this class uses the same TryParseBool and ConvertBool pair.
		/// Changing either method changes how all of these flags are stored and read back.
		/// </summary>
		public bool FTPAnonymous
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.FTPAnonymous)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.FTPAnonymous, Connector.ConvertBool(value)); }
		}

		public bool AutoDelete
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.AutoDelete)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.AutoDelete, Connector.ConvertBool(value)); }
		}

		public bool Binary
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.Binary)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Binary, Connector.ConvertBool(value)); }
		}

		/// <summary>
		/// The fallback passed to EnumUtil.TryParse is FileEncodingType.Default, while the setter
		/// stores FileEncodingTypeUtil.GetValue's string. A value reads back as itself only while
		/// EnumUtil.TryParse accepts what GetValue writes.
		/// </summary>
		public FileEncodingType CharsetEncoding
		{
			get { return EnumUtil.TryParse(this.Connector.GetProperty(ConnectorPropertyType.CharsetEncoding), FileEncodingType.Default); }
			set { this.Connector.SetProperty(ConnectorPropertyType.CharsetEncoding, FileEncodingTypeUtil.GetValue(value)); }
		}

		public bool CheckFileAge
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.CheckFileAge)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.CheckFileAge, Connector.ConvertBool(value)); }
		}

		public string Directory
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Directory); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Directory, value); }
		}

		/// <summary>
		/// Stored with int.ToString and read with FormatUtil.TryParseInt; for example, setting
		/// FileAge to 1000 stores "1000". PollingFrequency and Timeout follow the same path.
		/// </summary>
		public int FileAge
		{
			get { return FormatUtil.TryParseInt(this.Connector.GetProperty(ConnectorPropertyType.FileAge)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.FileAge, value.ToString()); }
		}

		public string FileFilter
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.FileFilter); }
			set { this.Connector.SetProperty(ConnectorPropertyType.FileFilter, value); }
		}

		public string Host
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Host); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Host, value); }
		}

		public string MoveToDirectory
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.MoveToDirectory); }
			set { this.Connector.SetProperty(ConnectorPropertyType.MoveToDirectory, value); }
		}

		public string MoveToErrorDirectory
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.MoveToErrorDirectory); }
			set { this.Connector.SetProperty(ConnectorPropertyType.MoveToErrorDirectory, value); }
		}

		public string MoveToPattern
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.MoveToPattern); }
			set { this.Connector.SetProperty(ConnectorPropertyType.MoveToPattern, value); }
		}

		public bool Passive
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.Passive)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Passive, Connector.ConvertBool(value)); }
		}

		public string Password
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Password); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Password, value); }
		}

		public int PollingFrequency
		{
			get { return FormatUtil.TryParseInt(this.Connector.GetProperty(ConnectorPropertyType.PollingFrequency)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.PollingFrequency, value.ToString()); }
		}

		/// <summary>
		/// Only the time of day is written, using the current culture's short time pattern, so the
		/// date is dropped. Under en-US, 14:30:45 is stored as "2:30 PM", losing the seconds too.
		/// Which date comes back on read is left to FormatUtil.TryParseDateTime.
		/// </summary>
		public DateTime PollingTime
		{
			get { return FormatUtil.TryParseDateTime(this.Connector.GetProperty(ConnectorPropertyType.PollingTime)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.PollingTime, value.ToShortTimeString()); }
		}

		/// <summary>
		/// Interval is the fallback given to the parse call, and PollingTypeUtil.GetValue chooses
		/// the stored text. PollingTime and PollingFrequency are separate entries, kept whichever
		/// polling type is set.
		/// </summary>
		public PollingType PollingType
		{
			get { return EnumUtil.TryParse(this.Connector.GetProperty(ConnectorPropertyType.PollingType), PollingType.Interval); }
			set { this.Connector.SetProperty(ConnectorPropertyType.PollingType, PollingTypeUtil.GetValue(value)); }
		}

		public bool ProcessBatchFiles
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.ProcessBatchFiles)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ProcessBatchFiles, Connector.ConvertBool(value)); }
		}

		public bool Regex
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.Regex)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Regex, Connector.ConvertBool(value)); }
		}

		/// <summary>
		/// File is the fallback given to the parse call. Host, Username, Password, Passive,
		/// FTPAnonymous, Secure, Timeout and ValidateConnections are stored whatever Scheme is, and
		/// nothing here clears them when it changes.
		/// </summary>
		public FileMethodType Scheme
		{
			get { return EnumUtil.TryParse(this.Connector.GetProperty(ConnectorPropertyType.Scheme), FileMethodType.File); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Scheme, FileMethodTypeUtil.GetValue(value)); }
		}

		public bool Secure
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.Secure)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Secure, Connector.ConvertBool(value)); }
		}

		/// <summary>
		/// Passes SortFileType.Name as the parse fallback and writes SortFileTypeUtil.GetValue's
		/// text.
		/// </summary>
		public SortFileType SortAttribute
		{
			get { return EnumUtil.TryParse(this.Connector.GetProperty(ConnectorPropertyType.SortAttribute), SortFileType.Name); }
			set { this.Connector.SetProperty(ConnectorPropertyType.SortAttribute, SortFileTypeUtil.GetValue(value)); }
		}

		public int Timeout
		{
			get { return FormatUtil.TryParseInt(this.Connector.GetProperty(ConnectorPropertyType.Timeout)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Timeout, value.ToString()); }
		}

		public string Username
		{
			get { return this.Connector.GetProperty(ConnectorPropertyType.Username); }
			set { this.Connector.SetProperty(ConnectorPropertyType.Username, value); }
		}

		public bool ValidateConnections
		{
			get { return Connector.TryParseBool(this.Connector.GetProperty(ConnectorPropertyType.ValidateConnections)); }
			set { this.Connector.SetProperty(ConnectorPropertyType.ValidateConnections, Connector.ConvertBool(value)); }
		}
	}
}
