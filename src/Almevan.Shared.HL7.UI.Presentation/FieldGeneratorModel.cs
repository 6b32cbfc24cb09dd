/*
 * Holds one field generator rule in a form the UI can bind to, and converts it to and from
 * IFieldGenerator. A rule is addressed by segment, field, component and subcomponent, plus
 * optional segment and field repetitions. Every optional number is an int where zero or less means
 * unset: the text properties show it as "-", ToFieldGenerator turns it into null, and
 * FromFieldGenerator maps null back to -1. The field number always has a value and defaults to 1.
 * Copy and FromFieldGenerator both build through CreateModel, which wraps the generator in a new
 * GeneratorModel.
 */
#region Usings


using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
  public class FieldGeneratorModel
  {

    #region Constructors

    public FieldGeneratorModel()
    {
      // The field starts at 1, while component and subcomponent start unset at -1. The two
      // repetition values keep the int default of 0, which also counts as unset.
      FieldValue = 1;
      ComponentValue = -1;
      SubComponentValue = -1;
    }

    #endregion
    
    #region Public Properties

    public bool Enabled { get; set; }

    public string Segment { get; set; }

    public string Field
    {
      get
      {
        return FieldValue.ToString();
      }
      set
      {
        // Unreadable text falls back to 1 rather than -1, so the field number never reads as
        // unset.
        FieldValue = value.TryParseInt(1);
      }
    }

    public int FieldValue { get; set; }

    public string Component
    {
      get
      {
        return ComponentValue > 0 ? ComponentValue.ToString() : "-";
      }
      set
      {
        ComponentValue = value.TryParseInt(-1);
      }
    }

    public int ComponentValue { get; set; }

    public string SubComponent
    {
      get
      {
        return SubComponentValue > 0 ? SubComponentValue.ToString() : "-";
      }
      set
      {
        SubComponentValue = value.TryParseInt(-1);
      }
    }

    public int SubComponentValue { get; set; }

    public int SegmentRepetitionValue { get; set; }

    public int FieldRepetitionValue { get; set; }

    public string Position
    {
      get
      {
        // HL7Util builds the position text from every part of the address, and the unset values
        // are passed to it unchanged.
        return HL7Util.GetPositionFromSubComponent(Segment, SegmentRepetitionValue, FieldValue, FieldRepetitionValue, ComponentValue,
                                                   SubComponentValue);
      }
    }

    public GeneratorModel Generator { get; set; }

    #endregion

    #region Public Methods

    public IFieldGenerator ToFieldGenerator()
    {
      return new FieldGenerator
      {
        Enabled = Enabled,
        Segment = Segment,
        SegmentRepetition = (SegmentRepetitionValue > 0 ? new int?(SegmentRepetitionValue) : null),
        Field = FieldValue,
        FieldRepetition = (FieldRepetitionValue > 0 ? new int?(FieldRepetitionValue) : null),
        Component = (ComponentValue > 0 ? new int?(ComponentValue) : null),
        SubComponent = (SubComponentValue > 0 ? new int?(SubComponentValue) : null),
        Generator = Generator.GetObjectFromModel()
      };
    }

    public FieldGeneratorModel Copy()
    {
      // A new Generator is built from the current model's object before CreateModel wraps it, so
      // the copy gets its own GeneratorModel rather than sharing this one's.
      var generatorCopy = new Generator(Generator.GetObjectFromModel(), true);
      return CreateModel(Enabled, Segment, SegmentRepetitionValue, FieldValue, FieldRepetitionValue, ComponentValue, SubComponentValue, generatorCopy);
    }

    #endregion

    #region Public Static Methods

    public static FieldGeneratorModel FromFieldGenerator(IFieldGenerator field)
    {
      return CreateModel(
        field.Enabled,
          field.Segment,
          field.SegmentRepetition.GetValueOrDefault(-1),
          field.Field,
          field.FieldRepetition.GetValueOrDefault(-1),
          field.Component.GetValueOrDefault(-1),
          field.SubComponent.GetValueOrDefault(-1),
          field.Generator);
    }

    #endregion

    #region Private Methods

    private static FieldGeneratorModel CreateModel(
        bool enabled,
        string segment,
        int segmentRepetition,
        int fieldValue,
        int fieldRepetition,
        int componentValue,
        int subComponentValue,
        Generator generator)
    {
      return new FieldGeneratorModel()
      {
        Enabled = enabled,
        Segment = segment,
        SegmentRepetitionValue = segmentRepetition,
        FieldValue = fieldValue,
        FieldRepetitionValue = fieldRepetition,
        ComponentValue = componentValue,
        SubComponentValue = subComponentValue,
        Generator = new GeneratorModel(generator)
      };
    }

    #endregion

  }
}
