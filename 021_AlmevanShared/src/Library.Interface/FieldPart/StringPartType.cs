namespace Almevan.Shared
{
    public enum StringPartType
    {
        NotSpecial,
        Blank,
        SpecialType1,
        SpecialType2,
        SpecialType3,
    }
}
