/*
 * Lists three import modes: New, Replace and Merge.
 */
namespace Almevan.AssetManagement.Shared.Presentation
{
    public enum ImportDiagramMode
    {
        New,
        Replace,
        Merge
    }
}
