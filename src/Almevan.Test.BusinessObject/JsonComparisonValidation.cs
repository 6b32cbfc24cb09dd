/*
 * Compares a result against ExpectedJson using JsonComparisonOptions. Only ExpectedJson takes part
 * in content instantiation and pattern search. Copying and ReadXml pass through CopyProperties,
 * which also builds new Options. WriteXml writes ExpectedJson as CDATA inside its own element,
 * followed by Options, but only when ExpectedJson is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

// ReSharper disable once CheckNamespace
namespace Almevan.Test.BusinessObject
{
    public class JsonComparisonValidation : Validation
    {
        #region Constructors

        public JsonComparisonValidation() 
        {}

        public JsonComparisonValidation( JsonComparisonValidation copy )
        {
            CopyProperties( copy );
        }

        #endregion

        #region Properties

		public override ValidationType Type => ValidationType.JsonComparison;

		public string ExpectedJson { get; set; }

		public JsonComparisonOptions Options { get; set; }
		#endregion

        public override void InstantiateContent( Func <string, string> instantiateContentFunc )
        {
            // The expected JSON text is replaced by whatever the delegate returns; Options are
            // left as they are.
            ExpectedJson = instantiateContentFunc.Invoke( ExpectedJson );
        }

        public override T CreateInstantiatedValidation <T>()
        {
            return new JsonComparisonValidation( this ) as T;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            List<ObjectPropertyMatchPatternArgs> matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            if( !string.IsNullOrEmpty( ExpectedJson ) )
            {
                if( useRegex )
                {
                    // An invalid regular expression makes Regex.Matches throw ArgumentException.
                    // All matches share one entry; for example, pattern "id" on {"id":1,"pid":2}
                    // gives two matches in one entry.
                    MatchCollection matches = Regex.Matches( ExpectedJson, pattern );
                    if( matches.Count > 0 )
                    {
                        // The element name serves as the property label in the entry.
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ELEMENT_EXPECTED_JSON, matches ) );
                    }
                }
                else
                {
                    // Plain mode is an ordinal, case-sensitive substring test and records no match
                    // details.
                    if( ExpectedJson.Contains( pattern ) )
                    {
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ELEMENT_EXPECTED_JSON ) );
                    }
                }
            }

            return matchesArgs;
        }

        #region Public Methods

        /// <summary>
        /// Copy specified data object and return new instance copied of this
        /// </summary>
        /// <returns></returns>
        public override Validation Copy()
        {
            return new JsonComparisonValidation(this);
        }

        #endregion
        public const string XML_ELEMENT_EXPECTED_JSON   = "ExpectedJson";
        public const string XML_ELEMENT_OPTIONS         = "Options";

        #region Xml Methods

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation<JsonComparisonValidation>(reader);
            CopyProperties(copy);
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttribute( writer );
            // When ExpectedJson is null or empty, neither element is written, so Options are left
            // out of the output too.
            if( !string.IsNullOrEmpty( ExpectedJson ) )
            {
                writer.WriteStartElement( XML_ELEMENT_EXPECTED_JSON );
                // CDATA keeps the quotes, angle brackets and ampersands of the JSON without
                // escaping, but text containing "]]>" makes WriteCData throw ArgumentException.
                writer.WriteCData( ExpectedJson );
                writer.WriteEndElement();
				XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_OPTIONS, Options );
            }

            WriteXmlElement( writer );
        }
        #endregion
        #region Private Methods
        private void CopyProperties( JsonComparisonValidation copy )
        {
            base.CopyProperties(copy);
            if( copy != null )
            {
                ExpectedJson = copy.ExpectedJson;
                // Options are always replaced by a new JsonComparisonOptions built from the
                // source's, even when copy.Options is null.
                Options = new JsonComparisonOptions( copy.Options );
            }
        }

        #endregion
    }
}
