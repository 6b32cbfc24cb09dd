/*
 * Builds table metadata guided by Excel column import settings, either as a sequence from a whole
 * source file or from one worksheet.
 */
using System.Collections.Generic;
using Almevan.Shared.Table;

namespace Almevan.Shared.Service
{
  public interface IExtractTablesFromFileService
  {
    IEnumerable<TableMetadata> ExtractTablesMetadataFromFile(OpenSaveEntry sourceFile, List<ImportTableInfosExcelColumn> importConfigurations);

    TableMetadata CreateTableMetadataFromWorksheet(ExcelWorksheet worksheet, List<ImportTableInfosExcelColumn> importConfigurations);
  }
}
