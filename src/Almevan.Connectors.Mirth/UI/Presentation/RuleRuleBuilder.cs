/*
 * Wraps a Data object and exposes its rule entries, keyed by EntryPropertyType, as typed
 * properties. Every property reads and writes through the same Data, which is either given to the
 * constructor or created on first access.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class RuleRuleBuilder
    {
        private Data _data;

        public RuleRuleBuilder()
        { }

        public RuleRuleBuilder(Data data) { _data = data; }

        /// <summary>
        /// Creating an empty Data on first use keeps every property usable after the parameterless
        /// constructor.
        /// </summary>
        private Data Data
        {
            get
            {
                if (_data == null)
                {
                    _data = new Data();
                }

                return _data;
            }
            set { _data = value; }
        }

        public string Name
        {
            get { return Data.GetProperty(EntryPropertyType.Name) as string; }
            set { Data.SetProperty(EntryPropertyType.Name, value); }
        }

        public List<string> Values
        {
            // Builds a new list on each call, so editing it leaves Data unchanged. Null items are
            // skipped and the rest are turned into strings; a stored value that is not a
            // List<object> reads as empty.
            get
            {
                List<string> result = new List<string>();
                List<object> list = Data.GetProperty(EntryPropertyType.Values) as List<object>;

                if (list != null)
                {
                    foreach (object item in list)
                    {
                        if (item != null)
                        {
                            result.Add(item.ToString());
                        }
                    }
                }

                return result;
            }
            set
            {
                // Stored as List<object>, the only type the getter accepts. A null value throws
                // once it is enumerated.
                List<object> list = new List<object>();

                foreach (string str in value)
                {
                    list.Add(str);
                }

                Data.SetProperty(EntryPropertyType.Values, list);
            }
        }

        public string Field
        {
            get { return Data.GetProperty(EntryPropertyType.Field) as string; }
            set { Data.SetProperty(EntryPropertyType.Field, value); }
        }

        public string OriginalField
        {
            get { return Data.GetProperty(EntryPropertyType.OriginalField) as string; }
            set { Data.SetProperty(EntryPropertyType.OriginalField, value); }
        }

        public ConditionType Equals
        {
            // ConditionType.Contains is passed to EnumUtil.TryParse as the fallback. The setter
            // stores the GetValue resource string, not the member name.
            get { return EnumUtil.TryParse(Data.GetProperty(EntryPropertyType.Equals) as string, ConditionType.Contains); }
            set { Data.SetProperty(EntryPropertyType.Equals, value.GetValue()); }
        }
    }
}
