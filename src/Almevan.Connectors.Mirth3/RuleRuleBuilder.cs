/*
 * Typed view of a rule-builder rule's Data: string entries Name, Field and OriginalField, a list
 * of values, and a condition stored as text. Each property reads from and writes to one Data
 * instance, either the one given to the constructor or one created on first use, so changes land
 * in that shared Data. Getters do not throw on a missing or wrongly typed entry; they give null,
 * an empty list or a default instead.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Data specific to the RuleBuilder rule type.
    /// </summary>
    public class RuleRuleBuilder
    {
        private Data _data;

        public RuleRuleBuilder()
        {

        }

        public RuleRuleBuilder(Data data)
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
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return Data.GetProperty(EntryPropertyType.Name) as string; }
            set { Data.SetProperty(EntryPropertyType.Name, value); }
        }

        /// <summary>
        /// Values property.
        /// </summary>
        public List<string> Values
        {
            get
            {
                // Built fresh on each get, so adding to the result leaves Data unchanged; assign
                // Values to store a change.
                List<string> values = new List<string>();
                // An entry that is not a List<object> reads as empty. Null items are dropped and
                // the rest are turned into strings, so a stored list of "a", null and 5 reads back
                // as "a" and "5".
                List<object> dataValues = Data.GetProperty(EntryPropertyType.Values) as List<object>;
                if (dataValues != null)
                {
                    foreach (object value in dataValues)
                    {
                        if (value != null)
                        {
                            values.Add(value.ToString());
                        }
                    }
                }
                
                return values;
            }
            set
            {
                // Copies the strings into a List<object>, the shape the getter reads back.
                // Assigning null throws in the foreach.
                List<object> dataValues = new List<object>();
                foreach (string item in value)
                {
                    dataValues.Add(item);
                }
                Data.SetProperty(EntryPropertyType.Values, dataValues);
            }
        }

        /// <summary>
        /// Field property.
        /// </summary>
        public string Field
        {
            get { return Data.GetProperty(EntryPropertyType.Field) as string; }
            set { Data.SetProperty(EntryPropertyType.Field, value); }
        }

        /// <summary>
        /// OriginalField property.
        /// </summary>
        public string OriginalField
        {
            get { return Data.GetProperty(EntryPropertyType.OriginalField) as string; }
            set { Data.SetProperty(EntryPropertyType.OriginalField, value); }
        }

        /// <summary>
        /// Equals property.
        /// </summary>
        public ConditionType Equals
        {
            // Parses the stored text with EnumUtil.TryParse in Description mode, passing
            // ConditionType.Contains as the default. The setter stores the text that
            // ConditionTypeUtil.GetValue returns.
            get { return EnumUtil.TryParse<ConditionType>(Data.GetProperty(EntryPropertyType.Equals) as string, ConditionType.Contains, ParseEnumType.Description); }
            set { Data.SetProperty(EntryPropertyType.Equals, ConditionTypeUtil.GetValue(value)); }
        }
    }
}
