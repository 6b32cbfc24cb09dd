/*
 * Negation flag for a filter: Is, explicitly zero and so the default, or IsNot.
 */
namespace Almevan.Shared
{
    public enum FilterIsType
    {
        Is = 0,
        IsNot
    }
}
