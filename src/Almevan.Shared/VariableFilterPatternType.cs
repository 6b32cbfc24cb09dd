/*
 * Whether a variable filter pattern excludes or includes, with Exclude as the default.
 */
namespace Almevan.Shared
{
    public enum VariableFilterPatternType
    {
        Exclude,
        Include
    }
}
