/*
 * Enumerates entry property kinds, whose members take values from zero in declaration order.
 */
namespace Almevan.Connectors.Mirth3
{
    public enum EntryPropertyType
    {
        /// <summary>
        /// Other is zero, so it is the default value.
        /// </summary>
        Other,
        DefaultValue,
        Equals,
        Field,
        IsGlobal,
        Mapping,
        Name,
        OriginalField,
        RegularExpressions,
        Result,
        Script,
        Source,
        Values,
        Variable,
        XsltTemplate
    }
}
