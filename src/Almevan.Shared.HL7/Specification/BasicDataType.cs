/*
 * Lists basic data types; DateTime (1) and Datetime (6) are different values, so case matters when
 * parsing names.
 */
namespace Almevan.Shared.HL7.Specification
{
    public enum BasicDataType
    {
        Date,
        DateTime,
        Time,
        Numeric,
        NumericNonNegative,
        String,
        Datetime,
        Sequence,
        Composite,
        ID,
        NM,
        Other,
        SI,
        ST,
        TS
    }
}
