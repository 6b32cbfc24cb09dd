/*
 * Gives a message-builder step's variable, default value, mapping and regular-expression lists
 * typed access over a Data property bag. Every property goes straight to one EntryPropertyType key
 * on a single Data instance, which is created lazily when the constructor got none. Nothing is
 * cached here, so the bag is the only record of the step's settings.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class StepMessageBuilder
    {
        private Data _data;

        public StepMessageBuilder()
        { }

        /// <summary>
        /// Keeps a reference to the caller's bag, so writes through this wrapper change that same
        /// object.
        /// </summary>
        public StepMessageBuilder(Data data) { _data = data; }

        private Data Data
        {
            // Without this lazy creation the parameterless constructor would leave _data null and
            // every property access would throw.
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

        public string Variable
        {
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }

        public string DefaultValue
        {
            // Returns null when the stored value is not a string, because of the as cast.
            get { return Data.GetProperty(EntryPropertyType.DefaultValue) as string; }
            set { Data.SetProperty(EntryPropertyType.DefaultValue, value); }
        }

        public string Mapping 
        {
            get { return Data.GetProperty(EntryPropertyType.Mapping) as string; }
            set { Data.SetProperty(EntryPropertyType.Mapping, value); }
        }

        public List<List<string>> RegularExpressions
        {
            // Returns a newly built copy each time, so changing it in place has no effect until it
            // is assigned back. Null entries are left out, a non-list entry reads as an empty
            // list, and null parts are removed, so [["x", null], null] reads as [["x"]].
            get
            {
                List<List<string>> result = new List<List<string>>();
                List<object> list = Data.GetProperty(EntryPropertyType.RegularExpressions) as List<object>;

                if (list != null)
                {
                    foreach (object item in list)
                    {
                        if (item != null)
                        {
                            List<string> stringValues = new List<string>();
                            List<object> values = item as List<object>;

                            if (values != null)
                            {
                                foreach (object part in values)
                                {
                                    if (part != null)
                                    {
                                        stringValues.Add(part.ToString());
                                    }
                                }
                            }

                            result.Add(stringValues);
                        }
                    }
                }

                return result;
            }
            set
            {
                // Converts to nested List<object> so that the getter's as List<object> casts
                // succeed. A null value or null inner list makes the foreach throw.
                List<object> list = new List<object>();

                foreach (List<string> item in value)
                {
                    List<object> values = new List<object>();

                    foreach (string part in item)
                    {
                        values.Add(part);
                    }

                    list.Add(values);
                }

                Data.SetProperty(EntryPropertyType.RegularExpressions, list);
            }
        }
    }
}
