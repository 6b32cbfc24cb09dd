namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     Base type type.
    /// </summary>
    public enum BaseType
    {
        /// <summary>
        ///     The base type is a restriction.
        /// </summary>
        Restriction = 0,

        /// <summary>
        ///     THe base type is an extension.
        /// </summary>
        Extension = 1,

        /// <summary>
        ///     The base type is a restriction on restrictions.
        /// </summary>
        RestrictionOnRestrictions = 2
    }
}
