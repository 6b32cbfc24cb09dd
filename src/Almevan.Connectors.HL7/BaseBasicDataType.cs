/*
 * Names basic data types as one flat enum, mixing long names such as Date with short codes such as
 * DT.
 */
namespace Almevan.Connectors.HL7
{
    public enum BaseBasicDataType
    {
        Date, DateTime, Time, Numeric, NumericNonNegative, String, BinaryType, Composite, DT, DTM, DateType, Decimal, FloatType, ID, Integer, NM, Number, NumericType, SI, ST, SequentialID, StringType, TM, TS, Text, TimeType
    }
}
