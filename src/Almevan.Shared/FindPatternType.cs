/*
 * Find pattern kinds: include, exclude and two regular-expression names, each with its own value.
 */
namespace Almevan.Shared
{
    public enum FindPatternType
    {
        Exclude,
        Include,
        Regular,
        RegularExpressions
    }
}
