namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of framing messages when using LLP (Hex; Framed = Always) or DICOM.
    /// </summary>
    public enum FrameEncodingType
    {
        /// <summary>
        /// Hexadecimal.
        /// </summary>
        Hex = 0,
        /// <summary>
        /// ASCII Decimal.
        /// </summary>
        ASCII = 1
    }
}
