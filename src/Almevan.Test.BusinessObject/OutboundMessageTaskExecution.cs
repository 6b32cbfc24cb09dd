/*
 * Describes a task that sends an outbound message, with settings for connection choice, attempt
 * count, response waiting, format, configuration and segment delimiter on top of the base task
 * execution. Both copying and reading go through CopyProperties, which copies the base state first
 * and then the eight own settings one by one. The copy constructor asks the base to copy
 * sub-elements, while ReadXml does not. WriteXml writes the base attributes, then each setting as
 * an attribute, then the message as a sanitized element, and finally the base elements.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
	public class OutboundMessageTaskExecution : BaseTaskExecution
	{
		#region Constants

		public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
		public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
		public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";
		public const string XML_ATTRIBUTE_WAIT_FOR_RESPONSE = "WaitForResponse";
		public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
		public const string XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID = "ConfigurationSpecificationId";
		public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";
		public const string XML_ELEMENT_OUTBOUND_MESSAGE = "OutboundMessage";

		#endregion

		#region Constructors

		public OutboundMessageTaskExecution()
		{
		}

		/// <summary>
		/// The parent id is handed to the base constructor; the own settings keep their type
		/// defaults (false, null, 0).
		/// </summary>
		public OutboundMessageTaskExecution( string parentId ) : base( parentId )
		{
		}

		public OutboundMessageTaskExecution( OutboundMessageTaskExecution copy )
		{
			this.CopyProperties(
				copy,
				true );
		}

		#endregion

		#region Properties

		public override TestElementType Type { get { return TestElementType.OutboundHL7Task; } }

		public bool UseDefaultConnection { get; set; }
		public string NetworkConnectionId { get; set; }
		public int ConnectionAttempts { get; set; }
		public bool WaitForResponse { get; set; }
		public bool UseXmlFormat { get; set; }
		public string ConfigurationSpecificationId { get; set; }
		public string OutboundMessage { get; set; }
		public EndOfLineDelimiterType SegmentDelimiter { get; set; }

		#endregion

		#region Public Methods

		public override BaseTaskExecution Copy()
		{
			return new OutboundMessageTaskExecution(
				this );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// copySubElements is only passed on to the base. The eight own properties are copied
		/// whatever its value, as long as copy is non-null.
		/// </summary>
		private void CopyProperties( OutboundMessageTaskExecution copy, bool copySubElements )
		{
			base.CopyProperties(
				copy,
				copySubElements );

			if ( copy != null )
			{
				this.UseDefaultConnection = copy.UseDefaultConnection;
				this.NetworkConnectionId = copy.NetworkConnectionId;
				this.ConnectionAttempts = copy.ConnectionAttempts;
				this.WaitForResponse = copy.WaitForResponse;
				this.UseXmlFormat = copy.UseXmlFormat;
				this.ConfigurationSpecificationId = copy.ConfigurationSpecificationId;
				this.OutboundMessage = copy.OutboundMessage;
				this.SegmentDelimiter = copy.SegmentDelimiter;
			}
		}

		public override void ReadXml( System.Xml.XmlReader reader )
		{
			// Parses a separate instance and copies it in with copySubElements false; what that
			// leaves out is decided by the base CopyProperties.
			OutboundMessageTaskExecution copy = ScenarioSuiteReaderUtil.ReadTaskExecution<OutboundMessageTaskExecution>(
				reader );

			this.CopyProperties(
				copy,
				false );
		}

		public override void WriteXml( System.Xml.XmlWriter writer )
		{
			this.WriteXmlAttributes(
				writer );

			// The bool and enum attributes come from ToString, so they read "True"/"False" and the
			// enum member name.
			writer.WriteAttributeString(
				XML_ATTRIBUTE_USE_DEFAULT_CONNECTION,
				this.UseDefaultConnection.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_NETWORK_CONNECTION_ID,
				this.NetworkConnectionId );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_CONNECTION_ATTEMPTS,
				this.ConnectionAttempts.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_WAIT_FOR_RESPONSE,
				this.WaitForResponse.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_USE_XML_FORMAT,
				this.UseXmlFormat.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID,
				this.ConfigurationSpecificationId );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_SEGMENT_DELIMITER,
				this.SegmentDelimiter.ToString() );

			// This element is written on every call, even when the message is empty, and its text
			// passes through SanitizeXmlString first.
			writer.WriteElementString(
				XML_ELEMENT_OUTBOUND_MESSAGE,
				XmlUtil.SanitizeXmlString( this.OutboundMessage ) );

			this.WriteXmlElements(
				writer );
		}

		#endregion
	}
}
