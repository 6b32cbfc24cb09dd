/*
 * Pairs a Segment with a Field as two settable references; the parameterless constructor leaves
 * both null.
 */
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
  public class SegmentAndFieldEntry
  {
    #region Constructors (2)

    public SegmentAndFieldEntry()
    {
    }

    public SegmentAndFieldEntry(Segment segment, Field field)
    {
      Segment = segment;
      Field = field;
    }

    #endregion Constructors

    #region Properties (2)

    public Segment Segment { get; set; }

    public Field Field { get; set; }

    #endregion Properties
  }
}
