/*
 * Represents a message conformance validation with no settings of its own: all of its state lives
 * in the base Validation and moves through base.CopyProperties. Copy, instantiation and ReadXml
 * build a new or temporary instance and copy the base state across. WriteXml emits only the base
 * attributes and elements.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
	public class MessageConformanceValidation : Validation
	{
		#region Constructors

		public MessageConformanceValidation()
		{
        }

		public MessageConformanceValidation( MessageConformanceValidation copy )
		{
			this.CopyProperties( copy );
		}

		#endregion

		#region Properties

		public override ValidationType Type { get { return ValidationType.MessageConformance; } }

		#endregion

		#region Public Methods

		/// <summary>
		/// There is no text content to instantiate, so the function is never called.
		/// </summary>
		public override void InstantiateContent( Func<string, string> instantiateContentFunc )
		{
		}

		public override T CreateInstantiatedValidation<T>()
		{
            return new MessageConformanceValidation( this ) as T;
		}

		/// <summary>
		/// Always returns an empty list, so pattern searches never report this validation.
		/// </summary>
		public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
		{
			List<ObjectPropertyMatchPatternArgs> matches = new List<ObjectPropertyMatchPatternArgs>();

			return matches;
		}

		public override Validation Copy()
		{
			return new MessageConformanceValidation(
				this );
		}

		public override void ReadXml( System.Xml.XmlReader reader )
		{
			MessageConformanceValidation copy = ScenarioSuiteReaderUtil.ReadValidation<MessageConformanceValidation>(
				reader );

			this.CopyProperties( copy );
		}

		public override void WriteXml( System.Xml.XmlWriter writer )
		{
			this.WriteXmlAttribute( writer );

			this.WriteXmlElement(
				writer );
		}

		#endregion

		#region Private Methods

		private void CopyProperties( MessageConformanceValidation copy )
		{
			base.CopyProperties(
				copy );
		}

		#endregion
	}
}
