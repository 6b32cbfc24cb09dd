/*
 * Pairs a field validation rule with the grouping it belongs to; the parameterless constructor
 * leaves both null.
 */
namespace Almevan.Shared.HL7
{
    public class HL7FieldValidationRuleGroupingEntry
    {
        public HL7FieldValidationRuleGroupingEntry() { }
        public HL7FieldValidationRuleGroupingEntry(HL7FieldValidationRule entry, HL7FieldValidationRuleGrouping grouping)
        {
            Entry = entry;
            Grouping = grouping;
        }

        public HL7FieldValidationRule Entry { get; set; }
        public HL7FieldValidationRuleGrouping Grouping { get; set; }
    }
}
