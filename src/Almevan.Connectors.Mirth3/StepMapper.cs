/*
 * Typed view of a mapper step's Data: string entries Variable, DefaultValue and Mapping, a list of
 * expression groups, and a scope stored as text. Each property reads and writes one Data instance,
 * either the one given to the constructor or one created on first use. Getters turn missing or
 * wrongly typed entries into null, empty lists or a default. Setters convert typed values back
 * into the List<object> shapes and text that Data holds.
 */
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Data specific to Mapper step type.
    /// </summary>
    public class StepMapper
    {
        private Data _data;

        public StepMapper()
        {

        }

        public StepMapper(Data data)
        {
            _data = data;
        }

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

        /// <summary>
        /// Variable property.
        /// </summary>
        public string Variable
        {
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }

        /// <summary>
        /// DefaultValue property.
        /// </summary>
        public string DefaultValue
        {
            get { return Data.GetProperty(EntryPropertyType.DefaultValue) as string; }
            set { Data.SetProperty(EntryPropertyType.DefaultValue, value); }
        }

        /// <summary>
        /// Mapping property.
        /// </summary>
        public string Mapping
        {
            get { return Data.GetProperty(EntryPropertyType.Mapping) as string;}
            set { Data.SetProperty(EntryPropertyType.Mapping, value);}
        }

        /// <summary>
        /// RegularExpressions property.
        /// </summary>
        public List<List<string>> RegularExpressions
        {
            get
            {
                // Built fresh on each get, so editing the result does not reach Data; assign the
                // whole property to store a change.
                List<List<string>> regularExpressions = new List<List<string>>();
                // Expects a List<object> whose items are themselves List<object>. A null outer
                // item is dropped. An item that is not a list becomes an empty inner list, and
                // null strings inside are removed, so one group holding "x" and null, followed by
                // a non-list item, reads as one group with "x" and one empty group.
                List<object> dataValues = Data.GetProperty(EntryPropertyType.RegularExpressions) as List<object>;
                if (dataValues != null)
                {
                    foreach (object value in dataValues)
                    {
                        if (value != null)
                        {
                            List<string> stringValues = new List<string>();
                            List<object> values = value as List<object>;
                            if (values != null)
                            {
                                foreach (object item in values)
                                {
                                    if (item != null)
                                    {
                                        stringValues.Add(item.ToString());
                                    }
                                }
                            }
                            regularExpressions.Add(stringValues);
                        }
                    }
                }
                return regularExpressions;
            }
            set
            {
                // Rebuilds the nested structure as List<object> of List<object>, the shape the
                // getter reads back. A null outer list or inner list throws in foreach.
                List<object> dataValues  = new List<object>();
                foreach (List<string> item in value)
                {
                    List<object> list = new List<object>();
                    foreach (string expression in item)
                    {
                        list.Add(expression);
                    }
                    dataValues.Add(list);
                }

                Data.SetProperty(EntryPropertyType.RegularExpressions, dataValues);
            }
        }

        /// <summary>
        /// IsGlobal property.
        /// </summary>
        public StepScopeType IsGlobal
        {
            // Parses the stored text with EnumUtil.TryParse in Description mode, passing
            // StepScopeType.ChannelMap as the default. The setter stores the text from
            // StepScopeTypeUtil.GetValue.
            get { return EnumUtil.TryParse<StepScopeType>(Data.GetProperty(EntryPropertyType.IsGlobal) as string, StepScopeType.ChannelMap, ParseEnumType.Description); }
            set { Data.SetProperty(EntryPropertyType.IsGlobal, StepScopeTypeUtil.GetValue(value)); }
        }
    }
}
