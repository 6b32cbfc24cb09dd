/*
 * Turns raw text into a sequence of table entries following an import configuration.
 */
using System.Collections.Generic;
using Almevan.Shared.Entity;
  
namespace Almevan.Shared.Service
{
  public interface ITableEntryImportService
  {
    IEnumerable<Table.TableEntry> CreateTableEntriesFromText(string text, TableEntryImportConfiguration configuration);
  }
}
