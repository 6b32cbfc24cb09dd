/*
 * Pairs two messages for gap analysis, together with their indexes, group identifier and
 * difference count, and classifies the pair as identical, different or unmatched. Each side may be
 * held as a MessagePointer or as a Message. FromMessageComparisonResult builds a pair from a
 * comparison result by testing which of the two types each side is.
 */
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
  public class MessageGapAnalysisPair
  {
    #region Constructors (2)

    public MessageGapAnalysisPair()
    {
    }

    public MessageGapAnalysisPair(int messageIndex1, int messageIndex2, MessagePointer messagePointer1, Message.Message message1,
      MessagePointer messagePointer2, Message.Message message2, MessageGroupIdentifier messageIdentifier, int differenceCount)
    {
      MessageIndex1 = messageIndex1;
      MessageIndex2 = messageIndex2;
      MessagePointer1 = messagePointer1;
      Message1 = message1;
      MessagePointer2 = messagePointer2;
      Message2 = message2;
      MessageIdentifier = messageIdentifier;
      DifferenceCount = differenceCount;
    }

    #endregion Constructors

    #region Properties (9)

    public int MessageIndex1 { get; set; }

    public int MessageIndex2 { get; set; }

    public MessagePointer MessagePointer1 { get; set; }

    public MessagePointer MessagePointer2 { get; set; }

    public Message.Message Message1 { get; set; }

    public Message.Message Message2 { get; set; }

    public int DifferenceCount { get; set; }

    public MessageGroupIdentifier MessageIdentifier { get; set; }

    public bool IsDifferent
    {
      get
      {
        // The three flags test presence first: a pair missing either side is only unmatched. A
        // pair with both sides is different when DifferenceCount is above 0 and identical when it
        // is exactly 0.
        return ContainsMessage1 && ContainsMessage2 && DifferenceCount > 0;
      }
    }

    public bool IsUnmatched
    {
      get
      {
        return !ContainsMessage1 || !ContainsMessage2;
      }
    }

    public bool IsIdentical
    {
      get
      {
        return ContainsMessage1 && ContainsMessage2 && DifferenceCount == 0;
      }
    }

    public bool ContainsMessage1
    {
      get { return MessagePointer1 != null || Message1 != null; }
    }

    public bool ContainsMessage2
    {
      get { return MessagePointer2 != null || Message2 != null; }
    }

    #endregion Properties

    #region Public Methods (1)

    public static MessageGapAnalysisPair FromMessageComparisonResult(MessageComparisonResult messageComparisonResult)
    {
      // A side whose object is neither a MessagePointer nor a Message leaves both of its fields
      // null, and the pair then reports that side as missing.
      var mp1 = messageComparisonResult.Message1 as MessagePointer;
      var mp2 = messageComparisonResult.Message2 as MessagePointer;
      var m1 = messageComparisonResult.Message1 as Message.Message;
      var m2 = messageComparisonResult.Message2 as Message.Message;

      // A null Differences gives a count of 0, so a result with both messages present but no
      // difference list is classed as identical.
      var differenceCount = messageComparisonResult.Differences != null ? messageComparisonResult.Differences.Count : 0;
      return new MessageGapAnalysisPair(messageComparisonResult.MessageIndex1, messageComparisonResult.MessageIndex2, mp1, m1, mp2, m2,
        messageComparisonResult.MessageIdentifier, differenceCount);
    }

    #endregion Public Methods
  }
}
