using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class StepMapper
    {
        private Data _data;

        public StepMapper()
        { }

        public StepMapper(Data data) { _data = data; }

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

        public string Variable
        {
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }

        public string DefaultValue
        {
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
                            List<string> tmp = new List<string>();
                            List<object> tmp2 = item as List<object>;

                            if (tmp2 != null)
                            {
                                foreach (object item2 in tmp2)
                                {
                                    if (item2 != null)
                                    {
                                        tmp.Add(item2.ToString());
                                    }
                                }
                            }

                            result.Add(tmp);
                        }
                    }
                }

                return result;
            }
            set
            {
                List<object> list = new List<object>();

                foreach (List<string> item in value)
                {
                    List<object> tmp = new List<object>();

                    foreach (string item2 in item)
                    {
                        tmp.Add(item2);
                    }

                    list.Add(tmp);
                }

                Data.SetProperty(EntryPropertyType.RegularExpressions, list);
            }
        }

        public StepScopeType IsGlobal
        {
            get { return EnumUtil.TryParse(Data.GetProperty(EntryPropertyType.IsGlobal) as string, StepScopeType.ChannelMap); }
            set { Data.SetProperty(EntryPropertyType.IsGlobal, value.GetValue()); }
        }
    }
}
