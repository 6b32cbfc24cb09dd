/*
 * Names tree view events (clicks and the stages of collapse and expand), plus None and Unknown
 * values.
 */
namespace Almevan.Shared
{
    public enum CtxTreeViewType
    {
        LeftClick,
        RightClick,
        Collapse,
        AfterCollapse,
        Expand,
        AfterExpand,
        None,
        BeforeCollapse,
        BeforeExpand,
        Click,
        Unknown
    }
}
