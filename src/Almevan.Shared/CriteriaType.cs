/*
 * Lists nine kinds of criterion, from message fields and variables to regex matches.
 */
namespace Almevan.Shared
{
  public enum CriteriaType
  {
    HL7Field,
    XMLField,
    JSONField,
    Variable,
    DataSetField,
    ValueField,
    PhoneNumberRegex,
    DateTimeRegex,
    CustomRegex
  }
}
