/*
 * Base type for validation rules attached to test elements: subclasses supply the type, content
 * instantiation, copying and XML reading and writing, while the base holds the enabled flag and
 * the nullable outcome. It also offers helpers that write these shared attributes and copy these
 * two fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;

namespace Almevan.Test.BusinessObject
{
    public abstract class Validation : IXmlSerializable
    {
        #region "Constants"

        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
		public const string XML_ATTRIBUTE_SUCCEEDED = "Succeeded";

		#endregion

		#region "Properties"

		public abstract ValidationType Type { get; }
        
        public bool Enabled { get; set; }
        /// <summary>
        /// Null means no outcome is recorded; ClearExecutionInformation resets to that state and
        /// the attribute is then left out of the XML.
        /// </summary>
        public bool? Succeeded { get; set; }

		#endregion

		#region "Public Methods"

		public abstract void InstantiateContent(Func<string, string> instantiateContentFunc);

        public abstract T CreateInstantiatedValidation<T>() where T : Validation;

        public abstract List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(String pattern, bool useRegex);

        public abstract Validation Copy();

        public virtual void ClearExecutionInformation()
        {
            this.Succeeded = null;
        }

		#endregion

		#region "Xml Serialization"

		public XmlSchema GetSchema()
		{
			return null;
		}

		protected void WriteXmlAttribute(XmlWriter writer)
		{
			// Called inside a subclass's WriteXml before it writes any child content, since
			// attributes cannot follow element content.
			writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, this.Type.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, this.Enabled.ToString());
            if (this.Succeeded.HasValue)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SUCCEEDED, this.Succeeded.Value.ToString());
            }
		}

		protected void WriteXmlElement(XmlWriter writer)
		{ }

		public abstract void ReadXml(XmlReader reader);

		public abstract void WriteXml(XmlWriter writer);

        /// <summary>
        /// Copies only the base fields, so each subclass copies its own settings as well; a null
        /// source changes nothing.
        /// </summary>
        protected void CopyProperties(Validation copy)
        {
            if (copy != null)
            {
                this.Enabled = copy.Enabled;
                this.Succeeded = copy.Succeeded;
            }
        }

        #endregion
    }
}
