/*
 * Extension helpers over Json.NET tokens. One finds the token that starts on a given line of the
 * parsed text; the other reads a token's first child as an invariant-culture string.
 */
namespace Almevan.Shared.Json.Utils
{
    using Newtonsoft.Json.Linq;
    using System.Globalization;
    using System.Linq;

    public static class JsonUtil
    {
        public static JToken GetTokenFromLine(this JToken source, int line)
        {
            var current = (JToken)source;
            while (current != null)
            {
                // Every JToken implements IJsonLineInfo, so this cast succeeds. LineNumber is 0
                // when the token was loaded without line information.
                var info = (Newtonsoft.Json.IJsonLineInfo) current;
                if (info != null && info.LineNumber == line)
                {
                    return current;
                }

                // The walk is depth-first, but it only steps into a token whose first child is a
                // container, so a first child that is a plain value is never visited.
                if (current.HasValues && (current.First is JContainer))
                {
                    current = current.First;
                }
                else if (current.Next != null)
                {
                    current = current.Next;
                }
                else
                {
                    // With no child to enter and no next sibling, the walk climbs to the nearest
                    // ancestor other than source that has a next sibling. If there is none,
                    // current becomes null and the loop ends.
                    current = current.Ancestors().FirstOrDefault(x => x != source && x.Next != null)?.Next;
                }
            }

            return null;
        }

        public static string GetFirstValueOrDefault(this JToken source, string defaultValue = null)
        {
            // For example, the property "a": 1.5 gives "1.5" in any culture. A JValue source has
            // no children, so it yields defaultValue.
            if (source.HasValues && source.First is JValue jValue)
            {
                return jValue.ToString(CultureInfo.InvariantCulture);
            }

            return defaultValue;
        }
    }
}
