/*
 * View models compare one field's length and usage across two profiles. Each entry holds, for one
 * trigger event, whether the field exists on each side, its length and usage, and the matching
 * "special" flags. Each entry also exposes display strings that blank out a side whose field does
 * not exist. The outer model owns a bindable list of these entries plus the field position, both
 * profile names, the attribute being compared, and maximum length and usage values.
 */
using System.ComponentModel;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    public class FieldLengthAndUsageComparisonEntryModel
    {
        public FieldLengthAndUsageComparisonEntryModel()
        {
        }

        public FieldLengthAndUsageComparisonEntryModel(
            string triggerEvent,
            bool field1Exists,
            bool field2Exists,
            int length1,
            int length2,
            bool isLength1Special,
            bool isLength2Special,
            UsageType usage1,
            UsageType usage2,
            bool isUsage1Special,
            bool isUsage2Special)
        {
            TriggerEvent = triggerEvent;
            Field1Exists = field1Exists;
            Field2Exists = field2Exists;
            Length1 = length1;
            Length2 = length2;
            IsLength1Special = isLength1Special;
            IsLength2Special = isLength2Special;
            Usage1 = usage1;
            Usage2 = usage2;
            IsUsage1Special = isUsage1Special;
            IsUsage2Special = isUsage2Special;
        }

        public string TriggerEvent { get; set; }

        public bool Field1Exists { get; set; }

        public bool Field2Exists { get; set; }

        public int Length1 { get; set; }

        public int Length2 { get; set; }

        public bool IsLength1Special { get; set; }

        public bool IsLength2Special { get; set; }

        public UsageType Usage1 { get; set; }

        public UsageType Usage2 { get; set; }

        public bool IsUsage1Special { get; set; }

        public bool IsUsage2Special { get; set; }

        /// <summary>
        /// Returns an empty string rather than a number when the field is absent on side 1, so a
        /// missing field and a length of 0 look different. For example, Field1Exists false with
        /// Length1 5 shows blank, while true with 5 shows "5".
        /// </summary>
        public string Length1DisplayValue
        {
            get
            {
                if (!Field1Exists)
                    return string.Empty;

                return Length1.ToString();
            }
        }

        public string Length2DisplayValue
        {
            get
            {
                if (!Field2Exists)
                    return string.Empty;

                return Length2.ToString();
            }
        }

        /// <summary>
        /// Shows the enum member's name from ToString, or blank when the field is missing on side
        /// 1; the side-2 getters follow the same rule using Field2Exists.
        /// </summary>
        public string Usage1DisplayValue
        {
            get
            {
                if (!Field1Exists)
                    return string.Empty;

                return Usage1.ToString();
            }
        }

        public string Usage2DisplayValue
        {
            get
            {
                if (!Field2Exists)
                    return string.Empty;

                return Usage2.ToString();
            }
        }
    }

    public class FieldLengthAndUsageComparisonModel
    {
        /// <summary>
        /// A public static field that is not readonly, whose value equals the name of the
        /// FieldPosition property below.
        /// </summary>
        public static string PROPERTY_FIELD_POSITION = "FieldPosition";

        private BindingList<FieldLengthAndUsageComparisonEntryModel> _entries;

        public BindingList<FieldLengthAndUsageComparisonEntryModel> Entries
        {
            // Creates the list on first read, so Entries never returns null and every reader gets
            // the same instance. With no setter, contents change only through this list.
            get { return _entries ?? (_entries = new BindingList<FieldLengthAndUsageComparisonEntryModel>()); }
        }

        public DifferenceAttributeType CurrentAttribute { get; set; }

        public int MaxLength { get; set; }

        public UsageType MaxUsage { get; set; }

        public string FieldPosition { get; set; }

        public string Profile1 { get; set; }

        public string Profile2 { get; set; }
    }
}
