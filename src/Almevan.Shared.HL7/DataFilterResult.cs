/*
 * Holds the outcome of one DataFilter check, with the filter, a success flag and the object
 * involved, and renders the filter as one line of text.
 */
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
  public class DataFilterResult
  {
    #region Constructors (2)

    public DataFilterResult()
    {
    }

    public DataFilterResult(DataFilter dataFilter, bool succeeded, object element)
    {
      DataFilter = dataFilter;
      Succeeded = succeeded;
      Element = element;
    }

    #endregion Constructors

    #region Properties (3)

    public DataFilter DataFilter { get; set; }

    public bool Succeeded { get; set; }

    public object Element { get; set; }

    #endregion Properties

    #region Methods (1)

    public string GetDataFilterResultDisplayValue()
    {
      if (DataFilter != null)
      {
        // Joins four space-separated parts: the position text that HL7Util builds from segment,
        // field, repetition, component and subcomponent, the display names of IsType and
        // OperationType, and Criteria unchanged.
        return string.Format("{0} {1} {2} {3}",HL7Util.GetPositionFromSubComponent(DataFilter.Segment, null, DataFilter.Field, DataFilter.FieldRepetition, DataFilter.Component, DataFilter.SubComponent), FilterIsTypeUtil.GetDisplayName(DataFilter.IsType), FilterOperationTypeUtil.GetDisplayName(DataFilter.OperationType), DataFilter.Criteria);        
      }
     // With no DataFilter assigned, the result is an empty string.
     return string.Empty;
    }

    #endregion Methods
  }
}
