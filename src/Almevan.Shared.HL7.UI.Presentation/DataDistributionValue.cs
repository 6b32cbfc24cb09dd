/*
 * Describes one field's data in a distribution: the field model it belongs to, an optional segment
 * instance it is bound to, its repeated values and the field indexes those values sit at. Values
 * and FieldIndex start empty, and DataDistributionGroupValue uses them as parallel lists.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DataDistributionValue
    {
        public DataDistributionValue()
        {
            this.Values = new List<string>();
            this.FieldIndex = new List<int>();
        }

        public DataDistributionValue(DataDistributionFieldModel dataDistributionField) : this()
        {
            this.DataDistributionField = dataDistributionField;
        }

        public DataDistributionFieldModel DataDistributionField { get; set; }

        public List<string> Values { get; set; }

        public List<int> FieldIndex { get; set; }

        /// <summary>
        /// Null means the value is not yet tied to a segment instance; GetSpecificValue binds it on
        /// first use.
        /// </summary>
        public Segment SegmentInstance { get; set; }

        /// <summary>
        /// Without a field model, the getters below fall back to an empty segment name and -1
        /// numbers, so such values can still be grouped and compared.
        /// </summary>
        public string Segment
        {
            get
            {
                if (this.DataDistributionField == null)
                {
                    return string.Empty;
                }

                return this.DataDistributionField.Segment;
            }
        }

        public int Field
        {
            get
            {
                if (this.DataDistributionField == null)
                {
                    return -1;
                }

                return this.DataDistributionField.FieldValue;
            }
        }

        public int Component
        {
            get
            {
                if (this.DataDistributionField == null)
                {
                    return -1;
                }

                return this.DataDistributionField.ComponentValue;
            }
        }

        public int SubComponent
        {
            get
            {
                if (this.DataDistributionField == null)
                {
                    return -1;
                }

                return this.DataDistributionField.SubComponentValue;
            }
        }
    }
}
