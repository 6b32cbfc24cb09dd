/*
 * Declares how a context object is handed the Jurassic ScriptEngine instance it works with.
 */
using Jurassic;

namespace Almevan.Shared.Entity.JavascriptEngine
{
  public interface IJurassicJavascriptEngineContext
  {
    void WithEngine(ScriptEngine engine);
  }
}
