namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The attribute use type.
    /// </summary>
    public enum AttributeUse
    {
        /// <summary>
        ///     Optional
        /// </summary>
        Optional = 0,

        /// <summary>
        ///     Required.
        /// </summary>
        Required = 1,

        /// <summary>
        ///     Prohibited.
        /// </summary>
        Prohibited = 2
    }
}
