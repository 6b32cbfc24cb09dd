/*
 * Models one connector of a Mirth channel as an XML-serializable record whose settings live in a
 * flat name/value property list. Typed views for each transport mode are created lazily and hold a
 * reference back to this connector. They read and write that same list through GetProperty and
 * SetProperty, so a value set through one view shows through every other view and in the
 * serialized properties. The views, DataType, ConnectorType and ConnectorStatusType are marked
 * XmlIgnore, so only name, properties, transformer, filter, transportName, mode, enabled and
 * version are written as XML. Static helpers convert between bool and the string forms kept in
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	/// <summary>
	///  Represents an individual connector in a Mirth channel.
	/// </summary>
	[XmlRoot(ElementName = "connector")]
	public class Connector
	{
		#region Fields

		/// <summary>
		/// Stays null until Properties is first read or assigned, which lets ContainsProperty check
		/// for entries without creating a list.
		/// </summary>
		private List<Property> _properties;
		/// <summary>
		/// Like _properties, these two stay null until their getters run, and the Contains checks
		/// below test the fields directly.
		/// </summary>
		private Transformer _transformer;
		private Filter _filter;
		/// <summary>
		/// Each view field is filled on first access and then reused for the life of this
		/// connector.
		/// </summary>
		private ConnectorChannelReader _channelReader;
		private ConnectorChannelWriter _channelWriter;
		private ConnectorDatabaseReader _databaseReader;
		private ConnectorDatabaseWriter _databaseWriter;
		private ConnectorDICOMListener _dicomListener;
		private ConnectorDICOMSender _dicomSender;
		private ConnectorDocumentWriter _documentWriter;
		private ConnectorEmailSender _emailSender;
		private ConnectorFileReader _fileReader;
		private ConnectorFileWriter _fileWriter;
		private ConnectorHTTPListener _httpListener;
		private ConnectorHTTPSender _httpSender;
		private ConnectorJavaScriptReader _javaScriptReader;
		private ConnectorJavaScriptWriter _javaScriptWriter;
		private ConnectorJMSReader _jmsReader;
		private ConnectorJMSWriter _jmsWriter;
		private ConnectorLLPListener _llpListener;
		private ConnectorLLPSender _llpSender;
		private ConnectorTCPListener _tcpListener;
		private ConnectorTCPSender _tcpSender;
		private ConnectorWebServiceListener _webServiceListener;
		private ConnectorWebServiceSender _webServiceSender;

		#endregion

		#region Properties

		[XmlElement("name")]
		public string Name { get; set; }
		[XmlArray("properties"), XmlArrayItem("property")]
		public List<Property> Properties
		{
			get
			{
				if (_properties == null)
				{
					_properties = new List<Property>();
				}
				return _properties;
			}
			set
			{
				_properties = value;
			}
		}

		[XmlIgnore]
		public bool ContainsProperty
		{
			// Checks the field first so that asking does not create an empty list, and is true
			// only when at least one entry exists.
			get { return _properties != null && Properties.Count > 0; }
		}

		[XmlElement("transformer")]
		public Transformer Transformer
		{
			get
			{
				// Reading Transformer creates an empty one, and from then on ContainsTransformer
				// reports true even though nothing was loaded or set.
				if (_transformer == null)
				{
					_transformer = new Transformer();
				}
				return _transformer;
			}
			set
			{
				_transformer = value;
			}
		}

		[XmlIgnore]
		public bool ContainsTransformer
		{
			get { return _transformer != null; }
		}

		[XmlElement("filter")]
		public Filter Filter
		{
			get
			{
				if (_filter == null)
				{
					// Same as Transformer: the first read creates an empty Filter, after which
					// ContainsFilter is true.
					_filter = new Filter();
				}
				return _filter;
			}
			set
			{
				_filter = value; 
			}
		}

		[XmlIgnore]
		public bool ContainsFilter
		{
			get { return _filter != null; }
		}

		[XmlElement("transportName")]
		public string TransportName { get; set; }
		[XmlElement("mode")]
		public string Mode { get; set; }
		/// <summary>
		/// Backs ConnectorStatusType, which only maps this flag to and from the enum.
		/// </summary>
		[XmlElement("enabled")]
		public bool Enabled { get; set; }
		[XmlElement("version")]
		public string Version { get; set; }

		/// <summary>
		/// Built with this connector, so the view's properties read and write this instance's list,
		/// and XmlIgnore keeps the view out of the serialized form.
		/// </summary>
		[XmlIgnore]
		public ConnectorChannelReader ChannelReader
		{
			get
			{
				if (_channelReader == null)
				{
					_channelReader = new ConnectorChannelReader(this);
				}
				return _channelReader;
			}
		}

		[XmlIgnore]
		public ConnectorChannelWriter ChannelWriter
		{
			get
			{
				if (_channelWriter == null)
				{
					_channelWriter = new ConnectorChannelWriter(this);
				}
				return _channelWriter;
			}
		}

		/// <summary>
		/// Views share keys where they use the same ConnectorPropertyType: DatabaseReader.Host and
		/// ChannelWriter.Host both read and write the single Host entry.
		/// </summary>
		[XmlIgnore]
		public ConnectorDatabaseReader DatabaseReader
		{
			get
			{
				if (_databaseReader == null)
				{
					_databaseReader = new ConnectorDatabaseReader(this);
				}
				return _databaseReader;
			}
		}

		[XmlIgnore]
		public ConnectorDatabaseWriter DatabaseWriter
		{
			get
			{
				if (_databaseWriter == null)
				{
					_databaseWriter = new ConnectorDatabaseWriter(this);
				}
				return _databaseWriter;
			}
		}

		[XmlIgnore]
		public ConnectorDICOMListener DICOMListener
		{
			get
			{
				if (_dicomListener == null)
				{
					_dicomListener = new ConnectorDICOMListener(this);
				}
				return _dicomListener;
			}
		}

		[XmlIgnore]
		public ConnectorDICOMSender DICOMSender
		{
			get
			{
				if (_dicomSender == null)
				{
					_dicomSender = new ConnectorDICOMSender(this);
				}
				return _dicomSender;
			}
		}

		[XmlIgnore]
		public ConnectorDocumentWriter DocumentWriter
		{
			get
			{
				if (_documentWriter == null)
				{
					_documentWriter = new ConnectorDocumentWriter(this);
				}
				return _documentWriter;
			}
		}

		[XmlIgnore]
		public ConnectorEmailSender EmailSender
		{
			get
			{
				if (_emailSender == null)
				{
					_emailSender = new ConnectorEmailSender(this);
				}
				return _emailSender;
			}
		}

		[XmlIgnore]
		public ConnectorFileReader FileReader
		{
			get
			{
				if (_fileReader == null)
				{
					_fileReader = new ConnectorFileReader(this);
				}
				return _fileReader;
			}
		}

		[XmlIgnore]
		public ConnectorFileWriter FileWriter
		{
			get
			{
				if (_fileWriter == null)
				{
					_fileWriter = new ConnectorFileWriter(this);
				}
				return _fileWriter;
			}
		}

		[XmlIgnore]
		public ConnectorHTTPListener HTTPListener
		{
			get
			{
				if (_httpListener == null)
				{
					_httpListener = new ConnectorHTTPListener(this);
				}
				return _httpListener;
			}
		}

		[XmlIgnore]
		public ConnectorHTTPSender HTTPSender
		{
			get
			{
				if (_httpSender == null)
				{
					_httpSender = new ConnectorHTTPSender(this);
				}
				return _httpSender;
			}
		}

		[XmlIgnore]
		public ConnectorJavaScriptReader JavaScriptReader
		{
			get
			{
				if (_javaScriptReader == null)
				{
					_javaScriptReader = new ConnectorJavaScriptReader(this);
				}
				return _javaScriptReader;
			}
		}

		[XmlIgnore]
		public ConnectorJavaScriptWriter JavaScriptWriter
		{
			get
			{
				if (_javaScriptWriter == null)
				{
					_javaScriptWriter = new ConnectorJavaScriptWriter(this);
				}
				return _javaScriptWriter;
			}
		}

		[XmlIgnore]
		public ConnectorJMSReader JMSReader
		{
			get
			{
				if (_jmsReader == null)
				{
					_jmsReader = new ConnectorJMSReader(this);
				}
				return _jmsReader;
			}
		}

		[XmlIgnore]
		public ConnectorJMSWriter JMSWriter
		{
			get
			{
				if (_jmsWriter == null)
				{
					_jmsWriter = new ConnectorJMSWriter(this);
				}
				return _jmsWriter;
			}
		}

		[XmlIgnore]
		public ConnectorLLPListener LLPListener
		{
			get
			{
				if (_llpListener == null)
				{
					_llpListener = new ConnectorLLPListener(this);
				}
				return _llpListener;
			}
		}

		[XmlIgnore]
		public ConnectorLLPSender LLPSender
		{
			get
			{
				if (_llpSender == null)
				{
					_llpSender = new ConnectorLLPSender(this);
				}
				return _llpSender;
			}
		}

		[XmlIgnore]
		public ConnectorTCPListener TCPListener
		{
			get
			{
				if (_tcpListener == null)
				{
					_tcpListener = new ConnectorTCPListener(this);
				}
				return _tcpListener;
			}
		}

		[XmlIgnore]
		public ConnectorTCPSender TCPSender
		{
			get
			{
				if (_tcpSender == null)
				{
					_tcpSender = new ConnectorTCPSender(this);
				}
				return _tcpSender;
			}
		}

		[XmlIgnore]
		public ConnectorWebServiceListener WebServiceListener
		{
			get
			{
				if (_webServiceListener == null)
				{
					_webServiceListener = new ConnectorWebServiceListener(this);
				}
				return _webServiceListener;
			}
		}

		[XmlIgnore]
		public ConnectorWebServiceSender WebServiceSender
		{
			get
			{
				if (_webServiceSender == null)
				{
					_webServiceSender = new ConnectorWebServiceSender(this);
				}
				return _webServiceSender;
			}
		}

		/// <summary>
		/// Kept as an entry in the properties list rather than as its own element, so it serializes
		/// under the key ConnectorPropertyTypeUtil gives for DataType.
		/// </summary>
		[XmlIgnore]
		public string DataType
		{
			get { return GetProperty(ConnectorPropertyType.DataType); }
			set { SetProperty(ConnectorPropertyType.DataType, value); }
		}

		[XmlIgnore]
		public ConnectorType ConnectorType
		{
			// Hands the stored DataType string to EnumUtil.TryParse with ChannelReader as the
			// fallback value passed in.
			get { return EnumUtil.TryParse(DataType, ConnectorType.ChannelReader); }
			set
			{
				// Stores ConnectorTypeUtil's string for the value, so reading it back relies on
				// that string parsing to the same member.
				DataType = ConnectorTypeUtil.GetValue(value);
			}
		}

		[XmlIgnore]
		public ConnectorStatusType ConnectorStatusType
		{
			get { return Enabled ? ConnectorStatusType.Enabled : ConnectorStatusType.Disabled; }
			set
			{
				// Any status other than Enabled, not only Disabled, clears the flag.
				Enabled = value == ConnectorStatusType.Enabled;
			}
		}

		#endregion

		#region Public methods


		#region Basic

		public string GetProperty(ConnectorPropertyType property)
		{
			bool success;
			// Drops the success flag, so a missing property and an empty stored value both come
			// back as an empty string.
			return GetProperty(property, out success);
		}

		/// <summary>
		/// Matches entries on the key string ConnectorPropertyTypeUtil gives for the enum member
		/// and returns the first match. Success separates a missing entry from one that is present
		/// but empty.
		/// </summary>
		public string GetProperty(ConnectorPropertyType property, out bool success)
		{
			success = false;
			Property connectorProperty = Properties.FirstOrDefault(p => p.Name == ConnectorPropertyTypeUtil.GetValue(property));

			if (connectorProperty != null)
			{
				success = true;
				return connectorProperty.Value;
			}

			return string.Empty;
		}

		public void SetProperty(ConnectorPropertyType property, string value)
		{
			// Updates the first entry with this key, or else appends a new one, so setting never
			// adds a second entry for a key already present.
			Property connectorProperty = Properties.FirstOrDefault(p => p.Name == ConnectorPropertyTypeUtil.GetValue(property));

			if (connectorProperty != null)
			{
				connectorProperty.Value = value;
				return;
			}

			Properties.Add(new Property(ConnectorPropertyTypeUtil.GetValue(property), value));
		}

		#endregion


		#region Helpers

		/// <summary>
		/// Custom true and false spellings are checked first, by exact, case-sensitive comparison,
		/// and any other input goes on to the general rules. For example, with trueValue "Y", "Y"
		/// gives true while "y" is passed to the one-argument overload.
		/// </summary>
		public static bool TryParseBool(string value, string trueValue, string falseValue)
		{
			if (value == trueValue)
			{
				return true;
			}

			if (value == falseValue)
			{
				return false;
			}

			return TryParseBool(value);
		}

		/// <summary>
		/// Parses a string value into a bool.
		/// </summary>
		/// <param name="value">The string value to parse.</param>
		public static bool TryParseBool(string value)
		{
			// Checked in order: exact "1" and "0", then "true" or "false" in any case under the
			// invariant culture, and anything else, including null, is left to
			// FormatUtil.TryParseBool.
			if (value == "1")
			{
				return true;
			}

			if (value == "0")
			{
				return false;
			}

			if ("true".Equals(value, StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			if ("false".Equals(value, StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}

			return FormatUtil.TryParseBool(value);
		}

		public static string ConvertBool(bool value)
		{
			// Writes the 1/0 form, which the one-argument TryParseBool reads back to the same
			// value.
			return ConvertBool(value, "1", "0");
		}

		/// <summary>
		/// Returns the caller's spellings as given; passing the same two strings to the
		/// three-argument TryParseBool reads the value back.
		/// </summary>
		public static string ConvertBool(bool value, string truePart, string falsePart)
		{
			if (!value)
			{
				return falsePart;
			}
			return truePart;
		}

		#endregion

		#endregion

	}
}
