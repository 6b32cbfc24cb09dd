/*
 * Read-only script object that exposes an HTTP response's body and status code as the "body" and
 * "statusCode" properties.
 */
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class HttpResponseObjectInstance : ObjectInstance
    {
        public HttpResponseObjectInstance(ScriptEngine engine) : base(engine)
        {
            this.PopulateFunctions();
        }

        /// <summary>
        /// Values are fixed at construction; the script properties have no setters.
        /// </summary>
        public HttpResponseObjectInstance(ScriptEngine engine, string body, int statusCode) : this(engine)
        {
            this.Body = body;
            this.StatusCode = statusCode;
        }

        [JSPropertyAttribute(Name = "body")]
        public string Body { get; }

        [JSPropertyAttribute(Name = "statusCode")]
        public int StatusCode { get; }
    }
}
