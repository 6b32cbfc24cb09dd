/*
 * Holds one data-type generator rule in a form the UI can edit, and converts it to and from
 * IDataTypeGenerator. The component is kept as an int where zero or less means no component: the
 * text property shows it as "-", conversion to the generator object turns it into null, and
 * loading maps null back to -1. Copy and FromDataTypeGenerator both build through CreateModel,
 * which wraps the generator in a new GeneratorModel.
 */
#region Usings


using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
  public class DataTypeGeneratorModel
  {

    #region Constructors

    public DataTypeGeneratorModel()
    {
      // A new rule starts with no component, marked as -1.
      ComponentValue = -1;
    }

    #endregion

    #region Public Properties

    public bool Enabled { get; set; }

    public string DataType { get; set; }

    public string Component
    {
      get
      {
        return ComponentValue > 0 ? ComponentValue.ToString() : "-";
      }
      set
      {
        // Text that TryParseInt cannot read is stored with -1 as the fallback, so "abc" ends up
        // shown as "-".
        ComponentValue = value.TryParseInt(-1);
      }
    }

    public int ComponentValue { get; set; }

    public string Position
    {
      get
      {
        return HL7Util.GetPositionFromDataTypeComponent(DataType, ComponentValue);
      }
    }

    public GeneratorModel Generator { get; set; }

    #endregion

    #region Public Methods

    public IDataTypeGenerator ToDataTypeGenerator()
    {
      return new DataTypeGenerator
      {
        Enabled = Enabled,
        DataType = DataType,
        Component = (ComponentValue > 0 ? new int?(ComponentValue) : null),
        Generator = Generator.GetObjectFromModel()
      };
    }

    public DataTypeGeneratorModel Copy()
    {
      var generatorCopy = new Generator(Generator.GetObjectFromModel(), true);
      return CreateModel(Enabled, DataType, ComponentValue, generatorCopy);
    }

    #endregion

    #region Public Static Methods

    public static DataTypeGeneratorModel FromDataTypeGenerator(IDataTypeGenerator dataType)
    {
      return CreateModel(dataType.Enabled, dataType.DataType, dataType.Component.GetValueOrDefault(-1), dataType.Generator);
    }

    #endregion

    #region Private Methods

    private static DataTypeGeneratorModel CreateModel(bool enabled, string dataType, int componentValue, Generator generator)
    {
      return new DataTypeGeneratorModel()
      {
        Enabled = enabled,
        DataType = dataType,
        ComponentValue = componentValue,
        Generator = new GeneratorModel(generator)
      };
    }

    #endregion

  }
}
