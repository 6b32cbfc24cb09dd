/*
 * Imports table entries from pasted text. The view edits a one-row DataTable whose cells hold the
 * field index to read from each text line, one cell each for the description, value, comment and
 * every custom column. DisplayData fills that row from the saved default configuration or from a
 * fallback. Import turns the row back into a TableEntryImportConfiguration, saves it as the new
 * default and parses the view's input text with it. No view events are subscribed, so
 * UnregisterView has nothing to detach.
 */
using System;
using System.Data;
using Almevan.Shared.Entity;
using Almevan.Shared.Service;
#pragma warning disable IDE0007
#pragma warning disable CS1591
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
  public class TableImportTextControlPresenter : PresenterBase
  {
    private const string COLUMN_DESCRIPTION = "description";
    private const string COLUMN_VALUE = "value";
    private const string COLUMN_COMMENT = "comment";

    private ITableImportTextControlView _view;
    private ResourceManager             _resourceManager;

    public void RegisterView(ITableImportTextControlView view, ResourceManager resourceManager)
    {
      try
      {
        base.RegisterView(view, resourceManager);

        // The view and the resource manager are kept only when the base registration reports
        // success.
        if ( IsViewRegistered )
        {
          _view            = view;
          _resourceManager = resourceManager;
        }
      }
      catch ( Exception ex )
      {
        ManageException(ErrorType.System, ex);
      }
    }

    public void UnregisterView()
    {
    }

    public void DisplayData(TableModel table)
    {
      try
      {
        _view.Table = table;

        var defaultConfiguration = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<TableEntryImportConfiguration>(AppSettingType.ControlTable_ImportConfiguration_Default, null, false);
        // Without a saved configuration, the header row is not skipped.
        _view.SkipHeaderRow = defaultConfiguration?.SkipFirstLine ?? false;
        _view.Configuration = CreateDataTableConfiguration(table,defaultConfiguration);
      }
      catch ( Exception ex )
      {
        ManageException(ErrorType.System, ex);
      }
    }

    public bool Import(bool keepCurrentValues)
    {
      // The configuration is saved before the text is parsed, so the entered indices become the
      // default for the next DisplayData whatever the parse yields.
      var configurationToSave = CreateConfigurationFromDataTable(_view.Table, _view.SkipHeaderRow, _view.Configuration);
      ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ControlTable_ImportConfiguration_Default, configurationToSave);
      ApplicationContext.Instance.SaveAppSettings();
      
      var importedTableEntries = new TableEntryImportService().CreateTableEntriesFromText(_view.InputText, configurationToSave);

      // Unlike the Excel import, keeping current values appends the parsed entries without
      // removing duplicates or sorting.
      if ( !keepCurrentValues )
        _view.Table.TableEntries.Clear();

      foreach ( var tableEntry in importedTableEntries )
        _view.Table.TableEntries.Add(new TableEntryModel(tableEntry, _view.Table.IsReadOnly));

      return true;
    }

    private DataTable CreateDataTableConfiguration(TableModel table, TableEntryImportConfiguration defaultConfiguration)
    {
      var configurationDataTable = new DataTable();
      configurationDataTable.Columns.Add(new DataColumn { Caption = "Label Index", ColumnName = COLUMN_DESCRIPTION });
      configurationDataTable.Columns.Add(new DataColumn { Caption = "Value Index", ColumnName = COLUMN_VALUE });
      configurationDataTable.Columns.Add(new DataColumn { Caption = "Comment Index", ColumnName = COLUMN_COMMENT });

      // Every custom column, not only the visible ones, gets a cell named after its Name, which is
      // the key CreateCustomPropertiesConfiguration reads back.
      if ( table.CustomColumns.IsNotEmpty() )
      {
        foreach ( var customProperty in table.CustomColumns )
        {
          configurationDataTable.Columns.Add(new DataColumn
          {
            Caption    = customProperty.DisplayName + " Index",
            ColumnName = customProperty.Name
          });
        }
      }

      var configurationRow = configurationDataTable.NewRow();

      if ( defaultConfiguration != null )
      {
        configurationRow[COLUMN_DESCRIPTION] = defaultConfiguration.AttributeIndexes.Description.ToString();
        configurationRow[COLUMN_VALUE]       = defaultConfiguration.AttributeIndexes.Value.ToString();
        configurationRow[COLUMN_COMMENT]     = defaultConfiguration.AttributeIndexes.Comment.ToString();

        if ( defaultConfiguration.AttributeIndexes.CustomProperties.IsNotEmpty() )
        {
          // Saved custom indexes are applied only for custom columns that still exist on the
          // table.
          foreach ( var customProperty in defaultConfiguration.AttributeIndexes.CustomProperties )
            if ( configurationDataTable.Columns.Contains(customProperty.Key) )
              configurationRow[customProperty.Key] = customProperty.Value.ToString();
        }
      }
      else
      {
        // Fallback indices read the value from field 0, the description from field 1 and the
        // comment from field 2. Custom columns stay empty.
        configurationRow[COLUMN_DESCRIPTION] = "1";
        configurationRow[COLUMN_VALUE]       = "0";
        configurationRow[COLUMN_COMMENT]     = "2";
      }

      configurationDataTable.Rows.Add(configurationRow);

      return configurationDataTable;
    }

    private TableEntryImportConfiguration CreateConfigurationFromDataTable(TableModel table, bool skipFirstLine, DataTable configurationDataTable)
    {
      // Only the first row is read, and each cell is converted with TryParseInt, passing -1 as the
      // fallback value.
      var configurationRow = configurationDataTable.Rows[0];
      return new TableEntryImportConfiguration
      {
        SkipFirstLine   = skipFirstLine,
        AttributeIndexes = new TableEntryImportConfiguration.AttributeIndexesConfiguration
        {
          Description      = configurationRow[COLUMN_DESCRIPTION].TryParseInt(-1),
          Value            = configurationRow[COLUMN_VALUE].TryParseInt(-1),
          Comment          = configurationRow[COLUMN_COMMENT].TryParseInt(-1),
          CustomProperties = CreateCustomPropertiesConfiguration(table, configurationRow)
        }
      };
    }

    private System.Collections.Generic.Dictionary<string, int> CreateCustomPropertiesConfiguration(TableModel table, DataRow configurationRow)
    {
      var customProperties = new System.Collections.Generic.Dictionary<string, int>();

      if ( table.CustomColumns.IsNotEmpty() )
      {
        foreach ( var customColumn in table.CustomColumns )
          customProperties[customColumn.Name] = configurationRow[customColumn.Name].TryParseInt(-1);
      }

      return customProperties;
    }
  }
}
