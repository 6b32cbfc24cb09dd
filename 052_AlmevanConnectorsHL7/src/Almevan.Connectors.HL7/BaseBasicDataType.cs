namespace Almevan.Connectors.HL7
{
    public enum BaseBasicDataType
    {
        Date, DateTime, Time, Numeric, NumericNonNegative, String
    }
}
