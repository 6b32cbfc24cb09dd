/*
 * Describes a JSON check made of a Path, an IsType, an OperationType and an ExpectedValue. Only
 * ExpectedValue is passed through content instantiation and searched by GetMatchesArgs, so Path
 * stays literal. The copy constructor, Copy and ReadXml share CopyProperties, which assigns all
 * four fields. WriteXml stores all four as attributes, with IsType and OperationType by name, and
 * puts them before the base elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class JsonPathValidation : Validation
    {
        #region Constructors

        public JsonPathValidation()
        {}

        public JsonPathValidation( JsonPathValidation copy )
        {
            CopyProperties(copy);
        }
        

        #endregion

        #region Properties
		public override ValidationType Type => ValidationType.Json;

        public string Path { get; set; }

        /// <summary>
        /// Is or Not
        /// </summary>
        public FilterIsType IsType { get; set; }

        /// <summary>
        /// = , &lt; , &gt;, &lt;=, &gt;=, Contain, Empty, RegEx
        /// </summary>
        public FilterOperationType OperationType { get; set; }

        public string ExpectedValue { get; set; }

        #endregion
        public override void InstantiateContent( Func <string, string> instantiateContentFunc )
        {
            // Path, IsType and OperationType are not passed through the delegate and stay as
            // written.
            ExpectedValue = instantiateContentFunc.Invoke( ExpectedValue );
        }

        /// <summary>
        /// The instantiated copy keeps every field of the source, with no status reset.
        /// </summary>
        public override T CreateInstantiatedValidation <T>()
        {
            return new JsonPathValidation( this ) as T;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            List<ObjectPropertyMatchPatternArgs> matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            if( !string.IsNullOrEmpty( ExpectedValue ) )
            {
                if( useRegex )
                {
                    // An invalid regular expression makes Regex.Matches throw ArgumentException.
                    System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches( ExpectedValue, pattern );
                    if( matches.Count > 0 )
                    {
                        // For example, pattern "a" on ExpectedValue "banana" yields one entry that
                        // holds three matches.
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ATTRIBUTE_EXPECTED_VALUE, matches ) );
                    }
                }
                else
                {
                    // Plain mode is an ordinal, case-sensitive substring test, so "Ban" does not
                    // match "banana".
                    if( ExpectedValue.Contains( pattern ) )
                    {
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ATTRIBUTE_EXPECTED_VALUE ) );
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
            return new JsonPathValidation(this);
        }

        #endregion
        #region Private Properties

        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_EXPECTED_VALUE = "ExpectedValue";
        #endregion

        #region Xml Methods

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation <JsonPathValidation>( reader );
            CopyProperties( copy );
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttribute( writer );
            writer.WriteAttributeString( XML_ATTRIBUTE_PATH, Path );
            // IsType and OperationType are written through ToString, so the attribute holds the
            // member name rather than a number.
            writer.WriteAttributeString( XML_ATTRIBUTE_IS_TYPE, IsType.ToString() );
            writer.WriteAttributeString( XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString() );
            writer.WriteAttributeString( XML_ATTRIBUTE_EXPECTED_VALUE, ExpectedValue );

            // The base elements follow all the attributes, since XmlWriter accepts no attributes
            // once an element's child content has started.
            WriteXmlElement( writer );


        }
        #endregion
        #region Private Methods
        private void CopyProperties( JsonPathValidation copy )
        {
            base.CopyProperties(copy);

            // A null source leaves all four fields unchanged; otherwise each is assigned directly
            // from the source.
            if( copy != null )
            {
                Path = copy.Path;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                ExpectedValue = copy.ExpectedValue;
            }
        }

        #endregion
    }
}
