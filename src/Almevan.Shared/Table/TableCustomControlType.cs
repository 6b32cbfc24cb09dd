/*
 * Single-member enum naming the table custom controls kind.
 */
namespace Almevan.Shared.Table
{
    public enum TableCustomControlType
    {
        TableCustomControls
    }
}
