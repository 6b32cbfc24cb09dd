/*
 * Models a validation that checks an HTTP response status against ExpectedStatusCode, which
 * defaults to OK. It has no text content, so content instantiation changes nothing and pattern
 * searches return an empty list. Copying and ReadXml both go through CopyProperties, and WriteXml
 * stores the code as one attribute between the base attributes and the base elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class HttpRequestResultValidation : Validation
    {
        #region Constructors

        public HttpRequestResultValidation()
        {}

        public HttpRequestResultValidation( HttpRequestResultValidation copy )
        {
            CopyProperties(copy);
        }
        

        #endregion

        #region Properties
		public override ValidationType Type => ValidationType.HttpRequestResult;

        /// <summary>
        /// The code is serialized by enum name through ToString; for example, 404 is written as
        /// NotFound.
        /// </summary>
        public System.Net.HttpStatusCode ExpectedStatusCode { get; set; } = System.Net.HttpStatusCode.OK;
        #endregion
        /// <summary>
        /// There is no string property here to pass through the delegate, so the body does nothing.
        /// </summary>
        public override void InstantiateContent( Func <string, string> instantiateContentFunc )
        {
        }

        public override T CreateInstantiatedValidation <T>()
        {
            // Unlike CheckListValidation, the instantiated copy keeps every value of the source,
            // status code included.
            return new HttpRequestResultValidation( this ) as T;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            // Returns a fresh empty list rather than null, so callers can enumerate or append
            // without a check.
            return new List<ObjectPropertyMatchPatternArgs>();
        }

        #region Public Methods

        /// <summary>
        /// Copy specified data object and return new instance copied of this
        /// </summary>
        /// <returns></returns>
        public override Validation Copy()
        {
            return new HttpRequestResultValidation(this);
        }

        #endregion
        #region Private Properties

        public const string XML_ATTRIBUTE_EXPECTED_STATUS_CODE = "ExpectedStatusCode";
        #endregion

        #region Xml Methods

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation <HttpRequestResultValidation>( reader );
            CopyProperties( copy );
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttribute( writer );
            writer.WriteAttributeString( XML_ATTRIBUTE_EXPECTED_STATUS_CODE, ExpectedStatusCode.ToString() );
            WriteXmlElement( writer );
        }
        #endregion
        #region Private Methods
        private void CopyProperties( HttpRequestResultValidation copy )
        {
            base.CopyProperties(copy);

            // A null source leaves ExpectedStatusCode at its current value, which is OK for a new
            // instance.
            if( copy is not null )
            {
                ExpectedStatusCode = copy.ExpectedStatusCode;
            }
        }

        #endregion
    }
}
