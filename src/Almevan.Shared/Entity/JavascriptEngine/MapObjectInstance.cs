/*
 * Lets scripts read and write a .NET string-keyed dictionary through "get", "has" and "set"
 * functions.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.Entity.JavascriptEngine
{
    public class MapObjectInstance : ObjectInstance
    {
        private readonly IDictionary<string, object> _dictionary;

        public MapObjectInstance(ScriptEngine engine, IDictionary<string, object> dictionary) : base(engine)
        {
            // Only the reference is stored, so script writes through "set" change the caller's
            // dictionary object.
            this._dictionary = dictionary;
            this.PopulateFunctions();
        }

        [JSFunctionAttribute(Name = "get")]
        public object Get(string key)
        {
            // What a missing key returns depends on the GetValueOrDefault helper in use.
            return this._dictionary.GetValueOrDefault(key);
        }

        [JSFunctionAttribute(Name = "has")]
        public bool Has(string key)
        {
            return this._dictionary.ContainsKey(key);
        }

        [JSFunctionAttribute(Name = "set")]
        public void Set(string key, object value)
        {
            // The indexer assignment adds a new key or overwrites the value of an existing one.
            this._dictionary[key] = value;
        }
    }
}
