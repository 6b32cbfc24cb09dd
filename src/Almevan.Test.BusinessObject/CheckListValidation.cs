/*
 * Models a checklist validation: a Validation text that content instantiation can rewrite, an
 * execution Status and Result, and an optional attached ScenarioSuiteDocument. The copy
 * constructor, Copy and ReadXml all go through CopyProperties, which copies the scalar fields and
 * builds a new Document from the source's. WriteXml emits the base attributes, then the three own
 * attributes, then the base elements, and finally a Document child element.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

// ReSharper disable once CheckNamespace
namespace Almevan.Test.BusinessObject
{
    public class CheckListValidation : Validation
    {
        #region Constructors

        public CheckListValidation()
        {}

        public CheckListValidation( CheckListValidation copy )
        {
            CopyProperties( copy );
        }

        #endregion

        #region Properties

		public override ValidationType Type => ValidationType.CheckList;

        public string Validation { get; set; }

        public ScenarioSuiteDocument Document { get; set; }

        public ExecutionStatus Status { get; set; }

        public string Result { get; set; }

        public override void InstantiateContent( Func <string, string> instantiateContentFunc )
        {
            // The delegate's return value replaces Validation outright; Status, Result and
            // Document are not passed through it.
            Validation = instantiateContentFunc.Invoke( Validation );
        }

        public override T CreateInstantiatedValidation <T>()
        {
            // Whatever Status the source holds, each instantiated copy starts as Skipped until
            // something sets another status. The `as` cast yields null if T is not a type that
            // CheckListValidation converts to.
            return new CheckListValidation( this ) { Status = ExecutionStatus.Skipped } as T;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            List<ObjectPropertyMatchPatternArgs> matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            if( !string.IsNullOrEmpty( Validation ) )
            {
                if( useRegex )
                {
                    // Only Validation is searched, and an invalid regular expression makes
                    // Regex.Matches throw ArgumentException. All matches go into one entry; for
                    // example, pattern "\d+" on "step 1 and 2" gives one entry holding two
                    // matches.
                    MatchCollection matches = Regex.Matches( Validation, pattern );
                    if( matches.Count > 0 )
                    {
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ATTRIBUTE_VALIDATION, matches ) );
                    }
                }
                else
                {
                    // Plain mode is an ordinal, case-sensitive substring test and records the
                    // property name without match details.
                    if( Validation.Contains( pattern ) )
                    {
                        matchesArgs.Add( new ObjectPropertyMatchPatternArgs( this, XML_ATTRIBUTE_VALIDATION ) );
                    }
                }
            }

            return matchesArgs;
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Copy specified data object and return new instance copied of this
        /// </summary>
        /// <returns></returns>
        public override Validation Copy()
        {
            return new CheckListValidation( this );
        }

        #endregion
        
        #region Private Methods

        private void CopyProperties( CheckListValidation copy )
        {
            base.CopyProperties( copy );
            if( copy != null )
            {
                Validation = copy.Validation;
                Status = copy.Status;
                Result = copy.Result;

                // A source without a Document leaves this instance's Document as it was; otherwise
                // a new ScenarioSuiteDocument is built, so the two validations hold different
                // Document objects.
                if( copy.Document != null )
                {
                    Document = new ScenarioSuiteDocument( copy.Document );
                }
            }
        }

        public const string XML_ATTRIBUTE_VALIDATION = "Validation";
        public const string XML_ATTRIBUTE_STATUS    = "Status";
        public const string XML_ATTRIBUTE_RESULT    = "Result";
		public const string XML_ELEMENT_DOCUMENT = "Document";

        #endregion

        #region Xml Methods

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation<CheckListValidation>( reader );
            // ReadXml has to fill this existing object, so the values read into the temporary
            // instance are copied over.
            CopyProperties( copy );
        }

        public override void WriteXml( XmlWriter writer )
        {
            // The own attributes come before WriteXmlElement and the Document element, since
            // XmlWriter accepts attributes only before an element's child content.
            WriteXmlAttribute( writer );
            writer.WriteAttributeString( XML_ATTRIBUTE_VALIDATION, Validation );
            writer.WriteAttributeString( XML_ATTRIBUTE_STATUS, Status.ToString() );
            writer.WriteAttributeString( XML_ATTRIBUTE_RESULT, Result );
            WriteXmlElement( writer );
			XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_DOCUMENT, Document );
        }

        #endregion
    }
}
