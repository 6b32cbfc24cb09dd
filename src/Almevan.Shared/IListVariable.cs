/*
 * A variable that may produce a list result, with a flag telling whether it currently holds one.
 */
namespace Almevan.Shared
{
    public interface IListVariable
    {
        bool ContainsListResult { get; }

        IVariableListResult GetListResult();
    }
}
