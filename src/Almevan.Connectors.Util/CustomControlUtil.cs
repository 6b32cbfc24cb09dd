/*
 * Converts custom control values between the BaseCustomControlValues and CustomControlValues
 * shapes, in both directions. Each conversion walks the source's keyed Values and builds a new
 * object of the matching class for each Grid, Text or Image entry under the same key. Any other
 * Type value is skipped. Grid rows are rebuilt one by one, while Text, Image and row property
 * values are assigned across as they are. A null input returns null instead of an empty result.
 */
using Almevan.Shared;
using System.Collections.Generic;

namespace Almevan.Connectors.Util
{
    public class CustomControlUtil
    {
        /// <summary>
        /// Builds a fresh CustomControlValues from the base form. The output holds only the entries
        /// whose Type is Grid, Text or Image, so it can have fewer entries than the input.
        /// </summary>
        public static CustomControlValues ConvertBaseCustomControlValues(BaseCustomControlValues baseCustomControlValues)
        {
            if (baseCustomControlValues != null)
            {
                CustomControlValues customControlValues = new CustomControlValues();

                foreach (KeyValuePair<string, IBaseCustomControlValue> baseCustomControlValue in baseCustomControlValues.Values)
                {
                    // Type alone decides which concrete class each value is cast to with as. A
                    // value whose Type does not match its actual class yields null from the cast
                    // and throws NullReferenceException when its fields are read.
                    switch (baseCustomControlValue.Value.Type)
                    {
                        case BaseCustomControlType.Grid:
                            CustomControlValueGrid customControlValueGrid = new CustomControlValueGrid();
                            customControlValueGrid.Name = baseCustomControlValue.Value.Name;

                            // A base grid whose Entries is null is still added. The new grid then
                            // keeps whatever Entries it was constructed with and gains no rows.
                            if ((baseCustomControlValue.Value as BaseCustomControlValueGrid).Entries != null)
                            {
                                foreach (BaseCustomControlValueGridEntry baseCustomControlValueGridEntry in (baseCustomControlValue.Value as BaseCustomControlValueGrid).Entries)
                                {
                                    // Each row becomes a new CustomControlValueGridEntry, but its
                                    // CustomPropertyValues is assigned directly without any
                                    // per-property conversion.
                                    customControlValueGrid.Entries.Add(
                                        new CustomControlValueGridEntry
                                        {
                                            CustomPropertyValues = baseCustomControlValueGridEntry.CustomPropertyValues
                                        });
                                }
                            }

                            // The source key is reused, so the result can be looked up by the same
                            // names as the input.
                            customControlValues.Values.Add(baseCustomControlValue.Key, customControlValueGrid);
                            break;
                        case BaseCustomControlType.Text:
                            customControlValues.Values.Add(
                                baseCustomControlValue.Key,
                                new CustomControlValueText
                                {
                                    Name = baseCustomControlValue.Value.Name,
                                    Text = (baseCustomControlValue.Value as BaseCustomControlValueText).Text
                                });
                            break;
                        case BaseCustomControlType.Image:
                            // FileName and FileStream are passed through unchanged; the stream is
                            // neither read nor repositioned here.
                            customControlValues.Values.Add(
                                baseCustomControlValue.Key,
                                new CustomControlValueImage
                                {
                                    Name = baseCustomControlValue.Value.Name,
                                    FileName = (baseCustomControlValue.Value as BaseCustomControlValueImage).FileName,
                                    FileStream = (baseCustomControlValue.Value as BaseCustomControlValueImage).FileStream
                                });
                            break;
                    }
                }

                return customControlValues;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mirror of ConvertBaseCustomControlValues, turning CustomControlValues back into the base
        /// form. It follows the same null-in, null-out rule and handles the same three control
        /// types.
        /// </summary>
        public static BaseCustomControlValues ConvertCustomControlValues(CustomControlValues customControlValues)
        {
            if (customControlValues != null)
            {
                BaseCustomControlValues baseCustomControlValues = new BaseCustomControlValues();

                foreach (KeyValuePair<string, ICustomControlValue> customControlValue in customControlValues.Values)
                {
                    switch (customControlValue.Value.Type)
                    {
                        case CustomControlType.Grid:
                            BaseCustomControlValueGrid baseCustomControlValueGrid = new BaseCustomControlValueGrid();
                            baseCustomControlValueGrid.Name = customControlValue.Value.Name;

                            // Entries is assigned only when the grid has at least one row. For
                            // example, a grid with 0 rows produces a base grid whose Entries keeps
                            // its initial value, and a null Entries is read as no rows when
                            // converting back.
                            if ((customControlValue.Value as CustomControlValueGrid).Entries.Count > 0)
                            {
                                baseCustomControlValueGrid.Entries = new List<BaseCustomControlValueGridEntry>();

                                foreach (CustomControlValueGridEntry customControlValueGridEntry in (customControlValue.Value as CustomControlValueGrid).Entries)
                                {
                                    baseCustomControlValueGrid.Entries.Add(
                                        new BaseCustomControlValueGridEntry
                                        {
                                            CustomPropertyValues = customControlValueGridEntry.CustomPropertyValues
                                        });
                                }
                            }

                            baseCustomControlValues.Values.Add(customControlValue.Key, baseCustomControlValueGrid);
                            break;
                        case CustomControlType.Text:
                            baseCustomControlValues.Values.Add(
                                customControlValue.Key,
                                new BaseCustomControlValueText
                                {
                                    Name = customControlValue.Value.Name,
                                    Text = (customControlValue.Value as CustomControlValueText).Text
                                });
                            break;
                        case CustomControlType.Image:
                            baseCustomControlValues.Values.Add(
                                customControlValue.Key,
                                new BaseCustomControlValueImage
                                {
                                    Name = customControlValue.Value.Name,
                                    FileName = (customControlValue.Value as CustomControlValueImage).FileName,
                                    FileStream = (customControlValue.Value as CustomControlValueImage).FileStream
                                });
                            break;
                    }
                }

                return baseCustomControlValues;
            }
            else
            {
                return null;
            }
        }
    }
}
