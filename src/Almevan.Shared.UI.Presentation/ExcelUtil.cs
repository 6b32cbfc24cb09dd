using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Reads Excel files for the import screens.
    /// </summary>
    public static class ExcelUtil
    {
        #region Methods

        /// <summary>
        /// Reads the worksheets of an Excel file anew (the file may have changed since it was last read).
        /// </summary>
        /// <param name="path">The path of the file (may hold the application's path variables).</param>
        /// <returns>The values of the file; <c>null</c> if it does not exist.</returns>
        public static ExcelFileValues GetExcelFile(string path)
        {
            return ExcelFileValues.LoadFromFile(FileUtil.GetRealPath(path, true));
        }

        #endregion
    }
}
