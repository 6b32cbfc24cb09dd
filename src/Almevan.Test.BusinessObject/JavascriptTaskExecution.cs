/*
 * Holds one run of a JavaScript task: the base execution state plus the JsScript it runs. Copying
 * builds a new script through CopyProperties. ReadXml instead takes over the script of the
 * instance parsed by ScenarioSuiteReaderUtil. WriteXml writes the script as a JsScript child
 * element after the base attributes and elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class JavascriptTaskExecution : BaseTaskExecution
    {
        #region Constructors

        public JavascriptTaskExecution()
        {}
        /// <summary>
        /// The owning action execution's id goes to the base constructor, which is how
        /// JavascriptTaskDefinition.CreateTaskExecution creates instances.
        /// </summary>
        public JavascriptTaskExecution( string parentId )
            : base( parentId )
        {}

        public JavascriptTaskExecution( JavascriptTaskExecution copy )
        {
            CopyProperties( copy, true );
        }
        #endregion

        #region Properties
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";
        public override TestElementType Type { get; } = TestElementType.JavascriptTask;
        public JsScript JsScript { get; set; }

        #endregion

        public override BaseTaskExecution Copy()
        {
            return new JavascriptTaskExecution( this );
        }

        #region IXmlSerializable

        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadTaskExecution <JavascriptTaskExecution>( reader );
            // The parsed instance is thrown away afterwards, so sharing its JsScript needs no
            // copy.
            CopyProperties( copy, false );
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttributes( writer );
            WriteXmlElements( writer );
			XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_JS_SCRIPT, JsScript );
        }
        #endregion

        #region Private Methods

        private void CopyProperties( JavascriptTaskExecution copy, bool copySubElements )
        {
            base.CopyProperties( copy, copySubElements );
            if( copy != null )
            {
                JsScript = copySubElements ? new JsScript( copy.JsScript ) : copy.JsScript;
            }
        }

        #endregion
    }
}
