namespace Almevan.Shared.Xml
{
    /// <summary>
    ///     Schematron rule entry type.
    /// </summary>
    public enum SchematronRuleEntryType
    {
        /// <summary>
        ///     Assert
        /// </summary>
        Assert = 0,

        /// <summary>
        ///     Report
        /// </summary>
        Report = 1
    }
}
