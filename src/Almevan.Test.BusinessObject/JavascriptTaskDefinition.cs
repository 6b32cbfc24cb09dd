/*
 * Defines a task whose work is a JsScript, and converts it to executions and back.
 * CreateTaskExecution builds a JavascriptTaskExecution that carries copies of the script and
 * instantiated validations, and registers it in TaskExecutions. CreateNewFromExecution goes the
 * other way and builds a fresh definition from an execution. The copy constructor and ReadXml
 * share CopyProperties and differ only in whether the script is duplicated or taken over. WriteXml
 * appends the script as a JsScript child element after the base attributes and elements.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class JavascriptTaskDefinition : BaseTaskDefinition
    {
        #region properties
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";
        #endregion
        #region Constructors
        public JavascriptTaskDefinition()
        {}

        public JavascriptTaskDefinition( JavascriptTaskDefinition copy )
        {
            CopyProperties( copy, true );
        }
        #endregion

        #region Properties
        public override TestElementType Type { get; } = TestElementType.JavascriptTask;
        public JsScript JsScript { get; set; }
        #endregion

        public override BaseTaskDefinition Copy()
        {
            return new JavascriptTaskDefinition( this );
        }

        public override BaseTaskExecution CreateTaskExecution(string actionExecutionId)
        {
            // The execution receives a new JsScript built from this one rather than the same
            // object, while ValidationType and SpecificationId are passed over as values.
            var taskExecution = new JavascriptTaskExecution( actionExecutionId ) { ValidationType = ValidationType, SpecificationId = SpecificationId, JsScript = new JsScript( JsScript ) };

            if( ContainsValidation )
            {
                // Each validation is copied through its own CreateInstantiatedValidation, so
                // per-type rules apply; for example, CheckListValidation copies start as Skipped.
                taskExecution.Validations.AddRange(
                    Validations.Select( entry => entry.CreateInstantiatedValidation<Validation>() )
                );
            }

            // Each call adds one more entry, so two calls with the same action id register two
            // separate executions.
            TaskExecutions.Add( taskExecution ); // The task execution need to be added to the TaskExecutions
            return taskExecution;
        }

        public override BaseTaskDefinition CreateNewFromExecution( BaseTaskExecution taskExecution )
        {
            JavascriptTaskDefinition newTask = new JavascriptTaskDefinition();
            CopyTaskExecutionProperties( newTask, taskExecution );
            JavascriptTaskExecution javascriptTaskExecution = taskExecution as JavascriptTaskExecution;

            // When the execution is not a JavascriptTaskExecution, the new definition keeps a null
            // JsScript.
            if( javascriptTaskExecution != null )
            {
                newTask.JsScript = new JsScript( javascriptTaskExecution.JsScript );
            }

            return newTask;
        }

        public override List <ObjectPropertyMatchPatternArgs> GetMatchesArgs( string pattern, bool useRegex )
        {
            List<ObjectPropertyMatchPatternArgs> matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            if( JsScript != null )
            {
                matchesArgs.AddRange( GetMatchesArgsUtil.GetMatchesArgs( JsScript, pattern, useRegex ) );
            }

            return matchesArgs;
        }

        #region IXmlSerializable
        public override void ReadXml( XmlReader reader )
        {
            var copy = ScenarioSuiteReaderUtil.ReadTask <JavascriptTaskDefinition>( reader );
            // The flag is false because the freshly read instance is discarded, so its JsScript
            // object can be taken over instead of copied.
            CopyProperties( copy, false );
        }

        public override void WriteXml( XmlWriter writer )
        {
            WriteXmlAttributes( writer );
            WriteXmlElements( writer );
			XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_JS_SCRIPT, JsScript );
        }
        #endregion

        protected override JsScript CreateDefaultFakeExecution()
        {
            // Returns a script whose only statement calls callback with the string 'false'.
            return new JsScript() { Script = @"callback('false')" };
        }

        #region Private Methods
        private void CopyProperties( JavascriptTaskDefinition copy, bool copySubElements )
        {
            base.CopyProperties( copy, copySubElements );
            if( copy != null )
            {
                // When copySubElements is true, a new JsScript is built so the copy and the source
                // hold different objects; when it is false, the source's instance is shared.
                JsScript = copySubElements ? new JsScript( copy.JsScript ) : copy.JsScript;
            }
        }

        #endregion
    }
}
