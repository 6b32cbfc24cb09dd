namespace Almevan.Shared.Table
{
    public enum TableCustomControlType
    {
        TableCustomControls,
        ControlTable,
        CustomValues,
        ProcessingId,
        TableEntriesGrid,
        Tables,
        ValueGrid
    }
}
