/*
 * Pairs a filter with a grouping as two settable references; the parameterless constructor leaves
 * both null, and nothing checks the pair.
 */
namespace Almevan.Shared.HL7
{
  public class DataFilterGroupingEntry
  {
    #region Constructors (2)

    public DataFilterGroupingEntry()
    {
    }

    public DataFilterGroupingEntry(FilterBase filter, DataFilterGrouping grouping)
    {
      Filter = filter;
      Grouping = grouping;
    }

    #endregion Constructors

    #region Properties (2)

    public FilterBase Filter { get; set; }

    public DataFilterGrouping Grouping { get; set; }

    #endregion Properties
  }
}
