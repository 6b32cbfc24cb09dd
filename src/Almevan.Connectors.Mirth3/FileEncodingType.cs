namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of encoding when writing the files into a given directory.
    /// </summary>
    public enum FileEncodingType
    {
        /// <summary>
        /// System Default.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Represents the type of encoding for Windows Latin 1.
        /// </summary>
        Windows1252 = 1,
        /// <summary>
        /// Represents the type of encoding for Big5 with Hong Kong Subplementary Character Set.
        /// </summary>
        Big5HKSCS = 2,
        /// <summary>
        /// Represents the type of encoding for Big5.
        /// </summary>
        Big5 = 3,
        /// <summary>
        /// Represents the type of encoding for EUC Japanese.
        /// </summary>
        EUCJP = 4,
        /// <summary>
        /// Represents the type of encoding for Simplified Chinese.
        /// </summary>
        GB18030 = 5,
        /// <summary>
        /// Represents the type of encoding for Simplified Chinese.
        /// </summary>
        GB2312 = 6,
        /// <summary>
        /// Represents the type of encoding for Chinese Internal Code Specification.
        /// </summary>
        GBK = 7,
        /// <summary>
        /// Represents the type of encoding for KR in ISO.
        /// </summary>
        ISO2022KR = 8,
        /// <summary>
        /// Represents the type of encoding for JP in ISO.
        /// </summary>
        ISO2022JP = 9,
        /// <summary>
        /// Represents the type of encoding for Western Europe and United States.
        /// </summary>
        ISO88591 = 10,
        /// <summary>
        /// Represents the type of encoding for Latin-2.
        /// </summary>
        ISO88592 = 11,
        /// <summary>
        /// Represents the type of encoding for Latin-3.
        /// </summary>
        ISO88593 = 12,
        /// <summary>
        /// Represents the type of encoding for Latin-4.
        /// </summary>
        ISO88594 = 13,
        /// <summary>
        /// Represents the type of encoding for Latin/Cyrillic.
        /// </summary>
        ISO88595 = 14,
        /// <summary>
        /// Represents the type of encoding for Latin/Arabic.
        /// </summary>
        ISO88596 = 15,
        /// <summary>
        /// Represents the type of encoding for Latin/Greek.
        /// </summary>
        ISO88597 = 16,
        /// <summary>
        /// Represents the type of encoding for Latin/Hebrew.
        /// </summary>
        ISO88598 = 17,
        /// <summary>
        /// Represents the type of encoding for Latin-5.
        /// </summary>
        ISO88599 = 18,
        /// <summary>
        /// Represents the type of encoding for ShiftJIS.
        /// </summary>
        ShiftJIS = 19,
        /// <summary>
        /// Represents the type of encoding for UTF-8.
        /// </summary>
        UTF8 = 20
    }
}
