/*
 * Holds a validation that compares against an expected message, given either as literal text or as
 * a source selection, with optional filter and identification settings. The copy constructor,
 * Copy, CreateInstantiatedValidation and ReadXml all go through CopyProperties. ReadXml first
 * parses a separate instance from the reader and then copies its values in. WriteXml writes the
 * base attributes, then the literal message only when no source is set, then the three
 * serializable sub-objects, and finally the base elements. GetMatchesArgs and InstantiateContent
 * look only at ExpectedMessage.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
	public class MessageComparisonValidation : Validation
	{
		#region Constants

		/// <summary>
		/// Element names used by WriteXml. The expected message name also labels the matched
		/// property in GetMatchesArgs.
		/// </summary>
		public const string XML_ELEMENT_EXPECTED_MESSAGE_SOURCE = "ExpectedMessageSource";
		public const string XML_ELEMENT_EXPECTED_MESSAGE = "ExpectedMessage";
		public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER = "HL7MessageComparisonFilter";
		public const string XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION = "HL7MessageComparisonIdentification";

		#endregion

		#region Constructors

		public MessageComparisonValidation()
		{
        }

		public MessageComparisonValidation( string expectedMessage )
		{
			this.ExpectedMessage = expectedMessage;
		}

		public MessageComparisonValidation( MessageComparisonValidation copy )
		{
			this.CopyProperties( copy );
		}

		#endregion

		#region Properties

		public override ValidationType Type { get { return ValidationType.MessageComparison; } }

		/// <summary>
		/// When this is non-null, WriteXml leaves out the literal ExpectedMessage element and
		/// writes only this selection.
		/// </summary>
		public LogReferenceSelection ExpectedMessageSource { get; set; }

		public string ExpectedMessage { get; set; }

		public HL7MessageComparisonFilter HL7MessageComparisonFilter { get; set; }
		public HL7MessageComparisonIdentification HL7MessageComparisonIdentification { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Only the literal message text is rewritten; the source, filter and identification
		/// objects are left as they are.
		/// </summary>
		public override void InstantiateContent( Func<string, string> instantiateContentFunc )
		{
			this.ExpectedMessage = instantiateContentFunc( this.ExpectedMessage );
		}

		/// <summary>
		/// Returns a new copy cast with 'as', so a T that this class cannot be cast to yields null
		/// rather than an exception.
		/// </summary>
		public override T CreateInstantiatedValidation<T>()
		{
            return new MessageComparisonValidation( this ) as T;
		}

		public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
		{
			List<ObjectPropertyMatchPatternArgs> matches = new List<ObjectPropertyMatchPatternArgs>();

			// A null or empty message yields an empty list without trying the pattern.
			if ( string.IsNullOrEmpty(
				this.ExpectedMessage ) == false )
			
			{
				if ( useRegex == true )
				{
					// The pattern is treated as a regular expression with default options. Every
					// hit goes into a single entry for the property.
					MatchCollection matchesArgs = Regex.Matches(
						this.ExpectedMessage,
						pattern );

					if ( matchesArgs.Count > 0 )
					{
						matches.Add(
							new ObjectPropertyMatchPatternArgs(
								this,
								XML_ELEMENT_EXPECTED_MESSAGE,
								matchesArgs ) );
					}
				}
				else
				{
					// Plain case-sensitive substring test that adds at most one entry; pattern
					// "PID" found anywhere in the message gives exactly one entry.
					if ( this.ExpectedMessage.Contains(
						pattern ) == true )
					{
						matches.Add(
							new ObjectPropertyMatchPatternArgs(
								this,
								XML_ELEMENT_EXPECTED_MESSAGE ) );
					}
				}
			}

			return matches;
		}

		public override Validation Copy()
		{
			return new MessageComparisonValidation(
				this );
		}

		public override void ReadXml( System.Xml.XmlReader reader )
		{
			MessageComparisonValidation copy = ScenarioSuiteReaderUtil.ReadValidation<MessageComparisonValidation>(
				reader );

			this.CopyProperties( copy );
		}

		public override void WriteXml( System.Xml.XmlWriter writer )
		{
			this.WriteXmlAttribute( writer );

			// A message that also has a source is not written as text, so that text does not
			// survive a write and read.
			if ( ( string.IsNullOrEmpty( this.ExpectedMessage ) == false ) &&
			     ( this.ExpectedMessageSource == null ) )
			{
				writer.WriteElementString(
					XML_ELEMENT_EXPECTED_MESSAGE,
					XmlUtil.SanitizeXmlString( this.ExpectedMessage ) );
			}

			XmlUtil.WriteXmlSerializable<LogReferenceSelection>(
				writer,
				XML_ELEMENT_EXPECTED_MESSAGE_SOURCE,
				this.ExpectedMessageSource );

			XmlUtil.WriteXmlSerializable<HL7MessageComparisonFilter>(
				writer,
				XML_ELEMENT_HL7_MESSAGE_COMPARISON_FILTER,
				this.HL7MessageComparisonFilter );

			XmlUtil.WriteXmlSerializable<HL7MessageComparisonIdentification>(
				writer,
				XML_ELEMENT_HL7_MESSAGE_COMPARISON_IDENTIFICATION,
				this.HL7MessageComparisonIdentification );

			this.WriteXmlElement(
				writer );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Sub-objects are deep-copied through their own copy constructors, while the message
		/// string is assigned directly. A null sub-object on the copy leaves this instance's
		/// current value untouched instead of clearing it.
		/// </summary>
		private void CopyProperties( MessageComparisonValidation copy )
		{
			base.CopyProperties(
				copy );

			if ( copy != null )
			{
				if ( copy.ExpectedMessageSource != null )
				{
					this.ExpectedMessageSource = new LogReferenceSelection(
						copy.ExpectedMessageSource );
				}
				
				this.ExpectedMessage = copy.ExpectedMessage;

				if ( copy.HL7MessageComparisonFilter != null )
				{
					this.HL7MessageComparisonFilter = new HL7MessageComparisonFilter(
						copy.HL7MessageComparisonFilter );
				}

				if ( copy.HL7MessageComparisonIdentification != null )
				{
					this.HL7MessageComparisonIdentification = new HL7MessageComparisonIdentification(
						copy.HL7MessageComparisonIdentification );
				}
			}
		}

		#endregion
	}
}
