/*
 * Choices for how much to show; None is zero, and every spelling has its own value.
 */
namespace Almevan.Shared
{
    public enum ShowType
    {
        None,
        Subset,
        All,
        Partial,
        SHOW_ALL,
        SHOW_PARTIAL,
        ShowAll,
        Top10
    }
}
