using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Almevan.Connectors.Mirth3.UI.Converters
{
    /// <summary>
    /// Offers the choices Mirth accepts for a connector property (the values written in the channel XML)
    /// as a drop-down list in the property grid.
    /// </summary>
    public class MultipleChoiceConverter : TypeConverter
    {
        #region Fields
        /// <summary>
        /// The choices of the string properties, by property name.
        /// </summary>
        private static readonly Dictionary<string, string[]> _choices = new Dictionary<string, string[]>()
        {
            { "AfterProcessingAction", new string[] { "NONE", "MOVE", "DELETE" } },
            { "ErrorReadingAction", new string[] { "NONE", "MOVE", "DELETE" } },
            { "SortBy", new string[] { "date", "name", "size" } }
        };
        #endregion

        #region Methods
        /// <summary>
        /// The property offers a list of values.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Only the listed values are accepted.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Gets the choices of the edited property.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context != null && context.PropertyDescriptor != null)
            {
                if (context.PropertyDescriptor.PropertyType == typeof(bool))
                {
                    return new StandardValuesCollection(new object[] { true, false });
                }

                string[] choices;
                if (_choices.TryGetValue(context.PropertyDescriptor.Name, out choices))
                {
                    return new StandardValuesCollection(choices);
                }
            }

            return new StandardValuesCollection(new object[0]);
        }

        /// <summary>
        /// A choice is entered as text.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the chosen text to the property's type.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                if (context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType == typeof(bool))
                {
                    return bool.Parse((string)value);
                }

                return value;
            }

            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
