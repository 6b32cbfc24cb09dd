/*
 * Holds the settings of a field import as flat properties and converts them to and from an HL7
 * FieldCreatorConfiguration. GetConfiguration builds a configuration from the current values, and
 * FromConfiguration builds a new model from one. The on/off Import flags are not stored in the
 * configuration; they are folded into the attribute indexes, with -1 meaning a column is not
 * imported. InputText takes no part in either conversion.
 */
using System.Linq;
using Almevan.Shared;
namespace Almevan.Conformance.Shared.Presentation
{
  /// <summary>
  /// Only plain auto-properties, so the two conversion methods are the only places where values are
  /// derived.
  /// </summary>
  public class ImportFieldsModel
  {
    /// <summary>
    /// Each of these constants has the same text as the name of one property below, with one
    /// constant for every property.
    /// </summary>
    public const string PROPERTY_INPUT_TEXT                = "InputText";
    public const string PROPERTY_INPUT_TEXT_CONTAINS_HEADER_ROW = "InputTextContainsHeaderRow";
    public const string PROPERTY_IMPORT_POSITION                = "ImportPosition";
    public const string PROPERTY_IMPORT_LENGTH                  = "ImportLength";
    public const string PROPERTY_IMPORT_DATA_TYPE               = "ImportDataType";
    public const string PROPERTY_IMPORT_USAGE                   = "ImportUsage";
    public const string PROPERTY_IMPORT_MAX                     = "ImportMax";
    public const string PROPERTY_IMPORT_TABLE_ID                = "ImportTableId";
    public const string PROPERTY_IMPORT_NAME                    = "ImportName";
    public const string PROPERTY_IMPORT_DESCRIPTION             = "ImportDescription";
    public const string PROPERTY_POSITION_ATTRIBUTE_INDEX       = "PositionAttributeIndex";
    public const string PROPERTY_LENGTH_ATTRIBUTE_INDEX         = "LengthAttributeIndex";
    public const string PROPERTY_DATA_TYPE_ATTRIBUTE_INDEX      = "DataTypeAttributeIndex";
    public const string PROPERTY_USAGE_ATTRIBUTE_INDEX          = "UsageAttributeIndex";
    public const string PROPERTY_MAX_ATTRIBUTE_INDEX            = "MaxAttributeIndex";
    public const string PROPERTY_TABLE_ID_ATTRIBUTE_INDEX       = "TableIdAttributeIndex";
    public const string PROPERTY_NAME_ATTRIBUTE_INDEX           = "NameAttributeIndex";
    public const string PROPERTY_DESCRIPTION_ATTRIBUTE_INDEX    = "DescriptionAttributeIndex";
    public const string PROPERTY_LENGTH_DEFAULT_VALUE           = "LengthDefaultValue";
    public const string PROPERTY_DATA_TYPE_DEFAULT_VALUE        = "DataTypeDefaultValue";
    public const string PROPERTY_USAGE_DEFAULT_VALUE            = "UsageDefaultValue";
    public const string PROPERTY_MAX_DEFAULT_VALUE              = "MaxDefaultValue";
    public const string PROPERTY_TABLE_ID_DEFAULT_VALUE         = "TableIdDefaultValue";
    public const string PROPERTY_NAME_DEFAULT_VALUE             = "NameDefaultValue";
    public const string PROPERTY_DESCRIPTION_DEFAULT_VALUE      = "DescriptionDefaultValue";
    /// <summary>
    /// Kept only on the model; neither GetConfiguration nor FromConfiguration reads or sets it, so
    /// a model built by FromConfiguration leaves it at its default.
    /// </summary>
    public string InputText { get; set; }
    public bool   InputTextContainsHeaderRow { get; set; }
    /// <summary>
    /// Each Import flag decides whether its matching AttributeIndex is passed on by
    /// GetConfiguration or replaced by -1.
    /// </summary>
    public bool   ImportPosition { get; set; }
    public bool   ImportLength { get; set; }
    public bool   ImportDataType { get; set; }
    public bool   ImportUsage { get; set; }
    public bool   ImportMax { get; set; }
    public bool   ImportTableId { get; set; }
    public bool   ImportName { get; set; }
    public bool   ImportDescription { get; set; }
    /// <summary>
    /// Column indexes that only count while the matching Import flag is true; otherwise
    /// GetConfiguration sends -1 in their place.
    /// </summary>
    public int    PositionAttributeIndex { get; set; }
    public int    LengthAttributeIndex { get; set; }
    public int    DataTypeAttributeIndex { get; set; }
    public int    UsageAttributeIndex { get; set; }
    public int    MaxAttributeIndex { get; set; }
    public int    TableIdAttributeIndex { get; set; }
    public int    NameAttributeIndex { get; set; }
    public int    DescriptionAttributeIndex { get; set; }
    /// <summary>
    /// Position has no default value here, so only seven defaults are carried, and they are copied
    /// both ways unchanged.
    /// </summary>
    public int    LengthDefaultValue { get; set; }
    public string DataTypeDefaultValue { get; set; }
    public Almevan.Shared.HL7.Specification.UsageType UsageDefaultValue { get; set; }
    public string MaxDefaultValue { get; set; }
    public string TableIdDefaultValue { get; set; }
    public string NameDefaultValue { get; set; }
    public string DescriptionDefaultValue { get; set; }
    /// <summary>
    /// Builds a new configuration from the current values; the model itself is not changed.
    /// </summary>
    public  Almevan.Shared.HL7.FieldCreatorConfiguration GetConfiguration()
    {
      return new Almevan.Shared.HL7.FieldCreatorConfiguration
      {
        SkipFirstLine = this.InputTextContainsHeaderRow,
        AttributeIndexes = new Almevan.Shared.HL7.FieldCreatorConfiguration.AttributeIndexesConfiguration
        {
          Position    = this.ImportPosition ? this.PositionAttributeIndex : -1,
          Length      = this.ImportLength ? this.LengthAttributeIndex : -1,
          DataType    = this.ImportDataType ? this.DataTypeAttributeIndex : -1,
          Usage       = this.ImportUsage ? this.UsageAttributeIndex : -1,
          Max         = this.ImportMax ? this.MaxAttributeIndex : -1,
          TableId     = this.ImportTableId ? this.TableIdAttributeIndex : -1,
          Name        = this.ImportName ? this.NameAttributeIndex : -1,
          Description = this.ImportDescription ? this.DescriptionAttributeIndex : -1
        },
        DefaultValues = new Almevan.Shared.HL7.FieldCreatorConfiguration.DefaultValuesConfiguration
        {
          Length      = this.LengthDefaultValue,
          DataType    = this.DataTypeDefaultValue,
          Usage       = this.UsageDefaultValue,
          Max         = this.MaxDefaultValue,
          TableId     = this.TableIdDefaultValue,
          Name        = this.NameDefaultValue,
          Description = this.DescriptionDefaultValue
        }
      };
    }
    /// <summary>
    /// Reverses GetConfiguration, taking each Import flag from whether its index is -1. A null
    /// configuration, or a null AttributeIndexes or DefaultValues on it, throws a
    /// NullReferenceException at the first member it reads.
    /// </summary>
    public static ImportFieldsModel FromConfiguration(Almevan.Shared.HL7.FieldCreatorConfiguration configuration)
    {
      return new ImportFieldsModel
      {
        InputTextContainsHeaderRow    = configuration.SkipFirstLine,
        ImportPosition                = configuration.AttributeIndexes.Position != -1,
        ImportLength                  = configuration.AttributeIndexes.Length != -1,
        ImportDataType                = configuration.AttributeIndexes.DataType != -1,
        ImportUsage                   = configuration.AttributeIndexes.Usage != -1,
        ImportMax                     = configuration.AttributeIndexes.Max != -1,
        ImportTableId                 = configuration.AttributeIndexes.TableId != -1,
        ImportName                    = configuration.AttributeIndexes.Name != -1,
        ImportDescription             = configuration.AttributeIndexes.Description != -1,
        PositionAttributeIndex        = configuration.AttributeIndexes.Position,
        LengthAttributeIndex          = configuration.AttributeIndexes.Length,
        DataTypeAttributeIndex        = configuration.AttributeIndexes.DataType,
        UsageAttributeIndex           = configuration.AttributeIndexes.Usage,
        MaxAttributeIndex             = configuration.AttributeIndexes.Max,
        TableIdAttributeIndex         = configuration.AttributeIndexes.TableId,
        NameAttributeIndex            = configuration.AttributeIndexes.Name,
        DescriptionAttributeIndex     = configuration.AttributeIndexes.Description,
        LengthDefaultValue            = configuration.DefaultValues.Length,
        DataTypeDefaultValue          = configuration.DefaultValues.DataType,
        UsageDefaultValue             = configuration.DefaultValues.Usage,
        MaxDefaultValue               = configuration.DefaultValues.Max,
        TableIdDefaultValue           = configuration.DefaultValues.TableId,
        NameDefaultValue              = configuration.DefaultValues.Name,
        DescriptionDefaultValue       = configuration.DefaultValues.Description
      };
    }
  }
}
