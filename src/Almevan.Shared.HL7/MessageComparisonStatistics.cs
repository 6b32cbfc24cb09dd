/*
 * Tallies the outcomes of message comparisons with one UpdateStatistics call per comparison
 * result, and derives the unmatched and identical totals from the stored counters.
 */
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class MessageComparisonStatistics
  {
    #region Properties (5)

    public int MessageCount { get; set; }

    public int DifferentMessageCount { get; set; }

    public int UnmatchedMessageCount1 { get; set; }

    public int UnmatchedMessageCount2 { get; set; }

    public int TotalUnmatchedMessageCount
    {
      get
      {
        return UnmatchedMessageCount1 + UnmatchedMessageCount2;
      }
    }

    public int IdenticalMessageCount
    {
      get
      {
        // For example, 10 results with 2 different, 1 unmatched on the first side and 1 on the
        // second give 10 - 2 - 2 = 6 identical.
        return MessageCount - DifferentMessageCount - TotalUnmatchedMessageCount;
      }
    }

    #endregion Properties

    #region Public Methods (1)

    public void UpdateStatistics(MessageComparisonResult messageComparisonResult)
    {
      MessageCount++;

      // A missing first message counts toward UnmatchedMessageCount2, and a missing second message
      // toward UnmatchedMessageCount1; a result with both messages null takes this first branch.
      if (messageComparisonResult.Message1 == null)
      {
        UnmatchedMessageCount2++;        
      }
      else if (messageComparisonResult.Message2 == null)
      {
        UnmatchedMessageCount1++;
      }
      else if (messageComparisonResult.Differences.IsNotEmpty())
      {
        DifferentMessageCount++;
      }
    }

    #endregion Public Methods
  }
}
