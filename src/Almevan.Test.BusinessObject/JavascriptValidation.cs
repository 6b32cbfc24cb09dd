/*
 * Validates through a list of JsScript rules. InstantiateContent rewrites each rule's Script in
 * place, GetMatchesArgs gathers matches from every rule, and copies get a new JsScript object per
 * rule. ReadXml parses a full instance and appends its rules to this one. WriteXml writes one
 * ValidationRule element per rule before the base elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

// ReSharper disable once CheckNamespace
namespace Almevan.Test.BusinessObject
{
    public class JavascriptValidation : Validation
    {
        #region Constructors

        public JavascriptValidation() 
        {}

        public JavascriptValidation( JavascriptValidation copy )
        {
            CopyProperties( copy );
        }

        #endregion

        #region Properties

		public override ValidationType Type => ValidationType.Javascript;

        private List <JsScript> _validationRules;
        public List <JsScript> ValidationRules
        {
            // The list is created on first read, so the getter never returns null and callers can
            // add to it directly; there is no setter to replace it.
            get { return _validationRules ?? ( _validationRules = new List<JsScript>() ); }
        }

        #endregion

        public override void InstantiateContent( Func <string, string> instantiateContentFunc )
        {
            // Scripts are changed in place on the objects this list holds;
            // CreateInstantiatedValidation gives each copy its own JsScript objects to change.
            foreach( var jsScript in ValidationRules )
            {
                jsScript.Script = instantiateContentFunc.Invoke( jsScript.Script );
            }
        }

        public override T CreateInstantiatedValidation <T>()
        {
            return new JavascriptValidation( this ) as T;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            var matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            foreach( var jsScript in ValidationRules )
            {
                // Each rule contributes its own entries, so a pattern found in two rules yields
                // entries from both.
                matchesArgs.AddRange( GetMatchesArgsUtil.GetMatchesArgs( jsScript, pattern, useRegex ) );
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
            return new JavascriptValidation( this );
        }
        #endregion

        private void CopyProperties( JavascriptValidation copy )
        {
            base.CopyProperties( copy );
            if( copy != null )
            {
                // Rules are appended after any already in the list, not substituted for them, and
                // each one is a new JsScript built from the source's rule.
                ValidationRules.AddRange( copy.ValidationRules.Select( x => new JsScript( x ) ) );
            }
        }

        public const string XML_ELEMENT_VALIDATION_RULE = "ValidationRule";

        #region Xml Methods

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation <JavascriptValidation>( reader );
            CopyProperties( copy );
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttribute( writer );
			XmlUtil.WriteXmlSerializableEnumerable( writer, XML_ELEMENT_VALIDATION_RULE, ValidationRules );
            WriteXmlElement( writer );
        }

        #endregion
    }
}
