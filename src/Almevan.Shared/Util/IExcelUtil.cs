/*
 * Loads an Excel file described by an OpenSaveEntry into ExcelFileValues.
 */
namespace Almevan.Shared.Util
{
    public interface IExcelUtil
    {
        ExcelFileValues GetExcelFile(OpenSaveEntry openSaveEntry);
    }
}
