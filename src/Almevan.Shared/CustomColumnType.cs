/*
 * Enumerates the six kinds a custom column can be, from plain text to links.
 */
namespace Almevan.Shared
{
    public enum CustomColumnType
    {
        Text,
        ComboBox,
        CheckBox,
        TableEntries,
        Date,
        Link
    }
}
