/*
 * Engine context that holds test data given at construction and a script engine handed over later
 * through WithEngine.
 */
namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class JsDebuggerJavascriptEngineContext : IJurassicJavascriptEngineContext
    {
        public JsDebuggerJavascriptEngineContext(string testData)
        {
            this.testData = testData;
        }

        private Jurassic.ScriptEngine Engine { get; set; }
        
        public void WithEngine(Jurassic.ScriptEngine engine)
        {
            this.Engine = engine;
        }

        public string testData { get; set; }
    }
}
