/*
 * Exposes HL7 helpers as functions on a Jurassic script object so JavaScript can call them. Parse
 * turns raw text into messages and wraps each for the same engine. The split functions and the
 * populated/null tests work on plain field strings, and both split functions share one splitting
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class HL7ParserObjectInstance : ObjectInstance
    {
        public HL7ParserObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Registers the methods marked JSFunction so scripts can call them by their JavaScript
            // names.
            PopulateFunctions();
        }


        [JSFunction(Name = "parse")]
        public ArrayInstance Parse(string content)
        {
            List<Message.Message> messages = Message.Message.CreateMessagesFromString(content);
            MessageObjectInstance[] messageInstances = messages.Select(x => new MessageObjectInstance(Engine, x)).ToArray();
            return Engine.Array.New(messageInstances);
        }


        [JSFunction(Name = "splitField")]
        public ArrayInstance SplitField(string fieldValue, string componentDelimiter = "^")
        {
            // The delimiter defaults to "^". For example, "a^b" gives ["a","b"].
            string[] components = SplitValue(fieldValue, componentDelimiter);
            return Engine.Array.New(components);
        }


        [JSFunction(Name = "splitComponent")]
        public ArrayInstance SplitComponent(string componentValue, string subComponentDelimiter = "&")
        {
            string[] subComponents = SplitValue(componentValue, subComponentDelimiter);
            return Engine.Array.New(subComponents);
        }


        [JSFunction(Name = "isNull")]
        public bool IsNull(object element)
        {
            // True only when the text is two double-quote characters, the HL7 explicit null.
            // JavaScript null returns false.
            return !(element is Null) && element?.ToString() == "\"\"";
        }


        [JSFunction(Name = "isNotPopulated")]
        public bool IsNotPopulated(object element)
        {
            // JavaScript null and undefined count as not populated. Any other value is judged by
            // its empty text.
            if (element is Null || element is Undefined)
            {
                return true;
            }
            return string.IsNullOrEmpty(element?.ToString());
        }


        [JSFunction(Name = "isPopulated")]
        public bool IsPopulated(object element)
        {
            if (element is Null || element is Undefined)
            {
                return false;
            }
            return !string.IsNullOrEmpty(element?.ToString());
        }


        #region Helper Functions 


        private static string[] SplitValue(string value, string delimiter)
        {
            // Null or empty input gives an empty array rather than [""]. StringSplitOptions.None
            // keeps empty pieces, so "a^^b" gives ["a","","b"].
            return string.IsNullOrEmpty(value) ? new string[0] : value.Split(new[] { delimiter }, StringSplitOptions.None);
        }
        #endregion
    }
}
