namespace Almevan.Shared.HL7
{
    public static class MLLPDelimiter
    {
    }
}
