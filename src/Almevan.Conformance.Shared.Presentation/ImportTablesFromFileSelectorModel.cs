/*
 * Models a table import dialog: one entry per table found, each with a selection flag, and a
 * single import mode exposed as three radio-style booleans.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7;
using Almevan.Shared.Table;
namespace Almevan.Conformance.Shared.Presentation
{
  public class ImportTablesFromFileSelectorEntryModel
  {
    public ImportTablesFromFileSelectorEntryModel(TableMetadata tableMetadata)
    {
      TableMetadata = tableMetadata;
    }
    public TableMetadata TableMetadata { get; }
    public bool Selected { get; set; }
    /// <summary>
    /// Setting Id, Name or Type writes both the metadata and its Table so the two stay in step,
    /// which means TableMetadata.Table must be non-null for any setter.
    /// </summary>
    public string Id
    {
      get { return TableMetadata.Id; }
      set
      {
        TableMetadata.Id        = value;
        TableMetadata.Table.Id  = value;
      }
    }
    public string Name
    {
      get { return TableMetadata.Name; }
      set
      {
        TableMetadata.Name        = value;
        TableMetadata.Table.Name  = value;
      }
    }
    public TableType Type
    {
      get { return TableMetadata.Type; }
      set
      {
        TableMetadata.Type        = value;
        TableMetadata.Table.Type  = value;
      }
    }
  }
  public class ImportTablesFromFileSelectorModel
  {
    public ImportTablesFromFileSelectorModel()
    {
      TableFilters = new List<ImportTablesFromFileSelectorEntryModel>();
    }
    public List<ImportTablesFromFileSelectorEntryModel> TableFilters { get; set; }
    public ImportElementMode ImportMode { get; set; }
    /// <summary>
    /// Setting one of these flags to true switches ImportMode, and setting it to false is ignored,
    /// so only choosing another option changes the mode and it is never left unset.
    /// </summary>
    public bool IsImportMissingSelected
    {
      get { return ImportMode == ImportElementMode.ImportMissing; }
      set      
      {
        if (value == true)
          ImportMode = ImportElementMode.ImportMissing;
      }
    }
    public bool IsReplaceAllSelected
    {
      get { return ImportMode == ImportElementMode.ReplaceAll; }
      set 
      {
        if (value == true)
          ImportMode = ImportElementMode.ReplaceAll;
      }
    }
    public bool IsKeepAllSelected
    {
      get { return ImportMode == ImportElementMode.KeepAll; }
      set 
      {
        if (value == true)
          ImportMode = ImportElementMode.KeepAll;
      }
    }
  }
}
