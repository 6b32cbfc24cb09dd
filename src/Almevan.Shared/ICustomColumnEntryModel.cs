/*
 * An entry holding custom column values as string key-value pairs, readable as the whole
 * dictionary or one key at a time.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
    public interface ICustomColumnEntryModel
    {
        Dictionary<string, string> CustomPropertyValues { get; }

        string GetCustomPropertyValue(string key);

        void SetCustomPropertyValue(string key, string value);
    }
}
