namespace Almevan.Shared.HL7.Util
{
    public static class BooleanUtil
    {
    }
}
