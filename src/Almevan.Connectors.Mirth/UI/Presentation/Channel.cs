/*
 * Holds one channel's attributes and scripts, plus its properties, source connector and
 * destination connectors as raw XML strings, which are read and written by the IXmlSerializable
 * methods. The Get methods parse those three strings lazily into a ChannelProperties, a Connector
 * and a list of Connectors, and cache each result in a private field. The typed channel properties
 * go through GetProperty and SetProperty, which use the cached ChannelProperties. Every
 * SetProperty call serializes the cached object back into the Properties string, so WriteXml emits
 * the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class Channel : IXmlSerializable
	{
		#region Constants
		
		/// <summary>
		/// Name of the Channel attribute that contains the channel ID.
		/// </summary>
		public const string XML_ATTRIBUTE_ID = "Id";

		/// <summary>
		/// Name of the Channel attribute that contains the channel name.
		/// </summary>
		public const string XML_ATTRIBUTE_NAME = "Name";

		/// <summary>
		/// Name of the Channel attribute that contains the channel description.
		/// </summary>
		public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

		/// <summary>
		/// Name of the Channel attribute that contains the channel IsEnabled status.
		/// </summary>
		public const string XML_ATTRIBUTE_IS_ENABLED = "IsEnabled";

		/// <summary>
		/// Name of the Channel attribute that contains the channel version.
		/// </summary>
		public const string XML_ATTRIBUTE_VERSION = "Version";

		/// <summary>
		/// Name of the Channel attribute that contains the channel revision.
		/// </summary>
		public const string XML_ATTRIBUTE_REVISION = "Revision";

		/// <summary>
		/// Name of the Channel attribute that contains the last date and time the channel was modified.
		/// </summary>
		public const string XML_ATTRIBUTE_LAST_MODIFIED = "LastModified";

		/// <summary>
		/// These child element names are shared by ReadXml and WriteXml, and each element carries
		/// its value as text.
		/// </summary>
		public const string XML_ELEMENT_PRE_PROCESSING_SCRIPT = "PreProcessingScript";
		public const string XML_ELEMENT_POST_PROCESSING_SCRIPT = "PostProcessingScript";
		public const string XML_ELEMENT_DEPLOY_SCRIPT = "DeployScript";
		public const string XML_ELEMENT_SHUTDOWN_SCRIPT = "ShutdownScript";
		public const string XML_ELEMENT_PROPERTIES = "Properties";
		public const string XML_ELEMENT_SOURCE_CONNECTOR = "SourceConnector";
		public const string XML_ELEMENT_DESTINATION_CONNECTORS = "DestinationConnectors";

		#endregion


		/// <summary>
		/// Caches filled by the first call to GetProperties, GetSourceConnector and
		/// GetDestinationConnectors; null means nothing has been parsed yet.
		/// </summary>
		private ChannelProperties _properties;
		private Connector _sourceConnector;
		private List<Connector> _destinationConnectors;

		#region Properties

		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsEnabled { get; set; }
		public string Version { get; set; }		
		public string Revision { get; set; }
		public DateTime LastModified { get; set; }
		public string PreProcessingScript { get; set; }
		public string PostProcessingScript { get; set; }
		public string DeployScript { get; set; }
		public string ShutdownScript { get; set; }
		/// <summary>
		/// Properties, SourceConnector and DestinationConnectors hold XML markup as plain text, as
		/// returned by ReadElementString; the Get methods below parse it.
		/// </summary>
		public string Properties { get; set; }
		public string SourceConnector { get; set; }
		public string DestinationConnectors { get; set; }
		
		#region Channel Properties

		public bool ClearGlobalChannelMap
		{
			// Each bool setter stores value.ToString(), so true is stored as "True". The getter
			// parses the stored string with FormatUtil.TryParseBool, and GetProperty yields an
			// empty string when the channel has no properties at all.
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.ClearGlobalChannelMap)); }
			set { SetProperty(ChannelPropertyType.ClearGlobalChannelMap, value.ToString()); }
		}

		public bool DontStoreFiltered
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.DontStoreFiltered)); }
			set { SetProperty(ChannelPropertyType.DontStoreFiltered, value.ToString()); }
		}

		public bool EncryptData
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.EncryptData)); }
			set { SetProperty(ChannelPropertyType.EncryptData, value.ToString()); }
		}

		public bool ErrorMessagesOnly
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.ErrorMessagesOnly)); }
			set { SetProperty(ChannelPropertyType.ErrorMessagesOnly, value.ToString()); }
		}

		public ChannelStateType InitialState
		{
			// Started is passed to EnumUtil.TryParse as the fallback value. The setter stores the
			// string from ChannelStateTypeUtil.GetValue rather than the enum name.
			get { return EnumUtil.TryParse(GetProperty(ChannelPropertyType.InitialState), ChannelStateType.Started); }
			set { SetProperty(ChannelPropertyType.InitialState, ChannelStateTypeUtil.GetValue(value)); }
		}

		public int MaxMessageAge
		{
			// Stored through int.ToString, so 30 becomes "30", and read back with
			// FormatUtil.TryParseInt.
			get { return FormatUtil.TryParseInt(GetProperty(ChannelPropertyType.MaxMessageAge)); }
			set { SetProperty(ChannelPropertyType.MaxMessageAge, value.ToString()); }
		}

		public bool StoreMessages
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.StoreMessages)); }
			set { SetProperty(ChannelPropertyType.StoreMessages, value.ToString()); }
		}

		public bool Synchronous
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.Synchronous)); }
			set { SetProperty(ChannelPropertyType.Synchronous, value.ToString()); }
		}

		public bool Transactional
		{
			get { return FormatUtil.TryParseBool(GetProperty(ChannelPropertyType.Transactional)); }
			set { SetProperty(ChannelPropertyType.Transactional, value.ToString()); }
		}

		#endregion

		#endregion


		#region Public methods
		
		/// <summary>
		/// Searches the source connector first and then the destinations in list order, comparing
		/// Name with ordinal, case-sensitive equality. The first match wins, so a destination that
		/// shares the source's name is never returned, and null is returned when nothing matches.
		/// </summary>
		public Connector GetConnectorByName(string name)
		{
			List<Connector> connectors = new List<Connector>();
			Connector sourceConnector = GetSourceConnector();
			// GetDestinationConnectors always returns a list, which may be empty; only the source
			// connector can be null here.
			List<Connector> destinationConnectors = GetDestinationConnectors();
			if (sourceConnector != null)
			{
				connectors.Add(sourceConnector);
			}
			if (destinationConnectors != null)
			{
				connectors.AddRange(destinationConnectors);
			}

			return connectors.FirstOrDefault(p => p.Name == name);
		}

		public ChannelProperties GetProperties()
		{
			// Parses only when there is text and nothing is cached yet. With an empty Properties
			// string and no earlier SetProperty call, this returns null.
			if (!string.IsNullOrEmpty(Properties) && _properties == null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ChannelProperties));
				XmlReader reader = XmlReader.Create(new StringReader(Properties));
				_properties = serializer.Deserialize(reader) as ChannelProperties;
			}
			return _properties;
		}

		public string GetProperty(ChannelPropertyType property)
		{
			ChannelProperties channelProperties = GetProperties();
			if (channelProperties != null)
			{
				return channelProperties.GetProperty(ChannelPropertyTypeUtil.GetValue(property));
			}
			return string.Empty;
		}

		public void SetProperty(ChannelPropertyType property, string value)
		{
			// When no properties exist, an empty ChannelProperties is created and cached, so
			// setting a property on a channel read without a Properties element starts a new set.
			ChannelProperties channelProperties = GetProperties() ?? (_properties = new ChannelProperties());
			if (channelProperties != null)
			{
				channelProperties.SetProperty(ChannelPropertyTypeUtil.GetValue(property), value);
				// Serializing again after every change keeps the Properties string, which is what
				// WriteXml writes, in step with the cached object.
				Properties = SerializeProperties(channelProperties);
			}
		}

		private static string SerializeProperties(ChannelProperties channelProperties)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ChannelProperties));
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			// Mapping the empty prefix to the empty namespace stops XmlSerializer from adding the
			// xsi and xsd declarations, and OmitXmlDeclaration drops the XML header. The output is
			// therefore bare markup that can be stored as element text.
			namespaces.Add(string.Empty, string.Empty);
			XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true };
			using (StringWriter stringWriter = new StringWriter())
			{
				// The XmlWriter is disposed before stringWriter.ToString() is read, so its
				// buffered output has been flushed into the StringWriter.
				using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
				{
					serializer.Serialize(xmlWriter, channelProperties, namespaces);
				}
				return stringWriter.ToString();
			}
		}

		public Connector GetSourceConnector()
		{
			// Parses only when there is text and nothing is cached yet; an empty SourceConnector
			// string yields null.
			if (!string.IsNullOrEmpty(SourceConnector) && _sourceConnector == null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(Connector));
				XmlReader reader = XmlReader.Create(new StringReader(SourceConnector));
				_sourceConnector = serializer.Deserialize(reader) as Connector;
			}
			return _sourceConnector;
		}

		public List<Connector> GetDestinationConnectors()
		{
			// The list is created on the first call even when DestinationConnectors is empty, so
			// later calls return this same, possibly empty, instance.
			if (_destinationConnectors == null)
			{
				_destinationConnectors = new List<Connector>();
				if (!string.IsNullOrEmpty(DestinationConnectors))
				{
					// The text is deserialized as a List, and its Connectors are copied into the
					// cache; a null result or null Connectors leaves the list empty.
					XmlSerializer serializer = new XmlSerializer(typeof(List));
					XmlReader reader = XmlReader.Create(new StringReader(DestinationConnectors));
					List content = serializer.Deserialize(reader) as List;
					if (content != null && content.Connectors != null)
					{
						foreach (Connector connector in content.Connectors)
						{
							_destinationConnectors.Add(connector);
						}
					}
				}
			}
			return _destinationConnectors;
		}

		#endregion


		#region IXmlSerializable interface implementations

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// IsEmptyElement and the attributes must be read before ReadStartElement, because
				// that call moves the reader off the start tag.
				bool isEmptyElement = reader.IsEmptyElement;

				// The indexer returns null for a missing attribute, so the matching string
				// property becomes null.
				Id = reader[XML_ATTRIBUTE_ID];
				Name = reader[XML_ATTRIBUTE_NAME];
				Description = reader[XML_ATTRIBUTE_DESCRIPTION];
				IsEnabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ENABLED]);
				Version = reader[XML_ATTRIBUTE_VERSION];
				Revision = reader[XML_ATTRIBUTE_REVISION];
				LastModified = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED]);
				reader.ReadStartElement();

				// ReadStartElement MIGHT move you off of the element that started the reader.
				// If the element turns out to be empty, it will move to the next element, and
				// we don't need to read anything in this method anyway since the element has no
				// children.
				if (!isEmptyElement)
				{
					// MoveToContent skips whitespace and stops on each child start tag. At the
					// parent's end tag it returns EndElement, which ends the loop so that
					// ReadEndElement can consume the tag.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_PRE_PROCESSING_SCRIPT)
						{
							// ReadElementString returns the element's text and advances past it.
							// It throws if the element has child elements, so nested XML values
							// must arrive escaped as text, as WriteElementString in WriteXml
							// writes them.
							PreProcessingScript = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_POST_PROCESSING_SCRIPT)
						{
							PostProcessingScript = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_DEPLOY_SCRIPT)
						{
							DeployScript = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_SHUTDOWN_SCRIPT)
						{
							ShutdownScript = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_PROPERTIES)
						{
							Properties = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_SOURCE_CONNECTOR)
						{
							SourceConnector = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_DESTINATION_CONNECTORS)
						{
							DestinationConnectors = reader.ReadElementString();
						}
						else
						{
							// An unrecognised element is skipped together with its whole subtree,
							// so reading carries on with the next sibling.
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Writes only attributes and child elements; the caller writes the enclosing element, as
		/// XmlSerializer does for IXmlSerializable types.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
			writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
			writer.WriteAttributeString(XML_ATTRIBUTE_IS_ENABLED, IsEnabled.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
			writer.WriteAttributeString(XML_ATTRIBUTE_REVISION, Revision);
			// Uses DateUtil.StandardFormat, the format ReadXml parses with, so the value
			// round-trips.
			writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED, LastModified.ToString(DateUtil.StandardFormat));
			// Null or empty strings are left out. Reading such output leaves those properties as
			// they were on the target object, which is null on a new one.
			if (!string.IsNullOrEmpty(PreProcessingScript)) writer.WriteElementString(XML_ELEMENT_PRE_PROCESSING_SCRIPT, PreProcessingScript);
			if (!string.IsNullOrEmpty(PostProcessingScript)) writer.WriteElementString(XML_ELEMENT_POST_PROCESSING_SCRIPT, PostProcessingScript);
			if (!string.IsNullOrEmpty(DeployScript)) writer.WriteElementString(XML_ELEMENT_DEPLOY_SCRIPT, DeployScript);
			if (!string.IsNullOrEmpty(ShutdownScript)) writer.WriteElementString(XML_ELEMENT_SHUTDOWN_SCRIPT, ShutdownScript);
			if (!string.IsNullOrEmpty(Properties)) writer.WriteElementString(XML_ELEMENT_PROPERTIES, Properties);
			if (!string.IsNullOrEmpty(SourceConnector)) writer.WriteElementString(XML_ELEMENT_SOURCE_CONNECTOR, SourceConnector);
			if (!string.IsNullOrEmpty(DestinationConnectors)) writer.WriteElementString(XML_ELEMENT_DESTINATION_CONNECTORS, DestinationConnectors);
		}

		#endregion
	}
}
