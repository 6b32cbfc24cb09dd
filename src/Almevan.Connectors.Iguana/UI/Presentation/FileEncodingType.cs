/*
 * Names the character encodings a file can be given, from Windows1252 through UTF8, between two
 * entries that are not encodings: Default and DoNotProcess.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FileEncodingType
    {
        /// <summary>
        /// Listed first, so it has value zero and is what an unset field of this type holds.
        /// </summary>
        Default,
        Windows1252,
        Big5HKSCS,
        Big5,
        EUCJP,
        GB18030,
        GB2312,
        GBK,
        ISO2022KR,
        ISO2022JP,
        ISO88591,
        ISO88592,
        ISO88593,
        ISO88594,
        ISO88595,
        ISO88596,
        ISO88597,
        ISO88598,
        ISO88599,
        ShiftJIS,
        UTF8,
        DoNotProcess
    }
}
