namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     The restriction type.
    /// </summary>
    public enum RestrictionType
    {
        /// <summary>
        ///     Simple.
        /// </summary>
        Simple = 0,

        /// <summary>
        ///     Enumeration.
        /// </summary>
        Enumeration = 1,

        /// <summary>
        ///     Length.
        /// </summary>
        Length = 2,

        /// <summary>
        ///     Digits.
        /// </summary>
        Digits = 3,

        /// <summary>
        ///     Pattern.
        /// </summary>
        Pattern = 4,

        /// <summary>
        ///     White space.
        /// </summary>
        WhiteSpace = 5
    }

    /// <summary>
    ///     The white space restriction type.
    /// </summary>
    public enum RestrictionWhiteSpaceType
    {
        /// <summary>
        ///     Preserve
        /// </summary>
        Preserve = 0,

        /// <summary>
        ///     Replace
        /// </summary>
        Replace = 1,

        /// <summary>
        ///     Collapse
        /// </summary>
        Collapse = 2
    }
}
