namespace Almevan.Shared.Util
{
    /// <summary>
    /// <see cref="IExcelUtil"/> on the loaded Excel files (<see cref="ExcelFileValues"/>).
    /// </summary>
    public class ExcelUtilAdapter : IExcelUtil
    {
        public ExcelFileValues GetExcelFile(OpenSaveEntry openSaveEntry)
        {
            return openSaveEntry != null ? ExcelFileValues.GetOrLoadFile(openSaveEntry.LocalFullName) : null;
        }
    }
}
