namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     Inheritance type.
    /// </summary>
    public enum InheritanceType
    {
        /// <summary>
        ///     Local
        /// </summary>
        Local = 0,

        /// <summary>
        ///     Local extension
        /// </summary>
        LocalExtension = 1,

        /// <summary>
        ///     Local restriction.
        /// </summary>
        LocalRestriction = 2,

        /// <summary>
        ///     Derived.
        /// </summary>
        Derived = 3,

        /// <summary>
        ///     Derived extension.
        /// </summary>
        DerivedExtension = 4,

        /// <summary>
        ///     Derived restriction.
        /// </summary>
        DerivedRestriction = 5,

        /// <summary>
        ///     No inheritance.
        /// </summary>
        NoInheritance = 6
    }
}
