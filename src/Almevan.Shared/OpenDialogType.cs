/*
 * Kinds of open or save dialog, covering library, local file and selection variants.
 */
namespace Almevan.Shared
{
    public enum OpenDialogType
    {
        Simple,
        Multiple,
        AvailableLocations,
        BrowseFileToSave,
        Default,
        ExistingFile,
        File,
        FromLocalMachineOnly,
        Generic,
        Library,
        LibraryAndLocalFile,
        LibraryOnly,
        Local,
        Open,
        OpenDocument,
        OpenFile,
        OpenLocalFile,
        OpenModel,
        SelectFiles,
        SelectLibraryEntry,
        SelectOneFile,
        Single,
        Standard,
        /// <summary>
        /// MultipleFiles has the same value as Multiple, so a switch cannot have a separate case
        /// for each.
        /// </summary>
        MultipleFiles = Multiple
    }
}
