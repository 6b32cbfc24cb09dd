using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Entity.JavascriptEngine;
using Jurassic;

namespace Almevan.Test.BusinessObject.Entity.JavascriptEngine
{
    public class FakeExecutionJavascriptEngineContext : IJurassicJavascriptEngineContext
    {
        private readonly BaseTaskExecution _taskExecution;
        private ScriptEngine Engine { get; set; }

        public FakeExecutionJavascriptEngineContext(BaseTaskExecution taskExecution)
        {
            _taskExecution = taskExecution;
        }

        public void WithEngine(ScriptEngine engine)
        {
            Engine = engine;
            // Only scripts run on this engine after this call can reach the parser under the
            // global name HL7.
            engine.SetGlobalValue("HL7", new HL7ParserObjectInstance(engine));
        }
    }
}
