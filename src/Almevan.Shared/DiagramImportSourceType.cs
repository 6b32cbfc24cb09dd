/*
 * Sources a diagram import can come from; Unknown is the default, zero.
 */
namespace Almevan.Shared
{
    public enum DiagramImportSourceType
    {
        Unknown,
        ExcelFile,
        Messages,
        Connector,
        Connection,
        File,
        LiveData,
        MessageFile
    }
}
