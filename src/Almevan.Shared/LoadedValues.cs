using Almevan.Shared.Util;
using Almevan.Shared.Resources;

namespace Almevan.Shared
{
    /// <summary>
    /// Static class managing static loaded entries for file variables
    /// </summary>
    public class LoadedValues
    {
        /// <summary>
        /// Reset all loaded entries
        /// </summary>
        public static void ResetLoadedEntries()
        {
            QueryValues.ResetLoadedEntries();
            ExcelFileValues.ResetLoadedEntries();
            TextFileValues.ResetLoadedEntries();
            TableLibraryValues.ResetLoadedEntries();
        }
        
        /// <summary>
        /// Reset all row index to 0
        /// </summary>
        public static void ResetRowIndexForLoadedEntries()
        {
            TextFileValues.ResetRowIndexForLoadedEntries();
            ExcelFileValues.ResetRowIndexForLoadedEntries();
        }
    }
}
