/*
 * Parses and formats a data-type position written as a name or name.number, and reports whether it
 * names a whole type or one of its components.
 */
using System.Text.RegularExpressions;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class HL7DataType
  {
    #region Constructors (2)

    public HL7DataType()
    {
      DataType = string.Empty;
    }

    public HL7DataType(string dataType, int? component)
    {
      DataType = dataType;
      Component = component;
    }

    #endregion Constructors

    #region Methods (2)

    public static HL7DataType FromPosition(string position)
    {
      // The name must be non-empty and contain no dot, and digits count as a component only after
      // a dot: "CE.2" gives CE and 2, "CE2" stays the whole name, and "CE.x" or "" fails and gives
      // an empty DataType with no component.
      Match match = Regex.Match(position, @"^([^\.]+)\.?(\d+)?$");
      if (match.Success)
      {
        string dataType = match.Groups[1].Value;
        int? component = FormatUtil.TryParseNullableInt(match.Groups[2].Value);

        return new HL7DataType(dataType, component);
      }
      return new HL7DataType();
    }

    public string ToPosition()
    {
      // Reverses the parse, so DataType "CE" with Component 2 gives "CE.2", and with no Component
      // just "CE".
      return Component.HasValue ? string.Format("{0}.{1}", DataType, Component.Value) : DataType;
    }

    #endregion Methods

    #region Properties (3)

    public string DataType { get; set; }

    public int? Component { get; set; }

    public HL7Type HL7Type
    {
      get
      {
        return Component.HasValue ? HL7Type.DataTypeComponent : HL7Type.DataType;
      }
    }

    #endregion Properties
  }
}
